/*
 * User header: UpdateInfo reads MainHub.lastUserInfo and shows the first word of nome, the moeda
 * value, nivel plus one, and xp as a fraction of the next level's requirement. ReceiveHealths
 * raises moeda locally, updates the text, then sends the new total to the server.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using EvvoVio.Network;

public class UserInformation : MonoBehaviour
{
    [SerializeField] TMP_Text userName;
    [SerializeField] TMP_Text userLevelNumber;
    [SerializeField] TMP_Text userHealths;
    [SerializeField] LevelIndicator levelIndicator;

    public void UpdateInfo()
    {
        userName.text = MainHub.lastUserInfo.nome.Split(' ')[0];
        userHealths.text = "$ " + MainHub.lastUserInfo.moeda;
        // A nivel of "0" shows as level 1; every value is read with int.Parse, which throws on
        // text that is not a number.
        userLevelNumber.text = "Nível " + (int.Parse(MainHub.lastUserInfo.nivel) + 1);

        int expRequired = LevelUpManager.GetExperienceRequiredTo(int.Parse(MainHub.lastUserInfo.nivel) + 1);
        levelIndicator.SetExperience((float) int.Parse(MainHub.lastUserInfo.xp) / expRequired);
    }

    public void ReceiveHealths(int healths)
    {
        StartCoroutine(ReceiveHealthsCoroutine(healths));
    }

    IEnumerator ReceiveHealthsCoroutine(int healths)
    {
        int lastCoin = int.Parse(MainHub.lastUserInfo.moeda);
        // The total is sent, not the increment: with 10 coins and 5 healths, the server receives
        // 15.
        string coin = JsonUtility.ToJson(new Coin(lastCoin + healths));

        MainHub.lastUserInfo.moeda = (lastCoin + healths).ToString();
        userHealths.text = "$ " + MainHub.lastUserInfo.moeda;

        CoroutineWithData cd = new CoroutineWithData(this, API.SetCoinsStats(coin));
        yield return cd.coroutine;
    }
}
