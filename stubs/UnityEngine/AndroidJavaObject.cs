// Stand-in for the Unity engine: AndroidJavaObject and AndroidJavaClass, Java references off Android. A method of the device's own classes (AndroidDevice) runs there; any other call does nothing and returns what EngineHost.JavaValues holds for the field or method name, else an empty string, or for a Java object another plain reference.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected IntPtr m_jobject;
        protected IntPtr m_jclass;
        readonly string className_;
        readonly object[] args_;

        public AndroidJavaObject(string className, params object[] args) { className_ = className; args_ = args; }

        public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Result<T>(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Call<object>(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(methodName, args); }
        public T Get<T>(string fieldName) { return Result<T>(fieldName, null); }
        public T GetStatic<T>(string fieldName) { return Result<T>(fieldName, null); }
        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }

        T Result<T>(string name, object[] args)
        {
            object value;
            if (args != null && AndroidDevice.Call(className_, args_, name, args, out value)) return value is T ? (T)value : default(T);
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
