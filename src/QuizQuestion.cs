/*
 * Asset for a quiz question with its type, its answer options and the index of the correct one.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Quiz/Question")]
public class QuizQuestion : ScriptableObject {
    public string question;
    public QuestionType type;
    public List<string> possibleAnswers;
    public int correctAnswerIndex;
}
