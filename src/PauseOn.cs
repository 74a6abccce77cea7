/*
 * Pauses the game by zeroing the time scale and pausing all audio.
 */
using UnityEngine;

public class PauseOn : MonoBehaviour {
	
	public void pauseon () {
		Time.timeScale = 0;
		AudioListener.pause = true;
		
	}
}
