/*
 * Fades a full-screen cover in and out and loads scenes behind it. The static transitor is set in
 * Start, so the static methods work only after that Start has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Transitor : MonoBehaviour
{
    public static Transitor transitor;
    const float DURATION = .25f;
    public void Start()
    {
        transitor = this;
    }

    public static void TransiteTo(string sceneName, float time = 0)
    {
        transitor.StartCoroutine(transitor.OpenInSeconds(sceneName, time));
    }

    public static void TransiteFrom()
    {
        // Snaps the cover opaque, then fades it out over 0.25 s to reveal the newly shown scene.
        transitor.OpenTransition(0);
        transitor.HideTransition(DURATION);
    }

    public void HideTransition(float duration = 0.25f)
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        group.DOFade(0, duration);
        group.interactable = false;
        // Turning off raycast blocking lets clicks reach the scene under the faded cover.
        group.blocksRaycasts = false;
    }

    public void OpenTransition(float duration = 0.25f)
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        group.DOFade(1, duration);
        group.interactable = true;
        group.blocksRaycasts = true;
    }

    private IEnumerator OpenInSeconds(string sceneName, float time)
    {
        // Fades the cover in over 0.25 s, waits time seconds, then loads the scene asynchronously.
        transitor.OpenTransition(DURATION);
        yield return new WaitForSeconds(time);
        SceneManager.LoadSceneAsync(sceneName);
    }
}
