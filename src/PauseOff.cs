/*
 * Resumes the game by restoring a time scale of 1 and unpausing audio.
 */
using UnityEngine;

public class PauseOff : MonoBehaviour {
	
	public void pauseoff () {
		Time.timeScale = 1;
		AudioListener.pause = false;

	}
}
