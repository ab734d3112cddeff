/*
 * Declares one method that plays a single sound of the given SoundType.
 */
namespace Core.Audio
{
    public interface IImpactSound
    {
        void PlaySingle(SoundType soundType);
    }
}
