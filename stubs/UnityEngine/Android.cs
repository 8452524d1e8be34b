// Stand-in for Unity's Android bridge (not the real engine): no Java side here, so each call is printed as "[Java] class.method(args)" and nothing answers.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) => this.className = className;

        public void Call(string methodName, params object[] args) => Print(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return default;
        }

        public void CallStatic(string methodName, params object[] args) => Print(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return default;
        }

        // A Java object field comes back as an object named after the field.
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaClass))
            {
                return (T)(object)new AndroidJavaClass(fieldName);
            }
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default;
        }

        void Print(string methodName, object[] args) => Console.Out.WriteLine($"[Java] {className}.{methodName}({string.Join(", ", args)})");

        // Nothing is held on the Java side.
        public void Dispose() => GC.SuppressFinalize(this);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
