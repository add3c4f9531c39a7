using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace FoodCrush
{
    public class LevelManager : MonoBehaviour
    {
        [Header("Main")]
        public List<FoodCrushLevel> levels;
        public int currentLevel;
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
        [HideInInspector] public static FoodTile lastFoodClicked;
        
        bool swapped;
        int realLevel;

        void Start()
        {
            Transitor.TransiteFrom();
            StartCoroutine(GameLoop());
            
        }

        IEnumerator GameLoop()
        {
            // The save slot written under "loadedGame" decides which level is played. A missing or
            // malformed entry leaves nothing to read the level from.
            LoadedGame loadGame = JsonUtility.FromJson<LoadedGame>(PlayerPrefs.GetString("loadedGame"));
            currentLevel = loadGame.level; 
            // realLevel keeps the unwrapped number for the title and for progress saving.
            // currentLevel below only picks the level data.
            realLevel = currentLevel;
            //Se a quantidade de fases em 'levels' nao for o suficiente, comece a repetir
            currentLevel %= levels.Count;
            print(currentLevel);

            titleTextBox.ShowAndHide("Level " + (realLevel+1), 1f);
            
            //Inicializa a fase | Mapa, pontuacoes e etc
            yield return InitializeLevel();
            yield return new WaitForSeconds(1f);

            // Each pass is one player turn: wait for a swap, dim the board, resolve matches, then
            // restore the board.
            while (!scoreManager.GetFinished()) 
            {
                //Termina o jogo quando ja fez o suficiente ou quando tiver sem movimentos
                if (scoreManager.GetFinished() || scoreManager.GetRemainingMoves()<=0 || timer.currentTime<=0) {break;}

                yield return WaitForSwap(); //Espera comando do player





                yield return NoInput(true); //Da um fade no tabuleiro para indicar que o Input esta desativado

                yield return game.CheckForMatch(); //Descobre se em NxM consecutivos e remove eles do tabuleiro (e faz sua animacao)

                yield return NoInput(false);//Da um unfade no tabuleiro para indicar que
            }

            //Ao fim do jogo cria-se uma tela de Game Over
            titleTextBox.ShowAndHide("Fim!", 1f);
            yield return new WaitForSeconds(1f);
            // A finish wins over running out of moves or time, so a goal reached on the last move
            // still counts as a win.
            if (!scoreManager.GetFinished() && (scoreManager.GetRemainingMoves()<=0 || timer.currentTime<=0))
            {
                badEndMenu.Show();
            }
            else
            {
                // Progress is saved only on a win.
                SaveGame();
                endMenu.Show();
            }
            //Dependendo do resultado passa pra proxima fase

        }

        /// <summary>
        /// Score and timer are set up before the map is generated, so bars and limits exist before
        /// any match resolves.
        /// </summary>
        IEnumerator InitializeLevel()
        {
            scoreManager.Initialize(levels[currentLevel]);
            timer.StartTimer(levels[currentLevel].timeLimit);
            game.GetTileSize();
            yield return game.GenerateInitialMap(levels[currentLevel]);
        }

        /// <summary>
        /// Progress only moves forward when the level just won is the highest unlocked one.
        /// Replaying an older level never changes it. int.Parse throws if the stored value is not a
        /// number.
        /// </summary>
        void SaveGame()
        {
            SystemState systemState = SystemState.LoadState();
            print("FOODCRUSH_LVL::"+int.Parse(systemState.userInfo.foodcrush_lvl));
            print("LEVEL::"+realLevel);
            if (realLevel==int.Parse(systemState.userInfo.foodcrush_lvl)) 
            {
                systemState.userInfo.foodcrush_lvl = (realLevel + 1) + "";
                systemState.SaveState(); 
                StartCoroutine(API.SetFoodCrushLevelStats(JsonUtility.ToJson(new EvvoVio.Network.FoodCrushLvl(systemState.userInfo.foodcrush_lvl))));
            }
        }

        /// <summary>
        /// Loops until a real swipe happened, the goal was reached or the time ran out. Taps shorter
        /// than the swipe distance do not consume a turn.
        /// </summary>
        IEnumerator WaitForSwap()
        {
            while (true)
            {
                //Enquanto nao terminar de pegar os pontos, fica aqui.
                if (scoreManager.GetFinished() || timer.currentTime<=0)
                {
                    break;
                }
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

        /// <summary>
        /// While waiting for the release, a random tile shakes every 3 idle seconds as a hint.
        /// Space adds one point to every bar.
        /// </summary>
        IEnumerator WaitForMouseUp()
        {
            float idleTime = 0;
            while (!Input.GetMouseButtonUp(0))
            {
                // Time running out ends the wait with no swap.
                if (timer.currentTime<=0) yield break;
                idleTime+=Time.deltaTime;
                if (idleTime>=3f)
                {
                    game.ShakeRandom();
                    idleTime = 0;
                }
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    scoreManager.DevCheat();
                }
                yield return null;
            }
            if (lastFoodClicked != null)
            {
                // Clears the chain reference so the coming match check starts fresh for this swap.
                game.chainReference = FoodType.NULL;
                Vector2i swapper = GetSwapDirection(lastFoodClicked);
                // A short tap gives a (0,0) direction, so the tile is swapped with its own
                // position.
                yield return game.SwapFood(lastFoodClicked.position, lastFoodClicked.position + swapper);
            }
            lastFoodClicked = null;
            yield break;
        }

        /// <summary>
        /// Turns the drag from the tile centre to the release point into one grid step along the
        /// dominant axis. A drag of (0.8, -0.3) gives (1,0). Equal components give a vertical step.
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
            // swapped is set only here, once the drag is long enough to count as a swipe.
            swapped = true;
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
        /// Fades the overlay sprite to 0.4 alpha to show input is blocked, and back to 0 to show it
        /// is open. Always waits the full 0.5 s fade.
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
