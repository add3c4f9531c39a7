/*
 * Builds the Loading scene: a transitor, a canvas, and a LoadingScene given the app data, the
 * gameName and eveHint labels, and the hint list from Assets.
 */
namespace Example.Scenes
{
    public static class LoadingBuilder
    {
        [Scene("Loading")]
        static void Build()
        {
            Kit.Transitor();
            var canvas = Kit.Canvas();
            var scene = canvas.Add<LoadingScene>("LoadingScene");
            scene.app = Assets.App;
            scene.Set("gameName", Kit.Label(canvas, "gameName"));
            scene.Set("eveHint", Kit.Label(canvas, "eveHint"));
            scene.Set("hints", Assets.Hints);
        }
    }
}
