/*
 * Shows the exercise for the level stored in the saved game and offers a video link when one is
 * set. Completing the exercise opens the score screen with an award of 25, and that screen returns
 * to the hub.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ExerciseManager : MonoBehaviour {
    [SerializeField] private List<ExerciseData> exercises;
    [SerializeField] private TMP_Text title;
    [SerializeField] private TMP_Text description;
    [SerializeField] private ScoreScreen scoreScreen;
    [SerializeField] private GameObject openVideoButton;
    private int currentLevel;
    // Start is called before the first frame update
    public void Start() {
        Transitor.TransiteFrom();
        // The level comes from the JSON under loadedGame and is used directly as an index into
        // exercises, so it must be in range.
        currentLevel = JsonUtility.FromJson<LoadedGame>(PlayerPrefs.GetString("loadedGame")).level;

        title.text = exercises[currentLevel].title;
        description.text = exercises[currentLevel].description;

        print("URL: " + (exercises[currentLevel].url.Length > 2));
        // A URL of two characters or fewer counts as absent and hides the video button.
        openVideoButton.SetActive(exercises[currentLevel].url.Length > 2);
    }

    public void OpenVideo() {
        Application.OpenURL(exercises[currentLevel].url);
    }

    public void CompleteExercise() {
        StartCoroutine(scoreScreen.OpenScore(25));
    }

    public void BackToMenu() {
        PlayerPrefs.SetInt("selected-section", 1);
        Transitor.TransiteTo("MainHub", 0.5f);
    }
}
