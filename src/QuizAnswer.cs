/*
 * Answer button for one option: it shows a letter and the text, passes its index to QuestionPhase
 * on the first press only, and turns green or red when the results are shown.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class QuizAnswer : MonoBehaviour {
    [SerializeField] private TMP_Text answerLetter;
    [SerializeField] private TMP_Text text;
    public int index;
    bool answered;

    public void SetAnswer(string answerText, int index) {
        this.index = index;
        answerLetter.text = LetterByIndex(index).ToString();
        text.text = answerText;
    }

    public void Answer() {
        if (!answered)
            FindObjectOfType<QuestionPhase>().Answer(index);
        answered = true;
    }

    public void SetState(bool correct) {
        if (correct)
            GetComponent<Image>().color = Color.green;
        else
            GetComponent<Image>().color = Color.red;
    }

    private char LetterByIndex(int index) {
        // Only indices 0 to 4 have a letter, mapping to a through e.
        return "abcde"[index];
    }
}
