/*
 * Sets up the options menu: on first launch it writes default preferences, then loads the volume,
 * wail and effect settings into the slider and the on/off objects. Each frame Settings compares
 * the UI with the cached values and saves only what changed, so switching WailOn or EffectOn
 * active is what stores those options.
 */
using UnityEngine;


public class InitializationMenu : MonoBehaviour {
	
	public UISlider Volume;
	public GameObject WailOn;
	public GameObject WailOff;
	public GameObject EffectOn;
	public GameObject EffectOff;
	
	
	float VolMem;
	bool Wail;
	bool Effect;
	
	// Use this for initialization
	void Start () {
		// A missing key reads as 0, so the defaults are written only once.
		if (PlayerPrefs.GetInt("Firststart") == 0) {
			Firststart();
		}
		
		VolMem = PlayerPrefs.GetFloat("Volume");
		Volume.value = VolMem;
		AudioListener.volume = VolMem;
		
		if (PlayerPrefs.GetInt("Wail") >= 1) {
			Wail = true;
			WailOn.SetActive(true);
			WailOff.SetActive(false);
		} else {
			WailOn.SetActive(false);
			WailOff.SetActive(true);
		}
		if (PlayerPrefs.GetInt("Effect") >= 1) {
			Effect = true;
			EffectOn.SetActive(true);
			EffectOff.SetActive(false);
		} else {
			EffectOn.SetActive(false);
			EffectOff.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		 Settings ();
	}
	
	 void Settings () {
		
		if (Volume.value != VolMem) {
			VolMem = Volume.value;
			PlayerPrefs.SetFloat("Volume", VolMem);
			AudioListener.volume = VolMem;
		}
		 // The On object's active state drives the setting, while Effect and Wail start false and
		 // turn true in Start only when the preference is 1 or more.
		 if (EffectOn.activeSelf != Effect) {
		 	if (!EffectOn.activeSelf) {
		 		Effect = false;
				PlayerPrefs.SetInt("Effect", 0);
			}  else {
				Effect = true;
				PlayerPrefs.SetInt("Effect", 1);
			}			
		 }
		 if (WailOn.activeSelf != Wail) {
		 	if (!WailOn.activeSelf) {
		 		Wail = false;
				PlayerPrefs.SetInt("Wail", 0);
			}  else {
				Wail = true;
				PlayerPrefs.SetInt("Wail", 1);
			}			
		 }		 
	}
	
	void Firststart () {
		PlayerPrefs.SetInt("Firststart", 1);
		PlayerPrefs.SetInt("Score", 0);		
		PlayerPrefs.SetFloat("Speed", 0.1f);
		PlayerPrefs.SetFloat("Attack", 0.1f);
		PlayerPrefs.SetFloat("Health", 0);
		PlayerPrefs.SetFloat("Volume", 1);
		PlayerPrefs.SetInt("Wail", 1);
		PlayerPrefs.SetInt("Effect", 1);
	}
	
}
