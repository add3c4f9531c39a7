namespace Example.Scenes
{
    public static class ExpSceneBuilder
    {
        [Scene("ExpScene")]
        static void Build()
        {
            Kit.Transitor();
            var canvas = Kit.Canvas();
            var scene = canvas.Add<ExpScene>("ExpScene");
            scene.Set("expOnReplay", 50);
            scene.Set("expReceivedText", Kit.Label(canvas, "expReceivedText"));
            var fill = canvas.Add<ExperienceFill>("fill");
            fill.Set("expFill", Kit.Image(fill.transform, "expFill"));
            fill.Set("levelText", Kit.Label(fill.transform, "levelText"));
            scene.Set("fill", fill);
            scene.Set("happyMessage", Kit.Label(canvas, "happyMessage", "Parabéns! Você ganhou experiência."));
            scene.Set("continueButton", Kit.Button(canvas, "OpenMainHub", scene.OpenMainHub));
            scene.Set("tolkenUpdater", canvas.Add<TolkenUpdater>("tolkenUpdater"));
            var replay = Kit.Node("replay", canvas);
            replay.SetActive(false);
            scene.Set("replayText", Kit.Label(replay.transform, "replayText"));
            Kit.Character(canvas, "characterVisualization");
        }
    }
}
