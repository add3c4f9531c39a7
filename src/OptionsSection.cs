/*
 * Options screen. OnShow reflects the saved music and sound volumes, the challenge dates and the
 * notification status. The volume toggles switch between 0 and 5, save the state, and push the
 * level to every VolumeManager. ResetProgress clears the local mission history and restarts the
 * challenge today. A coroutine then zeroes coins, xp and level locally and on the server behind a
 * loading overlay.
 */
using EvvoVio.Network;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OptionsSection : Section
{
    public Generator generator;

    public GameObject musicButtonIcon;
    public GameObject sfxButtonIcon;

    public TMP_Text notificationStatus;
    public TMP_Text challengeDescriptionText;

    protected override void OnShow()
    {
        SystemState state = SystemState.LoadState();
        musicButtonIcon.SetActive(state.musicVolume > 0);
        sfxButtonIcon.SetActive(state.sfxVolume > 0);

        challengeDescriptionText.text = GenerateChallengeDescription();
        UpdateNotificationStatus();
    }

    public void LogOff()
    {
        // If a saved login record exists, its autoLogin is switched off before the record is
        // written back.
        var info = JsonUtility.FromJson<LoginInfo>(PlayerPrefs.GetString("lastLoginInfo"));
        if (info != null)
        {
            info.autoLogin = false;
        }
        PlayerPrefs.SetString("lastLoginInfo", JsonUtility.ToJson(info));

        Transitor.TransiteTo("Login", 0.5f);
    }

    public void ToggleMusicVolume()
    {
        SystemState state = SystemState.LoadState();
        if (state.musicVolume > 0)
        {
            state.musicVolume = 0;
        }
        else
        {
            // Any nonzero volume counts as on, and turning it on always sets 5 rather than
            // restoring an earlier level.
            state.musicVolume = 5;
        }

        state.SaveState();
        musicButtonIcon.SetActive(state.musicVolume > 0);

        foreach (var manager in FindObjectsOfType<VolumeManager>())
        {
            manager.SetVolume(state.musicVolume, MusicType.MUSIC);
        }
    }

    public void ToggleSfxVolume()
    {
        SystemState state = SystemState.LoadState();
        if (state.sfxVolume > 0)
        {
            state.sfxVolume = 0;
        }
        else
        {
            state.sfxVolume = 5;
        }

        state.SaveState();
        sfxButtonIcon.SetActive(state.sfxVolume > 0);

        foreach (var manager in FindObjectsOfType<VolumeManager>())
        {
            manager.SetVolume(state.sfxVolume, MusicType.SFX);
        }
    }

    void UpdateNotificationStatus()
    {
        notificationStatus.text = NotificationAPI.GetStatus();
    }

    public void RescheduleNotifications()
    {
        NotificationAPI.CancelAll();
        NotificationAPI.AskPermitions();
        NotificationAPI.Initialize();
    }

    public void GenerateMessage()
    {
        SystemState state = SystemState.LoadState();

        // Unlike MapSection, which uses SystemState.SendMessage, this appends the message to the
        // saved list directly and then saves.
        state.messages.Add(generator.GenerateMessage(0.25f));

        state.SaveState();
    }

    public void OpenResetConfirmation()
    {
        FindObjectOfType<ConfirmResetWindow>().Open();
    }

    public void ResetProgress()
    {
        SystemState state = SystemState.LoadState();

        state.missions = new List<MissionHistory>();
        // Restarting today makes MapSection's current day 0 and moves the displayed end date 21
        // days ahead.
        state.challengeBeggining = new Date(DateTime.Today);
        state.SaveState();

        // Local state is saved before the server calls begin, so it stays reset even if those
        // calls fail.
        StartCoroutine(ResetInfoOnServer());
    }

    public IEnumerator ResetInfoOnServer()
    {
        ConnectionLoading cl = FindObjectOfType<ConnectionLoading>();
        cl.Show();

        // The local values are zeroed before the requests, so UserInformation.UpdateInfo shows
        // zero whatever the server replies.
        MainHub.lastUserInfo.xp = "0";
        MainHub.lastUserInfo.nivel = "0";
        MainHub.lastUserInfo.moeda = "0";

        string coin = JsonUtility.ToJson(new Coin(0));
        string xp = JsonUtility.ToJson(new Xp(0));
        string level = JsonUtility.ToJson(new Level(0));

        // The requests run one after another; each yield waits for one to finish before the next
        // starts.
        CoroutineWithData coinRequest = new CoroutineWithData(this, API.SetCoinsStats(coin));
        yield return coinRequest.coroutine;
        CoroutineWithData xpRequest = new CoroutineWithData(this, API.SetXpStats(xp));
        yield return xpRequest.coroutine;
        CoroutineWithData levelRequest = new CoroutineWithData(this, API.SetLevelStats(level));
        yield return levelRequest.coroutine;

        print("COIN: " + coinRequest.result);
        print("XP: " + xpRequest.result);
        print("GENERAL: " + levelRequest.result);

        FindObjectOfType<UserInformation>().UpdateInfo();

        // A failed call leaves an empty reply, and the server keeps the old progress.
        cl.SetSuccess(!string.IsNullOrEmpty((string)coinRequest.result) && !string.IsNullOrEmpty((string)xpRequest.result) && !string.IsNullOrEmpty((string)levelRequest.result));
        yield return new WaitForSeconds(0.5f);
        cl.Hide();

        challengeDescriptionText.text = GenerateChallengeDescription();
    }

    string GenerateChallengeDescription()
    {
        System.DateTime start = SystemState.LoadState().challengeBeggining.ToDateTime();
        System.DateTime end = start.AddDays(MapSection.CHALLENGE_LENGTH_DAY);

        // Dates are written as day/month/year without zero padding; with the 21-day span, a start
        // on the 1st of a month ends on the 22nd.
        string startText = start.Day + "/" + start.Month + "/" + start.Year;
        string endText = end.Day + "/" + end.Month + "/" + end.Year;

        return "Início: " + startText + "\nFinal: " + endText;
    }
}
