/*
 * Intro panel of the quiz; only Hide does work, fading the panel out and making it ignore input.
 */
using DG.Tweening;
using UnityEngine;

public class FirstPhase : MonoBehaviour {
    public void Show() { }

    public void Hide() {
        var canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.DOFade(0, 0.5f);
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }
}
