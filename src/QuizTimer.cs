/*
 * Countdown for the quiz, shown as a shrinking fill image. StartTimer slides the bar into view and
 * runs the Timer coroutine, which lowers the remaining time only while the timer is not paused and
 * sets finished when it reaches zero. QuestionPhase pauses it between questions and polls
 * finished.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class QuizTimer : MonoBehaviour {
    [SerializeField] private Image fill;
    public bool finished;
    public bool paused;
    private Coroutine timer;

    public void StartTimer(float totalTime) {
        GetComponent<RectTransform>().DOAnchorPosY(100, 0);
        GetComponent<RectTransform>().DOAnchorPosY(-100, 0.5f);
        timer = StartCoroutine(Timer(totalTime));
    }

    public void SetPause(bool v) {
        paused = v;
    }

    public void StopTimer() {
        StopCoroutine(timer);
        GetComponent<RectTransform>().DOAnchorPosY(100, 0.5f);
    }

    IEnumerator Timer(float totalTime) {
        float time = totalTime;
        finished = false;
        while (time > 0) {
            if (!paused)
                time -= Time.deltaTime;
            yield return null;
            // The fill is remaining time over total time, so 15 of 60 seconds left shows 0.25.
            fill.fillAmount = time / totalTime;
        }
        finished = true;
        GetComponent<RectTransform>().DOAnchorPosY(100, 0.5f);
    }
}
