// Stand-in for the Unity engine (UnityEngine): the DisallowMultipleComponent marker (inspector metadata, no effect here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DisallowMultipleComponent : Attribute
    {
    }
}
