/*
 * Drives the quiz's closing panel by fading its CanvasGroup with DOTween and filling the result
 * texts from QuizManager's static score. Show is the normal finish after every question,
 * ShowBadResult is the time-out path that hides the menu button and reloads the quiz scene after
 * three seconds, and End stores experience in PlayerPrefs before moving on.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EndPhase : MonoBehaviour {
    [SerializeField] private TMP_Text comment;
    [SerializeField] private TMP_Text result;
    [SerializeField] private GameObject menuButton;
    public void Show() {
        // Stops the countdown so it cannot run out while results are shown; a QuizTimer must exist
        // in the scene.
        FindObjectOfType<QuizTimer>().StopTimer();
        menuButton.SetActive(true);
        var canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.DOFade(1, 0.5f);
        // The fade is animated, but input is enabled at once, so buttons respond before the panel
        // is fully visible.
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;

        result.text = $"Você conseguiu acertar {QuizManager.currentScore} perguntas de {QuizManager.QUESTIONS_PER_GAME}.";
        comment.text = GetCommentByScore();
    }

    public void ShowBadResult() {
        menuButton.SetActive(false);
        var canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.DOFade(1, 0.5f);
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;

        result.text = "O tempo acabou...";
        comment.text = "Na próxima vez tente responder mais rápido as perguntas.";
        StartCoroutine(ResetGame());
    }

    public void Hide() {
        var canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.DOFade(0, 0.5f);
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }

    string GetCommentByScore() {
        // Each question adds at most one point, so scores run from 0 to QUESTIONS_PER_GAME; any
        // other value gets the default text.
        switch(QuizManager.currentScore) {
            case 0: return "Não foi dessa vez... Mas é errando que se aprende. Com certeza na próxima você irá melhor";
            case 1: return "Podia ser pior... Isso quer dizer que você só precisa treinar um pouco mais. Vamos lá!";
            case 2:
            case 3: return "Não fique triste. Com esse resultado te garante que sabe mais que a maior parte das pessoas.";
            case 4:
            case 5: return "Okay, isso é impressionante. Você é praticamente um Expert da área!";
        }
        return "Muito bom!";
    }

    public void End() {
        // Experience is score times EXP_PER_CORRECT_ANSWER, so 3 correct answers give 180; this
        // overwrites the key rather than adding to it.
        PlayerPrefs.SetInt("exp", QuizManager.currentScore * QuizManager.EXP_PER_CORRECT_ANSWER);
        Transitor.TransiteTo("ExpScene", 0.5f);
    }

    private IEnumerator ResetGame()
    {
        // Keeps the time-out message on screen for three seconds before reloading the quiz scene.
        yield return new WaitForSeconds(3);
        Transitor.TransiteTo("NewHealthQuiz", 0.5f);
    }
}
