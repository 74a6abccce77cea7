/*
 * Once a second after 3.5 s, plays the roar sound and a layer-1 roar over the idle loop, then
 * waits a random 5 to 9 ticks; Update mirrors the audio state into Play.
 */
using UnityEngine;

public class BEARAnim : MonoBehaviour {
public AnimationClip idle;
public AnimationClip Roar;
public AudioClip RoarAudio;
public AnimationWolf Wolf;
private int Interval;
private AudioSource audioSource;
private int Timer;
public bool Play;
	void Start () {
	
	audioSource = gameObject.GetComponent<AudioSource>();
	
		InvokeRepeating("RandomAnim", 3.5f, 1f);
		
	animation.CrossFade(idle.name);	
	
	animation[Roar.name].layer = 1;
	animation[Roar.name].wrapMode = WrapMode.Once;	
	animation[Roar.name].speed = 0.8f;	
	}
	
	void Update () {
	
	if(audioSource.isPlaying){
	Play = true;
	}else{
	Play = false;	
	}	
	}
	
	void RandomAnim () {
	
	if(Wolf.Play){
	return;
	}
		
	// Roaring is skipped unless the saved int under "Wail" is positive.
	if(PlayerPrefs.GetInt("Wail") <=0){
	return;
	}
	
	if(Timer < Interval){
	Timer++;
	return;
	}else{
	
	Timer = 0;	
		
	audioSource.clip = RoarAudio;
	
	
	
	if(!audioSource.isPlaying){
	audioSource.Play();
	}
		
	animation.CrossFade(Roar.name);
	
	Interval = Random.Range(5, 10);
	}
	}
   
}
