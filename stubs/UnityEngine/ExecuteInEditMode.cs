// Stand-in for the Unity engine (UnityEngine): the ExecuteInEditMode marker (inspector metadata, no effect here).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}
