// Stand-in for the Unity engine (UnityEngine): the HideInInspector marker (inspector metadata, no effect here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
