/*
 * Runs the reward screen after a game. It reads the experience earned from PlayerPrefs and
 * animates the level bar through ExperienceFill, which also writes the new totals to the server.
 * Initialize first hides the labels and button and covers the screen; Exp reveals them once the
 * server stats arrive and the level animation ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EvvoVio.Network;
using DG.Tweening;
using TMPro;

public class ExpScene : MonoBehaviour
{
    [SerializeField] int expOnReplay;
    [SerializeField] TMP_Text expReceivedText;
    [SerializeField] ExperienceFill fill;
    [SerializeField] TMP_Text happyMessage;
    [SerializeField] UnityEngine.UI.Button continueButton;
    [SerializeField] TolkenUpdater tolkenUpdater;
    [SerializeField] TMP_Text replayText;
    void Start()
    {
        Initialize();
        StartCoroutine(Exp());
    }

    IEnumerator Exp()
    {
        LoadedGame loadedGame = JsonUtility.FromJson<LoadedGame>(PlayerPrefs.GetString("loadedGame", ""));
        int expAmount = PlayerPrefs.GetInt("exp");

        // The token is refreshed before any stats call.
        yield return tolkenUpdater.UpdateToken();
        expReceivedText.text = expAmount.ToString();
        
        // On a replay the amount is capped; for example, 500 earned with expOnReplay 100 grants
        // 100, which the replay panel shows.
        if (loadedGame.repeteco)
        {
            replayText.transform.parent.gameObject.SetActive(true);
            expAmount = Mathf.Clamp(expAmount, 0, expOnReplay);
            replayText.text = expAmount.ToString();
        }
        
        CoroutineWithData getUserInfo;
        // Repeats the stats request until it returns non-empty text.
        do 
        {
            getUserInfo = new CoroutineWithData(this, API.GetAccountStats()); 
            yield return getUserInfo.coroutine;
        } while(getUserInfo.result.ToString().Length < 1);
        
        UserInfo userInfo = JsonUtility.FromJson<UserInfo>(getUserInfo.result.ToString());

        Transitor.transitor.HideTransition(0.25f);
        fill.ShowLevel(userInfo);

        yield return new WaitForSeconds(.2f);
        expReceivedText.transform.DOScale(1, 0.25f);
        print("GAINED "+ expAmount);

        // LevelUpLoop adds expAmount, capped above on a replay, to the server xp.
        yield return fill.LevelUpLoop(userInfo, expAmount);

        happyMessage.transform.DOScale(1, 0.25f);
        continueButton.transform.DOScale(1, 0.25f);
        // Clearing the stored amount keeps the same experience from being granted twice.
        PlayerPrefs.SetInt("exp", 0);
    }

    IEnumerator LevelUpLoop(UserInfo info, int expReceived)
    {
        yield return fill.LevelUpLoop(info, expReceived);
        continueButton.transform.DOScale(1, 0.25f);
    }

    void Initialize()
    {
        Transitor.transitor.OpenTransition(0);
        expReceivedText.transform.DOScale(0,0);
        continueButton.transform.DOScale(0,0);
        happyMessage.transform.DOScale(0,0);
        FindObjectOfType<CharacterVisualization>().Show(UserState.LoadState());
    }

    public void OpenMainHub()
    {
        PlayerPrefs.SetInt("selected-section", 1);
        Transitor.TransiteTo("MainHub", 0.5f);
    }
}
