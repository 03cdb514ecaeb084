// Stand-in for Unity's inspector attributes UnityEngine.SerializeField (a private field that Unity serializes: copied
// by Instantiate and written by JsonUtility) and UnityEngine.HideInInspector (no effect here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
