/*
 * Plays the Smart Crush scene and its tutorial through a Session and looks inside GameMechanics
 * and ScoreManager directly. Private fields are read by reflection to find swaps, and tiles or
 * counters are set by hand before the scene's clock advances. Each test starts with Play, which
 * seeds the random generator so the board can be repeated. Helpers then pick a pair of
 * neighbouring tiles and turn it into a swipe command. The tests cover matches, moves left, the
 * end menus, the tutorial's scripted swaps and how coins are counted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FoodCrush;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Smart Crush and its tutorial, then the match and score rules they rest on.
    /// </summary>
    public class FoodCrushTests
    {
        const string Email = "ana@exemplo.com";

        /// <summary>
        /// Logs in to the hub, which keeps the server's stats, and opens the scene for day's Smart Crush
        /// mission on a repeatable board.
        /// </summary>
        static Session Play(string scene, int day)
        {
            var s = new Session();
            s.EnterHub(Email);
            PlayerPrefs.SetString("loadedGame", JsonUtility.ToJson(new LoadedGame((int)GameType.SMART_CRUSH, day)));
            // Seeding Unity's random generator before the scene opens makes the board repeatable,
            // which the swap lookups and board comparisons below depend on.
            UnityEngine.Random.InitState(7);
            s.Open(scene);
            s.Run("wait 6");
            return s;
        }

        static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

        /// <summary>
        /// Reads a private instance field of the scene's GameMechanics by name. A misspelt name
        /// makes GetField return null, and the GetValue call then throws.
        /// </summary>
        static object Field(string name) => typeof(GameMechanics).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Find<GameMechanics>());

        static List<int> Quantities() => Find<ScoreManager>().GetQuantities();

        /// <summary>
        /// Two neighbours whose swap lines up three foods, none of them water, or whose swap lines up
        /// nothing; the game's own list of possible swaps tells them apart.
        /// </summary>
        static (FoodTile, FoodTile) Pair(bool match)
        {
            var swaps = (List<FoodTile[]>)Field("possibleSwaps");
            // Each possible swap is a pair of tiles. Pairs that touch water are skipped, and the
            // pair is reversed so the swipe starts from its second tile.
            if (match) return swaps.Where(p => p.All(t => t.type != FoodType.WAT)).Select(p => (p[1], p[0])).First();
            var grid = (FoodTile[,])Field("foodGrid");
            // Scans every horizontal neighbour pair, with x from 0 to 6 against x + 1 and y from 0
            // to 7, so the grid must be at least 8 by 8. It takes the first pair that no listed
            // swap holds both tiles of. First throws if every pair can match.
            return Enumerable.Range(0, 7).SelectMany(x => Enumerable.Range(0, 8).Select(y => (grid[x, y], grid[x + 1, y])))
                .First(p => !swaps.Any(s => s.Contains(p.Item1) && s.Contains(p.Item2)));
        }

        static string Swipe((FoodTile from, FoodTile to) p)
        {
            // The direction comes from the grid positions: a positive x step is right and a
            // negative one left; otherwise a positive y step is up and anything else down. For
            // tiles at (3,4) and (3,5) this gives "swipe 3 4 up".
            var (dx, dy) = (p.to.position.x - p.from.position.x, p.to.position.y - p.from.position.y);
            return "swipe " + p.from.position.x + " " + p.from.position.y + " " + (dx > 0 ? "right" : dx < 0 ? "left" : dy > 0 ? "up" : "down");
        }

        /// <summary>
        /// Repeats a wait and a tap count times, giving 2 × count commands; Screens(8) yields 16,
        /// alternating "wait 1.5" and "tap".
        /// </summary>
        static string[] Screens(int count) => Enumerable.Repeat(new[] { "wait 1.5", "tap" }, count).SelectMany(c => c).ToArray();

        [Fact]
        public void ASwipeThatLinesUpThreeScoresThatFoodAndOneThatDoesNotIsSwappedBackBothCostingAMove()
        {
            using var s = Play("foodCrush", 0);
            var match = Pair(true);
            var foods = new[] { (int)match.Item1.type, (int)match.Item2.type };
            s.Run(Swipe(match), "wait 6");
            var quantities = Quantities();
            // At least three tiles of the swapped foods must be counted, and every other food must
            // stay at zero, so the refilled tiles on this seeded board may line up nothing else.
            Assert.True(foods.Sum(f => quantities[f]) >= 3);
            Assert.Equal(0, quantities.Where((q, f) => !foods.Contains(f)).Sum());
            var show = s.Show();
            // The level starts with 10 moves, as the clock test below shows, so one swipe leaves
            // 9.
            Assert.Contains("moveText: 9", show);
            Assert.Contains("scoreText: " + Find<ScoreManager>().CalculateCoins(), show);

            // Second, as GameMechanics only resets currentCombo after a player's move: a board built with
            // runs to replace keeps the first move that lines up nothing.
            var board = s.Run("board");
            s.Run(Swipe(Pair(false)), "wait 4");
            // An unchanged board dump shows the swap was undone, yet the failed move still lowers
            // the count from 9 to 8.
            Assert.Equal(board, s.Run("board"));
            Assert.Contains("moveText: 8", s.Show());
        }

        [Fact]
        public void FinishOnAMetTargetShowsTheCoinsSavesExpAndRecordsTheMissionAndTheLevel()
        {
            using var s = Play("foodCrush", 0);
            s.Run(Swipe(Pair(true)), "wait 4", "click Finish", "wait 12");
            int coins = Find<ScoreManager>().CalculateCoins();
            // The rest of the checks assume that one match already meets day 0's Smart Crush
            // target, as Challenges gives it.
            Assert.True(coins >= Example.Assets.Challenges.GetTargetScore(0, (int)GameType.SMART_CRUSH));
            Assert.Contains("numberTransition: " + coins, s.Show());
            // The coins are also left in the exp preference, which ExpScene, opened by the
            // OpenMenu click, reads.
            Assert.Equal(coins, PlayerPrefs.GetInt("exp"));
            Assert.Equal(1, PlayerPrefs.GetInt("completedMission"));
            var state = SystemState.LoadState();
            Assert.Equal(new MissionHistory(0, (int)GameType.SMART_CRUSH, 0), Assert.Single(state.missions));
            // The level is kept as the string "1" both in the saved state and on the server.
            Assert.Equal("1", state.userInfo.foodcrush_lvl);
            Assert.Equal("1", (string)s.Stats(Email)["foodcrush_lvl"]);

            s.Run("click OpenMenu", "wait 1");
            Assert.Equal("ExpScene", Engine.sceneName);
        }

        [Fact]
        public void RunningOutOfMovesShowsTheBadEndMenuAndRecordsNothing()
        {
            using var s = Play("foodCrush", 0);
            // A left swipe from (0,0) points past the board's left edge. The test relies on each
            // of these ten swipes using one of the 10 moves, so the last one leaves none.
            for (int move = 0; move < 10; move++) s.Run("swipe 0 0 left", "wait 3");
            s.Run("wait 2");
            var show = s.Show();
            Assert.Contains("rewardText: 0", show);
            Assert.Contains("(Restart)\n", show);
            // -1 is the fallback for a missing key, so this checks that completedMission was never
            // written.
            Assert.Equal(-1, PlayerPrefs.GetInt("completedMission", -1));
            var state = SystemState.LoadState();
            Assert.Empty(state.missions);
            Assert.Equal("0", state.userInfo.foodcrush_lvl);
            Assert.Equal("0", (string)s.Stats(Email)["foodcrush_lvl"]);
        }

        [Fact]
        public void AFinishDuringTheLastMoveWinsAndTheClockRunningOutEndsTheWaitForASwipe()
        {
            using (var s = Play("foodCrush", 0))
            {
                // With one move left, a matching swipe followed at once by Finish must still end
                // as a win, with no Restart button.
                Find<ScoreManager>().moveCount = 1;
                s.Run(Swipe(Pair(true)), "click Finish", "wait 12");
                var show = s.Show();
                Assert.Contains("numberTransition: ", show);
                Assert.DoesNotContain("(Restart)", show);
                Assert.Equal("1", SystemState.LoadState().userInfo.foodcrush_lvl);
            }
            using (var s = Play("foodCrush", 0))
            {
                // With the clock set to 2, the wait of 8 runs it out before any swipe, so the bad
                // end shows while all 10 moves remain.
                Find<Timer>().currentTime = 2;
                s.Run("wait 8");
                var show = s.Show();
                Assert.Contains("(Restart)\n", show);
                Assert.Contains("moveText: 10", show);
            }
        }

        [Fact]
        public void TheTutorialsScriptedSwapsMakeTheirMatchesThenItOpensTheFirstLevel()
        {
            using var s = Play("foodCrushTutorial", 0);
            var before = Quantities();
            // Each of the tutorial's eight opening screens is waited on and tapped before its
            // first scripted swipe at (7,7).
            s.Run(Screens(8));
            s.Run("wait 1.5", "swipe 7 7 down", "wait 3");
            s.Run(Screens(2));
            s.Run("wait 1.5", "swipe 1 4 right", "wait 3");
            s.Run(Screens(2));
            s.Run("wait 1.5", "swipe 5 0 up", "wait 3");
            // Counts are taken as differences from before the tutorial, so only the three scripted
            // swaps are measured: 3 of food 1 and 6 of food 3, with 10 - 3 = 7 moves left.
            Assert.Equal(new[] { 0, 3, 0, 6, 0, 0 }, Quantities().Zip(before, (a, b) => a - b));
            Assert.Contains("moveText: 7", s.Show());

            s.Run(Screens(2));
            s.Run("wait 1.5", "click End", "wait 3");
            Assert.Equal("foodCrush", Engine.sceneName);
        }

        [Fact]
        public void ThreeInARowAndInAColumnScoreButNotAcrossAnEmptyCell()
        {
            using var s = Play("foodCrush", 0);
            var grid = (FoodTile[,])Field("foodGrid");
            // Fills the board with (x + 2y) mod 3, which cycles along each row and each column, so
            // no three neighbours in a line share a food before the placed tiles go in.
            foreach (var tile in grid) tile.type = (FoodType)((tile.position.x + 2 * tile.position.y) % 3);
            // After swiping (2,1) down: CAR along row 0, DOC up column 2, and in row 5 WAT, EMPTY, WAT, WAT.
            foreach (var (x, y, food) in new[] { (0, 0, FoodType.CAR), (1, 0, FoodType.CAR), (2, 1, FoodType.CAR), (2, 0, FoodType.DOC),
                (2, 2, FoodType.DOC), (2, 3, FoodType.DOC), (0, 5, FoodType.WAT), (1, 5, FoodType.EMPTY), (2, 5, FoodType.WAT), (3, 5, FoodType.WAT) })
            {
                grid[x, y].type = food;
            }
            s.Run("swipe 2 1 down", "wait 4");
            // The row and the column each score 3 of their food. The water run is broken by the
            // EMPTY cell and scores nothing.
            Assert.Equal(new[] { 0, 0, 0, 3, 0, 3 }, Quantities());
        }

        [Fact]
        public void CoinsCountEachFoodsDistanceToItsTargetWaterFillsPayABonusAndFinishPaysTheMovesLeft()
        {
            using var s = Play("foodCrush", 0);
            var score = Find<ScoreManager>();
            void Add(FoodType food, int count)
            {
                // Each AddScore runs as its own coroutine on the ScoreManager, and the wait of 1
                // that follows lets them finish before anything is read.
                for (int i = 0; i < count; i++) score.StartCoroutine(score.AddScore(food));
                s.Run("wait 1");
            }
            // Level 1's targets: vitamins 8, proteins 6, water 6.
            Add(FoodType.VIT, 11);
            Add(FoodType.PRO, 3);
            Assert.Equal(5 + 3, score.CalculateCoins());
            Add(FoodType.WAT, 7);
            // Seven water against a target of 6 leaves a count of 1, so reaching the target makes
            // a fill and starts the count over.
            Assert.Equal(1, Quantities()[(int)FoodType.WAT]);
            Assert.Equal(8 + 20 / 5, score.CalculateCoins());
            score.Finish();
            // No move was made, so Finish adds the 10 unused moves to the 12 coins.
            Assert.Equal(12 + 10, score.CalculateCoins());
        }
    }
}
