/*
 * End-of-exercise screen. OpenScore fades the panel in, shows the award, plays the fireworks, then
 * runs ReceiveHealths and returns to the hub. ReceiveHealths marks the saved game's mission
 * complete when the award meets the challenge target, then adds the award to the account's coins
 * through two API calls run in order.
 */
using DG.Tweening;
using EvvoVio.Network;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ScoreScreen : MonoBehaviour {
    [SerializeField] private RectTransform healthsRect;
    [SerializeField] private TMP_Text scoreText;
    [SerializeField] private CanvasGroup canvasGroup;

    public ChallengeListData challengeListData;
    public List<Animator> particles;

    public IEnumerator OpenScore(int healths) {
        canvasGroup.DOFade(1, 0.25f);
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;

        healthsRect.GetChild(0).gameObject.GetComponent<TMP_Text>().text = healths.ToString();
        // Slides the award panel 1280 units down from wherever it currently sits.
        healthsRect.DOAnchorPosY(healthsRect.anchoredPosition.y - 1280, 0.5f);

        yield return new WaitForSeconds(0.5f);
        yield return FireworkAnimation();
        yield return ReceiveHealths(healths);

        PlayerPrefs.SetInt("selected-section", 1);
        Transitor.TransiteTo("MainHub", 0.5f);
    }

    private IEnumerator ReceiveHealths(int healths) {
        LoadedGame loadedGame = JsonUtility.FromJson<LoadedGame>(PlayerPrefs.GetString("loadedGame", ""));
        int challengeScore = challengeListData.GetTargetScore(loadedGame.level, loadedGame.game);
        print("T/C: " + challengeScore + "/" + healths);
        // With a target of 20 and an award of 25 the mission completes; completedMission records
        // whether that completion was new.
        if (healths >= challengeScore) {
            var isNew = SystemState.CompleteMission(loadedGame.game, loadedGame.level, 0);
            PlayerPrefs.SetInt("completedMission", isNew ? 1 : 0);
        }
        var rot = new CoroutineWithData(this, API.GetAccountStats());
        yield return rot.coroutine;

        // The balance arrives as the string field moeda, is parsed and has the award added, so 100
        // plus 25 sends 125.
        var currentCoins = new Coin(int.Parse(JsonUtility.FromJson<UserInfo>(rot.result.ToString()).moeda) + healths);
        rot = new CoroutineWithData(this, API.SetCoinsStats(JsonUtility.ToJson(currentCoins)));
        yield return rot.coroutine;
        print(rot.result);
    }

    private IEnumerator FireworkAnimation() {
        // Each firework starts 0.1 s after the previous one, and all of them are destroyed 0.2 s
        // after the last one starts.
        foreach (var p in particles) {
            p.gameObject.SetActive(true);
            p.Play("firework");
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(0.2f);
        foreach (var p in particles) {
            Destroy(p.gameObject, 0.01f);
        }
    }
}
