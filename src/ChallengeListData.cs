/*
 * Looks up per-day target scores by matching each mission's game to its position in
 * appData.gameOrder.
 */
using System.Collections.Generic;
using UnityEngine;
using DeadMosquito.IosGoodies;

[CreateAssetMenu(menuName = "Custom/ChallengeList")]
public class ChallengeListData : ScriptableObject
{
    public App appData;
    public List<DailyTask> tasks;

    /// <summary>
    /// Returns the targetScore of the first mission on that day whose game sits at position game in
    /// gameOrder, or 0 if none matches; day must be a valid index into tasks.
    /// </summary>
    public int GetTargetScore(int day, int game)
    {
        foreach (var task in tasks[day].missions)
        {
            if(appData.gameOrder.IndexOf(task.game) == game)
            {
                return task.targetScore;
            }
        }
        return 0;
    }
}
