// Stand-in for the Unity engine (UnityEngine): input values that the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        public static int touchCount { get; private set; }
        public static bool anyKey { get; private set; }

        public static float GetAxis(string axisName) => _axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static void SetAxis(string axisName, float value) => _axes[axisName] = value;
        public static void SetTouchCount(int count) => touchCount = count;
        public static void SetAnyKey(bool value) => anyKey = value;
    }
}
