using UnityEngine.UI;

namespace FoodCrush
{
    /// <summary>
    /// The bar of one food type: its fill, and the marks of the highest and lowest good score.
    /// </summary>
    [System.Serializable]
    public class ScoreBar
    {
        public Image scoreBar;
        public Image maxScoreBar;
        public Image minScoreBar;
    }
}
