// Stand-in for the device's native SDK behind UnityEngine.AndroidJavaClass, with its ad, billing and
// sign-in services: each static call is recorded (class, method, arguments) in Calls; a typed call
// answers the type's default. Nothing is ever paid, shown or shared by itself: a test delivers the
// native callback message when it wants one.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static readonly List<(string className, string method, object[] args)> Calls = new List<(string, string, object[])>();
        protected readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args) => Calls.Add((className, methodName, args));

        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            return default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
