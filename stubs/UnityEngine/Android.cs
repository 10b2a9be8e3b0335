// Stand-in for Unity's Android bridge (plain): there is no Java side here, so a call only logs.
// The Java side's call-backs into the game (OnWXLoginOK, OnWXShareOK, OnPaid) are made by the host.
namespace UnityEngine
{
    public class AndroidJavaObject : System.IDisposable
    {
        readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(className + "." + fieldName);
        }
        public void Call(string methodName, params object[] args)
        {
            Debug.LogFormat("[Android] {0}.{1}({2})", className, methodName, string.Join(", ", args));
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
