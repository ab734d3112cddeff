// Stand-in for Master Audio (DarkTonic.MasterAudio): plays nothing, prints "[sound] NAME" for each sound the game asks for.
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

        public static bool PlaySoundAndForget(string sType)
        {
            return PlaySound(sType);
        }

        public static bool PlaySound3DAtTransform(string sType, Transform sourceTrans)
        {
            return PlaySound(sType);
        }
    }
}
