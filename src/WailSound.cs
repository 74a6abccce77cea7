/*
 * Drives the wolf's bite attack and idle howl. Update bites once per press of the A button or q
 * while alive. The bite plays an additive animation and sound, and a 3-unit forward raycast
 * damages any HealthEnemy and updates the enemy HUD. Timersound runs each second, only when the
 * saved Wail value is at least 1, and howls after RandomTime seconds of standing still. LateUpdate
 * raises HubHead's roll while the howl plays and lowers it afterwards.
 */
using UnityEngine;

public class WailSound : MonoBehaviour {
	
	public LayerMask raycastLayers;
	
	public ButtonTimer Abutton;
	public AudioClip Howl;
	public AudioClip Bite;
	public AnimationClip StandBite;
	public Transform HubHead;
	[HideInInspector]
	public bool death;
	private float rotationAmount;
	public float rotationSpeed;
	
	[SerializeField]
	private int Timer;
	[SerializeField]
	private int RandomTime;
	
	private AudioSource sound;
	private bool Play;
	private Rigidbody rigidbody;
	private HealthEnemy Health;
	
	private GameObject go;
	public HealthWolf healthwolf;
	public HealthEnemyUI EnemyUI;
	private  bool press;
	
	private int Killhealth;
	public int DamageProgress;
	// Use this for initialization
	void Start () {
		healthwolf = gameObject.GetComponent<HealthWolf>();
		rigidbody = gameObject.GetComponent<Rigidbody>();
		sound = gameObject.GetComponent<AudioSource>();
		// Without this, Timersound never runs and the wolf never howls.
		if (PlayerPrefs.GetInt("Wail") >=1) InvokeRepeating("Timersound",1,1);
		animation[StandBite.name].blendMode = AnimationBlendMode.Additive;
		animation[StandBite.name].layer = 1;
		
		// A stored 0 means unset, so 20 is written as the default.
		if (PlayerPrefs.GetInt("KillHealthWolf") == 0) PlayerPrefs.SetInt("KillHealthWolf",20);
		Killhealth = PlayerPrefs.GetInt("KillHealthWolf");
		// Attack is stored as a fraction: 0.3 adds 30 damage to every bite.
		DamageProgress = (int)(PlayerPrefs.GetFloat("Attack")*100.0f);
	}
	
	// Update is called once per frame
	void Update () {
		// The `press` latch allows one bite per press of the button or q until both are released.
		if ((Abutton.Pressed || Input.GetKey("q")) && healthwolf.healthwolf > 0 && !press)
		{
			press = true;
			// Clearing Play stops the howl head tilt from growing and lets it decay.
			Play = false;
			if (!audio.isPlaying){
				animation.CrossFade(StandBite.name);
			}
			audio.clip = Bite;
			if (!audio.isPlaying) audio.Play();
			Raycasting();
				
		}
		
		if (!Abutton.Pressed && !Input.GetKey("q") && press)
		{
			press = false;
		}
	}
	
	void LateUpdate(){
		// The tilt grows only while the howl plays, stopping near 50; with rotationSpeed 20 it
		// takes 2.5 s and decays at 40 per second.
		if (audio.isPlaying && Play && rotationAmount <50) rotationAmount += 1*rotationSpeed*Time.deltaTime;
		if (!Play && rotationAmount >0) rotationAmount -= 1*(rotationSpeed*2)*Time.deltaTime;	
		// Rolls HubHead by rotationAmount degrees around its local z every LateUpdate while alive.
		if (healthwolf.healthwolf >0 )HubHead.Rotate(0,0,rotationAmount);	
		if (!sound.isPlaying) Play = false;
	}
	
	void Timersound(){
		if (healthwolf.healthwolf <= 0) return;
		if (rigidbody.velocity != Vector3.zero){					
				// Any movement restarts the idle count, so the wolf howls only after standing
				// still.
				if (Timer!= 0)Timer = 0;
			}else{			
			if (Timer < RandomTime){ 
				Timer++;
			} else {
				// Integer Random.Range excludes 60, so the next wait is 10 to 59 seconds.
				RandomTime  = Random.Range(10,60);
				Timer = 0;
				sound.clip = Howl;
				sound.Play();
				Play = true;
			}
		}
	}
	
	void Raycasting(){
			Vector3 fwd = transform.TransformDirection(new Vector3(0,0,1));
			Debug.DrawRay(transform.position +transform.up*0.1f, Quaternion.AngleAxis(0, transform.up) * fwd * 3, Color.white);
			
			RaycastHit hit;
			// The ray starts 0.1 above the wolf and runs 3 units straight ahead; the zero-angle
			// rotation leaves the direction unchanged.
			if(Physics.Raycast(transform.position+transform.up*0.1f, Quaternion.AngleAxis(0, transform.up) * fwd,out hit, 3, raycastLayers)){
				Debug.DrawRay(transform.position+transform.up*0.1f ,Quaternion.AngleAxis(0, transform.up) * fwd * 3, Color.red);
				go = hit.collider.gameObject;
				// The parent lookup lets a hit on a child collider still find the enemy's health.
				Health = go.GetComponentInParent<HealthEnemy>();
				if (Health != null){
					// Damage per bite is the enemy's own DamageFromAttack plus the upgrade: 10 and
					// 30 remove 40.
					Health.healthEnemy -=Health.DamageFromAttack+DamageProgress;
					// The HUD's enemy panel shows the bitten animal while it lives.
					EnemyUI.healthEnemyUI = Health.healthEnemy;
					EnemyUI.AttackEnemy = Health.healthEnemy > 0;
					LoserAiEnemy prey = go.GetComponentInParent<LoserAiEnemy>();
					if (prey != null) EnemyUI.EnemyName = prey.EnemyName;
				}
			} 
	}
}
