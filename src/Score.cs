/*
 * Shows and saves the running score. Other code adds to profit, and on any frame where it changed
 * this plays the bonus clip, caps profit at 999999, stores it under Score and updates the label.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	
	public AudioClip Bonus;
	
	public int profit;
	
	AudioSource sound;
	
	UILabel Profit;
	
	int profitmem;
	
	// Use this for initialization
	void Start () {
		sound = gameObject.GetComponent<AudioSource>();
		Profit = gameObject.GetComponent<UILabel>();
		profit = PlayerPrefs.GetInt("Score");
		profitmem = profit;
		Profit.text = "" + profit;
	}
	
	// Update is called once per frame
	void Update () {
		if (profit != profitmem) {
			audio.clip = Bonus;
			if (!audio.isPlaying) {
				audio.Play();
            }
			if (profit > 999999) {
				profit = 999999;
			}
			profitmem = profit;
			PlayerPrefs.SetInt("Score", profit);
			Profit.text = "" + profit;
		}
	}
}
