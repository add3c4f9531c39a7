/*
 * Presents one quiz question at a time. ShowQuestion fills the text, spawns an answer button per
 * option, and waits until QuizAnswer reports a choice through Answer or the shared QuizTimer runs
 * out. After a choice it pauses the timer, updates QuizManager's static score and colours every
 * button; on time-out it hides itself and hands over to EndPhase's bad result.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class QuestionPhase : MonoBehaviour {
    [Header("UI Elements")]
    [SerializeField] private RectTransform questionRect;

    [Header("Content")]
    [SerializeField] private TMP_Text scoreText;
    [SerializeField] private TMP_Text questionText;
    [SerializeField] private TMP_Text questionNumber;

    [Header("Answer")]
    [SerializeField] private GameObject answerPrefab;
    [SerializeField] private Transform answerRoot;

    private EvvoVio.Games.HealthQuiz.Question currentQuestion;
    private int answerChoosen = -1;

    public IEnumerator ShowQuestion(EvvoVio.Games.HealthQuiz.Question question, int index) {
        var timer = FindObjectOfType<QuizTimer>();

        // Show also clears the previous question's buttons, so it runs before the new ones are
        // spawned.
        Show();
        timer.SetPause(false);

        currentQuestion = question;
        answerChoosen = -1;
        questionText.text = question.question;
        // Shown one-based, so index 0 reads 1/5.
        questionNumber.text = index + 1 + "/" + QuizManager.QUESTIONS_PER_GAME;
        for (int i = 0; i < question.answers.Count; ++i) {
            var answer = Instantiate(answerPrefab, answerRoot);
            answer.GetComponent<QuizAnswer>().SetAnswer(question.answers[i], i);
        }

        // Polls once per frame; answerChoosen stays -1 until a button calls Answer.
        while(answerChoosen == -1 && !timer.finished) {
            yield return null;
        }

        if (timer.finished) {
            Hide();
            FindObjectOfType<EndPhase>().ShowBadResult();
            yield break;
        }
        else
            FindObjectOfType<QuizTimer>().SetPause(true);

        // Answer indices are positions in question.answers and are compared with correctAnswer.
        if (answerChoosen == currentQuestion.correctAnswer)
            QuizManager.currentScore++;

        for (int i = 0; i < question.answers.Count; ++i)
            answerRoot.GetChild(i).GetComponent<QuizAnswer>().SetState(i == currentQuestion.correctAnswer);

        // Keeps the coloured result visible for a second, then waits out the half-second fade
        // before the next question starts.
        yield return new WaitForSeconds(1.0f);
        Hide();
        yield return new WaitForSeconds(0.5f);
    }

    public void Show() {
        var canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.DOFade(0, 0);
        canvasGroup.DOFade(1, 0.5f);
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;

        scoreText.text = $"{QuizManager.currentScore} de {QuizManager.QUESTIONS_PER_GAME}";

        // Snaps the panel 720 units left, then slides it back in; Hide slides it out to the right.
        questionRect.DOAnchorPosX(-720, 0);
        questionRect.DOAnchorPosX(0, 0.5f);

        for (int i = answerRoot.childCount - 1; i >= 0; --i)
            Destroy(answerRoot.GetChild(i).gameObject);

    }

    public void Hide() {
        var canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.DOFade(0, 0.5f);
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
        questionRect.DOAnchorPosX(720, 0.5f);
    }

    public void Answer(int index) {
        answerChoosen = index;
    }
}
