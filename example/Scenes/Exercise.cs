using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Example.Scenes
{
    public static class ExerciseBuilder
    {
        /// <summary>
        /// One exercise a day, for the days 0..6 that have an Exercise mission; the level is the index.
        /// </summary>
        static readonly (string title, string description, string url)[] exercises =
        {
            ("Alongamento", "Alongue braços, pernas e costas por 10 minutos.", "https://videos.exemplo.com/alongamento"),
            ("Caminhada", "Caminhe em ritmo leve por 20 minutos.", ""),
            ("Agachamento", "Faça 3 séries de 10 agachamentos.", "https://videos.exemplo.com/agachamento"),
            ("Polichinelo", "Faça 3 séries de 20 polichinelos.", "https://videos.exemplo.com/polichinelo"),
            ("Prancha", "Segure a prancha por 30 segundos, 3 vezes.", "https://videos.exemplo.com/prancha"),
            ("Dança", "Dance sua música favorita por 15 minutos.", ""),
            ("Abdominal", "Faça 3 séries de 15 abdominais.", "https://videos.exemplo.com/abdominal")
        };

        [Scene("Exercise")]
        static void Build()
        {
            Kit.Transitor();
            var canvas = Kit.Canvas();
            var manager = canvas.Add<ExerciseManager>("ExerciseManager");
            manager.Set("exercises", exercises.Select(e =>
            {
                var data = Kit.Asset<ExerciseData>(e.title);
                (data.title, data.description, data.url) = e;
                return data;
            }).ToList());
            manager.Set("title", Kit.Label(canvas, "title"));
            manager.Set("description", Kit.Label(canvas, "description"));
            manager.Set("openVideoButton", Kit.Button(canvas, "OpenVideo", manager.OpenVideo).gameObject);
            Kit.Button(canvas, "CompleteExercise", manager.CompleteExercise);
            Kit.Button(canvas, "BackToMenu", manager.BackToMenu);

            var group = Kit.Group(canvas, "scoreScreen", 0);
            var score = group.gameObject.Add<ScoreScreen>();
            var healths = Kit.Node("healthsRect", group.transform);
            Kit.Label(healths.transform, "healths");
            score.Set("healthsRect", healths.transform);
            score.Set("scoreText", Kit.Label(group.transform, "scoreText"));
            score.Set("canvasGroup", group);
            score.challengeListData = Assets.Challenges;
            score.particles = new List<Animator>();
            for (int i = 0; i < 2; i++)
            {
                var particle = group.transform.Add<Animator>("particles");
                particle.gameObject.SetActive(false);
                score.particles.Add(particle);
            }
            manager.Set("scoreScreen", score);
        }
    }
}
