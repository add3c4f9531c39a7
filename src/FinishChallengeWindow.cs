/*
 * Celebration shown when the whole challenge is done. OpenClose is a coroutine the caller must
 * start: it slides and fades the window in, plays the sound, and fires each particle animator 0.1
 * s apart. It then waits one second, fades the sound while closing, and stops the sound once the
 * 0.5 s fade ends.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinishChallengeWindow : MonoBehaviour
{
    const float POSY_OPENED = 60f;
    const float POSY_CLOSED = -1220f;

    [SerializeField] CanvasGroup canvasGroup;
    [SerializeField] RectTransform rect;
    [SerializeField] List<Animator> particles;
    [SerializeField] AudioSource source;

    void Open()
    {
        canvasGroup.DOFade(1, 0.25f);
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;

        // The slide uses the same 0.25 s as the fade, so both finish together.
        rect.DOAnchorPosY(POSY_OPENED, 0.25f);
    }

    void Close()
    {
        canvasGroup.DOFade(0, 0.25f);
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;

        rect.DOAnchorPosY(POSY_CLOSED, 0.25f);
    }

    public IEnumerator OpenClose()
    {
        Open();
        source.Play();

        foreach (var par in particles)
        {
            par.gameObject.SetActive(true);
            par.Play("firework");
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(1);
        source.DOFade(0, 0.5f);
        Close();

        yield return new WaitForSeconds(0.5f);
        source.Stop();
    }
}
