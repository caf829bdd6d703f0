using System.Text;
using JetBrains.Annotations;
using UnityEngine;

public class PrintDefines : MonoBehaviour
{
    private void Start()
    {
        var b = new StringBuilder();
#if UNITY_ANDROID
        b.Append("UNITY_ANDROID ");
#endif
#if UNITY_5_3
        b.Append("UNITY_5_3 ");
#endif
    }
}
