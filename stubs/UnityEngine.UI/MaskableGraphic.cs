// Stand-in for Unity UI (UnityEngine.UI): a graphic that a mask may clip.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
