// Stand-in for NGUI: EventDelegate, a callback held in a widget's event list: a delegate, or a method
// of a target MonoBehaviour found by name and called by reflection with its parameters.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    /// <summary>An argument of a method called by name.</summary>
    [Serializable]
    public class Parameter
    {
        public UnityEngine.Object obj;
        public string field;

        public Parameter() { }

        public Parameter(UnityEngine.Object obj, string field)
        {
            this.obj = obj;
            this.field = field;
        }

        /// <summary>The field or property of obj named field, or obj itself when it has none.</summary>
        public object value
        {
            get
            {
                if (obj == null || string.IsNullOrEmpty(this.field)) return obj;
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                PropertyInfo property = obj.GetType().GetProperty(this.field, flags);
                if (property != null) return property.GetValue(obj, null);
                FieldInfo info = obj.GetType().GetField(this.field, flags);
                return info != null ? info.GetValue(obj) : obj;
            }
        }
    }

    MonoBehaviour target_;
    string methodName_;
    Callback callback_;
    MethodInfo method_;
    Parameter[] parameters_;

    public EventDelegate() { }
    public EventDelegate(Callback call) { callback_ = call; }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        target_ = target;
        methodName_ = methodName;
    }

    public bool isValid { get { return callback_ != null || (target_ != null && !string.IsNullOrEmpty(methodName_)); } }

    /// <summary>One Parameter for each parameter of the named method.</summary>
    public Parameter[] parameters
    {
        get
        {
            Resolve();
            return parameters_;
        }
    }

    void Resolve()
    {
        if (method_ != null || target_ == null || string.IsNullOrEmpty(methodName_)) return;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type type = target_.GetType(); type != null && method_ == null; type = type.BaseType)
        {
            method_ = Array.Find(type.GetMethods(flags), m => m.Name == methodName_);
        }
        if (method_ == null) return;
        parameters_ = new Parameter[method_.GetParameters().Length];
        for (int i = 0; i < parameters_.Length; ++i) parameters_[i] = new Parameter();
    }

    /// <summary>Calls the delegate or the named method; false when there is nothing to call.</summary>
    public bool Execute()
    {
        if (callback_ != null)
        {
            callback_();
            return true;
        }
        if (target_ == null) return false;
        Resolve();
        if (method_ == null)
        {
            Debug.LogError("EventDelegate: " + target_.GetType() + " has no method " + methodName_);
            return false;
        }
        object[] args = new object[parameters_.Length];
        for (int i = 0; i < args.Length; ++i) args[i] = parameters_[i] == null ? null : parameters_[i].value;
        method_.Invoke(target_, BindingFlags.DoNotWrapExceptions, null, args, null);
        return true;
    }

    public override bool Equals(object obj)
    {
        if (obj is Callback callback) return callback_ != null && callback_.Equals(callback);
        EventDelegate other = obj as EventDelegate;
        if (other == null) return false;
        if (callback_ != null) return callback_.Equals(other.callback_);
        return other.callback_ == null && ReferenceEquals(target_, other.target_) && methodName_ == other.methodName_;
    }

    public override int GetHashCode()
    {
        return callback_ != null ? callback_.GetHashCode() : (methodName_ ?? "").GetHashCode();
    }

    /// <summary>Runs every delegate of the list; a callback may change the list while it runs.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            if (del != null) del.Execute();
        }
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        Set(list, del);
        return del;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return;
        list.Clear();
        list.Add(del);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        Add(list, del);
        return del;
    }

    /// <summary>Adds del unless an equal delegate is already in the list.</summary>
    public static void Add(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null || list.Contains(del)) return;
        list.Add(del);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        int i = list.FindIndex(d => d != null && d.Equals(callback));
        if (i < 0) return false;
        list.RemoveAt(i);
        return true;
    }
}
