/*
 * Asset holding one exercise's title, description, picture and video link, read by
 * ExerciseManager.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Exercise")]
public class ExerciseData : ScriptableObject {
    public string title;
    public string description;
    public Sprite image;
    public string url;
}
