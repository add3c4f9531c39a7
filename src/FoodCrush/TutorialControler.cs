/*
 * Runs the FoodCrush tutorial as one scripted coroutine. It builds the board from a fixed map,
 * presets the score bars, and then shows the screens CanvasGroups one after another, each closed
 * by a mouse release. Three steps accept only one specific swap; after each, the board is faded,
 * matches are resolved through game.CheckForMatch, and the fade is removed. The screens list needs
 * at least 18 entries and scoreOffsets at least 6. lastFoodClicked is read and cleared in this
 * class but never set to a tile here, so the swap steps depend on it holding the pressed tile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace FoodCrush
{
    public class TutorialControler : MonoBehaviour  
    {
        [Header("Main")]
        public List<ListWrapper> map;
        /// <summary>
        /// Amount subtracted from each target in SetScores, in FoodType order; an offset of 3 on a
        /// target of 10 shows a score of 7.
        /// </summary>
        public List<int> scoreOffsets;
        public FoodCrushLevel level;
        public List<CanvasGroup> screens;
        public UnityEngine.UI.Image background;
        private float backgroundAlpha;
        [Header("Main Scripts")]
        [SerializeField] float swipeMininumDistance = 0.5f;
        [SerializeField] GameMechanics game;
        [SerializeField] ScoreManager scoreManager;
        [SerializeField] Timer timer;
        [Header("UI")]    
        [SerializeField] TitleTextBox titleTextBox;
        [Header("Menu")]    
        [SerializeField] EndMenu endMenu;
        [SerializeField] BadEndMenu badEndMenu;
        /// <summary>
        /// Static, so it is shared by every instance and is not reset when the scene reloads.
        /// </summary>
        [HideInInspector] public static FoodTile lastFoodClicked;
        
        /// <summary>
        /// Set as a side effect of GetSwapDirection whenever a swipe is long enough.
        /// </summary>
        bool swapped;
        /// <summary>
        /// Set by End and reset before each showing of screens[17].
        /// </summary>
        bool end;

        void Start()
        {
            StartCoroutine(TutorialLoop());
        }

        IEnumerator TutorialLoop()
        {
            // The map must finish generating before scores are set, because
            // scoreManager.Initialize inside this step is what creates the score list that
            // SetScores edits.
            yield return InitializeLevel();

            titleTextBox.ShowAndHide("Tutorial!", 1f);
            // Gives the bars a partly filled state so the tutorial screens have something to point
            // at.
            SetScores();

            yield return new WaitForSeconds(1f);

            yield return ShowScreen(screens[0]);

            yield return ShowScreen(screens[1]);

            yield return ShowScreen(screens[2]);

            yield return ShowScreen(screens[3]);

            yield return ShowScreen(screens[4]);

            yield return ShowScreen(screens[5]);

            yield return ShowScreen(screens[6]);

            yield return ShowScreen(screens[7]);



            // First forced swap; after it the board is faded while CheckForMatch resolves the
            // match, then unfaded.
            yield return ShowScreenWaitSwap2(screens[8]);

            yield return NoInput(true);

            yield return game.CheckForMatch();

            yield return NoInput(false);

            yield return ShowScreen(screens[9]);

            yield return ShowScreen(screens[10]);

            yield return ShowScreenWaitSwap(screens[11]);

            yield return NoInput(true);

            yield return game.CheckForMatch();

            yield return NoInput(false);



            yield return ShowScreen(screens[12]);

            yield return ShowScreen(screens[13]);

            yield return ShowScreenWaitSwap3(screens[14]);

            yield return NoInput(true);

            yield return game.CheckForMatch();

            yield return NoInput(false);

            yield return ShowScreen(screens[15]);

            yield return ShowScreen(screens[16]);

            // Screen 17 is shown again and again until End is called while it is on screen. The
            // loop then exits once the click closes that showing.
            do {
                end = false;
                yield return ShowScreen(screens[17]);
            }
            while (!end);

            titleTextBox.ShowAndHide("Sua vez!", 1f);
            yield return new WaitForSeconds(1f);

            // The loop ends by loading the game scene with a 0.5 second transition.
            Transitor.TransiteTo("foodCrush", 0.5f);
        }

        /// <summary>
        /// Jumps straight to the game scene with the same transition that the tutorial loop ends
        /// with.
        /// </summary>
        public void OpenFirstLevel()
        {
            Transitor.TransiteTo("foodCrush", 0.5f);
        }
        public void End()
        {
            end = true;
        }
        

        /// <summary>
        /// Fades in over 1 second but accepts a click after 0.5 seconds, so a screen can be closed
        /// while still half-faded. Only a release on a frame after that wait counts.
        /// </summary>
        IEnumerator ShowScreen(CanvasGroup screen)
        {
            screen.DOFade(1, 1f);
            yield return new WaitForSeconds(0.5f);
            while (!Input.GetMouseButtonUp(0))
            {
                yield return null;
            }
            screen.DOFade(0, 0.5f);
            yield return new WaitForSeconds(0.5f);
        }

        /// <summary>
        /// Accepts only a swap of the pair (1,4) and (2,4): pressing the left tile and swiping
        /// right, or pressing the right tile and swiping left. Pressing any other tile clears
        /// lastFoodClicked, so the loop waits for a new press.
        /// </summary>
        IEnumerator ShowScreenWaitSwap(CanvasGroup screen)
        {
            screen.DOFade(1, 1f);
            yield return new WaitForSeconds(0.5f);
            while (true)
            {
                if (lastFoodClicked != null) 
                {
                    Vector2i leftTile = new Vector2i(1,4);
                    while (!Input.GetMouseButtonUp(0))
                    {
                        yield return null;
                    }
                    // Both accepted branches move the same two tiles; only the tile pressed and
                    // the swipe direction differ.
                    if (lastFoodClicked.position.x == leftTile.x && lastFoodClicked.position.y == leftTile.y) 
                    {
                        Vector2i swapper = GetSwapDirection(lastFoodClicked);
                        if (swapper.x == 1 && swapper.y == 0)
                        {
                            game.chainReference = FoodType.NULL;
                            yield return game.SwapFood(lastFoodClicked.position, lastFoodClicked.position + swapper);
                            break;
                        }
                    }
                    else if (lastFoodClicked.position.x == leftTile.x+1 && lastFoodClicked.position.y == leftTile.y) 
                    {
                        Vector2i swapper = GetSwapDirection(lastFoodClicked);
                        if (swapper.x == -1 && swapper.y == 0)
                        {
                            game.chainReference = FoodType.NULL;
                            yield return game.SwapFood(lastFoodClicked.position, lastFoodClicked.position + swapper);
                            break;
                        }
                    }
                    else
                    {
                        // Releases the wrong tile so that the next press is evaluated fresh.
                        lastFoodClicked = null;
                    }
                }
                yield return null;
            }
            screen.DOFade(0, 0.5f);
            yield return new WaitForSeconds(0.5f);
        }

        /// <summary>
        /// Accepts only a vertical swap of (7,7) and (7,6): (7,7) swiped down, or (7,6) swiped up.
        /// </summary>
        IEnumerator ShowScreenWaitSwap2(CanvasGroup screen)
        {
            screen.DOFade(1, 1f);
            yield return new WaitForSeconds(0.5f);

            while (true)
            {
                if (lastFoodClicked != null) 
                {
                    while (!Input.GetMouseButtonUp(0))
                    {
                        yield return null;
                    }
                    if (lastFoodClicked.position.x == 7 && lastFoodClicked.position.y == 7) 
                    {
                        Vector2i swapper = GetSwapDirection(lastFoodClicked);
                        if (swapper.x == 0 && swapper.y == -1)
                        {
                            game.chainReference = FoodType.NULL;
                            yield return game.SwapFood(lastFoodClicked.position, lastFoodClicked.position + swapper);
                            break;
                        }
                    }
                    else if (lastFoodClicked.position.x == 7 && lastFoodClicked.position.y == 6) 
                    {
                        Vector2i swapper = GetSwapDirection(lastFoodClicked);
                        if (swapper.x == 0 && swapper.y == 1)
                        {
                            game.chainReference = FoodType.NULL;
                            yield return game.SwapFood(lastFoodClicked.position, lastFoodClicked.position + swapper);
                            break;
                        }
                    }
                    else
                    {
                        lastFoodClicked = null;
                    }
                }
                yield return null;
            }
            screen.DOFade(0, 0.5f);
            yield return new WaitForSeconds(0.5f);
        }

        /// <summary>
        /// Accepts only a vertical swap of (5,0) and (5,1): (5,0) swiped up, or (5,1) swiped down.
        /// </summary>
        IEnumerator ShowScreenWaitSwap3(CanvasGroup screen)
        {
            screen.DOFade(1, 1f);
            yield return new WaitForSeconds(0.5f);

            while (true)
            {
                if (lastFoodClicked != null) 
                {
                    while (!Input.GetMouseButtonUp(0))
                    {
                        yield return null;
                    }
                    if (lastFoodClicked.position.x == 5 && lastFoodClicked.position.y == 0) 
                    {
                        Vector2i swapper = GetSwapDirection(lastFoodClicked);
                        if (swapper.x == 0 && swapper.y == 1)
                        {
                            game.chainReference = FoodType.NULL;
                            yield return game.SwapFood(lastFoodClicked.position, lastFoodClicked.position + swapper);
                            break;
                        }
                    }
                    else if (lastFoodClicked.position.x == 5 && lastFoodClicked.position.y == 1) 
                    {
                        Vector2i swapper = GetSwapDirection(lastFoodClicked);
                        if (swapper.x == 0 && swapper.y == -1)
                        {
                            game.chainReference = FoodType.NULL;
                            yield return game.SwapFood(lastFoodClicked.position, lastFoodClicked.position + swapper);
                            break;
                        }
                    }
                    else
                    {
                        lastFoodClicked = null;
                    }
                }
                yield return null;
            }
            screen.DOFade(0, 0.5f);
            yield return new WaitForSeconds(0.5f);
        }

        /// <summary>
        /// Starts every score at its target and then subtracts that type's offset. For example, a
        /// target of 10 with an offset of 3 shows 7. If an offset is larger than its target,
        /// RemoveScore leaves the score at the target.
        /// </summary>
        void SetScores()
        {
            scoreManager.CompleteScores();
            for (int i=0; i<6; i++)
            {
                scoreManager.RemoveScore((FoodType)i, scoreOffsets[i]);
            }
        }

        /// <summary>
        /// Unlike a normal level, no timer is started; only the scores and a board built from map
        /// are prepared.
        /// </summary>
        IEnumerator InitializeLevel()
        {
            //Inicializa a fase | Mapa, pontuacoes e etc
            print("OIOIOI");
            scoreManager.Initialize(level);
            game.GetTileSize();
            yield return game.GenerateMapFromList(level, map);
        }

        void SaveGame()
        {
        }

        IEnumerator WaitForSwap()
        {
            
            while (true)
            {
                yield return WaitForMouseUp();
                if (swapped)
                {
                    swapped = false;
                    break;
                }
                yield return null;
            }
            yield break;           
        }

        IEnumerator WaitForMouseUp()
        {
            while (!Input.GetMouseButtonUp(0))
            {
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    scoreManager.DevCheat();
                }
                yield return null;
            }
            print("up");
            if (lastFoodClicked != null)
            {
                game.chainReference = FoodType.NULL;
                Vector2i swapper = GetSwapDirection(lastFoodClicked);
                yield return game.SwapFood(lastFoodClicked.position, lastFoodClicked.position + swapper);
            }
            lastFoodClicked = null;
            yield break;
        }

        /// <summary>
        /// Takes the direction from the tile's center to the release point, with the z value
        /// flattened onto the tile's plane. A swipe shorter than swipeMininumDistance returns (0,0)
        /// and leaves swapped untouched. Otherwise swapped is set and a one-step move along the
        /// larger axis is returned; for example, (0.8,-0.3) gives (1,0).
        /// </summary>
        Vector2i GetSwapDirection(FoodTile f)
        {
            Vector3 ftilePosition = f.transform.position;
            Vector3 mouseUpPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mouseUpPosition.z = ftilePosition.z;
            Vector3 dir = (mouseUpPosition - ftilePosition);
            if (dir.magnitude < swipeMininumDistance)
            {
                return new Vector2i(0, 0);
            }
            swapped = true;
            // A tie goes vertical: (0.4,0.4) has a magnitude of about 0.57, which passes the 0.5
            // check, and returns (0,1).
            if (Mathf.Abs(dir.x) > Mathf.Abs(dir.y))
            {
                return new Vector2i((int)(dir.x / Mathf.Abs(dir.x)), 0);
            }
            else
            {
                return new Vector2i(0, (int)(dir.y / Mathf.Abs(dir.y)));
            }
        }

        /// <summary>
        /// Fades game.frontSprite to an alpha of 0.4 to show that the board is busy, or back to 0,
        /// and waits the same 0.5 seconds so the fade finishes before the next step.
        /// </summary>
        IEnumerator NoInput(bool blocked)
        {
            SpriteRenderer sr = game.frontSprite;
            if (blocked)
            {
                sr.DOFade(0.4f, 0.5f);
            }
            else
            {
                sr.DOFade(0f, 0.5f);
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
}
