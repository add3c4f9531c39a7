/*
 * Tracks six food-category scores for a FoodCrush level, draws them as fill bars and icon tints,
 * and turns them into the end-of-level point total. Initialize must run first, because it sets the
 * move count and builds the score list that every other method indexes by casting FoodType to int.
 * The enum values must therefore line up with list positions, and scoreBars, the children of icons
 * and colors must all follow the same order. Water is handled apart: its bar is scaled to its own
 * target and wraps around with a coin bonus, while the other bars are scaled to scoreLimit.
 * CoinBonus and Finish feed coinBonus, which CurrentScore folds into the result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

namespace FoodCrush
{
    public class ScoreManager : MonoBehaviour
    {
        [Header("Game Design")]
        [SerializeField] int coinsForWater;
        [SerializeField] int coinsForCandy;
        [Tooltip("Amount of coins rewarded to the player for each regular tile in the correct range.")]
        [SerializeField] int coinsPerTargetScore;
        [Tooltip("Penalty multiplier for going out of range for each tile type.")]
        [SerializeField] int penaltyMultiplier;
        [Header("Score Values")]
        [SerializeField] List<Color> colors;
        List<Score> scores;
        [Header("UI")]
        [SerializeField] List<ScoreBar> scoreBars;
        [SerializeField] Transform icons;
        [SerializeField] Text scoreText;
        [SerializeField] Text moveText;

        bool finished = false;
        int coinBonus = 0;
        /// <summary>
        /// Scale of every non-water bar: a score of 12 fills half a bar (12/24). AddScore and
        /// DevCheat stop raising a score once it reaches this value.
        /// </summary>
        private int scoreLimit = 24; //Quantidade necessaria para preencher a barra
        int maxCoins;
        public int moveCount;
        bool updating = false;

        /// <summary>
        /// Must be called before any other member, since it creates the score list and resets the
        /// displayed points to "0", which UpdateScoreText later parses.
        /// </summary>
        public void Initialize (FoodCrushLevel level)
        {
            moveCount = level.movementLimit;
            scoreText.text = "0";
            moveText.text = "" + moveCount;
            maxCoins = coinsForCandy + coinsForWater + coinsPerTargetScore*4;
            PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode", 0);
            SetScores(level);
            InitiateAllScoreBars();
        }

        /// <summary>
        /// Builds the list in the fixed order vitaminas, fibras, proteinas, carboidratos, agua,
        /// doceGordura. Each Add uses the targetScore that newS holds at that moment, and these
        /// positions are the indices that FoodType casts must hit.
        /// </summary>
        void SetScores(FoodCrushLevel level)
        {
            scores = new List<Score>();
            Score newS = new Score();
            newS.targetScore = level.vitaminas;
            scores.Add(newS);
            newS.targetScore = level.fibras;
            scores.Add(newS);
            newS.targetScore = level.proteinas;
            scores.Add(newS);
            newS.targetScore = level.carboidratos;
            scores.Add(newS);
            newS.targetScore = level.agua;
            scores.Add(newS);
            newS.targetScore = level.doceGordura;
            scores.Add(newS);
        }

        public void Restart()
        {
            SceneManager.LoadSceneAsync("foodCrush");
        }

        /// <summary>
        /// Raises every score by one, stopping at scoreLimit, and redraws the bars. The input loops
        /// call it when Space is pressed.
        /// </summary>
        public void DevCheat()
        {
            for (var i = 0; i < scores.Count; i++)
            {
                var score = scores[i];
                if (score.score < scoreLimit)
                {
                    score.score++;
                }
                // The value is written back into the list so that the change is kept.
                scores[i] = score;
                UpdateScoreBarOfType((FoodType)i);
            }
        }

        /// <summary>
        /// Adds one point unless scoreCap is set or the score already sits at scoreLimit; with
        /// scoreCap the bar is still redrawn. Water goes through WaterFill, which may wrap the
        /// value and pay a bonus, and yielding on this coroutine waits for that animation.
        /// </summary>
        public IEnumerator AddScore(FoodType type, bool scoreCap = false)
        {
            int intType = (int)type;
            Score score = scores[intType];
            if (!scoreCap && score.score < scoreLimit)
            {
                score.score++;
            }
            if (type == FoodType.WAT)
            {
                // Stored before WaterFill runs, because WaterFill reads the value back from the
                // list.
                scores[intType] = score;
                yield return WaterFill();
                
            }
            else
            {
            
            scores[intType] = score;
            UpdateScoreBarOfType(type);
            }
        }

        public void CompleteScores()
        {
            // Sets each score equal to its target and redraws. TutorialControler uses this as the
            // starting point before subtracting offsets.
            Score score = new Score();
            for (int i = 0; i < scores.Count; i++)
            {
                score = scores[i];
                score.score = score.targetScore;
                scores[i] = score;
                UpdateScoreBarOfType((FoodType)i);
            }
            // The water bar is drawn after the loop because UpdateScoreBarOfType skips water.
            int water = (int)FoodType.WAT;
            scoreBars[water].scoreBar.DOFillAmount((float)scores[water].score/scores[water].targetScore, 0.1f);

        }

        /// <summary>
        /// Subtracts value only when the result stays at or above zero, and otherwise leaves the
        /// score as it was rather than clamping it. For example, a score of 3 with value 5 stays 3.
        /// The bars are redrawn in both cases.
        /// </summary>
        public void RemoveScore(FoodType type, int value = 1)
        {
            int intType = (int)type;
            Score score = scores[intType];
            if ((score.score - value)>=0)
            {
                score.score-=value;
                scores[intType] = score;
            }
            print(type + " " + score.score);
            UpdateScoreBarOfType(type);
        }

        /// <summary>
        /// The type argument is not consulted. After CompletedScore recolors the icons, every bar
        /// except water is redrawn as score/scoreLimit.
        /// </summary>
        private void UpdateScoreBarOfType(FoodType type)
        {
            CompletedScore();
            for (int i = 0; i < scores.Count; i++)
            {
                if (i==(int)FoodType.WAT) {}
                else
                {
                    print("UPDATE");
                    scoreBars[i].scoreBar.DOFillAmount((float) scores[i].score/scoreLimit, 0.1f);
                }
            }
        }

        /// <summary>
        /// Once water reaches its target, the target is subtracted and the bar flashes full, then
        /// empty, then shows the remainder, and 20 bonus coins are added. Example: target 5 and
        /// score 6 leave 1, so the bar ends at 0.2.
        /// </summary>
        IEnumerator WaterFill()
        {
            int index = (int)FoodType.WAT;
            if (scores[index].score >= scores[index].targetScore)
            {
                int newValue = scores[index].score - scores[index].targetScore;
                print(newValue);
                Score score = scores[index];
                score.score = newValue;
                scores[index] = score;
                scoreBars[index].scoreBar.DOFillAmount(1f, 0.1f);
                yield return new WaitForSeconds(0.2f);
                scoreBars[index].scoreBar.DOFillAmount(0f, 0.1f);
                yield return new WaitForSeconds(0.1f);
                scoreBars[index].scoreBar.DOFillAmount((float)newValue/scores[index].targetScore, 0.1f);
                yield return new WaitForSeconds(0.1f);
                // Each wrap adds 20 coins, which CurrentScore turns into 4 points (20/5).
                CoinBonus(20);
            }
            else
            {
                // Below the target, the bar shows progress toward it; for example, a score of 3
                // with a target of 5 fills 0.6.
                scoreBars[index].scoreBar.DOFillAmount((float)scores[index].score/scores[index].targetScore, 0.1f);
            }   
        }

        /// <summary>
        /// Bonus coins accumulate for the whole level and are only read in CurrentScore.
        /// </summary>
        public void CoinBonus(int amount)
        {
            coinBonus+=amount;
        }
        public void Finish()
        {
            // Each remaining move is worth 5 coins, which is one point in CurrentScore; with 4
            // moves left this adds 20 coins, or 4 points.
            coinBonus+=moveCount*5;
            finished = true;
        }
        /// <summary>
        /// LevelManager polls this to end its game loop.
        /// </summary>
        public bool GetFinished()
        {
            return finished;
        }

        /// <summary>
        /// Places the min and max markers at 90% and 110% of each target on the scoreLimit scale.
        /// For a target of 12, that gives 10.8/24 = 0.45 and 13.2/24 = 0.55.
        /// </summary>
        void InitiateAllScoreBars()
        {
            for (int i=0; i<scores.Count; i++) 
            {
                float min = (scores[i].targetScore*0.9f)/scoreLimit;
                float max = (scores[i].targetScore*1.1f)/scoreLimit;


                scoreBars[i].maxScoreBar.DOFillAmount(max, 0.3f);
                scoreBars[i].minScoreBar.DOFillAmount(min, 0.3f);

                if (i==(int)FoodType.WAT) 
                {
                    // The water bar is measured against its own target, not scoreLimit, matching
                    // WaterFill.
                    scoreBars[i].scoreBar.DOFillAmount((float)scores[i].score/scores[i].targetScore, 0.1f);
                }
                else 
                {
                    scoreBars[i].scoreBar.DOFillAmount((float) scores[i].score/scoreLimit, 0.3f);
                }
            }
        }

        public void DecreaseMoves(int step = 1)
        {
            // The guard only stops subtraction once the count is at or below zero, so a step
            // larger than the remaining count takes it below zero.
            if (moveCount>0) moveCount-=step;
            moveText.text = moveCount+"";
        }

        public int GetRemainingMoves()
        {
            return moveCount;
        }

        public List<int> GetQuantities()
        {
            // Raw scores in list order, with water included.
            List<int> quantities = new List<int>();
            for (int i=0; i<scores.Count; i++)
            {
                quantities.Add(scores[i].score);
            }
            return quantities;
        }

        public List<Slice> GetSlices()
        {
            // Pairs each score with colors[i], so colors needs at least one entry per score.
            List<Slice> slices = new List<Slice>();
            for (int i=0; i<scores.Count; i++)
            {
                Slice newSlice = new Slice();
                newSlice.value = scores[i].score;
                newSlice.color = colors[i];
                slices.Add(newSlice); 
            }
            return slices;
        }

        
        /// <summary>
        /// Tints an icon gray when its score is within 80% to 120% of the target, and white
        /// otherwise. For a target of 10, scores from 8 to 12 turn gray. This band is wider than
        /// the 90% to 110% bar markers.
        /// </summary>
        public void CompletedScore()
        {
            for (int i=0; i<scores.Count; i++)
            {
                if (scores[i].score <= scores[i].targetScore*1.2f 
                && scores[i].score >= scores[i].targetScore*0.8f) 
                {
                    icons.GetChild(i).GetComponent<Image>().DOColor(Color.gray, 0.5f);
                }
                else
                {
                    icons.GetChild(i).GetComponent<Image>().DOColor(Color.white, 0.5f);
                }
            }
        }

        public void UpdateScoreText()
        {
            print("Score" + CalculateCoins());
            // The displayed text must be a plain integer so that the tween can start from it;
            // Initialize sets it to "0".
            float scoreT = int.Parse(scoreText.text);
			// Counts the shown number from its current value to CalculateCoins over 2 seconds,
			// writing the truncated value on each update.
			DOTween.To(()=> scoreT, x=> scoreT = x, CalculateCoins(), 2).OnUpdate(() => {

                int valueInt = (int)scoreT;
                scoreText.text = valueInt+"";
			});
        }

        /// <summary>
        /// Points and coins are the same number here; the result is CurrentScore.
        /// </summary>
        public int CalculateCoins()
        {
            return CurrentScore();
        }

        /// <summary>
        /// Each non-water type contributes target minus its distance from the target, so missing or
        /// overshooting costs one point per unit. The bonus coins are then added at one point per 5
        /// coins, and the total is truncated to an int.
        /// </summary>
        public int CurrentScore()
        {
            float score = 0f;
            string report = "";
            for (int i=0; i<scores.Count; i++)
            {
                if (i==(int)FoodType.WAT) {} //AGUA
                else 
                {
                    float points = scores[i].score;
                    float target = scores[i].targetScore;
                    float distance = Mathf.Abs(scores[i].targetScore - scores[i].score);
                    // For a target of 10, a score of 7 or of 13 adds 7. A far overshoot can make
                    // the term negative: a target of 4 with a score of 12 adds -4.
                    score+= target - distance; 
                    report+="\n"+(FoodType)i+":: "+points+"/"+target+"/"+distance+"/"+(target - distance);
                    
                }
            }
            // Integer division happens before the add, so a bonus of 23 adds 4.
            score += coinBonus/5;
            report+="\n"+score+" pontos.";
            print(report);
            return (int)score;
        }
    }

    /// <summary>
    /// Lets Unity serialize a list of FoodType lists, as used by TutorialControler.map, since a
    /// nested list cannot be serialized directly.
    /// </summary>
    [System.Serializable]
    public class ListWrapper
    {
        public List<FoodType> myList;
    }

    

}
