/*
 * Fades a blocking loading overlay in and out over 0.15 s and shows a done or error label. Show
 * clears the label, so a past result is not shown again.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class ConnectionLoading : MonoBehaviour
{
    [SerializeField] TMP_Text result;
    public void Show()
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        group.DOFade(1, 0.15f);
        group.blocksRaycasts = true;
        result.text = "";
    }

    public void SetSuccess(bool success)
    {
        result.text = success ? "Feito!" : "Erro...";
    }

    public void Hide()
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        group.DOFade(0, 0.15f);
        group.blocksRaycasts = false;
    }
}
