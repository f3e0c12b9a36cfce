// Stand-in for the Unity engine's Android bridge (UnityEngine): AndroidJavaObject,
// AndroidJavaClass and AndroidJavaRunnable. A runnable posted with runOnUiThread runs at once;
// every other call answers nothing (default values), so a payment request is never paid.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread" && args != null && args.Length > 0 && args[0] is AndroidJavaRunnable)
                ((AndroidJavaRunnable)args[0])();
        }
        public T Call<T>(string methodName, params object[] args) { return Nothing<T>(methodName); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return Nothing<T>(methodName); }
        public T GetStatic<T>(string fieldName) { return Nothing<T>(fieldName); }
        public void Dispose() { }

        // Java objects come back as fresh empty bridges (so chained calls work), anything else as default.
        static T Nothing<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
            if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass(name);
            return default(T);
        }
        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
