// Stand-in for UnityEngine.SerializeField (Unity engine): marks a non-public field Instantiate and asset loading fill.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
