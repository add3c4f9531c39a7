/*
 * Asset describing one game: its type, texts, whether it has levels, the scene LoadingScene loads,
 * and its images and colors.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game/Create Game")]
public class Game : ScriptableObject
{
    [Header("Information")]
    [SerializeField] public GameType type;
    [SerializeField] public string title;
    [SerializeField] public string description;
    [SerializeField] public bool hasLevels;
    [SerializeField] public string sceneName;
    [Header("Visual")]
    [SerializeField] public Sprite image;
    [SerializeField] public Sprite icon;
    [Header("Colors")]
    [SerializeField] public Color mainColor;
    [SerializeField] public Color borderColor;
}
