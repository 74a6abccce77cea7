/*
 * Holding q or the A button plays the bite sound and an additive stand-bite animation on layer 1,
 * and holding w plays the howl. LateUpdate tilts HubHead by an angle that builds while the howl
 * plays and eases back afterwards.
 */
using UnityEngine;

public class PersonalAnimationWolf : MonoBehaviour {
public VCButtonBase Abutton;
public Transform HubHead;
public AnimationClip HowlWolf;
public AnimationClip StandBite;
public AnimationClip RunBite;
public float rotationSpeed;
public AudioClip Howl;
public AudioClip Bite;
private float rotationAmount;
private float Timer;
private float AnimationTime;
private bool TimeOff;
private PlayerInputController player;

	void Start () {
	player = gameObject.GetComponent<PlayerInputController>();
	animation[StandBite.name].blendMode = AnimationBlendMode.Additive;
	animation[StandBite.name].layer = 1;
	animation[RunBite.name].layer = 1;
	
	animation.Stop();	
	}
	
	void Update () {
	
	if(Input.GetKey("q") ||  Abutton.Pressed){
	if(!TimeOff){
    audio.Stop();
	}
	TimeOff = true;
	
	if(!audio.isPlaying){
	animation.CrossFade(StandBite.name);	
	}
	
	audio.clip = Bite;
	
	 if(!audio.isPlaying){
	 audio.Play();
	} 
	}	
	
	// TimeOff turns true once Timer passes AnimationTime or the audio stops, which starts the head
	// returning.
	if(Timer < AnimationTime && audio.isPlaying){
	Timer += Time.deltaTime;
	}else{

	TimeOff = true;	
	}
	}
	
void LateUpdate(){

	
	if(Input.GetKey("w")){
	audio.clip = Howl;
	if(!audio.isPlaying){
	audio.Play();
	}
	TimeOff = false;
	Timer = 0;
	AnimationTime = 4.3f;
	
    } 
	
	
	
	if(audio.isPlaying && !TimeOff  &&  rotationAmount < 50f){
	rotationAmount += 1 *rotationSpeed* Time.deltaTime;
	}
	 if(TimeOff && rotationAmount > 0){
	// The angle falls at twice its rise rate, and its rise stops near 50.
	rotationAmount -= 1 *(rotationSpeed*2)* Time.deltaTime;
	}
	
	
	HubHead.Rotate(0, 0, rotationAmount);
	}
	
}
