/*
 * Asset grouping a titled list of quiz questions into one level.
 */
using System.Collections.Generic;
using EvvoVio.Games.HealthQuiz;
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Quiz/Level")]
public class QuizLevel : ScriptableObject {
    public string title;
    public List<Question> question;
}
