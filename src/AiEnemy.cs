/*
 * Drives an enemy that wanders between random NavMesh points and switches to chasing and biting
 * the object tagged "Player" when it comes near. The NavMeshAgent only plans the path. Each frame
 * Navigation turns its desired velocity into local steer and move inputs, and Move scales these by
 * ModeVelocity and hands them to the CharacterControls motor. ChangeMode runs once a second to
 * pick a new destination and speed, while Update chooses between the wander logic and AttackMode.
 * Far from the player, the rays, motor and physics are switched off and the agent moves the body
 * itself.
 */
using UnityEngine;

/// <summary>
/// Контроллер искусственного интелекта для врага
/// </summary>

public class AiEnemy : MonoBehaviour
{
    
    /// <summary>
    /// Picks which random range ChangeMode draws from. With 0..3 two of four outcomes are idle;
    /// with 1..4 only one is idle and two are run.
    /// </summary>
    public    bool  MoreRun;
    
    /// <summary>
    /// Shows the current mode ("Idle", "Walk" or "Run") in the Inspector; ChangeMode writes it and
    /// nothing here reads it.
    /// </summary>
    [SerializeField]
    private   string SpeedMode;
    
    /// <summary>
    /// Seconds left before ChangeMode picks a new mode. Each call lowers it by one, and AttackMode
    /// zeroes it so a fresh mode is drawn as soon as the chase ends.
    /// </summary>
    [SerializeField]
    private   int  TimeMode;
    
    /// <summary>
    /// Given in world units and squared before being compared with DistansPlayer, which holds a
    /// squared distance.
    /// </summary>
    [SerializeField]
    public float AttackDistans;
    /// <summary>
    /// Chase is dropped beyond this radius, also squared. If it is not larger than AttackDistans,
    /// the attack ends on the frame after it starts.
    /// </summary>
    public float ChaseDistans;
    public bool Attack;
    /// <summary>
    /// Squared distance to the player, refreshed only by AttackSelect and AttackMode. While
    /// HealthWolf.deathwolf is set it keeps its last value, and the far-range switch reads that
    /// value.
    /// </summary>
    public float DistansPlayer;
    private float DistansPoint;



    public bool DebugGizmos = true;

    /// <summary>
    /// Radius of the sphere around the enemy from which RandomPoint draws destinations.
    /// </summary>
    public float Randomrange = 30;

    /// <summary>
    /// Current wander destination; AttackMode sends the agent back here when the chase ends.
    /// </summary>
    private Vector3 point;


	private float inputSteer;
    private float inputMove;

	private  NavMeshAgent  Navigator;
	private  Transform Enemy;
	private  Transform Player;
	

	/// <summary>
	/// Speed factor of 0, 0.5 or 1, multiplied into the forward input in Move.
	/// </summary>
	private  float ModeVelocity;
	private  CharacterControls motor;
	private  Vector3 directionVector;
	/// <summary>
	/// Holds the player object only during Start, then this enemy's own object, whose activeSelf
	/// ChangeMode checks.
	/// </summary>
	private  GameObject go;

    /// <summary>
    /// Set and cleared by HealthEnemy; while true, Move sends zero input and no attack starts.
    /// </summary>
    [HideInInspector]
    public bool death;

    //ray cast
    public LayerMask raycastLayers;

    //health player
    private HealthWolf Health;

    //атака
    public AnimationClip[] BiteAnimation;
    public AudioClip RoarAudio;
    public AudioClip[] BiteAudio;

    public int DamagePlayer;
    /// <summary>
    /// Compared with squared distances, so a value of 1 means one unit and 4 means two units.
    /// </summary>
    public int DistanceBite = 1;
    public int DistanceWalk = 2;

    private AudioSource audioSource;
    /// <summary>
    /// Ensures the roar plays once per approach; it is cleared only when the enemy is back beyond
    /// DistanceWalk.
    /// </summary>
    private bool Mute;

    /// <summary>
    /// Cooldown between bite attempts, counted down by frame time.
    /// </summary>
    private float Timer;


    private Rigidbody rigidbody_;
    private ForwardRay FRay;
    private SidewaysRay SRay;
    /// <summary>
    /// True while the far-range mode is active, with the agent moving the body directly.
    /// </summary>
    private bool ActivDistans;

    /// <summary>
    /// Rigidbody velocity without its vertical part; ChangeMode uses it to tell whether the enemy
    /// is stuck.
    /// </summary>
    Vector3 HorizontalMovement
    {
        get { return new Vector3(rigidbody_.velocity.x, 0, rigidbody_.velocity.z); }
    }
    
	private void Start()
    {
        foreach (var anim in BiteAnimation)
        {
            // Bite clips go on animation layer 1 so they play above the base movement clips.
            animation[anim.name].layer = 1;
        }
        
        audioSource = gameObject.GetComponent<AudioSource>();
        motor = gameObject.GetComponent<CharacterControls>();
        go = GameObject.FindGameObjectWithTag("Player");
        Player = go.transform;
        Enemy = transform;
        Navigator = transform.GetComponent<NavMeshAgent>();
        // The agent must not move or turn the transform itself, because the motor does that from
        // the inputs built in Navigation.
        Navigator.updatePosition = false;
        Navigator.updateRotation = false;
       
        // The return value is ignored: if all tries fail, point becomes Vector3.zero.
        RandomPoint(Enemy.position, Randomrange, out point);
        Navigator.SetDestination(point);
        InvokeRepeating("ChangeMode", 0, 1f);

        // From here on go refers to this enemy, not the player.
        go = gameObject;
        rigidbody_ = rigidbody;
        FRay = gameObject.GetComponent<ForwardRay>();
        SRay = gameObject.GetComponent<SidewaysRay>();
    }


    void Update()
    {


        //атака и точки перемещения
        if (Attack && !death) { AttackMode();}
        else
        {
            if (!HealthWolf.deathwolf) { AttackSelect(); } //условие дабы не бегал к старой точке после смерти волка
            DistansPoint = (Enemy.position - point).sqrMagnitude;
            // A value of 100 is a squared distance, so a new point is picked within 10 units of
            // the target. An idle enemy (ModeVelocity 0) keeps its point.
            if (DistansPoint <= 100 && ModeVelocity != 0) { RandomPoint(Enemy.position, Randomrange, out point); Navigator.SetDestination(point); }

            //вкл. и выкл. компанентов на таком рассатоянии
            if (DistansPlayer > 6000 && !ActivDistans)
            {
                // 6000 squared is about 77.5 units, and the switch back at 5800 is about 76.2
                // units. The gap between them keeps the mode from flipping every frame near the
                // boundary.
                ActivDistans = true;
                FRay.enabled = false;
                SRay.enabled = false;
                motor.enabled = false;
                rigidbody.isKinematic = true;
                Navigator.updatePosition = true;
                Navigator.updateRotation = true;
            }
            else
            {
                if (DistansPlayer < 5800 && ActivDistans)
                {
                    ActivDistans = false;
                    FRay.enabled = true;
                    SRay.enabled = true;
                    motor.enabled = true;
                    rigidbody_.isKinematic = false;
                    Navigator.updatePosition = false;
                    Navigator.updateRotation = false;
                }
            }
        }
        
       
        // Must run after the mode logic so desiredVelocity reflects the destination set this
        // frame.
        Navigation();
        
        Move();
    }

    private void Navigation()
    {
        // Converts the agent's wanted velocity into the enemy's local frame: x becomes steer and z
        // becomes forward input. Forward input is clamped to -0.3..1, so a local velocity of (2,
        // 0, -1) gives steer 1 and move -0.3.
        inputSteer = Mathf.Clamp(Enemy.InverseTransformDirection(Navigator.desiredVelocity).x, -1, 1);
        inputMove = Mathf.Clamp(Enemy.InverseTransformDirection(Navigator.desiredVelocity).z, -0.3f, 1);
    }



    private void Move()
    {
      
        directionVector.z = inputMove * ModeVelocity;
        // The y component carries the steer value, not a vertical movement.
        directionVector.y = inputSteer;

        if (death)
        {
           
            // Clears steering as well as forward input, so a dead enemy stops turning too.
            directionVector = Vector3.zero;
          
        }
        
        motor.inputMoveDirection = directionVector;
    }

    //функция вызываемая в Update() раз в 1 секунду
    //в этой функции задаются случайные параметры движения
    private void ChangeMode()
    {
        //если враг упёрся в препятствие ищет новую точку перемещения
       if (HorizontalMovement.magnitude <= 0.04f && ModeVelocity != 0 && !Attack && !ActivDistans)
        {
            // A horizontal speed at or under 0.04 while the mode asks for movement counts as
            // stuck, and the enemy picks a new point. This check runs even when the method returns
            // right after.
            RandomPoint(Enemy.position, Randomrange, out point);
            Navigator.SetDestination(point);
        }
        // Returning here also freezes the TimeMode countdown while attacking or dead.
        if (Attack || !go.activeSelf || death ) { return; }
        
        else
        {
            //чтобы не менять параметры часто
        if (TimeMode != 0) { TimeMode--; return; }
        
        //случайная точка для движения
        RandomPoint(Enemy.position, Randomrange, out point);
        Navigator.SetDestination(point);

        //если активна проверка на быстрое передвижение то чаще выбирает бег
        int randMove;
        // Random.Range with integers excludes the upper bound, so the draws are 0..3 or 1..4.
        if (!MoreRun) { randMove = Random.Range(0, 4); } 
        else { randMove = Random.Range(1, 5); }

        //случайно выбирает скорость и вид движения
        switch (randMove)
        {

            case 0: ModeVelocity = 0; SpeedMode = "Idle"; break;
            case 1: ModeVelocity = 0; SpeedMode = "Idle"; break;
            case 2: ModeVelocity = 0.5f; SpeedMode = "Walk"; break;
            case 3: ModeVelocity = 1; SpeedMode = "Run"; break;
            case 4: ModeVelocity = 1f; SpeedMode = "Run"; break;
        }

        //случайное время двжиения в пределах 5/15 секунд
        TimeMode = Random.Range(5, 15);

        }
    }
    //если растояние до игрока меньше чем в переменной AttackDistans враг становится агресивным
    private void AttackSelect()
    {
        // Squared distance, compared against AttackDistans squared to avoid a square root.
        DistansPlayer = (Player.position - Enemy.position).sqrMagnitude;

        if (DistansPlayer <= AttackDistans * AttackDistans && !Attack)
        {
            Attack = true;
        }
    }

    /// <summary>
    /// Режим агрессии
    /// </summary>
    private void AttackMode()
    {
        DistansPlayer = (Player.position - Enemy.position).sqrMagnitude;

        if (TimeMode != 0) { TimeMode = 0; }
        // Truncates the squared distance to an int for the chase and walk checks; the bite checks
        // below use the float value.
        int Distans = (int)DistansPlayer;

        //если растояние до игрока больше чем в переменной ChaseDistans
        if (Distans >= ChaseDistans * ChaseDistans && Attack || HealthWolf.deathwolf)
        {
            // Reads as (beyond chase range and attacking) or player dead, so the player's death
            // always ends the chase.
            Attack = false;
            Navigator.SetDestination(point);
        }
        else 
        {
            Navigator.SetDestination(Player.position);

            // Far from the player the enemy runs, and Mute is reset so the next approach can roar
            // again.
            if (Distans > DistanceWalk) { ModeVelocity = 1; if (Mute) { Mute = false; } }
            // Both bounds are exclusive. With DistanceBite 4 and DistanceWalk 25, a squared
            // distance of 10 (about 3.2 units) gives walking speed.
            if (Distans < DistanceWalk && Distans > DistanceBite)
            { 

                ModeVelocity = 0.5f;
                // The roar waits for the audio source to be idle, and Mute stops it from repeating
                // on later frames.
                if (!audioSource.isPlaying && !Mute) 
                { 
                    if (RoarAudio != null) 
                    { 
                        audioSource.clip = RoarAudio; 
                        audioSource.Play(); 
                    } 
                    Mute = true; 
                }
            }
            // Inside bite range the enemy stops and, every 1.5 seconds, tries a random bite.
            if (DistansPlayer < DistanceBite) 
            { 
                ModeVelocity = 0;
                if (Timer > 0) { Timer -= Time.deltaTime; }
                else
                {
                    Timer = 1.5f;
                    // The same index picks the animation and the sound, so BiteAudio needs at
                    // least as many clips as BiteAnimation.
                    int AnimNumber = Random.Range(0, BiteAnimation.Length);
                    // If the chosen clip is already playing, this attempt is skipped but the 1.5
                    // second cooldown still restarts.
                    if (!animation.IsPlaying(BiteAnimation[AnimNumber].name))
                    {
                        animation.CrossFade(BiteAnimation[AnimNumber].name);
                        audioSource.clip = BiteAudio[AnimNumber];
                        audioSource.Play();
                        // Damage is applied at the moment the bite starts, not when the animation
                        // ends.
                        RaycastingAttack();
                    }
                }
            }
            // Checked last, so inside this band around DistanceBite it overrides the speeds set
            // above.
            if (DistansPlayer > DistanceBite - 3 && DistansPlayer < DistanceBite + 3) { ModeVelocity = 0.5f; }
        }
    }

    private bool RandomPoint(Vector3 center, float Randomrange, out Vector3 result)
    {
        // Tries up to 30 random points in a sphere of the given radius and snaps the first one
        // that has NavMesh within 100 units. If none succeed, it returns false with Vector3.zero.
        for (int i = 0; i < 30; i++)
        {
            Vector3 randomPoint = center + Random.insideUnitSphere * Randomrange;
            NavMeshHit hit;
            if (NavMesh.SamplePosition(randomPoint, out hit, 100.0f, NavMesh.AllAreas))
            {
                result = hit.position;
                return true;
            }
        }

        result = Vector3.zero;
        return false;
    }

    /// <summary>
    /// Casts one 3 unit ray forward from just above the pivot against raycastLayers. The first
    /// collider hit that has a HealthWolf in its parents loses DamagePlayer health, but only if its
    /// health is above zero.
    /// </summary>
    void RaycastingAttack()
    {
        Vector3 fwd = Enemy.TransformDirection(new Vector3(0, 0, 1));
        
        // AngleAxis with angle 0 is the identity rotation, so the ray points straight along the
        // enemy's forward direction.
        Debug.DrawRay(Enemy.position + Enemy.up * 0.1f, Quaternion.AngleAxis(0, Enemy.up) * fwd * 3f, Color.white);
        RaycastHit hit;
        

        bool ahead = Physics.Raycast(Enemy.position + Enemy.up * 0.1f, Quaternion.AngleAxis(0, Enemy.up) * fwd, out hit, 3f, raycastLayers);
        if (ahead)
        {
            Debug.DrawRay(Enemy.position + Enemy.up * 0.1f, Quaternion.AngleAxis(0, Enemy.up) * fwd * 3f, Color.red);

            GameObject go = hit.collider.gameObject;
            Health = go.GetComponentInParent<HealthWolf>();
            if (Health != null && Health.healthwolf > 0)
            {
                Health.healthwolf = Health.healthwolf - DamagePlayer;
            }
        }
       

        
    }

    private void OnDrawGizmos()
    {
        if (!DebugGizmos) { return; }
        Gizmos.color = Color.black;
        // Marks the current wander destination in the Scene view.
        Gizmos.DrawSphere(point, 1);

    }
}
