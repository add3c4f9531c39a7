/*
 * Serializable entry for one day: its challenge texts and its scored missions.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DailyTask
{
    public List<string> challenges;
    public List<DailyMission> missions;
}
