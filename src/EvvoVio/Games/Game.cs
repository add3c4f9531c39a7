/*
 * Editor-created asset describing one game: its shown title, description and image, the scene to
 * load, and an optional tutorial scene.
 */
using UnityEngine;
using EvvoVio.Customization;
using UnityEngine.SocialPlatforms.Impl;

namespace EvvoVio.Games
{
    [CreateAssetMenu(menuName = "Custom/Game")]
    public class Game : ScriptableObject
    {
        public string title;
        public string description;
        public string sceneName;

        public Sprite levelImage;

        public bool hasTutorial;
        public string tutorialSceneName;
    }
}
