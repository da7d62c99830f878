// Stand-in for the Unity engine: AndroidJavaObject and AndroidJavaClass, plain Java references off Android (calls do nothing and return what EngineHost.JavaValues holds for the field or method name, else an empty string, or for a Java object another plain reference).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected IntPtr m_jobject;
        protected IntPtr m_jclass;

        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return Result<T>(methodName); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(methodName); }
        public T Get<T>(string fieldName) { return Result<T>(fieldName); }
        public T GetStatic<T>(string fieldName) { return Result<T>(fieldName); }
        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }

        static T Result<T>(string name)
        {
            object value;
            if (EngineHost.JavaValues.TryGetValue(name, out value) && value is T) return (T)value;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
            return typeof(T) == typeof(string) ? (T)(object)string.Empty : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

#pragma warning disable CS8981 // Unity's own name
    public struct jvalue { }
#pragma warning restore CS8981

    public static class AndroidJNI
    {
        public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { }
    }

    public static class AndroidJNIHelper
    {
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature, bool isStatic) { return IntPtr.Zero; }
        public static jvalue[] CreateJNIArgArray(object[] args) { return new jvalue[args.Length]; }
        public static void DeleteJNIArgArray(object[] args, jvalue[] jniArgs) { }
    }
}
