/*
 * Keeps a per-account save of settings, messages and completed missions as pretty-printed JSON,
 * along with the small serializable types it holds. Each static helper loads the file fresh,
 * changes or scans it, and where it changes something saves it back, so no copy is kept between
 * calls. The current-account preference must be set first so the right file is picked. Missions
 * are told apart by day and mission index only, which is what lets CompleteMission ignore repeats.
 */
using UnityEngine;
using System.IO;
using TMPro;
using System;
using System.Collections.Generic;

/// <summary>
/// Per-account settings, messages and mission history, stored as JSON under persistentDataPath as
/// the current-account value followed by _ss.evvovio.
/// </summary>
[System.Serializable]
public class SystemState
{ 
    /// <summary>
    /// Joined after the account name and an underscore; for an account player1 the file is
    /// player1_ss.evvovio.
    /// </summary>
    const string path = "ss.evvovio";
    /// <summary>
    /// Both dates default to the day the object is built, so a fresh save records the day it was
    /// created.
    /// </summary>
    public Date lastTimeOnline                  = new Date(DateTime.Today);
    public Date challengeBeggining              = new Date(DateTime.Today);
    public bool dayLock                         = false;
    public bool gotDailyMissionReward           = false;

    public List <Message> messages              = new List<Message>();
    public List<MissionHistory> missions        = new List<MissionHistory>();

    public int musicVolume = 5;
    public int sfxVolume = 2;

    public EvvoVio.Network.UserInfo userInfo; 

    public static SystemState LoadState()
    {
        // With no current-account preference the name part is empty, and the file is just
        // _ss.evvovio.
        string pathSs = Application.persistentDataPath + "/" + PlayerPrefs.GetString("current-account") + "_" + path;
        string contents;
        if (File.Exists(pathSs))
        {
             contents = File.ReadAllText(pathSs);
        }
        else
        {
            // A missing file is first written with defaults and then read back, so the first load
            // both returns and saves a default state.
            File.WriteAllText(pathSs, JsonUtility.ToJson(new SystemState(), true));
            contents = File.ReadAllText(pathSs);
        }

        var state = JsonUtility.FromJson<SystemState>(contents);

        return state;
    }

    public void SaveState()
    {
        string pathSs = Application.persistentDataPath + "/" + PlayerPrefs.GetString("current-account") + "_" + path;

        string contents = JsonUtility.ToJson(this, true);
        if (File.Exists(SystemState.path))
        {
            File.WriteAllText(pathSs, contents);
        }
        else
        {
            File.WriteAllText(pathSs, JsonUtility.ToJson(this, true));
        }
    }
    public static bool CompleteMission(int gameIndex, int dayIndex, int score = 0)
    {
        Debug.Log("DEBUG 1{GAME: " + gameIndex + "/DAY: " + dayIndex + "}");
        var state = SystemState.LoadState();
        var mission = new MissionHistory(dayIndex, gameIndex, score);
        var result = false;

        // Contains uses the MissionHistory Equals override. A second completion of the same day
        // and mission, even with another score, is not added and returns false.
        if (!state.missions.Contains(mission))
        {
            state.missions.Add(mission);
            result = true;
        }

        // Saves even when nothing was added.
        state.SaveState();

        return result;
    }

    /// <summary>
    /// Counts the missions recorded for one day: entries (day 2, game 0) and (day 2, game 3) give 2
    /// for dayIndex 2.
    /// </summary>
    public static int CompletedMissionsCount(int dayIndex)
    {
        var ss = LoadState();
        int count = 0;
        foreach (var mission in ss.missions)
        {
            if (mission.dayIndex == dayIndex)
                count++;
        }
        return count;
    }

    /// <summary>
    /// A message counts as unread while received is false. Returns on the first one found, and
    /// false for an empty list.
    /// </summary>
    public static bool HasUnreadMessage()
    { 
        var state = LoadState();
        foreach (var m in state.messages)
        {
            if (!m.received)
            { 
                return true;
            }
        }

        return false;
    }
    public static void SendMessage(Message m)
    {
        var ss = LoadState();
        ss.messages.Add(m);
        ss.SaveState();
    }

    public static bool IsPlayingLevelAgain()
    {
        // Matches loadedGame's level against dayIndex and its game against missionIndex, the same
        // pairing EndMenu passes to CompleteMission.
        LoadedGame loadedGame = JsonUtility.FromJson<LoadedGame>(PlayerPrefs.GetString("loadedGame"));

        SystemState ss = SystemState.LoadState();
        foreach(var mission in ss.missions)
        {
            if(mission.dayIndex == loadedGame.level && mission.missionIndex == loadedGame.game)
            {
                return true;
            }
        }

        return false;
    }
}

[System.Serializable]
public class Message
{
    public Character mailer;
    [SerializeField] public Date sendDate;
    public string text;
    public bool received;

    public Reward reward;

    public Message(Character mailer, string text)
    {
        this.mailer = mailer;
        this.text = text;
        this.received = false;
        this.sendDate = new Date(DateTime.Today);
        // Each new message carries 100 exp and 0 healths.
        this.reward = new Reward(100, 0);
    }

    /// <summary>
    /// Compares date, text and received flag; mailer and reward are ignored.
    /// </summary>
    public override bool Equals(object obj)
    {
        var m = obj as Message;
        return m != null &&
                m.sendDate == this.sendDate &&
               m.text == this.text &&
               m.received == this.received; 
    }
}

[System.Serializable]
public class Reward
{
    public int exp;
    public int healths;

    public Reward(int exp, int healths)
    {
        this.exp = exp;
        this.healths = healths;
    }

    public bool IsEmpty()
    {
        return exp == 0 && healths == 0;
    }
}

[System.Serializable]
public class Character
{
    public string characterName;
    public int sex;
    public int favoriteColor;
    public int hair;
    public int hairColor;
    public int face;
    public int bodyShape;
    public int bodyColor;

    public Character(string name)
    {
        this.characterName = name;
    }
}


[System.Serializable]
public class Date
{
    public int day;
    public int month;
    public int year;

    public Date(DateTime dateTime)
    {
        this.day = dateTime.Day;
        this.month = dateTime.Month;
        this.year = dateTime.Year;
    }

    public DateTime ToDateTime()
    {
        return new DateTime(year, month, day);
    }

    public bool IsNotDefined()
    {
        // A date with all three fields 0 counts as undefined; ToDateTime would throw on it,
        // because day and month 0 are out of range.
        return day == 0 && month == 0 && year == 0;
    }

    public override string ToString()
    {
        return day + "/" + month + "/" + year;
    }

    public override bool Equals(object obj)
    {
        var d = obj as Date;
        // The cast to object keeps the null test from going through the overloaded ==. Non-null
        // dates then compare by day, month and year.
        return (object)d != null && d == this;
    }

    public static bool operator ==(Date a, Date b)
    {
        return a.day == b.day && a.month == b.month && a.year == b.year;
    }

    public static bool operator !=(Date a, Date b)
    {
        return !(a == b);
    }
}

[System.Serializable]
public class MissionHistory
{ 
    public int dayIndex;
    public int missionIndex;
    public int score;

    public MissionHistory(int day, int mission, int score)
    {
        this.dayIndex = day;
        this.missionIndex = mission;
        this.score = score;
    }

    public override bool Equals(object obj)
    {
        var k = obj as MissionHistory;
        // Score is left out, so there is one history entry per day and mission pair.
        return k != null && (k.dayIndex == this.dayIndex && k.missionIndex == this.missionIndex);
    }
}
