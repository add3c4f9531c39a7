using UnityEngine;

namespace Example.Scenes
{
    public static class LoginBuilder
    {
        [Scene("Login")]
        static void Build()
        {
            Kit.Transitor();
            var canvas = Kit.Canvas();
            var scene = canvas.Add<LoginScene>("LoginScene");
            scene.Set("email", Kit.Field(canvas, "email"));
            scene.Set("password", Kit.Field(canvas, "password"));
            scene.Set("autoLogin", canvas.Add<UnityEngine.UI.Toggle>("autoLogin"));
            scene.Set("wrongPasswordText", Kit.Label(canvas, "wrongPasswordText", "Email ou senha incorretos.").gameObject);
            Kit.Button(canvas, "Login", scene.Login);
            Kit.Button(canvas, "CreateAccount", scene.CreateAccount);
        }
    }
}
