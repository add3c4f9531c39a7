/*
 * Builds the Login scene. Besides the music and a NotificationAPI node, it makes an ErrorPanel
 * whose group holds a scroll view, a root node inside that scroll and a line prefab. It then makes
 * a canvas whose LoginScene gets the email and password fields, an auto-login toggle and the error
 * message object.
 */
using EvvoVio.Error;
using UnityEngine;
using UnityEngine.UI;

namespace Example.Scenes
{
    public static class LoginBuilder
    {
        [Scene("Login")]
        static void Build()
        {
            Kit.Transitor();
            Kit.Node("NotificationAPI").Add<NotificationAPI>();

            Kit.Music("musica");

            var panel = Kit.Node("ErrorPanel").Add<ErrorPanel>();
            var group = Kit.Group(panel.transform, "group");
            var scroll = group.transform.Add<ScrollRect>("scroll");
            var line = Kit.Prefab("linePrefab");
            // ErrorLine's text field gets the Text added to the same prefab object, not a child.
            line.Add<ErrorLine>().Set("text", line.Add<Text>());
            panel.Set("group", group).Set("scroll", scroll).Set("root", Kit.Node("root", scroll.transform).transform).Set("linePrefab", line);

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
