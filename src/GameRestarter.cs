/*
 * Reloads the scene that is currently open, by its build index, to restart play.
 */
using UnityEngine;

public class GameRestarter : MonoBehaviour {
	public void RestartScene()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
}
