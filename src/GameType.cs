/// <summary>
/// The mini-games. Each value is the game's index in App.gameOrder, so the order here must match
/// that list: SMART_CRUSH is 1.
/// </summary>
public enum GameType
{
    HEALTH_QUIZ = 0,
    SMART_CRUSH = 1,
    EXERCISE = 2
}
