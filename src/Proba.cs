using UnityEngine;


/// <summary>
/// A standalone version that moves by NavMeshAgent speed directly, optionally adjusting height and
/// yaw from ground raycasts.
/// </summary>
public class Proba : MonoBehaviour 
{

    const float groundedDistance = 1.5f; //дистанция райкастинга

    [Header("Режим активности")]
    [Space(5)]
    public bool MoreRun; 

    [Header("Режим передвижения")]
    [Space(5)]
    public string SpeedMode;

    public int TimeMode;


    [Space(5)]
    [Header("притягивать к земле")]
    public bool PositionOfset;

    [Header("выравнивать паралельно земле")]
    public bool RotationOfset;

    private bool grounded; //получает данные о состоянии райкастинга
    private float Raydistance;
    private RaycastHit hit;
    

    [Space(5)]
    [Header("настройка режима атаки")]
    public float AttackDistans;  //расстояние при котором враг становится агресивным
    public float ChaseDistans;   //расстояние преследования

    private float DistansPlayer;
    private Vector3 point;
    private NavMeshAgent Navigator;
    private Transform Enemy;
    private Transform Player;

    private float ModeVelocity; //скорость навигатора

    private float inputSteer;
    private SidewaysRay SRay;
    private ForwardRay FRay;
    private bool Attack;

    [Space(5)]
    [Header("Гизма генерируемого поинта")]
    public bool DebugGizmos         = true;   //значок для генерируемого поинта

    [Space(5)]
    [Header("Радиус генерируемого поинта")]
    public float Randomrange = 30;   //значение из которого будет генерироваться случайный поинт

    [Space(5)]
    [Header("настройки райкастинга")]
    public  LayerMask groundLayers      = -1;   //на какие поверхности будет реагировать райкастинг

    public float groundedCheckOffset   = 0.7f;   //смещение райкастинга


	void Start ()
    {

        GameObject go = GameObject.FindGameObjectWithTag("Player");   //ищет объект игрока
        Player = go.transform;
        Enemy = transform;
        Navigator = transform.GetComponent<NavMeshAgent>();     //получает компанент NavMeshAgent
       
        RandomPoint(Enemy.position, Randomrange, out point);    //вызов функции на создание случайного вектора
        Navigator.SetDestination(point);    //задаём цель навигатору
        // Range(0,1) with ints always returns 0, so there is no start stagger.
        InvokeRepeating("ChangeMode", Random.Range(0, 1), 1f);
        // If manual yaw is used, the agent's own rotation is turned off. Otherwise the ray-based
        // slope controllers are disabled.
        if (RotationOfset) { Navigator.updateRotation = false; } else
            {
            FRay = gameObject.GetComponent<ForwardRay>();
            FRay.enabled = false;
            SRay = gameObject.GetComponent<SidewaysRay>();
            SRay.enabled = false;
            }
	}

    void Update()
    {
        if (Attack) { AttackMode(); }  //если включили атаку то переходим в режим атаки
        else 
        { 
            Navigator.SetDestination(point);  //асигнуем точку навигации
            // Only the world z of the desired velocity is tested. A path along the x axis also
            // reads 0, which triggers a new point.
            if (Navigator.desiredVelocity.z == 0 && ModeVelocity != 0) { RandomPoint(Enemy.position, Randomrange, out point); }   //если враг встретил препятствие на пути ищем другую точку
        }

        if (PositionOfset)   //если стоит галочка PositionOfset  то притеягиваем точку позиции врага к земле
        {
            GroundRay();   //запускаем райкастинг

            // Raydistance is near 1 when the ground is close below the check point. The 0.4–0.5
            // band is a dead zone, so baseOffset does not jitter.
            if (Raydistance > 0.5f) { Navigator.baseOffset = Navigator.baseOffset + Time.deltaTime; }  //Плавно двигаем вверх смещение
            if (Raydistance < 0.4f ) { Navigator.baseOffset = Navigator.baseOffset - Time.deltaTime; } // плавно двигаем вниз смещения
        }

        if (RotationOfset) //если стоит галочка RotationOfset ровняем врага по полонтным изменениям земли 
        {
            inputSteer = Mathf.Clamp(Enemy.InverseTransformDirection(Navigator.desiredVelocity).x, -1, 1);
            // Steer -1..1 maps to up to 180 degrees per second of yaw.
            float angle = inputSteer * 180f * Time.deltaTime;
            transform.Rotate(0, angle, 0);
        }
       
    }

    /// <summary>
    /// Функция отвечает за поиск случайных поитом для перемещении вражин
    /// и за скорость передвижения врага
    /// </summary>
    private void ChangeMode()
    {
        if (Attack) {return;}

        if (TimeMode != 0) { TimeMode--; return; }
            
           int randMove;
            //если активна проверка на быстрое передвижение то чаще выбирает бег
            if (!MoreRun) {randMove = Random.Range(0, 4);}  
            else {randMove = Random.Range(1, 5);}

            //случайно выбирает скорость и вид движения
            switch (randMove)
            {
                
                case 0: ModeVelocity = 0; SpeedMode = "Idle"; break;
                case 1: ModeVelocity = 0; SpeedMode = "Idle"; break;
                // Speeds here are NavMeshAgent units per second, unlike the 0–1 scales in AiEnemy.
                case 2: ModeVelocity = 1; SpeedMode = "Walk"; break;
                case 3: ModeVelocity = 3.5f; SpeedMode = "Run"; break;
                case 4: ModeVelocity = 3.5f; SpeedMode = "Run"; break;
            }

            //случайное время двжиения в пределах 2/10 секунд
            TimeMode = Random.Range(2, 10);

            //устанавливаем скорость врага
            Navigator.speed = ModeVelocity;


     
         //если растояние до игрока меньше чем в переменной AttackDistans враг становится агресивным
       DistansPlayer = (Player.position - Enemy.position).sqrMagnitude;
       


        // Aggro is checked only once a hold period ends, not every second.
        if (DistansPlayer <= AttackDistans * AttackDistans) { Attack = true; }

    }

    /// <summary>
    /// Режим агрессии 
    /// </summary>
    private void AttackMode( )
    {
        DistansPlayer = (Player.position - Enemy.position).sqrMagnitude;
        if (DistansPlayer >= ChaseDistans * ChaseDistans) { Attack = false; }
        else
        {
            Navigator.SetDestination(Player.transform.position);   //идём к игроку
            // These thresholds are squared: 10 is about 3.16 units, 8 about 2.83, and 2 about
            // 1.41. Between 8 and 10 no branch changes the speed.
            if (DistansPlayer >= 10) { ModeVelocity = 1; }  //если находимся на расстоянии 10 и больше смениа анимацию на ханьбу
            else if (DistansPlayer <= 8 && DistansPlayer > 2) { ModeVelocity = 0.5f; } //если равно или меньше 8 но больше 2 то смениа анимацию на атаку
            else  if (DistansPlayer <= 2) { ModeVelocity = 0; } //останавливаемся и играем атакующую анимацию
            Navigator.speed = ModeVelocity;
        }
    }

    /// <summary>
    /// райкастинг по земле
    /// </summary>
    private void GroundRay()
    {
        grounded = Physics.Raycast(Enemy.position + Enemy.up * -groundedCheckOffset, Enemy.up * -1, out hit, groundedDistance, groundLayers);
        // A miss means the ground is farther than the ray, so Raydistance reads 0 and the offset goes down.
        Raydistance = grounded ? Mathf.Lerp(1f, 0f, hit.distance / groundedDistance) : 0f;
    }

    /// <summary>
    /// Создание точки для навигатора
    /// </summary>
    private bool RandomPoint(Vector3 center, float Randomrange, out Vector3 result)
    {
        for (int i = 0; i < 30; i++)                                       //для правильного выбора новой позиции в 99% случаев врагну требуется более 1 попытки по этому делаем цыкл
        {
            Vector3 randomPoint = center + Random.insideUnitSphere * Randomrange;     //случайное перетещение относительно радуиса RandomPoint
            NavMeshHit hit;
            if (NavMesh.SamplePosition(randomPoint, out hit, 100.0f, NavMesh.AllAreas))  //проверка выбранного места
            {
                result = hit.position;               //врагу задаём новую позицию в случае успеха отпускаем цикл
                return true;
            }
        }

        result = Vector3.zero;
        return false;
    }

    private void OnDrawGizmos()
    {
        if (!DebugGizmos) {return;}
        Gizmos.color = Color.black;
        Gizmos.DrawSphere(point, 1);

        // drawing the ground check
        Gizmos.color = grounded ? Color.blue : Color.red;
        Gizmos.DrawLine(transform.position + (transform.up * -groundedCheckOffset), transform.position + (transform.up * -(groundedCheckOffset + groundedDistance)));
    }
}
