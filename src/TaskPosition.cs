/*
 * One day marker on the map. SetInfo numbers it from one and shows a star when all of that day's
 * missions are done. Past days hide the background. Today pulses the background without end and
 * uses the three today colours. Future days hide the background and block input. Action opens
 * DailyInfo for that day.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TaskPosition : MonoBehaviour
{
    const float BEAT_DURATION = 1;

    [SerializeField] List<Color> todayTaskColor;
    [SerializeField] TMP_Text number;
    [SerializeField] Image outerCircle;
    [SerializeField] Image innerCircle;
    [SerializeField] Image background;
    [SerializeField] Image starIcon;

    DailyTask task;
    int dayIndex;

    public void SetInfo(DailyTask task, int dayIndex, int todayIndex)
    {
        this.task = task;
        this.dayIndex = dayIndex;

        number.text = (dayIndex + 1).ToString();
        starIcon.gameObject.SetActive(IsCompleted());

        if (dayIndex < todayIndex)
        {
            background.gameObject.SetActive(false);
        }
        else if (todayIndex == dayIndex)
        {
            // Loop never exits, so it runs until this object is destroyed or disabled, as happens
            // when MapSection rebuilds the map.
            StartCoroutine(Loop());

            outerCircle.color = todayTaskColor[0];
            innerCircle.color = todayTaskColor[1];
            background.color = todayTaskColor[2];
        }
        else
        {
            background.gameObject.SetActive(false);
            GetComponent<CanvasGroup>().interactable = false;
        }

    }

    public void Action()
    {
        FindObjectOfType<DailyInfo>().Open(task, dayIndex);
    }

    public IEnumerator Loop()
    {
        while (true)
        {
            // Each beat grows to scale 2 and fades out over one second, then snaps back to scale
            // 0.5 and full opacity.
            background.transform.DOScale(2f, BEAT_DURATION);
            background.DOFade(0f, BEAT_DURATION);
            yield return new WaitForSeconds(BEAT_DURATION);

            background.transform.DOScale(0.5f, 0f);
            background.DOFade(1f, 0);
        }   
    }

    public bool IsCompleted()
    {
        SystemState state = SystemState.LoadState();

        // A day with zero missions counts as done whenever the completed count is also 0.
        int completedCount = SystemState.CompletedMissionsCount(dayIndex);

        return task.missions.Count == completedCount;
    }
}
