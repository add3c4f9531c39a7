using System.Collections.Generic;
using System.Linq;
using EvvoVio.Customization;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The data assets the scenes share, made once, as a project's asset files are. Art is blank.
    /// </summary>
    public static class Assets
    {
        /// <summary>
        /// The days, from the first, whose missions include an exercise; one ExerciseData each.
        /// </summary>
        public const int ExerciseDays = 7;

        static App app;
        static ChallengeListData challenges;
        static CustomizationData customization;
        static Generator generator;
        static EveHints hints;

        /// <summary>
        /// The games in GameType order.
        /// </summary>
        public static App App => app ??= MakeApp();

        public static ChallengeListData Challenges => challenges ??= MakeChallenges();

        public static CustomizationData Customization => customization ??= MakeCustomization();

        public static Generator Generator => generator ??= MakeGenerator();

        public static EveHints Hints => hints ??= MakeHints();

        static App MakeApp()
        {
            var result = Kit.Asset<App>("App");
            result.gameOrder = new List<Game>
            {
                MakeGame(GameType.HEALTH_QUIZ, "Quiz da Saúde", "Responda perguntas sobre saúde.", "HealthQuiz", new Color(0.2f, 0.6f, 1f)),
                MakeGame(GameType.SMART_CRUSH, "Smart Crush", "Combine os alimentos e equilibre sua dieta.", "foodCrush", new Color(1f, 0.5f, 0.2f)),
                MakeGame(GameType.EXERCISE, "Exercício", "Faça o exercício do dia.", "Exercise", new Color(0.3f, 0.8f, 0.3f))
            };
            return result;
        }

        static Game MakeGame(GameType type, string title, string description, string scene, Color color)
        {
            var game = Kit.Asset<Game>(title);
            game.type = type;
            game.title = title;
            game.description = description;
            game.hasLevels = true;
            game.sceneName = scene;
            game.image = Kit.Blank(title);
            game.icon = Kit.Blank(title);
            game.mainColor = color;
            game.borderColor = Color.white;
            return game;
        }

        static ChallengeListData MakeChallenges()
        {
            string[] habits =
            {
                "Beba 2 litros de água.", "Coma uma fruta no café da manhã.", "Caminhe 20 minutos.",
                "Troque o refrigerante por suco natural.", "Durma 8 horas.", "Coma salada no almoço.",
                "Suba as escadas em vez do elevador."
            };
            var result = Kit.Asset<ChallengeListData>("ChallengeList");
            result.appData = App;
            result.tasks = new List<DailyTask>();
            for (int day = 0; day < 21; day++)
            {
                var task = new DailyTask
                {
                    challenges = new List<string> { habits[day % habits.Length] },
                    missions = new List<DailyMission>
                    {
                        new DailyMission { game = App.gameOrder[(int)GameType.HEALTH_QUIZ], targetScore = 2 },
                        new DailyMission { game = App.gameOrder[(int)GameType.SMART_CRUSH], targetScore = 10 }
                    }
                };
                if (day % 2 == 1) task.challenges.Add(habits[(day + 3) % habits.Length]);
                if (day < ExerciseDays) task.missions.Add(new DailyMission { game = App.gameOrder[(int)GameType.EXERCISE], targetScore = 25 });
                result.tasks.Add(task);
            }
            return result;
        }

        static CustomizationData MakeCustomization()
        {
            var data = Kit.Asset<CustomizationData>("Customization");
            data.bodyShapeDatas = Enumerable.Range(0, 2).Select(i =>
            {
                var shape = Kit.Asset<BodyShapeData>("Body" + i);
                shape.bodyShape = new[] { Kit.Blank("body" + i + "-m"), Kit.Blank("body" + i + "-f") };
                return shape;
            }).ToList();
            data.hairDatas = Enumerable.Range(0, 2).Select(i =>
            {
                var hair = Kit.Asset<HairData>("Hair" + i);
                hair.maleHair = new List<Sprite> { Kit.Blank("hair" + i + "-m0"), Kit.Blank("hair" + i + "-m1") };
                hair.femaleHair = new List<Sprite> { Kit.Blank("hair" + i + "-f0"), Kit.Blank("hair" + i + "-f1") };
                return hair;
            }).ToList();
            data.faceDatas = Enumerable.Range(0, 2).Select(i =>
            {
                var face = Kit.Asset<FaceData>("Face" + i);
                face.face = Kit.Blank("face" + i);
                return face;
            }).ToList();
            data.hairColors = new List<Color> { Color.black, new Color(0.6f, 0.4f, 0.2f) };
            data.skinColors = new List<Color> { new Color(1f, 0.85f, 0.7f), new Color(0.55f, 0.35f, 0.2f) };
            data.allHeadClothes = new[] { "Boné", "Óculos" }.Select(name =>
            {
                var wear = Kit.Asset<FaceWearData>(name);
                wear.faceWear = new List<Sprite> { Kit.Blank(name) };
                wear.faceWearColor = Color.white;
                return wear;
            }).ToList();
            data.allBodyClothes = new[] { "Camiseta", "Moletom" }.Select(MakeClothe).ToList();
            data.allLegsClothes = new[] { "Calça", "Bermuda" }.Select(MakeClothe).ToList();
            data.backgroundColor = new List<Color> { Color.white };
            return data;
        }

        static ClotheData MakeClothe(string name)
        {
            var clothe = Kit.Asset<ClotheData>(name);
            clothe.clothe = new[] { Kit.Blank(name + "-m"), Kit.Blank(name + "-f") };
            clothe.clotheColor = Color.white;
            return clothe;
        }

        static Generator MakeGenerator()
        {
            var result = Kit.Asset<Generator>("Generator");
            result.data = Customization;
            result.maleNames = new List<string> { "Carlos", "Pedro", "Lucas" };
            result.femaleNames = new List<string> { "Ana", "Beatriz", "Júlia" };
            result.messages = new List<string>
            {
                "Parabéns pelo seu dia! Continue assim.",
                "Você está indo muito bem no desafio!",
                "Que orgulho de ver sua dedicação hoje."
            };
            return result;
        }

        static EveHints MakeHints()
        {
            var result = Kit.Asset<EveHints>("EveHints");
            result.hints = new List<string>
            {
                "Beber água ao longo do dia ajuda na concentração.",
                "Frutas e verduras coloridas trazem vitaminas diferentes.",
                "Alongar-se antes de exercícios evita lesões."
            };
            return result;
        }
    }
}
