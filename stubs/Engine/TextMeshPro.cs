// Stand-in for TextMesh Pro (namespace TMPro): TMP_Text, TextMeshProUGUI and TMP_InputField hold text.
namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_InputField : UnityEngine.UI.Selectable
    {
        public string text = "";
    }
}
