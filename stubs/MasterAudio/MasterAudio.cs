// Stand-in for Master Audio (DarkTonic.MasterAudio): prints "[sound] NAME".
using System;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static bool PlaySound(string sType)
        {
            Console.Out.WriteLine("[sound] " + sType);
            return true;
        }

        public static bool PlaySound3DAtTransform(string sType, Transform sourceTrans)
        {
            // Ignores sourceTrans, whereas Master Audio plays the sound at that transform.
            return PlaySound(sType);
        }
    }
}
