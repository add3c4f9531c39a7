/*
 * Loads the user's stats when the hub opens, keeps them in the static lastUserInfo and in the
 * local SystemState, and refreshes the hub UI before lifting the transition. It then checks for
 * company access requests and opens AccessRequestWindow for the latest one. SendChangesToServer
 * uploads lastUserInfo while section changes are blocked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EvvoVio.Network;
using TMPro;

public class MainHub : MonoBehaviour
{
    public static UserInfo lastUserInfo;
    public Generator generator;

    void Start()
    {
        StartCoroutine(NetworkPreparation());
    }

    private IEnumerator NetworkPreparation()
    {
        Transitor.transitor.OpenTransition(0);
        CoroutineWithData cd = new CoroutineWithData(this, API.GetAccountStats());
        yield return cd.coroutine;
        // lastUserInfo is shared with ExperienceFill, which reads it in ReceiveExp and replaces it
        // after saving.
        lastUserInfo = JsonUtility.FromJson<UserInfo>(cd.result.ToString());

        SaveUserInfo(lastUserInfo);

        // These UI updates run only after the stats are stored.
        FindObjectOfType<UserInformation>().UpdateInfo(); 
        FindObjectOfType<SectionManager>().Initialize();
        FindObjectOfType<ExperienceFill>().ShowLevel(lastUserInfo);
        FindObjectOfType<IMC>().UpdateValue();
        UpdateCharacterVisualizations();
        Transitor.transitor.HideTransition(0.25f);

        yield return CheckAccessRequest();
    }

    public void SendChangesToServer()
    {
        StartCoroutine(Server());
    }

    private IEnumerator Server()
    {
        // Section changes stay blocked from before the upload until the overlay hides.
        SectionManager.canChangeSection = false;
        FindObjectOfType<ConnectionLoading>().Show();
        CoroutineWithData cd = new CoroutineWithData(this, API.SetAccountStats(JsonUtility.ToJson(lastUserInfo)));
        yield return cd.coroutine;
        FindObjectOfType<ConnectionLoading>().SetSuccess(true);
        yield return new WaitForSeconds(0.25f);
        FindObjectOfType<ConnectionLoading>().Hide();
        SectionManager.canChangeSection = true;
    }

    IEnumerator CheckAccessRequest()
    {
        CoroutineWithData cd = new CoroutineWithData(this, API.GetNotification());
        yield return cd.coroutine;
        
        string res = cd.result.ToString();
        // Drops the first and last characters of the reply, for example the brackets around
        // [{...},{...}].
        res = res.Substring(1, res.Length -2);
        res = GetLastAccessRequest(res);
        AccessRequest ar = JsonUtility.FromJson<AccessRequest>(res);
        if(ar != null)
        {
            FindObjectOfType<AccessRequestWindow>().SetRequest(ar);
            FindObjectOfType<AccessRequestWindow>().GetComponent<Window>().Close(0);
            FindObjectOfType<AccessRequestWindow>().GetComponent<Window>().Open();
        }
    }

    void UpdateCharacterVisualizations()
    {
        foreach (CharacterVisualization cv in FindObjectsOfType<CharacterVisualization>())
        {
            cv.Show(UserState.LoadState());
        }
    }

    void SaveUserInfo(UserInfo info)
    {
        SystemState ss = SystemState.LoadState();
        ss.userInfo = info;
        ss.SaveState();
    }

    /// <summary>
    /// Splitting on '{' and putting it back returns the last object; for example, {a:1},{a:2} gives
    /// {a:2}. This holds only for objects with no nested braces, and empty input gives an empty
    /// string.
    /// </summary>
    string GetLastAccessRequest(string res)
    {
        if(res.Length < 1)
        {
            return "";
        }
        string[] vetor = res.Split('{');
        for(int i = 0; i < vetor.Length; i++)
        {
            vetor[i] = "{" + vetor[i];
        }
        return vetor[vetor.Length-1];
    }
}
