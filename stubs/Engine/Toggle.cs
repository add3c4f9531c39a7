// Stand-in for UnityEngine.UI.Toggle: an on/off box.
namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        public bool isOn;
    }
}
