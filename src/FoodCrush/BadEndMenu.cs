/*
 * Shows the end-of-game panel for a lost round. Show plays the end sound, fills the background and
 * fades in the elements. It displays the coins worked out by the score manager, unlocks input in
 * two steps and stores that coin value as the exp preference. Each of the three navigation methods
 * hands a scene name to Transitor with a half-second duration.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FoodCrush
{
    public class BadEndMenu : MonoBehaviour
    {
        [Header("UI Elements")]
        [SerializeField] Text rewardText;
        [SerializeField] Image background;
        [SerializeField] Button button_menu, button_retry;
        [SerializeField] CanvasGroup elementsGroup;

        [Header("Animation Preferences")]
        [SerializeField] float timeToAppear = 0.5f;

        [Header("Managers")]
        SoundManager soundManager;
        ScoreManager scoreManager;

        // Start is called before the first frame update
        void Start()
        {
            soundManager = FindObjectOfType<SoundManager>();
            scoreManager = FindObjectOfType<ScoreManager>();
            // The buttons start locked so the player cannot leave before AppearAnimation has
            // written the exp preference.
            button_retry.interactable = false;
            button_menu.interactable = false;
        }

        public void Show()
        {
            // Start must have run first, since AppearAnimation uses the managers it finds.
            StartCoroutine(AppearAnimation());
        }

        IEnumerator AppearAnimation()
        {
            var finalScore = scoreManager.CalculateCoins();
            soundManager.PlayClip("end");
            background.DOFillAmount(1, timeToAppear);
            elementsGroup.DOFade(1, timeToAppear);
            rewardText.text = finalScore.ToString();

            // Waits out the tweens before the group takes clicks. The buttons wait a further half
            // second, so with the default 0.5 they unlock one second after Show.
            yield return new WaitForSeconds(timeToAppear);

            elementsGroup.interactable = true;
            elementsGroup.blocksRaycasts = true;
            yield return new WaitForSeconds(0.5f);

            button_menu.interactable = true;
            button_retry.interactable = true;
            PlayerPrefs.SetInt("exp", finalScore);
        }

        public void OpenMenu()
        {
            Transitor.TransiteTo("ExpScene", 0.5f);
        }

        public void BackToMenu()
        {
            Transitor.TransiteTo("MainHub", 0.5f);
        }

        public void Restart()
        {
            Transitor.TransiteTo("foodCrush", 0.5f);
        }
    }
}
