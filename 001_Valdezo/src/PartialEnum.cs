/*
 * Gives enum-like values keyed by string. GetValue hands out one cached instance per id, creating
 * and tagging it on first request, so equal ids always yield the same object. IsDefined instead
 * checks by reflection for a matching static property.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartialEnum<T> : IPartialEnum where T : IPartialEnum,new() {
    /// <summary>
    /// Being a static field of a generic class, each closed type T has its own separate dictionary.
    /// </summary>
    private static readonly Dictionary<string, T> Values = new Dictionary<string, T>();
    public string Id { get; private set; }


    public void SetId(string id) {
        this.Id = id;
    }


    public override string ToString() {
        return Id;
    }


    public static bool IsDefined(string name) {
		System.Type type = typeof(T);
		System.Reflection.PropertyInfo[] pinfos = type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
		for(int i=0, imax=pinfos.Length; i<imax; i++)
		{
			if(pinfos[i].PropertyType != type)continue;
            Debug.Log(pinfos[i].Name);
			if(pinfos[i].Name == name)return true;
		}
        return false;
    }

    public static T GetValue(string id) {
        T value;
        if(Values.TryGetValue(id, out value) == false) {
            // When T is a value type, default(T) is non-null and is used as is; otherwise a new T
            // is built through the parameterless constructor.
            value = (default(T) != null ? default(T) : new T());
            value.SetId(id);
            Values[id] = value;
        }
        return value;
    }
}
