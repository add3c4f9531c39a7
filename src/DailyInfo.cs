/*
 * Panel for one day of the challenge. Open stores the task and day, fades the panel in, titles it
 * with the one-based day number, and rebuilds the challenge text rows and mission buttons from the
 * task. Close only fades the panel and blocks input, so the built rows stay until the next Open
 * clears them.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class DailyInfo : MonoBehaviour
{
    [SerializeField] TMP_Text dayHeader;
    [SerializeField] CanvasGroup group;
    [SerializeField] Transform missionRoot;
    [SerializeField] GameObject missionPrefab;
    [SerializeField] Transform challengeRoot;
    [SerializeField] GameObject challengePrefab;

    DailyTask task;
    int dayIndex;

    public void Open(DailyTask task, int dayIndex)
    {
        this.task = task;
        this.dayIndex = dayIndex;

        group.DOFade(1, 0.25f);
        group.interactable = true;
        group.blocksRaycasts = true;

        dayHeader.text = "Dia " + (dayIndex + 1);

        // Clearing first stops repeated opens from stacking rows; Unity destroys the old children
        // at the end of the frame, so for that frame they still sit beside the new ones.
        EraseChallenges();
        ShowChallenges();

        EraseMissions();
        ShowMissions();
    }

    public void Close()
    {
        group.DOFade(0, 0.25f);
        group.interactable = false;
        group.blocksRaycasts = false;
    }

    private void EraseMissions()
    {
        for (int i = missionRoot.childCount - 1; i >= 0; i--)
        {
            Destroy(missionRoot.GetChild(i).gameObject);
        }
    }

    private void EraseChallenges()
    {
        for (int i = challengeRoot.childCount - 1; i >= 0; i--)
        {
            Destroy(challengeRoot.GetChild(i).gameObject);
        }
    }

    private void ShowMissions()
    {
        for (int i = 0; i < task.missions.Count; i++)
        {
            GameObject obj = Instantiate(missionPrefab, missionRoot);
            // Each button gets the day index, which it uses both to check completion and as the
            // level to launch.
            obj.GetComponent<MissionButton>().SetInfo(task.missions[i], dayIndex);
        }
    }

    private void ShowChallenges()
    {
        foreach (var challenge in task.challenges)
        {
            GameObject obj = Instantiate(challengePrefab, challengeRoot);
            // The text goes on the prefab's first child, so the challenge prefab must have a
            // TMP_Text there.
            obj.transform.GetChild(0).GetComponent<TMP_Text>().text = challenge;
        }
    }
}
