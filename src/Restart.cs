/*
 * Unpauses time and audio, then reloads the currently loaded scene.
 */
using UnityEngine;

public class Restart : MonoBehaviour {
	
	public void restart () {
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel(Application.loadedLevelName);
	}
}
