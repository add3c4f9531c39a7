/*
 * Keeps a per-account profile as JSON: the avatar, play counts, body measurement lists and owned
 * clothing, loaded and saved whole each time. LoadState writes a default profile when the file is
 * missing, so the first load creates the file; SaveState overwrites it. The constructor gives each
 * new profile a default avatar and one default item for each of the three slots.
 */
using UnityEngine;
using System.IO;
using TMPro;
using System.Collections.Generic;

/// <summary>
/// Per-account avatar, play counts, body measurements and outfit, stored as JSON under
/// persistentDataPath as the current-account value followed by _us.evvovio.
/// </summary>
public class UserState
{
    /// <summary>
    /// Joined after the account name and an underscore, giving files like player1_us.evvovio.
    /// </summary>
    const string path = "us.evvovio";

    public int timesPlayedSmartCrush = 0;
    public int timesPlayedPhotograph = 0;
    public int timesPlayedHealthQuiz = 0;

    public Character character;

    public List<MeasureData> weight                 = new List<MeasureData>();
    public List<MeasureData> height                 = new List<MeasureData>();
    public List<MeasureData> glicemia               = new List<MeasureData>();
    public List<MeasureData> percGordura            = new List<MeasureData>();
    public List<MeasureData> percMassaMagra         = new List<MeasureData>();
    public List<MeasureData> percHidratacao         = new List<MeasureData>();
    public List<MeasureData> circunfQuadril         = new List<MeasureData>();
    public List<MeasureData> circunfCintura         = new List<MeasureData>();

    public Clothe head;
    public Clothe body;
    public Clothe legs;

    public List<Clothe> clothes = new List<Clothe>();

    public UserState()
    {
        this.character = new Character("User");

        // Clothe takes index, then type, so these are item 0 of types 0, 1 and 2, assigned below
        // to head, body and legs.
        var default_head    = new Clothe(0, 0);
        var default_body    = new Clothe(0, 1);
        var default_legs    = new Clothe(0, 2);

        this.head = default_head;
        this.body = default_body;
        this.legs = default_legs;

        // The worn defaults are also added to the owned list, so a new profile starts with three
        // clothes.
        clothes.Add(default_head);
        clothes.Add(default_body);
        clothes.Add(default_legs);
    }

	public static UserState LoadState()
	{
        string pathUs = Application.persistentDataPath + "/" +  PlayerPrefs.GetString("current-account") + "_" + path;

        string contents;
        if (File.Exists(pathUs))
        {
            contents = File.ReadAllText(pathUs);
        }
        else
        {
            // This JSON is written without pretty printing, unlike the SystemState file.
            File.WriteAllText(pathUs, JsonUtility.ToJson(new UserState()));
            contents = File.ReadAllText(pathUs);
        }

        return JsonUtility.FromJson<UserState>(contents);
    }

    public void SaveState()
    {
        string pathUs = Application.persistentDataPath + "/" + PlayerPrefs.GetString("current-account") + "_" + path;
        // Overwrites the whole file with this object, so changes saved from another loaded copy
        // are replaced.
        File.WriteAllText(pathUs, JsonUtility.ToJson(this));
    }
}

[System.Serializable]
public class Clothe
{
    public int index;
    public int type;

    public Clothe(int index, int type)
    {
        this.index = index;
        this.type = type;
    }
}
