/*
 * Runs a timed multiple-choice quiz whose questions come from a level picked by the saved
 * "loadedGame" record. Start wraps the saved level into the levels list and shows the intro.
 * StartQuiz then calls ShowQuestion, which builds one button per answer, and either the Update
 * timer or a button click leads to Correct or Wrong. NextQuestion, called from outside this class,
 * ends the quiz once the question index passes the level's last question. EndQuiz stores the
 * earned experience in PlayerPrefs and marks the mission complete when the score meets the
 * challenge target.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace EvvoVio.Games.HealthQuiz
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "Question")]
    public class Question : ScriptableObject
    {
        [SerializeField] public string question;
        [SerializeField] public List<string> answers;
        [Tooltip("The answer the player must select to proceed. First question = 0, second = 1, etc.")]
        [SerializeField] public int correctAnswer;

        [Tooltip("The text that shows up when the user selects \"Learn More\".")]
        [SerializeField] public string trivia;

        public SimpleQuestion GetSimpleQuestion()
        {
            return new SimpleQuestion(this);
        }
    }

    [System.Serializable]
    public class SimpleQuestion
    {
        public string question;
        public List<string> ans;
        public int correctAnswer;

        public SimpleQuestion(Question q) 
        {
            this.question = q.question;
            // Copies the list reference, not its items, so the SimpleQuestion and the Question
            // share one answers list.
            this.ans = q.answers;
            this.correctAnswer = q.correctAnswer;
        }
    }


    public class QuizManager : MonoBehaviour
    {
        [Header("Intro Settings")]
        public GameObject introScreen;
        public CanvasGroup group;
        
        [Header("Questions Settings")]
        public TMP_Text question;
        public Transform answerParent;
        public TMP_Text introText;
        public GameObject answerPrefab;

        /// <summary>
        /// The order must match the Phase enum's values, since OpenNewPhase and the rest index this
        /// list with (int)phase.
        /// </summary>
        public List<QuizPhase> phases;
        public Phase currentPhase;
        
        public TMP_Text wrongScreenText;
        public TMP_Text currentScore;

        public Image fillImage;
        public int questionTime;


        public List<Question> possibleQuestions;

        public List<QuizLevel> levels;
        /// <summary>
        /// Seconds left for the current question; it counts down from questionTime while choosing
        /// is true.
        /// </summary>
        private float auxTimer;

        private bool choosing;
        private int selectedQuestion;
        private int correctAnswers;
        private int correctAnswersInRow;
        /// <summary>
        /// Longest streak so far; it is updated only in Wrong, before the streak resets.
        /// </summary>
        private int maxCorrectAnswerInRow;
        private List<bool> selectedQuestions;
        [SerializeField] private int currentLevel;
        [SerializeField] private int currentQuestion;

        /// <summary>
        /// Set by StartQuiz; until then, Escape returns to the hub.
        /// </summary>
        private bool begin = false;

        [Header("Results Settings")]
        public GameObject resultsScreen;
        public TMP_Text evaluationText;

        public int expPerAnswer;
        public ChallengeListData challengeListData;

        void Start()
        {
            QuestionPrinter printer = FindObjectOfType<QuestionPrinter>();

            printer.Print(possibleQuestions);

            Transitor.TransiteFrom();
            int savedLevel = JsonUtility.FromJson<LoadedGame>(PlayerPrefs.GetString("loadedGame")).level;
            // The modulo wraps levels past the end of the list. For example, saved level 4 with 3
            // levels uses index 1, while the intro still shows "FASE 5".
            this.currentLevel = savedLevel % this.levels.Count;

            introText.text = "FASE " + (savedLevel + 1) + "\n" + levels[this.currentLevel].title;

            Intro();
        }

        void Update()
        {
            if (!begin && Input.GetKeyDown(KeyCode.Escape))
                BackToMenu();

            if (choosing)
            {
                UpdateTimer();
                // Timing out counts as a wrong answer. Clearing choosing first stops Wrong from
                // firing again on the next frame.
                if(this.auxTimer <= 0)
                {
                    choosing = false;
                    Wrong();
                }
            }
        }

        void Intro()
        {
            this.CloseAllPhases();
            OpenNewPhase(Phase.INTRO);
            ShowScore();
        }

        public void BackToMenu()
        {
            Transitor.TransiteTo("MainHub", 0.5f);
        }

        private void OpenNewPhase(Phase phase)
        {
            // The fade is skipped when reopening the same phase, so it is not hidden while being
            // shown again.
            if (this.currentPhase != phase)
            {
                phases[(int)this.currentPhase].Disappear(0.5f);
            }
            phases[(int)phase].Appear();
            this.currentPhase = phase;
        }

        private void CloseAllPhases()
        {
            // A zero duration hides every phase at once with no tween, so Intro starts from a
            // blank screen.
            foreach (QuizPhase p in phases)
            {
                p.Disappear(0);
            }
        }

        private void ShowScore() 
        {
            currentScore.text = "Perguntas Corretas: " + this.correctAnswers + "/" + levels[this.currentLevel].question.Count;
        }

        void UpdateTimer() 
        {
            auxTimer -= Time.deltaTime;
            // The fill shows the remaining share; for example, 2.5 of 10 seconds left gives 0.25.
            fillImage.fillAmount = auxTimer / this.questionTime;
        }

        public void StartQuiz() 
        {
            begin = true;
            auxTimer = questionTime;
            ShowQuestion();
        }

        public void NextQuestion()
        {
            this.choosing = true;
            // choosing is set before the end check. EndQuiz clears it again so the timer does not
            // run on the results screen.
            this.currentQuestion++;
            // With 5 questions, indices 0 to 4 are shown, and advancing to 5 ends the quiz.
            if(this.currentQuestion >= this.levels[this.currentLevel].question.Count) 
            {
                EndQuiz();
                return;
            }
            ShowQuestion();
        }

        public void ShowQuestion() 
        {
            this.choosing = true;
            this.OpenNewPhase(Phase.QUESTION);
            auxTimer = questionTime;
            question.text = "Q" + (this.currentQuestion + 1) + ":" + this.levels[this.currentLevel].question[this.currentQuestion].question;
            
            // GetComponentsInChildren includes answerParent's own Transform, which the check
            // keeps; everything beneath it is destroyed to clear the old buttons.
            foreach (Transform t in answerParent.GetComponentsInChildren<Transform>())
            {
                if (t != answerParent)
                    Destroy(t.gameObject);
            }

            for (int i = 0; i < this.levels[this.currentLevel].question[this.currentQuestion].answers.Count; i++)
            {
               GameObject obj = Instantiate(this.answerPrefab);
               obj.GetComponentInChildren<TMP_Text>().text = this.levels[this.currentLevel].question[this.currentQuestion].answers[i];
               obj.transform.SetParent(answerParent,false);

                // Copying i to a local gives each listener its own index. The loop variable alone
                // is shared, so every button would report the final count.
                int answerIndex = i;
               obj.GetComponent<Button>().onClick.AddListener(() => SelectAnswer(answerIndex));
            }
        }

        public void SelectAnswer(int selected)
        {
            choosing = false;
            print("SELECTED OPTION::" + selected);
            if (selected == this.levels[this.currentLevel].question[this.currentQuestion].correctAnswer)
            {
                Correct();
            }
            else
            {
                Wrong();
            }
        }

        private void Correct()
        {
            this.correctAnswers++;
            this.correctAnswersInRow++;
            this.ShowScore();
            OpenNewPhase(Phase.CORRECT);
        }

        private void Wrong()
        {
            if (this.correctAnswersInRow > this.maxCorrectAnswerInRow) 
            {
                this.maxCorrectAnswerInRow = this.correctAnswersInRow;
            }
            this.correctAnswersInRow = 0;
            this.wrongScreenText.text = "A resposta certa era " + this.levels[this.currentLevel].question[this.currentQuestion].answers[this.levels[this.currentLevel].question[this.currentQuestion].correctAnswer] + ".";
            OpenNewPhase(Phase.WRONG);
        }

        private void EndQuiz()
        {
            OpenNewPhase(Phase.END);
            choosing = false;
            // For example, 3 correct at 10 per answer stores 30 under "exp", replacing any earlier
            // value.
            int exp = this.correctAnswers * expPerAnswer;
            PlayerPrefs.SetInt("exp", exp);
            // The plural suffix is added only for more than one correct answer.
            string s = correctAnswers > 1 ? "s" : "";
            evaluationText.text = "Você acertou " + this.correctAnswers + " pergunta" + s + " e ganhou " + exp + " pontos de Experiência!";

            LoadedGame lg = JsonUtility.FromJson<LoadedGame>(PlayerPrefs.GetString("loadedGame", ""));

            int targetScore = challengeListData.GetTargetScore(lg.level, lg.game);

            // CompleteMission's result says whether this completion is new; 1 or 0 is stored under
            // "completedMission".
            if (correctAnswers >= targetScore)
            {
                bool isNew = SystemState.CompleteMission(lg.game, lg.level, 0);
                PlayerPrefs.SetInt("completedMission", isNew ? 1 : 0);
            }
        }

        public void EndGame() 
        {
            PlayerPrefs.SetInt("selected-section", 1);
            Transitor.TransiteTo("ExpScene", 0.5f);
        }
    }
}
