// Stand-in for UnityEngine.CanvasGroup: the alpha and input flags of a part of the UI.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
