/*
 * Kinds of impact sound a controller can be asked to play; there is only Hited.
 */
namespace Core.Audio
{
    public enum SoundType
    {
        Hited
    }
}
