// Stand-in for the engine's Android bridge AndroidJavaObject / AndroidJavaClass (every call is logged, nothing runs).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string m_className;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Log(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Log(methodName, args);
            return Result<T>(null);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Log(methodName, args);
            return Result<T>(null);
        }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log(GetType().Name + " " + m_className + "." + fieldName);
            return Result<T>(fieldName);
        }

        T Result<T>(string fieldName)
        {
            // GetStatic of a string returns the field's own name, and an object result is a new
            // object of this class, whereas Unity reads the real Java value.
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(m_className);
            if (typeof(T) == typeof(string) && fieldName != null)
                return (T)(object)fieldName;
            return default(T);
        }

        void Log(string member, object[] args)
        {
            Debug.Log(GetType().Name + " " + m_className + "." + member + "(" + string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString())) + ")");
        }

        public override string ToString()
        {
            return m_className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
