/*
 * Keeps the wolf idling and, on a 1 second tick that starts after 2 seconds, plays a slowed
 * one-shot howl with its clip. The howl waits while BEAR.Play is set or the Wail preference is 0
 * or below, and Play reports whether this AudioSource is playing.
 */
using UnityEngine;

public class AnimationWolf : MonoBehaviour {
	
	public AnimationClip idle1;	
	public AnimationClip howl;
	
	public AudioClip Howl;
    public BEARAnim BEAR;		

	AudioSource sound;
	
	int Timer;	
	int RandomTime;
	
	public bool Play;
	
	// Use this for initialization
	void Start () {
		
	    InvokeRepeating("animation_",2,1); 	
		sound = gameObject.GetComponent<AudioSource>();
		
		animation[howl.name].layer = 1;
		animation[howl.name].wrapMode = WrapMode.Once;					
		
		animation[howl.name].speed = 0.5f;
		
		animation.CrossFade(idle1.name);
		
		
	}
	
	void Update () {
		
		
		if (sound.isPlaying) {
			Play = true;
		} else {
			Play = false;
		}
		
	}
			
	void animation_ () {
		if (BEAR.Play) {
			return;
		}
		if (PlayerPrefs.GetInt("Wail") <= 0) {
			return;
		}
		if (Timer < RandomTime) {
			Timer += 1;
			return;
		}
		Timer = 0;
		
		sound.clip = Howl;
		if (!sound.isPlaying) {
			sound.Play();
		}
		animation.CrossFade(howl.name);
		
		
		// The upper bound is excluded, so the next howl comes after 9 to 30 unblocked ticks.
		RandomTime = Random.Range(8,30);
	}
}
