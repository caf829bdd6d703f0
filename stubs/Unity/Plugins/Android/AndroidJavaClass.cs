// Stand-in for UnityEngine.AndroidJavaClass (Unity's Java bridge): a Java class; see AndroidJavaObject.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
