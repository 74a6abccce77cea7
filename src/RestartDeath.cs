/*
 * Zeros the saved Score preference, then reloads the current scene.
 */
using UnityEngine;

public class RestartDeath : MonoBehaviour {
	
	 public void RestartOn () {
		PlayerPrefs.SetInt("Score", 0);
		Application.LoadLevel(Application.loadedLevelName);
	}
}
