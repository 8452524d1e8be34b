// Stand-in for Unity's Android bridge (not the real engine): no Java side here, so each call is printed as "[Java] class.method(args)" and nothing answers.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) => this.className = className;

        public void Call(string methodName, params object[] args) => Print(methodName, args);

        // A Java object field comes back as an object named after the field.
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(fieldName);

        void Print(string methodName, object[] args) => Console.Out.WriteLine($"[Java] {className}.{methodName}({string.Join(", ", args)})");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
