// Stand-in for TextMesh Pro (TMPro): a UI text label.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
