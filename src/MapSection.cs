/*
 * Challenge map. On each show it works out the current day from the saved start date and scrolls
 * toward it. It rebuilds one TaskPosition per task at the matching child of positions. When a
 * mission-completion flag is set and today's missions are all done, it sends a generated message.
 * Finally it refreshes the unread marker and starts the finish celebration once every day is
 * complete.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapSection : Section
{
    public const int CHALLENGE_LENGTH_DAY = 21;

    public ChallengeListData challengeListData;
    public Generator generator;

    public Vector2 initialPosition;
    public GameObject challengeButtonPrefab;
    public Transform root;
    public ScrollRect scrollView;
    public Transform positions;
    public MessageListButton messageListButton;

    private List<TaskPosition> tasks;

    protected override void OnShow()
    {
        TimeSpan diff = DateTime.Today.Subtract(SystemState.LoadState().challengeBeggining.ToDateTime());
        // Whole days since the start, clamped to 0..20, so a future start gives day 0 and day 30
        // gives day 20.
        int currentDay = Mathf.Clamp((int)diff.TotalDays, 0, CHALLENGE_LENGTH_DAY - 1);

        tasks = new List<TaskPosition>();

        scrollView.verticalNormalizedPosition = GetScreenHeight(currentDay);

        Erase();
        for (int i = 0; i < challengeListData.tasks.Count; i++)
        {
            GameObject obj = Instantiate(challengeButtonPrefab, root);
            obj.GetComponent<TaskPosition>().SetInfo(challengeListData.tasks[i], i, currentDay);
            // A zero-duration tween snaps the button onto the position marker with the same index,
            // so positions needs at least as many children as there are tasks.
            obj.GetComponent<RectTransform>().DOAnchorPos(positions.GetChild(i).GetComponent<RectTransform>().anchoredPosition, 0);
            tasks.Add(obj.GetComponent<TaskPosition>());
        }

        // The PlayerPrefs flag is cleared right after the check, so each setting of the flag can
        // send at most one message.
        if (PlayerPrefs.GetInt("completedMission", 0) == 1)
        {
            int missionCount = SystemState.CompletedMissionsCount(currentDay);
            if (challengeListData.tasks[currentDay].missions.Count == missionCount)
            {
                SystemState.SendMessage(generator.GenerateMessage(0.3f));
            }
            PlayerPrefs.SetInt("completedMission", 0);
        }

        FindObjectOfType<MessageListButton>().UpdateInfo();

        CompleteChallengeCheck();
    }

    public void Erase()
    {
        for (int i = root.childCount - 1; i >= 0; i--)
        {
            Destroy(root.GetChild(i).gameObject);
        }
    }

    float GetScreenHeight(int currentDay)
    {
        // The fraction of the challenge that has passed. Day 2 gives 2/21 ≈ 0.095, which is under
        // 0.15 and snaps to 0; day 10 gives about 0.476.
        float height = currentDay / (float)CHALLENGE_LENGTH_DAY;
        if (height < 0.15f) height = 0;
        return height;
    }

    void CompleteChallengeCheck()
    {
        int count = 0;
        foreach(var task in tasks)
        {
            if (task.IsCompleted())
                count++;
        }

        if (count != tasks.Count) return;
        // The PlayerPrefs flag limits the celebration to one showing, even across later visits.
        if (PlayerPrefs.GetInt("showFinishChallengeWindow", 0) == 1) return;

        PlayerPrefs.SetInt("showFinishChallengeWindow", 1);
        StartCoroutine(FindObjectOfType<FinishChallengeWindow>().OpenClose());
    }
}
