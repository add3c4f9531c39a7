using UnityEngine;

/// <summary>
/// Holds the character being made on the account creation screen and the view that shows it.
/// </summary>
public class CharacterCreator : MonoBehaviour
{
    public CharacterVisualization characterVisualization;

    /// <summary>
    /// Starts as a default character, never null: CreateAccountScene saves it with the new
    /// account.
    /// </summary>
    public Character character = new Character("User");
}
