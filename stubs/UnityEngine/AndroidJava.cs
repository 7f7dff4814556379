// Stand-in for Unity's Java bridge (not Unity's code): a "Java class" is the stub class whose full
// C# name is the Java name (see stubs/Android), and calls reach its methods by name.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A Java object: calls run its methods by name.
    /// </summary>
    public class AndroidJavaObject
    {
        protected Type _type;
        protected object _instance;

        internal AndroidJavaObject(object instance)
        {
            _instance = instance;
            _type = instance?.GetType();
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(methodName, args));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(methodName, args));
        }

        object Invoke(string methodName, object[] args)
        {
            var method = _type.GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            return method.Invoke(method.IsStatic ? null : _instance, args);
        }

        static T Wrap<T>(object result)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return result == null ? default(T) : (T)(object)new AndroidJavaObject(result);
            }
            return (T)result;
        }
    }

    /// <summary>
    /// A Java class, found by its full name.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null)
        {
            _type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
            if (_type == null)
            {
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
        }
    }
}
