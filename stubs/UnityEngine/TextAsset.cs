// Stand-in for the Unity engine (UnityEngine): a text file loaded from Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);

        public override string ToString() => text;
    }
}
