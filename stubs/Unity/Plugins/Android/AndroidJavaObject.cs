// Stand-in for UnityEngine.AndroidJavaObject (Unity's Java bridge): there is no Java VM here, so calls
// do nothing and answer default values, as on a platform without Android.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("AndroidJava: no Java here, " + className + "." + fieldName + " is default");
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("AndroidJava: no Java here, " + className + "." + methodName + "() not called");
        }
    }
}
