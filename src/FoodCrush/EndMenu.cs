/*
 * Shows the end-of-game panel for a finished round. It feeds the score manager's slices and coin
 * total into a pizza graph, animates the panel in, unlocks the button and stores the coins as exp.
 * It then reads the level and game just played from the loadedGame preference and asks the
 * challenge list for that pair's target score. If the target is reached, it records the mission
 * through SystemState and stores whether the mission was new.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FoodCrush
{
    public class EndMenu : MonoBehaviour
    {
        [Header("UI Elements")]
        [SerializeField] Text rewardText;
        [SerializeField] Image background;
        [SerializeField] Button button;
        [SerializeField] CanvasGroup elementsGroup;
        [SerializeField] PPizzaGraph pizzaGraph;

        [Header("Animation Preferences")]
        [SerializeField] float timeToAppear = 0.5f;

        [Header("Managers")]
        SoundManager soundManager;
        ScoreManager scoreManager;

        public App appData;
        public ChallengeListData challengeListData;

        // Start is called before the first frame update
        void Start()
        {
            soundManager = FindObjectOfType<SoundManager>();
            scoreManager = FindObjectOfType<ScoreManager>();
            button.interactable = false;
        }

        public void Show()
        {
            StartCoroutine(AppearAnimation());
        }

        IEnumerator AppearAnimation()
        {
            yield return new WaitForEndOfFrame();

            var finalScore = scoreManager.CalculateCoins();
            pizzaGraph.InitializeGraph(scoreManager.GetSlices());

            pizzaGraph.Show(finalScore);

            soundManager.PlayClip("end");
            background.DOFillAmount(1, timeToAppear);
            elementsGroup.DOFade(1, timeToAppear);

            yield return new WaitForSeconds(timeToAppear);

            elementsGroup.interactable = true;
            elementsGroup.blocksRaycasts = true;
            yield return new WaitForSeconds(0.5f);

            button.interactable = true;
            PlayerPrefs.SetInt("exp", finalScore);

            // Level and game come from the loadedGame preference as JSON. They pick the target
            // score and the mission entry below.
            var loadedGame = JsonUtility.FromJson<LoadedGame>(PlayerPrefs.GetString("loadedGame", ""));

            var targetScore = challengeListData.GetTargetScore(loadedGame.level, loadedGame.game);

            print("FINAL/TARGET::" + finalScore + "/" + targetScore);

            // Reaching the target exactly counts as a pass: a score of 120 against a target of 120
            // completes the mission.
            if (finalScore >= targetScore)
            {
                var isNew = SystemState.CompleteMission(loadedGame.game, loadedGame.level);
                // Stores 1 only when this level and game pair was not yet in the history;
                // replaying a cleared mission stores 0.
                PlayerPrefs.SetInt("completedMission", isNew ? 1 : 0);
            }
        }
    }
}
