// Stand-in for the Unity engine's Android bridge (UnityEngine): AndroidJavaObject,
// AndroidJavaClass and AndroidJavaRunnable. A runnable posted with runOnUiThread runs at once;
// every other call answers nothing (default values), so a payment request is never paid.
namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className) { }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread" && args != null && args.Length > 0 && args[0] is AndroidJavaRunnable)
                ((AndroidJavaRunnable)args[0])();
        }
        public T GetStatic<T>(string fieldName) { return Nothing<T>(fieldName); }

        // Java objects come back as fresh empty bridges (so chained calls work), anything else as default.
        static T Nothing<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
