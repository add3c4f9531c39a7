/*
 * Second-by-second countdown that writes the whole seconds left into an optional Text. A negative
 * time means no limit: the timer is shrunk to zero scale and its time set to 600 without starting
 * the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour  {
    public Coroutine timerCoroutine;
    [SerializeField]
    Text timerText;
    public float initialTime;
    public float currentTime;
    public void StartTimer(float time) {
        if (time < 0) {
            initialTime = 60 * 10;
            currentTime = 60 * 10;
            transform.localScale = new Vector3(0f, 0f, 0f);
            return;
        }
        initialTime = time;
        currentTime = initialTime;
        timerCoroutine = StartCoroutine(TimerCoroutine());
    }

    public void StopTimer() {
        if (timerCoroutine != null) StopCoroutine(timerCoroutine);
    }

    IEnumerator TimerCoroutine() {
        while (currentTime > 0) {
            // The text is written after each one-second wait and before the decrement, so a start
            // of 10 shows 10 one second in and 1 after ten seconds.
            yield return new WaitForSeconds(1.0f);
            if (timerText != null) timerText.text = ((int)currentTime).ToString();
            currentTime -= 1.0f;
        }
    }
}
