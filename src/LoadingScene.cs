using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Linq;

public class LoadingScene : MonoBehaviour
{
    public App app;
    [SerializeField] private TMP_Text gameName;
	[SerializeField] private TMP_Text eveHint;
    [SerializeField] private EveHints hints;
    
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Routine());    
    }

    /// <summary>
    /// Shows the game title and a hint for five seconds, then loads the scene of the game chosen in
    /// "loadedGame".
    /// </summary>
    IEnumerator Routine()
    {
        Transitor.TransiteFrom();


        LoadedGame loadedGame = JsonUtility.FromJson<LoadedGame>(PlayerPrefs.GetString("loadedGame"));

		eveHint.text = hints.hints[Random.Range(0, hints.hints.Count)];
        // loadedGame.game indexes gameOrder, so it must match the GameType value stored by
        // LevelButton.
        gameName.text = app.gameOrder[loadedGame.game].title;
		
        yield return new WaitForSeconds(5);

        Transitor.TransiteTo(app.gameOrder[loadedGame.game].sceneName);
    }
}
