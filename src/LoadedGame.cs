/*
 * Serializable game and level choice, with a replay flag, passed between scenes as JSON under the
 * loadedGame key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class LoadedGame
{
	public int game;
	public int level;
	public bool repeteco;

	public LoadedGame (int game, int level, bool repeteco = false)
	{
		this.game = game;
		this.level = level;
		this.repeteco = repeteco;
	}
}
