/*
 * Confirmation dialog for resetting progress: Open and Close fade the canvas group and switch its
 * input on or off, and Confirm asks the scene's OptionsSection to reset before closing.
 */
using DG.Tweening;
using UnityEngine;

public class ConfirmResetWindow : MonoBehaviour
{
    [SerializeField] CanvasGroup group;

    public void Open()
    {
        group.DOFade(1, 0.5f);
        group.interactable = true;
        group.blocksRaycasts = true;
    }

    public void Close()
    {
        group.DOFade(0, 0.5f);
        group.interactable = false;
        group.blocksRaycasts = false;
    }

    public void Confirm()
    {
        FindObjectOfType<OptionsSection>().ResetProgress();

        Close();
    }
}
