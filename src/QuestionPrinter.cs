/*
 * Writes a list of quiz questions as indented JSON to questions.txt in the persistent data folder,
 * replacing any earlier file. Each question is turned into its SimpleQuestion form inside the
 * QuestionList wrapper, since JsonUtility cannot serialize a bare list at top level.
 */
using EvvoVio.Games.HealthQuiz;
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuestionPrinter : MonoBehaviour {
    public void Print(List<Question> questions) {
        String path = Application.persistentDataPath + "/questions.txt";
        var jsonList = new QuestionList(questions);
        var jsonText = JsonUtility.ToJson(jsonList, true);
        System.IO.File.WriteAllText(path, jsonText);
    }
}

[Serializable]
public class QuestionList {
    [SerializeField]
    public List<SimpleQuestion> questionList = new List<SimpleQuestion>();

    public QuestionList(List<Question> questions) {
        foreach (var question in questions)
            questionList.Add(question.GetSimpleQuestion());
    }
}

[Serializable]
public class Quest {
    public string quest;
    public List<string> ans;
    public int correctAns;
    public Quest() { }
}
