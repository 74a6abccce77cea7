/*
 * Holds an enemy's health and runs its death and reset. Update polls healthEnemy, and at zero or
 * below it flags death on whichever AI component is present and on AnimationController, then plays
 * the death clip and sound once. While the enemy is dead, a once-per-second TriggerUpdate turns
 * the capsule into a trigger. Leaving a "Terrain" collider afterwards makes it solid again and
 * deactivates the object. Setting Restart restores 100 health and clears the death flags.
 */
using UnityEngine;

public class HealthEnemy : MonoBehaviour 
{
    public CapsuleCollider Coll;
    public int healthEnemy;
    public AnimationClip DeathEnemy;

    public AudioClip DeathSound;

    public int DamageFromAttack;
   

    private bool animPlay;
    private AnimationController Anim;
    private AiEnemy aiEnemy;
    private LoserAiEnemy LoseraiEnemy;
    private AudioSource sound;


    public bool Restart;
    public int DelayTriggerOn;
    private float counter;

    


    void Start()
    {
        
        sound = gameObject.GetComponent<AudioSource>();

        Anim = gameObject.GetComponent<AnimationController>();
        aiEnemy = gameObject.GetComponent<AiEnemy>();
        LoseraiEnemy = gameObject.GetComponent<LoserAiEnemy>();
        Coll = gameObject.GetComponent<CapsuleCollider>();
        // The random first delay of up to 0.9 seconds spreads the ticks of different enemies.
        InvokeRepeating("TriggerUpdate", Random.Range(0f, 0.9f), 1f);
      
        healthEnemy = 100;
    }

    void Update()
    {

        if (Restart) { Restart = false; Rerun(); }  //звонок от респавна
        if (healthEnemy <= 0) { Death(); }   //если меньше или равно 0 параметру здоровье запускаем смерть
    }

    private void Death()
    {
        // If there is no AiEnemy, a LoserAiEnemy must be present.
        if (aiEnemy != null) { aiEnemy.death = true;} else {LoseraiEnemy.death = true;}
        Anim.death = true;
        // animPlay makes the clip and sound start only once, even though Death runs every frame
        // while health stays at or below zero.
        if (!animPlay) { animation.CrossFade(DeathEnemy.name); sound.clip = DeathSound; sound.Play(); animPlay = true; }
        if (!animation.IsPlaying(DeathEnemy.name) && animPlay) {animation.Stop();}     
    }


    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Terrain") && healthEnemy <= 0)
        { 
            if (Coll.isTrigger){ Coll.isTrigger = false; Debug.Log("Coll.isTrigger = false"); }  //следим за colliderr'ом по умолчанию он в режиме trigger но по мере смерти переключаем обратно на обыкновенный режим  
            gameObject.SetActive(false);
        }
    }

    public void Rerun()
    {
        healthEnemy = 100;
        if (aiEnemy != null) { aiEnemy.death = false; } else{LoseraiEnemy.death = false;}
        Anim.death = false;
        animPlay = false;
    }

    private void TriggerUpdate()
    {
        if (healthEnemy > 0) { return; }
        // With DelayTriggerOn 3, the calls raise counter to 1, 2 and 3, and the fourth call after
        // death sets the trigger.
        if (counter < DelayTriggerOn) { counter++; }
        else
        {
            counter = 0;
            Coll.isTrigger = true; Debug.Log("Coll.isTrigger = true");
        }
    }
}
