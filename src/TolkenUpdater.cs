/*
 * Replays the saved login through API.Login to refresh the stored token, then prints the last
 * value the login yielded. With no saved login it sends empty credentials.
 */
using EvvoVio.Network;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TolkenUpdater : MonoBehaviour
{
    public IEnumerator UpdateToken()
    {
        string login = PlayerPrefs.GetString("lastLoginInfo", JsonUtility.ToJson(new LoginInfo("", "", false)));

        var coroutineWithData = new CoroutineWithData(this, API.Login(login));
        yield return coroutineWithData.coroutine;

        print(coroutineWithData.result);
    }
}
