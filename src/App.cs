/*
 * Asset listing the games in order; other code uses a game's position in this list as its number.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/App")]
public class App : ScriptableObject
{
	public List<Game> gameOrder;
}
