/*
 * Tracks the player's health, regeneration, HUD bar, blood flash and death. Start builds the
 * maximum from saved values, and Update then does everything else each frame in a fixed order. It
 * clamps health, fades the blood overlay, rescales the bar when the maximum changes and
 * regenerates health after a quiet spell. It redraws the bar and label only when health changed
 * since the last frame. While health is zero, Death runs every frame, disabling the touch controls
 * and setting the death flags that WailSound, AnimationController and PlayerInputController read.
 */
using UnityEngine;

public class HealthWolf : MonoBehaviour {
	
	public int healthwolf; // Сама переменая здоровья
	public UISprite HealthUiFront; // Красная полоска
	public UILabel healthwolfLabel; // Метка здоровья
	public UILabel HealthmaxLabel; // Метка максимального здоровья
	
	/// <summary>
	/// Rewritten every frame by Update, so it reflects the most recently updated HealthWolf.
	/// </summary>
	public static bool deathwolf; // Смерть
	public GameObject AButton;
	public GameObject AnalogJoystick;
	public GameObject Pause;
	public GameObject DeathSprite;
	public GameObject Quest;
	
	public int healthmax; // Максимальное здоровья
	private float healthmem; // Кэширование здоровья
	private float maxmem; // Кэширование максимального здоровья
	public float from;
	public float to;
	private float step;	 // Шаг
	
	// Анимации
	public AnimationClip DeathWolf;
	public AnimationClip DeatWolf;
	public AudioClip DeathSound;
	
	// Другие перемения
	private AudioSource sound;
	private PlayerInputController Controller;
	private AnimationController Anim;
	private WailSound Wail;
	private bool animPlay;
	// Blood
	public UISprite BloodImage;
	private float Blood;
			
	
	// Use this for initialization
	void Start () {
		// A stored 0 means no value yet, so the base maximum defaults to 100.
		if (PlayerPrefs.GetInt("healthmax") == 0){
			PlayerPrefs.SetInt("healthmax",100);
		}

		sound = gameObject.GetComponent<AudioSource>();
		Controller = gameObject.GetComponent<PlayerInputController>();
		Anim = gameObject.GetComponent<AnimationController>();
		Wail = gameObject.GetComponent<WailSound>();
		
		animation[DeathWolf.name].wrapMode = WrapMode.Once;
		animation[DeathWolf.name].layer = 1;	
		
		healthmax = PlayerPrefs.GetInt("healthmax");
		// The Health upgrade is stored as a fraction: 0.25 adds 25, giving 125 on the default
		// base.
		healthmax += (int)(PlayerPrefs.GetFloat("Health")*100.0f);
		
		healthwolf = healthmax;
		healthmem = healthwolf;		
		healthwolfLabel.text = "" + healthwolf;
		
		// Blood
		BloodImage.alpha = 0.0f;
		
	}

	public float TimerHealth;
	public float HealthFloat;
	// Update is called once per frame
	void Update () {
		
		// Clamping here keeps the bar width and label from going below the empty state after
		// overkill damage.
		if (healthwolf <0) healthwolf = 0;
		
		// Blood
		if (Blood >0.0f){
			// Each hit sets Blood to 0.3 s, so alpha climbs about 0.6 at 2 per second, then falls
			// at 1 per second.
			BloodImage.alpha += Time.deltaTime * 2.0f;
			Blood -= Time.deltaTime;
		} else if (BloodImage.alpha>0.0f) BloodImage.alpha -= Time.deltaTime;
		
		
		// Если значение максимального здоровья изменилось то монять положение ограничителей
		if (maxmem != healthmax){
			HealthmaxLabel.text = ""+healthmax;			
			// Pixels per health point: from 0, to 200 and max 100 give 2, so 40 health draws 80
			// wide.
			step = (to-from)/healthmax;
			maxmem = healthmax;
		}
			
		//HealthMass
		if (healthwolf != healthmax && healthmem == healthwolf && healthwolf>0){
			// Regeneration waits 5 s without change; any damage makes healthmem differ from
			// healthwolf and resets this timer, while the regenerated point updates healthmem in
			// the same frame so healing keeps going.
			if (TimerHealth < 5.0f){
				TimerHealth+= Time.deltaTime;
			} else {
				// After the wait, one point is restored every 0.5 s until the maximum.
				if (HealthFloat < 0.5f){HealthFloat+= Time.deltaTime;} else {HealthFloat =0.0f;healthwolf++;}
			}
		} else TimerHealth = 0.0f;
		
		
			
		// Если здоровья изменилось то менять максимальное положение
		if (healthmem != healthwolf){
			if (healthmem > healthwolf){
				// Only a drop triggers the blood flash; healing redraws without it.
				Blood = 0.3f;	
			}
			HealthUiFront.width = (int)(from + step*healthwolf);
			healthwolfLabel.text = "" + healthwolf;
			healthmem = healthwolf;
		}
		
		// Смерть
		if (healthwolf <= 0){
			deathwolf = true;
			Death();
		}else deathwolf = false;
	}
	
	
	// Death
	void Death(){
		// Очистить счёт
		PlayerPrefs.SetInt("Score",0);	
		AButton.SetActive(false);
		AnalogJoystick.SetActive(false);
		Pause.SetActive(false);
		Quest.SetActive(false);
		Wail.death = true;
		Anim.death = true;
		Controller.death = true;
		// The first death frame plays the DeathWolf clip and sound once; every later frame
		// crossfades to the second clip.
		if (!animPlay){
			animation.CrossFade(DeathWolf.name);
			sound.clip = DeathSound;
			sound.Play();
			animPlay = true;
		} else {
			animation.CrossFade(DeatWolf.name);
		}
		// The death screen appears once the first death clip has stopped playing.
		if(!animation.IsPlaying(DeathWolf.name)) DeathSprite.SetActive(true);
	}
}
