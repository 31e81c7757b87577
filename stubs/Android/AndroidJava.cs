// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject): each Java call is
// written as a line. Nothing answers on the Java side, so a call or field read gives a new
// stand-in object where an AndroidJavaObject is asked for, else the type's default.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) : this(className, false)
        {
            Write("new", args);
        }

        /// <summary>A Java class, or an object the Java side handed back: nothing is called to make it.</summary>
        internal AndroidJavaObject(string className, bool quiet)
        {
            m_ClassName = className;
        }

        public void Call(string methodName, params object[] args) { Write(methodName, args); }

        public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }

        public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, null); }

        private T Answer<T>(string member, object[] args)
        {
            Write(member, args);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(m_ClassName + "." + member, false) : default(T);
        }

        public override string ToString() { return m_ClassName; }

        private void Write(string member, object[] args)
        {
            Host.Print("[Java] " + m_ClassName + "." + member + (args == null ? "" : "(" + string.Join(", ", args) + ")"));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, false) { }
    }
}
