/*
 * Unpauses time and audio, then loads the scene named Menu.
 */
using UnityEngine;

public class Exit : MonoBehaviour {
	
	public void exit () {
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel("Menu");
	}
}
