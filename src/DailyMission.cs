/// <summary>
/// A mission of a challenge day: reach targetScore points in game.
/// </summary>
[System.Serializable]
public class DailyMission
{
    public Game game;
    public int targetScore;

    /// <summary>
    /// The text shown on the mission's button, e.g. "Smart Crush: faça 30 pontos".
    /// </summary>
    public string GetMissionDescription()
    {
        return game.title + ": faça " + targetScore + " pontos";
    }
}
