using System;
using System.Collections.Generic;
using System.Linq;
using FoodCrush;
using UnityEngine;
using UnityEngine.UI;

namespace Example.Scenes
{
    /// <summary>
    /// Smart Crush (foodCrush) and its tutorial (foodCrushTutorial), with their level assets.
    /// </summary>
    public static class FoodCrushBuilder
    {
        static List<FoodCrushLevel> levels;
        static FoodCrushLevel tutorialLevel;

        /// <summary>
        /// The first level has a time limit and the whole board; the second has no limit and no corners.
        /// </summary>
        public static List<FoodCrushLevel> Levels => levels ??= new List<FoodCrushLevel>
        {
            Level("Level1", 90, 10, new[] { 8, 10, 6, 8, 6 }, (x, y) => true),
            Level("Level2", -1, 15, new[] { 10, 8, 8, 6, 6 }, (x, y) => (x % 7, y % 7) != (0, 0))
        };

        static FoodCrushLevel TutorialLevel => tutorialLevel ??= Level("Tutorial", -1, 10, new[] { 6, 6, 6, 8, 4 }, (x, y) => true);

        /// <summary>
        /// The tutorial's board, a row a line, top row first, a letter a food as `board` prints it. No
        /// three line up; each scripted swap lines up three: (7,7) down makes CCC in row 6, (1,4)
        /// right makes CCC in row 4, (5,0) up makes FFF in row 0.
        /// </summary>
        static readonly string[] TutorialRows =
        {
            "PCWDVFPC",
            "VFPCWCCF",
            "WDVFPCWD",
            "PCWCCFPC",
            "VFPCWDVF",
            "WDVFPCWD",
            "PCWDVFPC",
            "VFPCWDFF"
        };

        static readonly string[] TutorialTexts =
        {
            "Bem-vindo ao Smart Crush!",
            "Cada alimento é de um grupo: vitaminas, fibras, proteínas, carboidratos, água e doces.",
            "As barras mostram quanto você comeu de cada grupo.",
            "As marcas de cada barra mostram a quantidade ideal.",
            "Deixe cada barra perto das suas marcas.",
            "Comer demais também tira pontos!",
            "Cada troca gasta um movimento.",
            "Troque dois alimentos vizinhos para alinhar três iguais.",
            "Arraste o alimento do canto de cima, à direita, para baixo.",
            "Muito bem! Os alimentos alinhados encheram a barra.",
            "Novos alimentos caem no lugar deles.",
            "Agora troque os dois alimentos lado a lado, à esquerda.",
            "Ótimo! A água enche a própria barra e dá bônus quando completa.",
            "Evite doces e gorduras.",
            "Arraste o alimento de baixo para cima.",
            "Toque em Finalizar para ganhar moedas pelos movimentos que sobrarem.",
            "Se acabarem os movimentos ou o tempo, a fase termina.",
            "Pronto! Agora é a sua vez."
        };

        [Scene("foodCrush")]
        static void Build()
        {
            Kit.Transitor();
            var (canvas, game, score, title) = Board();
            var timer = canvas.Add<Timer>("timer");
            timer.Set("timerText", Kit.Text(timer.transform, "timerText"));

            var end = canvas.Add<EndMenu>("endMenu");
            var endGroup = Kit.Group(end.transform, "elementsGroup", 0);
            var graph = endGroup.transform.Add<PPizzaGraph>("pizzaGraph");
            var slice = Kit.Prefab("slicePrefab");
            slice.Add<Image>();
            graph.Set("slicePrefab", slice).Set("numberTransition", Kit.Text(graph.transform, "numberTransition", "0").gameObject.Add<NumberTransition>());
            end.Set("background", Fill(endGroup.transform, "background")).Set("elementsGroup", endGroup).Set("pizzaGraph", graph);
            end.appData = Assets.App;
            end.challengeListData = Assets.Challenges;

            var bad = canvas.Add<BadEndMenu>("badEndMenu");
            var badGroup = Kit.Group(bad.transform, "elementsGroup", 0);
            bad.Set("rewardText", Kit.Text(badGroup.transform, "rewardText")).Set("background", Fill(badGroup.transform, "background")).Set("elementsGroup", badGroup);
            Kit.Button(badGroup.transform, "OpenMenu", bad.OpenMenu);
            bad.Set("button_menu", Kit.Button(badGroup.transform, "BackToMenu", bad.BackToMenu)).Set("button_retry", Kit.Button(badGroup.transform, "Restart", bad.Restart));
            end.Set("button", Kit.Button(endGroup.transform, "OpenMenu", bad.OpenMenu));

            Kit.Button(canvas, "Finish", score.Finish);

            var manager = Kit.Node("LevelManager").Add<LevelManager>();
            manager.levels = Levels;
            manager.Set("swipeMininumDistance", 0.5f).Set("game", game).Set("scoreManager", score).Set("timer", timer)
                .Set("titleTextBox", title).Set("endMenu", end).Set("badEndMenu", bad);
        }

        [Scene("foodCrushTutorial")]
        static void BuildTutorial()
        {
            Kit.Transitor();
            var (canvas, game, score, title) = Board();
            var tutorial = Kit.Node("TutorialControler").Add<TutorialControler>();
            tutorial.map = Enumerable.Range(0, 8)
                .Select(x => new ListWrapper { myList = Enumerable.Range(0, 8).Select(y => (FoodType)"VFPCWD".IndexOf(TutorialRows[7 - y][x])).ToList() })
                .ToList();
            tutorial.scoreOffsets = new List<int> { 2, 3, 1, 6, 2, 1 };
            tutorial.level = TutorialLevel;
            tutorial.screens = TutorialTexts.Select((text, i) =>
            {
                var screen = Kit.Group(canvas, "screen" + i, 0);
                screen.gameObject.Add<Text>().text = text;
                return screen;
            }).ToList();
            // The last screen holds the End button; only its alpha hides it, as the tutorial fades it.
            tutorial.screens[17].interactable = true;
            Kit.Button(tutorial.screens[17].transform, "End", tutorial.End);
            Kit.Button(canvas, "OpenFirstLevel", tutorial.OpenFirstLevel);
            tutorial.Set("swipeMininumDistance", 0.5f).Set("game", game).Set("scoreManager", score).Set("titleTextBox", title);
        }

        /// <summary>
        /// What both scenes share: the camera, the board with its tiles and sounds, the score HUD and
        /// the title.
        /// </summary>
        static (Transform, GameMechanics, ScoreManager, TitleTextBox) Board()
        {
            Kit.Node("Main Camera").Add<Camera>().tag = "MainCamera";
            var game = Kit.Node("game").Add<GameMechanics>();
            game.gameObject.Add<SoundManager>().soundEffects = new[] { "destroy", "fall", "swap", "swapback", "end" }
                .Select(name => new AudioClip { name = name }).ToList();
            game.gameObject.Add<AudioSource>();
            game.gameObject.Add<VolumeManager>().type = MusicType.SFX;
            game.bgTile = Kit.Prefab("bgTile");
            game.bgTile.Add<SpriteRenderer>().sprite = Kit.Blank("bgTile");
            game.generalTiles = Enumerable.Range(0, 6).Select(i => Tile((FoodType)i)).ToList();
            game.emptyTile = Tile(FoodType.EMPTY);
            game.emptyTile.tag = "Empty";

            var canvas = Kit.Canvas();
            var score = canvas.Add<ScoreManager>("scoreManager");
            score.Set("coinsForWater", 20).Set("coinsForCandy", 10).Set("coinsPerTargetScore", 10).Set("penaltyMultiplier", 2);
            score.Set("colors", new List<Color> { new Color(0.2f, 0.4f, 1f), Color.green, Color.red, new Color(1f, 0.9f, 0.1f), Color.white, new Color(0.6f, 0.3f, 0.1f) });
            var icons = Kit.Node("icons", canvas).transform;
            score.Set("scoreBars", Enumerable.Range(0, 6).Select(i =>
            {
                var food = ((FoodType)i).ToString();
                Kit.Image(icons, food);
                return new ScoreBar { scoreBar = Fill(canvas, "scoreBar" + food), maxScoreBar = Fill(canvas, "maxScoreBar" + food), minScoreBar = Fill(canvas, "minScoreBar" + food) };
            }).ToList());
            score.Set("icons", icons).Set("scoreText", Kit.Text(canvas, "scoreText", "0")).Set("moveText", Kit.Text(canvas, "moveText"));
            game.foodGameManager = score;

            var title = Kit.Group(canvas, "titleTextBox", 0).gameObject.Add<TitleTextBox>();
            title.Set("titleText", Kit.Label(title.transform, "titleText"));
            return (canvas, game, score, title);
        }

        /// <summary>
        /// A food's prefab with its one blank sprite; the empty cell's has none.
        /// </summary>
        static GameObject Tile(FoodType type)
        {
            var prefab = Kit.Prefab(type.ToString());
            var tile = prefab.Add<FoodTile>();
            tile.type = type;
            if (type != FoodType.EMPTY)
            {
                tile.Set("sprites", new List<Sprite> { Kit.Blank(type.ToString()) }).Set("spriteRenderer", prefab.Add<SpriteRenderer>());
            }
            return prefab;
        }

        /// <summary>
        /// An image that fills from empty.
        /// </summary>
        static Image Fill(Transform parent, string name)
        {
            var image = Kit.Image(parent, name);
            image.fillAmount = 0;
            return image;
        }

        /// <summary>
        /// A level: its limits, the targets of vitamins, fibres, proteins, carbohydrates and water, and
        /// its map, black where a cell is playable.
        /// </summary>
        static FoodCrushLevel Level(string name, int timeLimit, int movementLimit, int[] targets, Func<int, int, bool> playable)
        {
            var level = Kit.Asset<FoodCrushLevel>(name);
            level.map = new Texture2D(8, 8);
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 8; y++) level.map.SetPixel(x, y, playable(x, y) ? Color.black : Color.white);
            }
            level.timeLimit = timeLimit;
            level.movementLimit = movementLimit;
            (level.vitaminas, level.fibras, level.proteinas, level.carboidratos, level.agua) = (targets[0], targets[1], targets[2], targets[3], targets[4]);
            return level;
        }
    }
}
