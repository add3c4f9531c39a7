/*
 * Runs a match-three board in Unity: it fills a square grid of food tiles from a level's
 * valid-cell mask, finds runs of three or more like tiles along rows and columns, scores and
 * removes them, slides tiles down and drops new ones in from above, and checks that at least one
 * swap can still make a run. tileSize and offset start at zero and are set by GetTileSize, and
 * every placement reads them. A Generate coroutine then fills foodGrid, clears any starting runs
 * without scoring through InitialCheck, and records baseY for later drops. CheckForMatch resolves
 * the swap that SwapFood recorded, repeating scan, destroy and refill until a pass finds nothing.
 * The coroutines share foodGrid, tilesToDestroy, pointList, nothingChanged and currentCombo as
 * fields, and pace DOTween animations with fixed waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

namespace FoodCrush
{
    public class GameMechanics: MonoBehaviour
    {
        [Header("Animation Preferences")]
        [SerializeField]
        private float fallingDuration = 0.2f;

        /// <summary>
        /// Seconds a tile takes to slide down into a gap in MoveDownTiles.
        /// </summary>
        [SerializeField]
        private float movingDownDuration = 0.2f;
        
        /// <summary>
        /// Seconds each tile takes to reach the other's cell in SwapFood, which waits the same time
        /// before returning.
        /// </summary>
        [SerializeField]
        private float swapDuration = 0.2f;

        /// <summary>
        /// Length of each destroy phase: tiles grow to 1.3 over this time, then shrink toward zero
        /// while DestroySequence waits only half of it before removing them.
        /// </summary>
        [SerializeField]
        private float destroyDuration = 0.1f;
        
        /// <summary>
        /// Seconds of the half-turn in FlipTile.
        /// </summary>
        [SerializeField]
        private float flipDuration = 0.1f;

        [Header("Important Scripts")]
        public ScoreManager foodGameManager;
        public SpriteRenderer frontSprite;

        [Header("Tile Prefabs")]
        public GameObject bgTile;
        public List<GameObject> generalTiles;
        public GameObject emptyTile;

        /// <summary>
        /// Indexed [column, row]: a tile's world position is (first index, second index) times
        /// tileSize plus offset. Cells outside the level's valid mask hold empty-type tiles. A null
        /// cell was cleared by DestroySequence and has not yet been filled by MoveDownTiles or
        /// FallTiles.
        /// </summary>
        private FoodTile[,] foodGrid;
        /// <summary>
        /// The two cells of the move's first swap, in the order given to SwapFood, kept so
        /// CheckForMatch can swap them back.
        /// </summary>
        private Vector2i[] swappedPositions = new Vector2i[2];

        /// <summary>
        /// Cells per side; every loop and bounds check uses it for both axes.
        /// </summary>
        public static int mapSize = 8;
        /// <summary>
        /// Width of the background sprite, set by GetTileSize; scales every grid-to-world
        /// conversion.
        /// </summary>
        public static float tileSize;
        
        [HideInInspector]
        public FoodType chainReference = FoodType.NULL;

        private int currentMap;

        private FoodCrushLevel level;

        /// <summary>
        /// Tiles the sequence scans mark as a run grows; DestroySequence reads its first entry to
        /// set chainReference.
        /// </summary>
        private List<FoodTile> pointList;
        /// <summary>
        /// Every tile in runs of three or more found since the list was last cleared; a tile in
        /// both a row run and a column run is added twice.
        /// </summary>
        private List<FoodTile> tilesToDestroy;
        /// <summary>
        /// Pairs of neighbouring tiles whose exchange makes a run, filled by SwapTest; a usable
        /// pair can appear twice, once from each side.
        /// </summary>
        private List<FoodTile[]> possibleSwaps;

        /// <summary>
        /// World y of row 0, taken once the opening board is final; drops and refills place row y
        /// at baseY + y * tileSize.
        /// </summary>
        private float baseY;

        /// <summary>
        /// True from the first SwapFood of a move until CheckForMatch ends; while it is set, a
        /// further SwapFood counts as the swap-back.
        /// </summary>
        private bool swapped;

        /// <summary>
        /// Cleared by a sequence scan whenever it records a run, so the loops in InitialCheck and
        /// CheckForMatch run one more pass.
        /// </summary>
        private bool nothingChanged;

        /// <summary>
        /// Runs recorded during the current move across all cascade passes; zero at the end means
        /// the swap matched nothing.
        /// </summary>
        private int currentCombo;

        /// <summary>
        /// Example: a 0.8-wide sprite on an 8-cell side gives offset (1 - 0.8) * 8 / 2 = 0.8, so
        /// column 0 sits at 0.8 and column 7 at 0.8 + 7 * 0.8 = 6.4. A 1-wide sprite gives offset
        /// 0.
        /// </summary>
        public void GetTileSize()
        {
            tileSize = bgTile.GetComponent<SpriteRenderer>().size.x;
            offset = (1 - tileSize) * mapSize / 2;
            print(offset);
        }

        /// <summary>
        /// Only replaces the array of references; the old tile objects are left in the scene, and
        /// RestartLevel removes them through DestroyMap first.
        /// </summary>
        public void InitializeGrid()
        {
            foodGrid = new FoodTile[mapSize, mapSize];
        }

        private float offset;

        /// <summary>
        /// Builds the board from saved tile indices: map[x].myList[y] is cast to int and used as an
        /// index into generalTiles, so each valid cell's value must fall inside that list. Each
        /// food tile pops in from scale 0 over 0.2 s, and the 0.02 s wait per tile makes the board
        /// appear one cell at a time, column by column from the bottom.
        /// </summary>
        public IEnumerator GenerateMapFromList(FoodCrushLevel level, List<ListWrapper> map)
        {
            this.level = level;

            InitializeGrid();
            CreateFrontSprite();

            for (var x = 0; x < mapSize; x++)
            {
                for (var y = 0; y < mapSize; y++)
                {
                    // Backgroundcheckerboard logic
                    var pos = new Vector3(x, y) * tileSize;
                    // Adds offset on both axes: with tileSize 0.8 and offset 0.8, cell (2, 3)
                    // lands at (2.4, 3.2); with tileSize 1 it stays at (2, 3).
                    pos = new Vector3(pos.x + offset, pos.y + offset);

                    Instantiate(bgTile, pos, Quaternion.identity);

                    // Food logic
                    if (level.GetValid(x, y))
                    {
                        foodGrid[x, y] = CreateFood(new Vector2i(x, y),(int) map[x].myList[y]);
                        foodGrid[x, y].SetPosition(pos);
                        foodGrid[x, y].transform.DOScale(0, 0);
                        foodGrid[x, y].transform.DOScale(1, 0.2f);
                        yield return new WaitForSeconds(0.02f);
                    }
                    else
                    {
                        // Cells outside the level get an empty-type tile rather than null, so
                        // scans can read .type at every index and treat the cell as a run breaker.
                        foodGrid[x, y] = CreateEmpty(new Vector2i(x, y));
                        foodGrid[x, y].SetPosition(pos);
                    }
                }
            }

            // Clears any runs the saved layout starts with, without scoring, before looking for a
            // playable swap.
            yield return InitialCheck();
            yield return CheckPossibleCombinations();
        }

        /// <summary>
        /// Same layout pass as GenerateMapFromList but with a random food type per cell;
        /// RestartLevel also calls it, so it sets level again and builds a fresh front sprite.
        /// </summary>
        public IEnumerator GenerateInitialMap(FoodCrushLevel level)
        {
            InitializeGrid();

            this.level = level;

            CreateFrontSprite();

            for (var x = 0; x < mapSize; x++)
            {
                for (var y = 0; y < mapSize; y++)
                {
                    // Backgroundcheckerboard logic
                    var pos = new Vector3(x, y) * tileSize;
                    pos = new Vector3(pos.x + offset, pos.y + offset);
                    Instantiate(bgTile, pos, Quaternion.identity);

                    // Food logic
                    if (level.GetValid(x, y))
                    {
                        foodGrid[x, y] = CreateFood(new Vector2i(x, y));
                        foodGrid[x, y].SetPosition(pos);
                        foodGrid[x, y].transform.DOScale(0, 0);
                        foodGrid[x, y].transform.DOScale(1, 0.2f);
                        yield return new WaitForSeconds(0.02f);
                    }
                    else
                    {
                        foodGrid[x, y] = CreateEmpty(new Vector2i(x, y));
                        foodGrid[x, y].SetPosition(pos);
                    }
                }
            }

            yield return InitialCheck();
            yield return CheckPossibleCombinations();
        }

        /// <summary>
        /// The int overload of Random.Range excludes its upper bound, so rnd runs from 0 to Count -
        /// 1. The spawn point carries no offset, so callers that show the tile in place set its
        /// world position afterwards.
        /// </summary>
        public FoodTile CreateFood(Vector2i pos)
        {
            var rnd = Random.Range(0, generalTiles.Count);
            var wPos = new Vector3(pos.x, pos.y, 0) * tileSize;
            var obj = Instantiate(generalTiles[rnd], wPos, Quaternion.identity);
            obj.GetComponent<FoodTile>().RandomizeSprite();
            obj.GetComponent<FoodTile>().SetPosition(pos);
            obj.name = obj.GetComponent<FoodTile>().type.ToString();

            return obj.GetComponent<FoodTile>();
        }
        
        /// <summary>
        /// type is an index into generalTiles, chosen by the caller instead of at random.
        /// </summary>
        public FoodTile CreateFood(Vector2i pos, int type)
        {
            var wPos = new Vector3(pos.x, pos.y, 0) * tileSize;
            var obj = Instantiate(generalTiles[type], wPos, Quaternion.identity);
            obj.GetComponent<FoodTile>().RandomizeSprite();
            obj.GetComponent<FoodTile>().SetPosition(pos);
            obj.name = obj.GetComponent<FoodTile>().type.ToString();

            return obj.GetComponent<FoodTile>();
        }

        /// <summary>
        /// Fills a cell outside the level's valid mask; no sprite is randomized here.
        /// </summary>
        public FoodTile CreateEmpty(Vector2i pos)
        {
            var wPos = new Vector3(pos.x, pos.y, 0) * tileSize;
            var obj = Instantiate(emptyTile, wPos, Quaternion.identity);
            obj.GetComponent<FoodTile>().SetPosition(pos);
            obj.name = obj.GetComponent<FoodTile>().type.ToString();

            return obj.GetComponent<FoodTile>();
        }

        /// <summary>
        /// Copies the background tile, stretches it to 8 by 8 and moves it 3.5 tiles along each
        /// axis, the middle of cells 0 to 7 before offset. Sorting order 40 draws it over the
        /// board, and the instant fade to alpha 0 hides it until something fades it in.
        /// </summary>
        public void CreateFrontSprite()
        {
            var go = Instantiate(bgTile, new Vector3(0, 0) * tileSize, Quaternion.identity);
            frontSprite = go.GetComponent<SpriteRenderer>();
            frontSprite.size = new Vector2(8, 8);
            frontSprite.transform.position += new Vector3(1, 1, 0) * tileSize * 3.5f;
            frontSprite.sortingOrder = 40;
            frontSprite.DOFade(0,0);
        }
        
        /// <summary>
        /// Repeats scan and replace until a pass finds no run. Runs become new random tiles at
        /// once, with no score or animation, and a replacement that forms a new run is caught on
        /// the next pass.
        /// </summary>
        public IEnumerator InitialCheck()
        {
            pointList = new List<FoodTile>();
            tilesToDestroy = new List<FoodTile>();
            possibleSwaps = new List<FoodTile[]>();

            nothingChanged = false;

            while (!nothingChanged)
            {
                nothingChanged = true;
                
                yield return CheckForHorizontalSequence();
                yield return CheckForVerticalSequence();

                if (tilesToDestroy.Count > 0)
                {
                    ReplaceSequence(tilesToDestroy);
                }
                
                // Cleared each pass because ReplaceSequence leaves the list as it is, and old
                // entries would point at destroyed tiles.
                tilesToDestroy = new List<FoodTile>();
            }
            // Runs replaced here are no player's combo, so the first swap is judged on its own.
            currentCombo = 0;
            // Read here, once the opening board is final, as the row-0 reference for MoveDownTiles
            // and FallTiles.
            baseY = foodGrid[0, 0].transform.position.y;

            yield return CheckPossibleCombinations();
        }

        /// <summary>
        /// For each listed tile, destroys both that tile and whatever the grid holds at its cell,
        /// then puts a fresh random tile there, placed with offset like the generated board.
        /// </summary>
        private void ReplaceSequence(List<FoodTile> f)
        {
            for (int i = 0; i < f.Count; i++)
            {
                var x = (int) (f[i].position.x / tileSize);
                var y = (int) (f[i].position.y / tileSize);
                
                var pos = new Vector3(x, y) * tileSize;
                pos = new Vector3(pos.x + offset, pos.y + offset);

                Destroy(f[i].gameObject);
                Destroy(foodGrid[x, y].gameObject);

                foodGrid[x, y] = CreateFood(new Vector2i(x, y));
                foodGrid[x, y].SetPosition(pos);
            }
        }

        /// <summary>
        /// Resolves the board after a player swap. Each pass scans rows and columns, destroys and
        /// scores the runs found, then drops and refills every column. The loop ends on the first
        /// pass that records no run; MoveTiles still runs on that pass and finds no gaps.
        /// </summary>
        public IEnumerator CheckForMatch()
        {
            pointList = new List<FoodTile>();
            tilesToDestroy = new List<FoodTile>();

            nothingChanged = false;

            while (!nothingChanged)
            {
                nothingChanged = true;
                
                yield return CheckForHorizontalSequence();
                yield return CheckForVerticalSequence();

                if (tilesToDestroy.Count > 0)
                {
                    yield return DestroySequence(tilesToDestroy);
                }

                yield return MoveTiles();
            }
            
            // A move that made no run is undone: the two cells are swapped back without charging a
            // move. StartCoroutine runs SwapFood up to its first yield at once, so the grid is
            // restored before the scan below. swapped is still true, so SwapFood plays the
            // swap-back sound and keeps swappedPositions.
            if (currentCombo == 0 && swapped)
            {
                StartCoroutine(SwapFood(swappedPositions[1], swappedPositions[0], false));
            }
            
            foodGameManager.UpdateScoreText();
            yield return CheckPossibleCombinations();
            // Reset only after the possible-swap scan, which closes the move so the next SwapFood
            // records a fresh pair.
            swapped = false;
            swappedPositions = new Vector2i [2];
            currentCombo = 0;
        }

        /// <summary>
        /// Trial-swaps every valid, occupied cell with its neighbours; each SwapTest waits for end
        /// of frame, so a full scan spans up to 64 frames on the 8 by 8 board. With no usable swap,
        /// the board is torn down and rebuilt. The rebuild ends with this scan again, so it repeats
        /// until a board has a move.
        /// </summary>
        public IEnumerator CheckPossibleCombinations()
        {
            possibleSwaps = new List<FoodTile[]>();
            
            for (var x = 0; x < mapSize; x++)
            {
                for (var y = 0; y < mapSize; y++)
                {
                    if (foodGrid[x, y] != null && level.GetValid(x, y))
                    {
                        yield return SwapTest(x, y);
                    }
                }
            }

            if (possibleSwaps.Count < 1)
            {
                yield return RestartLevel();
            }
            
            yield return new WaitForEndOfFrame();
        }

        /// <summary>
        /// Shows a notice for 1.2 seconds and removes every tile. It then destroys the front sprite
        /// before GenerateInitialMap creates a new one, so the field holds the only overlay.
        /// </summary>
        public IEnumerator RestartLevel()
        {
            FindObjectOfType<TitleTextBox>().ShowAndHide("Sem combinações! Recriando Mapa...", 1.2f);
            yield return DestroyMap();
            Destroy(frontSprite.gameObject);
            yield return GenerateInitialMap(level);
        }

        /// <summary>
        /// Each grid tile shrinks over 0.2 s and is destroyed after the same delay, so the shrink
        /// finishes first; the 0.02 s step makes the board vanish cell by cell. Objects tagged
        /// Empty are then destroyed at once.
        /// </summary>
        private IEnumerator DestroyMap()
        {
            for (var x = 0; x < mapSize; x++)
            {
                for (var y = 0; y < mapSize; y++)
                {
                    foodGrid[x, y].transform.DOScale(0, 0.2f);
                    yield return new WaitForSeconds(0.02f);
                    Destroy(foodGrid[x, y].gameObject,0.2f);
                }
            }

            var emptyTiles = GameObject.FindGameObjectsWithTag("Empty");
            foreach (var t in emptyTiles)
            {
                Destroy(t);
            }
        }

        /// <summary>
        /// Shakes both tiles of one usable swap picked at random. Needs a non-empty possibleSwaps;
        /// every scan that does not restart the level leaves at least one pair there.
        /// </summary>
        public void ShakeRandom()
        {
            var rnd = Random.Range(0, possibleSwaps.Count);
            print(possibleSwaps.Count);
            possibleSwaps[rnd][0].Shake();
            possibleSwaps[rnd][1].Shake();
        }

        /// <summary>
        /// Tests each of the four neighbours that lies on the board where both cells are valid. It
        /// exchanges the two grid entries and their recorded positions, asks CrossCheck whether the
        /// board now has a run, records the pair if so, and swaps everything back. No tween starts
        /// here. A recorded pair lists the neighbour's tile first, as it sits at (x, y) during the
        /// test.
        /// </summary>
        public IEnumerator SwapTest(int x, int y)
        {
            // LEFT CHECK
            if (x > 0 && CheckValid(foodGrid[x, y].position, foodGrid[x-1, y].position))
            {
                FoodTile tempTile;

                tempTile = foodGrid[x, y];

                foodGrid[x, y] = foodGrid[x-1, y];
                foodGrid[x, y].SetPosition(new Vector2i { x = x, y = y });

                foodGrid[x-1, y] = tempTile;
                foodGrid[x-1, y].SetPosition(new Vector2i { x = x - 1, y = y });

                if (CrossCheck(foodGrid[x-1, y]))
                {
                    FoodTile[] arr = new FoodTile[2];
                    arr[0] = foodGrid[x, y];
                    arr[1] = foodGrid[x - 1, y];
                    possibleSwaps.Add(arr);
                }

                // tempTile still holds the tile that started at (x, y), so the neighbour's tile is
                // put back first and tempTile second.
                foodGrid[x - 1, y] = foodGrid[x, y];
                foodGrid[x - 1, y].SetPosition(new Vector2i { x = x - 1, y = y });
                foodGrid[x, y] = tempTile;
                foodGrid[x, y].SetPosition(new Vector2i { x = x, y = y });
            }

            // RIGHT CHECK
            if (x < mapSize - 1 && CheckValid(foodGrid[x, y].position, foodGrid[x + 1, y].position))
            {
                FoodTile tempTile;

                tempTile = foodGrid[x, y];

                foodGrid[x, y] = foodGrid[x + 1, y];
                foodGrid[x, y].SetPosition(new Vector2i { x = x, y = y });

                foodGrid[x + 1, y] = tempTile;
                foodGrid[x + 1, y].SetPosition(new Vector2i { x = x + 1, y = y });

                if (CrossCheck(foodGrid[x + 1, y]))
                {
                    FoodTile[] arr = new FoodTile[2];
                    arr[0] = foodGrid[x, y];
                    arr[1] = foodGrid[x + 1, y];
                    possibleSwaps.Add(arr);
                }

                foodGrid[x + 1, y] = foodGrid[x, y];
                foodGrid[x + 1, y].SetPosition(new Vector2i { x = x + 1, y = y });
                foodGrid[x, y] = tempTile;
                foodGrid[x, y].SetPosition(new Vector2i { x = x, y = y });
            }

            // DOWN CHECK
            if (y > 0 && CheckValid(foodGrid[x, y].position, foodGrid[x, y - 1].position))
            {
                FoodTile tempTile;

                tempTile = foodGrid[x, y];

                foodGrid[x, y] = foodGrid[x, y - 1];
                foodGrid[x, y].SetPosition(new Vector2i { x = x, y = y });

                foodGrid[x, y - 1] = tempTile;
                foodGrid[x, y - 1].SetPosition(new Vector2i { x = x, y = y - 1 });

                if (CrossCheck(foodGrid[x, y-1]))
                {
                    FoodTile[] arr = new FoodTile[2];
                    arr[0] = foodGrid[x, y];
                    arr[1] = foodGrid[x, y - 1];
                    possibleSwaps.Add(arr);
                }

                foodGrid[x, y - 1] = foodGrid[x, y];
                foodGrid[x, y - 1].SetPosition(new Vector2i { x = x, y = y - 1 });
                foodGrid[x, y] = tempTile;
                foodGrid[x, y].SetPosition(new Vector2i { x = x, y = y });
            }

            // UP CHECK
            if (y < mapSize - 1 && CheckValid(foodGrid[x, y].position, foodGrid[x, y + 1].position))
            {
                FoodTile tempTile;

                tempTile = foodGrid[x, y];

                foodGrid[x, y] = foodGrid[x, y + 1];
                foodGrid[x, y].SetPosition(new Vector2i { x = x, y = y });

                foodGrid[x, y + 1] = tempTile;
                foodGrid[x, y + 1].SetPosition(new Vector2i { x = x, y = y + 1 });

                if (CrossCheck(foodGrid[x, y + 1]))
                {
                    FoodTile[] arr = new FoodTile[2];
                    arr[0] = foodGrid[x, y];
                    arr[1] = foodGrid[x, y + 1];
                    possibleSwaps.Add(arr);
                    
                }

                foodGrid[x, y + 1] = foodGrid[x, y];
                foodGrid[x, y + 1].SetPosition(new Vector2i { x = x, y = y + 1 });
                foodGrid[x, y] = tempTile;
                foodGrid[x, y].SetPosition(new Vector2i { x = x, y = y });
            }
            yield return new WaitForEndOfFrame();
        }

        /// <summary>
        /// True only when both cells are inside the level's valid mask; callers handle the grid
        /// bounds.
        /// </summary>
        public bool CheckValid(Vector2i m, Vector2i n)
        {
            if (level.GetValid(m.x, m.y) && level.GetValid(n.x, n.y))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true as soon as any column, then any row, holds three or more consecutive tiles
        /// of one non-empty type. Example: a column A, A, A, B returns true at B. The scan covers
        /// the whole board, so its answer is about one swap only when the board had no run before
        /// that swap. An EMPTY cell ends a run and starts a one-cell run that never reaches three.
        /// </summary>
        public bool CrossCheck(FoodTile f)
        {
            for (var x = 0; x < mapSize; x++)
            {
                FoodType currentType = FoodType.NULL;
                List<FoodTile> currentTiles = new List<FoodTile>();

                for (var y = 0; y < mapSize; y++)
                {
                    if (foodGrid[x, y].type == FoodType.EMPTY)
                    {
                        if (currentTiles.Count >= 3 && currentType != FoodType.EMPTY)
                        {
                            return true;

                        }
                        currentType = foodGrid[x, y].type;
                        currentTiles = new List<FoodTile>();
                        currentTiles.Add(foodGrid[x, y]);
                    }
                    else if (foodGrid[x, y].type != currentType)
                    {
                        if (currentTiles.Count >= 3)
                        {
                            return true;
                        }
                        currentType = foodGrid[x, y].type;
                        currentTiles = new List<FoodTile>();
                        currentTiles.Add(foodGrid[x, y]);

                    }
                    else
                    {
                        currentTiles.Add(foodGrid[x, y]);
                    }
                }
                if (currentTiles.Count >= 3)
                {
                    return true;
                }
            }

            // Second half walks rows: in foodGrid[y, x], x is the row and y the column.
            for (var x = 0; x < mapSize; x++)
            {
                FoodType currentType = FoodType.NULL;
                List<FoodTile> currentTiles = new List<FoodTile>();

                for (var y = 0; y < mapSize; y++)
                {
                    if (foodGrid[y, x] == null)
                    {
                        Debug.Log(new Vector2(y, x));
                    }
                    
                    if (foodGrid[y, x].type == FoodType.EMPTY)
                    {
                        if (currentTiles.Count >= 3 && currentType != FoodType.EMPTY)
                        {
                            return true;

                        }
                        currentType = foodGrid[y, x].type;
                        currentTiles = new List<FoodTile>();
                        currentTiles.Add(foodGrid[y, x]);
                    }
                    else if (foodGrid[y, x].type != currentType)
                    {
                        if (currentTiles.Count >= 3)
                        {
                            return true;

                        }
                        currentType = foodGrid[y, x].type;
                        currentTiles = new List<FoodTile>();
                        currentTiles.Add(foodGrid[y, x]);

                    }
                    else
                    {

                        currentTiles.Add(foodGrid[y, x]);
                    }
                }   

                if (currentTiles.Count >= 3)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks each column bottom to top, collecting runs of three or more same-type tiles into
        /// tilesToDestroy; every run adds one to currentCombo and clears nothingChanged. Example:
        /// types A, A, A, B in one column: at B the run holds three, so those three tiles are
        /// recorded and B starts a new run.
        /// </summary>
        public IEnumerator CheckForVerticalSequence()
        {
            for (var x = 0; x < mapSize; x++)
            {
                FoodType currentType = FoodType.NULL;
                List<FoodTile> currentTiles = new List<FoodTile>();

                for (var y = 0; y < mapSize; y++)
                {
                    if (foodGrid[x, y].type == FoodType.EMPTY)
                    {
                        if (currentTiles.Count >= 3 && currentType != FoodType.EMPTY)
                        {
                            tilesToDestroy.AddRange(currentTiles);
                            currentCombo++;
                            nothingChanged = false;
                        }
                        currentType = foodGrid[x, y].type;
                        currentTiles = new List<FoodTile>();
                        // An empty cell also drops any pointList entries gathered so far.
                        pointList = new List<FoodTile>();
                        currentTiles.Add(foodGrid[x, y]);

                    } else if (foodGrid[x, y].type != currentType)
                    {
                        if (currentTiles.Count >= 3)
                        {
                            currentType = foodGrid[x, y].type;
                            tilesToDestroy.AddRange(currentTiles);
                            currentCombo++;
                            nothingChanged = false;
                            currentTiles = new List<FoodTile>();
                            currentTiles.Add(foodGrid[x, y]);
                        }
                        else
                        {
                            currentType = foodGrid[x, y].type;
                            currentTiles = new List<FoodTile>();
                            currentTiles.Add(foodGrid[x, y]);
                        }

                    } else
                    {
                        currentTiles.Add(foodGrid[x, y]);
                        // Every tile after the first in a run is added here, even in runs that
                        // stay shorter than three.
                        pointList.Add(foodGrid[x, y]);
                    }
                }

                // A run that ends at the top row is recorded and the scan stops. Later columns are
                // left to the calling loop's next pass, which runs because nothingChanged is now
                // false.
                if (currentTiles.Count >= 3)
                {
                    tilesToDestroy.AddRange(currentTiles);
                    currentCombo++;
                    nothingChanged = false;
                    yield break;
                }
            }
        }

        /// <summary>
        /// Same run logic along rows: x is the row and y the column. Unlike the column scan,
        /// pointList takes only the third and later tiles of a run.
        /// </summary>
        public IEnumerator CheckForHorizontalSequence()
        {
            for (var x = 0; x < mapSize; x++)
            {
                FoodType currentType = FoodType.NULL;
                List<FoodTile> currentTiles = new List<FoodTile>();

                for (var y = 0; y < mapSize; y++)
                {
                    if (foodGrid[y, x] == null)
                    {
                        Debug.Log(new Vector2(y, x));
                    }
                    
                    if (foodGrid[y, x].type == FoodType.EMPTY)
                    {
                        if (currentTiles.Count >= 3 && currentType != FoodType.EMPTY)
                        {
                            tilesToDestroy.AddRange(currentTiles);
                            currentCombo++;
                            nothingChanged = false;

                        }
                        currentType = foodGrid[y, x].type;
                        currentTiles = new List<FoodTile>();
                        currentTiles.Add(foodGrid[y, x]);

                    }
                    else if (foodGrid[y, x].type != currentType)
                    {
                        if (currentTiles.Count >= 3)
                        {
                            currentType = foodGrid[y, x].type;
                            tilesToDestroy.AddRange(currentTiles);
                            currentCombo++;
                            nothingChanged = false;
                            currentTiles = new List<FoodTile>();
                            currentTiles.Add(foodGrid[y, x]);

                        }
                        else
                        {
                            currentType = foodGrid[y, x].type;
                            currentTiles = new List<FoodTile>();
                            currentTiles.Add(foodGrid[y, x]);

                        }

                    }
                    else
                    {
                        currentTiles.Add(foodGrid[y, x]);
                        if (currentTiles.Count >= 3)
                        {
                            pointList.Add(foodGrid[y, x]);
                        }
                    }
                }

                // As in the column scan, a run touching the last column ends this scan early.
                if (currentTiles.Count >= 3)
                {
                    tilesToDestroy.AddRange(currentTiles);
                    currentCombo++;
                    nothingChanged = false;
                    yield break;
                }
            }
        }
        
        /// <summary>
        /// CheckForMatch passes tilesToDestroy itself, so the score loop and the animation walk the
        /// same tiles, and a tile listed twice is scored twice. Grid cells are nulled only after
        /// the grow phase and half of the shrink, so the objects are destroyed halfway through
        /// shrinking.
        /// </summary>
        public IEnumerator DestroySequence(List<FoodTile> f)
        {
            GetComponent<SoundManager>().PlayClip("destroy");

            print(chainReference);
            // If it's a destroyed chain
            if (chainReference != FoodType.NULL)
            {
                // Special bonus
                
                foodGameManager.CoinBonus(20);
            }
            else if(tilesToDestroy.Count > 0)
            {
                // Regular bonus
                foreach (var v in tilesToDestroy)
                {
                    // Each AddScore is awaited in turn, so the animation below starts only after
                    // every tile's score step.
                    yield return foodGameManager.AddScore(v.type, false);
                }
            }

            foreach (var t in f)
            {
                t.StopAnimation();
            }
            
            foreach (var t in f)
            {
                t.transform.DOScaleX(1.3f, destroyDuration);
                t.transform.DOScaleY(1.3f, destroyDuration);
            }
            
            yield return new WaitForSeconds(destroyDuration);
            
            foreach (var foodtile in f)
            {
                foodtile.transform.DOScaleX(0, destroyDuration);
                foodtile.transform.DOScaleY(0, destroyDuration);
            }
            
            yield return new WaitForSeconds(destroyDuration / 2);
            
            foreach (var t in f)
            {
                // Cells are found through each tile's recorded grid position, which the swap and
                // drop code keeps equal to its index; the nulls mark gaps for MoveTiles.
                foodGrid[t.position.x, t.position.y] = null;
            }
            
            foreach (var foodtile in f)
            {
                Destroy(foodtile.gameObject);
            }
                        
            // Set only while chainReference is NULL, so the first recorded type stays for later
            // destroys.
            if (pointList.Count > 0 && chainReference == FoodType.NULL)
            {
                chainReference = pointList[0].type;
            }
            
            pointList = new List<FoodTile>();
            tilesToDestroy = new List<FoodTile>();
        }

        /// <summary>
        /// Adds a new tile of newType as a child of currentTile at local (0, 0, 0.001): SetParent
        /// with worldPositionStays false keeps the position just set as the local one. It then
        /// turns the parent 180 degrees about y over flipDuration. Every prefab in generalTiles
        /// with that type adds one child.
        /// </summary>
        private IEnumerator FlipTile(GameObject currentTile, FoodType newType)
        {
            foreach (var t in generalTiles)
            {
                if (t.GetComponent<FoodTile>().type == newType)
                {
                    var tile = Instantiate(t);
                    tile.GetComponent<FoodTile>().RandomizeSprite();
                    tile.transform.position = new Vector3(0, 0, 0.001f);
                    tile.transform.SetParent(currentTile.transform, false);
                }
            }
            
            currentTile.transform.DORotate(new Vector3(0, 180), flipDuration);
            yield return new WaitForSeconds(flipDuration);
        }

        /// <summary>
        /// For each column, left to right, runs MoveDownTiles once for every null cell found, then
        /// tops the column up with FallTiles.
        /// </summary>
        public IEnumerator MoveTiles()
        {
            for (var i = 0; i < mapSize; i++)
            {
                for (var j = 0; j < mapSize; j++)
                {
                    if (foodGrid[i, j] == null)
                    {
                        yield return MoveDownTiles(i);
                    }
                }

                yield return FallTiles(i);
            }
        }

        /// <summary>
        /// Walks the column upward. Each valid null cell below the top row takes the nearest
        /// occupied valid cell above it, passing over invalid cells, and that tile tweens to baseY
        /// + y * tileSize. The cell it left becomes null and is filled later in the walk or by
        /// FallTiles. Tiles are instantiated without a parent, so local and world y agree. Example:
        /// with tileSize 0.8 and baseY 0.8, a tile pulled into row 2 tweens to 2.4.
        /// </summary>
        private IEnumerator MoveDownTiles(int x)
        {
            GetComponent<SoundManager>().PlayClip("fall");
            for (var y = 0; y < mapSize - 1; y++)
            {
                if (level.GetValid(x, y) && foodGrid[x, y] == null)
                {
                    for (var a = y + 1; a < mapSize; a++)
                    {
                        if (level.GetValid(x, a) && foodGrid[x, a] != null)
                        {
                            var pos = baseY + y * tileSize;
                            foodGrid[x, a].transform.DOLocalMoveY(pos, movingDownDuration);
                            foodGrid[x, a].SetPosition(new Vector2i() {x = x, y = y});
                            foodGrid[x, y] = foodGrid[x, a];
                            foodGrid[x, a] = null;
                            break;
                        }
                    }
                }
            }

            yield return new WaitForEndOfFrame();
        }

        /// <summary>
        /// Fills the column's empty valid cells from the top down, stopping at the first valid
        /// occupied cell and skipping invalid ones; row 0 is never filled here. Each new tile snaps
        /// above the board, one tile higher per tile already spawned, then drops into place in 0.1
        /// s. Example: mapSize 8, tileSize 1, baseY 0: the first new tile, for row 7, starts at 8;
        /// the second, for row 6, starts at 9.
        /// </summary>
        private IEnumerator FallTiles(int x)
        {
            var fallenTiles = 0;

            for (var y = mapSize - 1; y > 0; y--)
            {
                if (level.GetValid(x, y))
                {
                    if (foodGrid[x, y] != null)
                    {
                        break;
                    }

                    fallenTiles++;
                    var t = NewFallenTile(x, y);
                    foodGrid[x, y].SetPosition(new Vector2i() {x = x, y = y});

                    var pos = new Vector3(x, y) * tileSize;
                    pos = new Vector3(pos.x + offset, pos.y + offset);
                    foodGrid[x, y].SetPosition(pos);
                    t.transform.DOLocalMoveY(baseY + (mapSize - 1) * tileSize + fallenTiles * tileSize, 0f);
                    t.transform.DOLocalMoveY(baseY + y * tileSize, 0.1f);
                }
            }

            yield return new WaitForEndOfFrame();
        }

        /// <summary>
        /// Stores the new tile in the grid before returning its object, so FallTiles can use
        /// foodGrid[x, y] right away.
        /// </summary>
        private GameObject NewFallenTile(int x, int y)
        {
            foodGrid[x, y] = CreateFood(new Vector2i() {x = x, y = y});
            return foodGrid[x, y].gameObject;
        }

        /// <summary>
        /// Exchanges two cells and animates the move; decrease false skips the move cost, as in
        /// CheckForMatch's swap-back. The first call of a move records the pair and sets swapped,
        /// and a call while swapped is set plays the swap-back sound instead. Both happen before
        /// the bounds check, so an off-board or invalid target still costs the move and records the
        /// pair, and only the tiles stay put.
        /// </summary>
        public IEnumerator SwapFood(Vector2i m, Vector2i n, bool decrease = true)
        {
            print("swap");
            if (decrease)
            {
                foodGameManager.DecreaseMoves(1);
            }
            
            if (!swapped)
            {
                GetComponent<SoundManager>().PlayClip("swap");

                swapped = true;
                swappedPositions[0] = m;
                swappedPositions[1] = n;
            }
            else
            {
                GetComponent<SoundManager>().PlayClip("swapback");

            }
            
            if (m.x >= mapSize || m.y >= mapSize || n.x >= mapSize || n.y >= mapSize || m.x <= -1 || m.y <= -1 || n.x <= -1 || n.y <= -1 || !level.GetValid(m.x, m.y) ||
                !level.GetValid(n.x, n.y))
            {
                Debug.Log("invalid");
            }
            else
            {
                // Both tiles are held before the grid changes because the tweens below still need
                // the two objects once their cells are exchanged.
                var tempTile = foodGrid[m.x, m.y];
                var otherTile = foodGrid[n.x, n.y];

                foodGrid[m.x, m.y] = foodGrid[n.x, n.y];
                foodGrid[m.x, m.y].SetPosition(new Vector2i() {x = m.x, y = m.y});

                foodGrid[n.x, n.y] = tempTile;
                foodGrid[n.x, n.y].SetPosition(new Vector2i() {x = n.x, y = n.y});

                // Each tile tweens toward where the other stands; the wait below lets the
                // animation finish before the caller continues.
                tempTile.transform.DOLocalMoveX(otherTile.transform.position.x, swapDuration);
                tempTile.transform.DOLocalMoveY(otherTile.transform.position.y, swapDuration);

                otherTile.transform.DOLocalMoveX(tempTile.transform.position.x, swapDuration);
                otherTile.transform.DOLocalMoveY(tempTile.transform.position.y, swapDuration);
                yield return new WaitForSeconds(swapDuration);
            }
        }
    }
}
