/*
 * Mission entry for one day. SetInfo copies the game and day, styles the button from the game, and
 * shows the completed icon. Play looks up the game's position in appData.gameOrder and launches it
 * with the day as the level, saving a LoadedGame as JSON in PlayerPrefs for the next scene.
 */
using DG.Tweening;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MissionButton : MonoBehaviour
{
    public App appData;
    public Image background;
    public TMP_Text header;
    public Image icon;
    public Image completedIcon;

    public Game game;
    public int dayIndex;

    public void SetInfo(DailyMission mission, int dayIndex)
    {
        this.game = mission.game;
        this.dayIndex = dayIndex;
        icon.sprite = mission.game.icon;
        background.color = mission.game.mainColor;
        header.text = mission.GetMissionDescription();

        completedIcon.gameObject.SetActive(IsCompleted());
    }

    public void Play()
    {
        OpenGame(appData.gameOrder.IndexOf(game), dayIndex);
    }

    public void OpenGame(int gameIndex, int levelIndex)
    {
        // The third argument records whether this mission is already done.
        LoadedGame loadgame = new LoadedGame(gameIndex, levelIndex, IsCompleted());
        PlayerPrefs.SetString("loadedGame", JsonUtility.ToJson(loadgame));

        print("REPETECO == " + loadgame.repeteco);

        // Day 0 of SMART_CRUSH goes to its tutorial scene instead of Loading.
        if (gameIndex == (int)GameType.SMART_CRUSH && levelIndex == 0)
        {
            Transitor.TransiteTo("foodCrushTutorial", 0.5f);
            return;
        }

        Transitor.TransiteTo("Loading", 0.5f);
    }

    public bool IsCompleted()
    {
        SystemState state = SystemState.LoadState();

        // A mission counts as done when a saved history entry matches both the day and this game's
        // position in gameOrder.
        int gameIndex = appData.gameOrder.IndexOf(game);
        foreach (var history in state.missions)
        {
            if (history.dayIndex != dayIndex) continue;
            if (history.missionIndex != gameIndex) continue;

            return true;
        }

        return false;
    }
}
