using UnityEngine;

namespace Example.Scenes
{
    public static class CreateAccountBuilder
    {
        [Scene("CreateAccount")]
        static void Build()
        {
            Kit.Transitor();
            var canvas = Kit.Canvas();

            var window = Kit.Group(canvas, "WaitingAccountCreationWindow").gameObject.Add<WaitingAccountCreationWindow>();
            window.Set("feedback", Kit.Label(window.transform, "feedback"));
            window.Set("icon", Kit.Image(window.transform, "icon"));

            var scene = canvas.Add<CreateAccountScene>("CreateAccountScene");
            foreach (var field in new[] { "personName", "cpf", "height", "weight", "birthDay", "birthMonth", "birthYear", "email", "password" })
            {
                scene.Set(field, Kit.Field(canvas, field));
            }
            var creator = canvas.Add<CharacterCreator>("characterCreator");
            creator.characterVisualization = Kit.Character(creator.transform, "characterVisualization");
            scene.Set("characterCreator", creator);

            Kit.Button(canvas, "CreateAccount", scene.CreateAccount);
            Kit.Button(canvas, "BackToLogin", scene.BackToLogin);
        }
    }
}
