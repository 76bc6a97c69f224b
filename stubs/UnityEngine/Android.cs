// Stand-in for the Android side reached through AndroidJavaClass/AndroidJavaObject: the device is
// not here. Each call is printed; a static field gives a stand-in object named for it (a string
// field gives its name); a call answers the default of its type unless a test registered an answer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Host-facing: answers for Call&lt;T&gt;, by method name (tests only).</summary>
        public static readonly Dictionary<string, object> Answers = new Dictionary<string, object>();
        protected readonly string javaName;

        public AndroidJavaObject(string className, params object[] args) { javaName = className; }

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            Host.Print($"Android: {javaName}.{methodName}({string.Join(", ", args.Select(a => a?.ToString()))})");
            return Answers.TryGetValue(methodName, out var answer) ? (T)answer : default;
        }

        public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(string)) return (T)(object)fieldName;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(fieldName);
            return default;
        }

        public override string ToString() => javaName;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
