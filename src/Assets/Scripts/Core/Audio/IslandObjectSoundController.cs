/*
 * Plays the one configured hit sound in 3D at this object's transform whenever an impact sound is
 * requested, unless the component is disabled.
 */
using UnityEngine;

namespace Core.Audio
{
    public class IslandObjectSoundController : MonoBehaviour, IImpactSound
    {
        [SerializeField] private string _hitedSound = "Hit_Universal";

        public void PlaySingle(SoundType soundType)
        {
            if (enabled == false)
            {
                return;
            }

            DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransform(_hitedSound, transform);
        }
    }
}
