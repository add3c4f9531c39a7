using DG.Tweening;
using UnityEngine;

/// <summary>
/// A page of the hub, switched by SectionManager. Needs a CanvasGroup on the same GameObject.
/// </summary>
public abstract class Section : MonoBehaviour
{
    const float APPEAR_VELOCITY = 0.25f;

    /// <summary>
    /// Fades the section in, lets it take input, then lets the subclass fill it.
    /// </summary>
    public void Show()
    {
        var cg = GetComponent<CanvasGroup>();
        cg.DOFade(1, APPEAR_VELOCITY);
        cg.interactable = true;
        cg.blocksRaycasts = true;
        OnShow();
    }

    public void Hide()
    {
        var cg = GetComponent<CanvasGroup>();
        cg.DOFade(0, APPEAR_VELOCITY);
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }

    /// <summary>
    /// Called on every Show, so each visit refreshes the section's content.
    /// </summary>
    protected abstract void OnShow();
}
