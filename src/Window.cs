/*
 * Slides a panel between y -1280 and 0 while fading its CanvasGroup, and blocks section changes
 * while the window is open. Subclasses react through OnShow and OnHide, which run as soon as the
 * tweens start, not when they finish.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Window : MonoBehaviour
{
    const float INITIAL_POSITION = -1280;
    const float FINAL_POSITION = 0;
    const float APPEAR_VELOCITY = 0.25f;
    
    [SerializeField] RectTransform panel;

    public void SimpleOpen()
    {
        Open(APPEAR_VELOCITY);
    }

    public void SimpleClose()
    {
        Close(APPEAR_VELOCITY);
    }

    public void Open(float duration = 0.25f) 
    {
        // Cleared on open and set again on close, so Close must follow Open before sections can
        // change again.
        SectionManager.canChangeSection = false;
        var cg = GetComponent<CanvasGroup>();
        cg.DOFade(1, duration);
        cg.interactable = true;
        cg.blocksRaycasts = true;
        panel.DOAnchorPosY(FINAL_POSITION, duration);
        OnShow();
    }

    public void Close(float duration = 0.25f)
    { 
        SectionManager.canChangeSection = true;
        var cg = GetComponent<CanvasGroup>();
        cg.DOFade(0, duration);
        cg.interactable = false;
        cg.blocksRaycasts = false;
        panel.DOAnchorPosY(INITIAL_POSITION, duration);
        OnHide();
    }

    protected virtual void OnShow() { }
    protected virtual void OnHide() { }
}
