// Stand-in for UnityEngine.UI.Text: a line of text on screen.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
    }
}
