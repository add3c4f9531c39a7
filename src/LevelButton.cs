/*
 * A level selection button. SetInfo sets its label, lock icon and clickability, and OpenGame
 * stores the chosen game and level in PlayerPrefs before switching scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LevelButton : MonoBehaviour
{
    [SerializeField] private TMP_Text levelName;
    [SerializeField] private Image icon;
    public int levelIndex;
    public GameType game;
    int lastUnlockedLevel;
    
    public void SetInfo(int index, int gameType, bool locked, int lastUnlocked = -1)
    {
        levelIndex = index;
        game = (GameType)gameType;
        icon.gameObject.SetActive(locked);
        // Labels are one-based; for example, index 0 shows Fase 1.
        levelName.text = "Fase " + (index+1);
        GetComponent<Button>().interactable = !locked;
        lastUnlockedLevel = lastUnlocked;
    }

    public void OpenGame()
    {
        PlayerPrefs.SetString("loadedGame", JsonUtility.ToJson(new LoadedGame((int) game, levelIndex, false)));
        // With the default lastUnlocked of -1, no level index matches, so levelOfTheDay is 0.
        PlayerPrefs.SetInt("levelOfTheDay", lastUnlockedLevel == levelIndex ? 1 : 0);

        // The first Smart Crush level opens its tutorial scene instead of Loading.
        if(game == GameType.SMART_CRUSH && levelIndex == 0)
        {
            print("Opening Smart Crush Tutorial");
            Transitor.TransiteTo("foodCrushTutorial", 0.5f);
            return;
        }
        
        print("Opening Game::"+ game + " on level "+ levelIndex);
        Transitor.TransiteTo("Loading", 0.5f);
    }
}
