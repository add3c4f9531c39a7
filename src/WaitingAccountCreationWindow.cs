/*
 * Blocking waiting panel with a spinning icon. Show fades it in, SimpleHide hides it at once, and
 * Hide shows a feedback text for one second before fading out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class WaitingAccountCreationWindow : MonoBehaviour
{
    [SerializeField] private TMP_Text feedback;
    [SerializeField] private Image icon;
    CanvasGroup canvasGroup;
    private void Start()
    {
        // canvasGroup is cached here, so the show and hide methods need Start to have run.
        canvasGroup = GetComponent<CanvasGroup>();
    }
    private void Update()
    {
        // Spins the icon at 60 degrees per second, independent of frame rate.
        icon.transform.Rotate(Vector3.forward * Time.deltaTime * 60);
    }

    public void Show()
    {
        canvasGroup.DOFade(1, 0.25f);
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }

    public void SimpleHide()
    {
        canvasGroup.DOFade(0, 0f);
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }
    
    public IEnumerator Hide(string feedbackText)
    {
        feedback.text = feedbackText;
        yield return new WaitForSeconds(1);
        canvasGroup.DOFade(0, 0.25f);
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }
}
