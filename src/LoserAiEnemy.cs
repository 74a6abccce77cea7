/*
 * Drives a timid enemy with the same wander, stuck check and far-range switch as AiEnemy, but it
 * runs away instead of attacking. Each frame point2 is turned away from the player, and fleePoint
 * is placed 30 units ahead of it. Once the player is within AttackDistans, AttackMode steers
 * toward fleePoint at full speed until the squared distance reaches ChaseDistans squared, and then
 * returns to the wander point.
 */
using UnityEngine;

/// <summary>
/// Контроллер искусственного интелекта для простого enemy
/// </summary>

public class LoserAiEnemy : MonoBehaviour 
{
    public string EnemyName;
    
    public bool MoreRun;

    [SerializeField]
    private string SpeedMode;

    [SerializeField]
    private int TimeMode;

    [SerializeField]
    public bool Attack;
    public float AttackDistans;
    public float ChaseDistans;

    public float DistansPlayer;
    private float DistansPoint;



    public bool DebugGizmos = true;

    public float Randomrange = 30;

    private Vector3 point;
    /// <summary>
    /// Only its rotation is set here, so fleePoint is measured from wherever this transform sits.
    /// </summary>
    public Transform point2;
    private Vector3 fleePoint;

    private float inputSteer;
    private float inputMove;

    private NavMeshAgent Navigator;
    private Transform Enemy;
    private Transform Player;


    private float ModeVelocity;
    private CharacterControls motor;
    private Vector3 directionVector;
    private GameObject go;

    public bool death;

    //health player
    private HealthWolf Health;

    /// <summary>
    /// While true, AttackMode re-runs AttackSelect each frame; it is cleared when the flight ends.
    /// </summary>
    private bool NoActiv;


    private Rigidbody rigidbody_;
    private ForwardRay FRay;
    private SidewaysRay SRay;
    private bool ActivDistans;


    Vector3 HorizontalMovement
    {
        get { return new Vector3(rigidbody_.velocity.x, 0, rigidbody_.velocity.z); }
    }

    private void Start()
    {
        motor = gameObject.GetComponent<CharacterControls>();
        go = GameObject.FindGameObjectWithTag("Player");
        Player = go.transform;
        Enemy = transform;
        Navigator = transform.GetComponent<NavMeshAgent>();
        Navigator.updatePosition = false;
        Navigator.updateRotation = false;

        // If every try fails, the first destination is Vector3.zero.
        RandomPoint(Enemy.position, Randomrange, out point);
        Navigator.SetDestination(point);
        // ChangeMode starts at once and repeats every second.
        InvokeRepeating("ChangeMode", 0, 1f);

        go = gameObject;
        rigidbody_ = rigidbody;
        FRay = gameObject.GetComponent<ForwardRay>();
        SRay = gameObject.GetComponent<SidewaysRay>();
    }


    void Update()
    {
        // point2 is aimed from the player toward this enemy, so fleePoint lies 30 units further along
        // the escape line from point2.
        Quaternion point_Rotation = Quaternion.LookRotation(Enemy.position - Player.position);
        point2.rotation = point_Rotation;
        // fleePoint is recomputed every frame, so the flee target follows the player's position.
        fleePoint = point2.position + point2.forward * 30;
        

        if (Attack && !death) { AttackMode(); }
        else 
        {
            // Runs even while dead, but AttackSelect sets Attack only for a living enemy.
            AttackSelect(); 
            DistansPoint = (Enemy.position - point).sqrMagnitude;
            // A squared distance of 100 means a new point is picked within 10 units of the target,
            // and only while moving.
            if (DistansPoint <= 100 && ModeVelocity != 0) { RandomPoint(Enemy.position, Randomrange, out point); Navigator.SetDestination(point); }


            //вкл. и выкл. компанентов на таком рассатоянии
            if (DistansPlayer > 6000 && !ActivDistans)
            {
                // The thresholds are squared distances, about 77.5 units to switch off and 76.2
                // units to switch back.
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


        Navigation();

        Move();

    }

    private void Navigation()
    {
        inputSteer = Mathf.Clamp(Enemy.InverseTransformDirection(Navigator.desiredVelocity).x, -1, 1);
        // Forward input is clamped to 0..1, so this enemy never backs up.
        inputMove = Mathf.Clamp(Enemy.InverseTransformDirection(Navigator.desiredVelocity).z, -0f, 1);
    }



    private void Move()
    {

        directionVector.z = inputMove * ModeVelocity;
        // y carries the steer value, as in AiEnemy.
        directionVector.y = inputSteer;

        if (death)
        {

            // A dead enemy gets zero steer and zero forward input.
            directionVector = Vector3.zero;

        }

        motor.inputMoveDirection = directionVector;
    }

    //функция вызываемая в Update() раз в 1 секунду
    //в этой функции задаются случайные параметры движения
    private void ChangeMode()
    {
        // Stuck detection: a horizontal speed at or under 0.04 while a moving mode is active picks
        // a fresh point.
        if (HorizontalMovement.magnitude <= 0.04f && ModeVelocity != 0 && !Attack && !ActivDistans) 
        { RandomPoint(Enemy.position, Randomrange, out point); Navigator.SetDestination(point); }
        // Returning here also pauses the TimeMode countdown during flight or death.
        if (Attack || !go.activeSelf || death) { return; }
        else
        {

            // Counts down one second per call before a new mode is chosen.
            if (TimeMode != 0) { TimeMode--; return; }

            RandomPoint(Enemy.position, Randomrange, out point);    //случайная точка для движения
            Navigator.SetDestination(point);

            int randMove;
            //если активна проверка на быстрое передвижение то чаще выбирает бег
            if (!MoreRun) { randMove = Random.Range(0, 4); }  
            else { randMove = Random.Range(1, 5); }

            //случайно выбирает скорость и вид движения
            switch (randMove)
            {

                // Cases 0 and 1 are both idle, so without MoreRun half the draws keep the enemy
                // still.
                case 0: ModeVelocity = 0; SpeedMode = "Idle"; break;
                case 1: ModeVelocity = 0; SpeedMode = "Idle"; break;
                case 2: ModeVelocity = 0.5f; SpeedMode = "Walk"; break;
                case 3: ModeVelocity = 1; SpeedMode = "Run"; break;
                case 4: ModeVelocity = 1; SpeedMode = "Run"; break;
            }

            //случайное время двжиения в пределах 7/20 секунд
            TimeMode = Random.Range(7, 20);

        }
    }


    
    private void AttackSelect()
    {
        DistansPlayer = (Player.position - Enemy.position).sqrMagnitude;

        // Compares squared values. With AttackDistans 8, flight starts at a squared distance of 64
        // or less.
        if (DistansPlayer <= AttackDistans * AttackDistans) 
        { if (!death) { Attack = true; NoActiv = false; } else if (!death) { Attack = true; NoActiv = true; } }
    }

    /// <summary>
    /// Режим агрессии
    /// </summary>
    private void AttackMode()
    {
        if (NoActiv) { AttackSelect(); }
        // Zeroing TimeMode makes ChangeMode draw a new mode right after the flight ends.
        if (TimeMode != 0) { TimeMode = 0; }
        DistansPlayer = (Player.position - Enemy.position).sqrMagnitude;
        int Distans = (int)DistansPlayer;
        // With ChaseDistans 20, the enemy flees until the truncated squared distance reaches 400
        // (20 units), then heads back to its stored wander point.
        if (Distans >= ChaseDistans * ChaseDistans) { Attack = false; Navigator.SetDestination(point); NoActiv = false; }
         else {Navigator.SetDestination(fleePoint); ModeVelocity = 1.0f;}
    }

    private bool RandomPoint(Vector3 center, float Randomrange, out Vector3 result)
    {
        // Up to 30 samples in a sphere of the given radius; the first one with NavMesh within 100
        // units is used, otherwise the result is Vector3.zero.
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

   
    private void OnDrawGizmos()
    {
        if (!DebugGizmos) { return; }
        Gizmos.color = Color.black;
        // Black marks the wander point and white marks the flee point.
        Gizmos.DrawSphere(point, 1);
       Gizmos.color = Color.white;
        Gizmos.DrawSphere(fleePoint, 1);

    }
}
