/*
 * Plays a random ambient clip from RandomSound at random intervals: ChangeSound runs once per
 * second, counting Timer down and, at zero, starting the clip chosen earlier if the AudioSource is
 * idle.
 */
using UnityEngine;

public class BackGroundSound : MonoBehaviour {
	public AudioClip[] RandomSound;
	private AudioSource sound;
	public int random;
	public int Timer;
	public int maxTime = 20;
	public int minTime = 5;
	
	// Use this for initialization
	void Start () {
		sound = gameObject.GetComponent<AudioSource>();
		InvokeRepeating("ChangeSound",1,1);
		// Integer Random.Range excludes its maximum, so with 5 and 20 the first wait is 5 to 19
		// seconds.
		Timer = Random.Range(minTime,maxTime);
		random = Random.Range(0,RandomSound.Length);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void ChangeSound(){
			if (Timer != 0){
			Timer--;
		} else {
		Timer = Random.Range(minTime,maxTime);
		if (!sound.isPlaying) sound.clip = RandomSound[random];
		random = Random.Range(0,RandomSound.Length);
		if (!sound.isPlaying) sound.Play();
		}
	}
}
