namespace FoodCrush
{
    /// <summary>
    /// Points of one food type and the level's target for it. A struct, so ScoreManager copies it
    /// out of its list, changes the copy and writes it back.
    /// </summary>
    public struct Score
    {
        public int score;
        public int targetScore;
    }
}
