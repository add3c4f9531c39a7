/*
 * Counts a UI Text up from one integer to another over a duration; the caller runs it as a
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class NumberTransition : MonoBehaviour {
    public IEnumerator Transite(int from, int to, float duration) {
        var text = GetComponent<Text>();
        // From 20 to 30 over 1 second, each step waits 0.1 s; equal values would divide by zero,
        // so the next line sets the wait to 0.
        float timeBetween = duration / (to - from);
        if (to == from) timeBetween = 0;
        for(int i = from; i <= to; ++i) {
            text.text = i.ToString();
            yield return new WaitForSeconds(timeBetween);
        }
    }
}
