// Stand-in for Unity's Android bridge (UnityEngine): a Java class name resolves to the C# stand-in of
// that Java class in this folder; Call and CallStatic call its method of that name, and Java calls
// back into C# through a proxy's Invoke.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly object instance;

        internal AndroidJavaObject(object instance)
        {
            this.instance = instance;
        }

        public AndroidJavaObject(string className, params object[] args) : this(Activator.CreateInstance(JavaClass(className), args)) { }

        public void Call(string methodName, params object[] args) => Invoke(instance.GetType(), instance, methodName, args);

        internal static Type JavaClass(string className) =>
            typeof(AndroidJavaObject).Assembly.GetType(className) ?? throw new Exception("java.lang.ClassNotFoundException: " + className);

        internal static object Invoke(Type type, object target, string methodName, object[] args) =>
            type.GetMethod(methodName).Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type type;

        public AndroidJavaClass(string className) : base((object)null)
        {
            type = JavaClass(className);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object result = Invoke(type, null, methodName, args);
            return (T)(typeof(T) == typeof(AndroidJavaObject) ? new AndroidJavaObject(result) : result);
        }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }

        /// <summary>Java's call on the interface: runs this proxy's own C# method of that name.</summary>
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            AndroidJavaObject.Invoke(GetType(), this, methodName, args);
            return null;
        }
    }
}
