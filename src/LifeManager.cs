/*
 * Keeps a fixed pool of each of five animal kinds alive around the player. Start caches each spawn
 * point's VisibleCharacter, and Generation instantiates every pool on the NavMesh near random
 * spawn points. Update then checks one clone per kind each frame. A clone found inactive counts as
 * a kill: its bonus goes to Score.profit, its QuestControl counter drops, and it is moved to a
 * spawn point chosen by SearchSpawn, reactivated and has Restart set on its HealthEnemy.
 */
using UnityEngine;

public class LifeManager : MonoBehaviour {
	
	public GameObject PrefabsBEAR;
	public GameObject PrefabsBOAR;
	public GameObject PrefabsFOX;
	public GameObject PrefabsRABBIT;
	public GameObject PrefabsSTAG;
	
	public int BEARAmount;
	public int BOARAmount;
	public int FOXAmount;
	public int RABBITAmount;
	public int STAGAmount;
	
	public float Randomrange;
	
	/// <summary>
	/// Start fills visible with the same indexes, so each SpawnPoint must carry a VisibleCharacter.
	/// </summary>
	public Transform[] SpawnPoint;
	
	public VisibleCharacter[] visible;
	
	public GameObject[] CloneBEAR;
	public GameObject[] CloneBOAR;
	public GameObject[] CloneFOX;
	public GameObject[] CloneRABBIT;
	public GameObject[] CloneSTAG;
	
	Vector3 pos;
	
	/// <summary>
	/// Index into SpawnPoint that SearchSpawn writes and that is read right after it.
	/// </summary>
	int PointNum;
	
	int ObjectNum;	
	
	/// <summary>
	/// Per-kind cursors that step from 0 to Amount-1 and then wrap. With an Amount of 0 they stay
	/// at 0.
	/// </summary>
	public int BEAR;
	public int BOAR;
	public int FOX;
	public int RABBIT;
	public int STAG;
	
	public Transform Player;
	
	public HealthEnemy Enemy;
	public Score score;
	public QuestControl Quest;
	
	public int BonusBEAR;
	public int BonusBOAR;
	public int BonusFOX;
	public int BonusRABBIT;
	public int BonusSTAG;
	
	// Use this for initialization
	void Start () {
		Player = GameObject.FindGameObjectWithTag("Player").transform;
				
		visible = new VisibleCharacter[SpawnPoint.Length];
		for (int i = 0, c = visible.Length; i < c; i++){
			visible[i] = SpawnPoint[i].GetComponent<VisibleCharacter>();
		}
		
		Generation();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Each frame checks only one clone per kind, stepping round the pool, so with 5 bears a
		// kill is noticed within 5 frames. A kind whose pool is empty is skipped.
		if (BEAR < BEARAmount-1){
			BEAR++;
			} else {
			BEAR = 0;
		}
		if (BEAR < CloneBEAR.Length && !CloneBEAR[BEAR].activeSelf) {
			score.profit += BonusBEAR;
			// The quest counter only counts down to 0, so kills made after a kind's target is met
			// leave it at 0.
			if (Quest.BEAR != 0) {
			Quest.BEAR -= 1;
			}
			SearchSpawn();
			// The clone respawns at the spawn point itself, not at a NavMesh sample as in
			// Generation.
			CloneBEAR[BEAR].transform.position = SpawnPoint[PointNum].position;
			CloneBEAR[BEAR].SetActive(true);
			Enemy = CloneBEAR[BEAR].GetComponent<HealthEnemy>();
			Enemy.Restart = true;
		}
		
		if (BOAR < BOARAmount-1){
			BOAR++;
			} else {
			BOAR = 0;
		}
		if (BOAR < CloneBOAR.Length && !CloneBOAR[BOAR].activeSelf) {
			score.profit += BonusBOAR;
			if (Quest.BOAR != 0) {
			Quest.BOAR -= 1;
			}
			SearchSpawn();
			CloneBOAR[BOAR].transform.position = SpawnPoint[PointNum].position;
			CloneBOAR[BOAR].SetActive(true);
			Enemy = CloneBOAR[BOAR].GetComponent<HealthEnemy>();
			Enemy.Restart = true;
		}	
		
		
		if (FOX < FOXAmount-1){
			FOX++;
			} else {
			FOX = 0;
		}
		if (FOX < CloneFOX.Length && !CloneFOX[FOX].activeSelf) {
			score.profit += BonusFOX;
			if (Quest.FOX != 0) {
			Quest.FOX -= 1;
			}
			SearchSpawn();
			CloneFOX[FOX].transform.position = SpawnPoint[PointNum].position;
			CloneFOX[FOX].SetActive(true);
			Enemy = CloneFOX[FOX].GetComponent<HealthEnemy>();
			Enemy.Restart = true;
		}
		
		if (RABBIT < RABBITAmount-1){
			RABBIT++;
			} else {
			RABBIT = 0;
		}
		if (RABBIT < CloneRABBIT.Length && !CloneRABBIT[RABBIT].activeSelf) {
			score.profit += BonusRABBIT;
			if (Quest.RABBIT != 0) {
			Quest.RABBIT -= 1;
			}
			SearchSpawn();
			CloneRABBIT[RABBIT].transform.position = SpawnPoint[PointNum].position;
			CloneRABBIT[RABBIT].SetActive(true);
			Enemy = CloneRABBIT[RABBIT].GetComponent<HealthEnemy>();
			Enemy.Restart = true;
		}
		
		if (STAG < STAGAmount-1){
			STAG++;
			} else {
			STAG = 0;
		}
		if (STAG < CloneSTAG.Length && !CloneSTAG[STAG].activeSelf) {
			score.profit += BonusSTAG;
			if (Quest.STAG != 0) {
			Quest.STAG -= 1;
			}
			SearchSpawn();
			CloneSTAG[STAG].transform.position = SpawnPoint[PointNum].position;
			CloneSTAG[STAG].SetActive(true);
			Enemy = CloneSTAG[STAG].GetComponent<HealthEnemy>();
			Enemy.Restart = true;
		}
	}	
	
	
	/// <summary>
	/// Tries up to 30 random points for one that is not Visible and is at least 40 units from the
	/// player (1600 is 40 squared). If every try fails, PointNum keeps its last value, so the clone
	/// reuses the previous point, which starts at index 0.
	/// </summary>
	void SearchSpawn () {	
		for (int i = 0; i < 30; i++){
			int PointR = Random.Range(0,SpawnPoint.Length);
			if (!visible[PointR].Visible)
				if ((SpawnPoint[PointR].transform.position - Player.position).sqrMagnitude >= 1600) {
					PointNum = PointR;
					return;
				}		
		}
	}	
	
			
		
	/// <summary>
	/// Builds each pool only when its prefab is set and its Amount is non-zero. Otherwise that
	/// Clone array is left as it is.
	/// </summary>
	void Generation () {
		if (PrefabsBEAR != null && BEARAmount != 0) {
			CloneBEAR = new GameObject[BEARAmount];
			for (int i = 0, c = CloneBEAR.Length; i < c; i++){
				// Each clone gets its own random spawn point, moved by up to Randomrange units and
				// snapped to the NavMesh.
				RandomPoint(SpawnPoint[Random.Range(0, SpawnPoint.Length)].position, Randomrange, out pos);
	      		CloneBEAR[i] = Instantiate(PrefabsBEAR, pos, transform.rotation) as GameObject;	
			}   			
		}
		
		if (PrefabsBOAR != null && BOARAmount != 0) {
			CloneBOAR = new GameObject[BOARAmount];
			for (int i = 0, c = CloneBOAR.Length; i < c; i++){
				RandomPoint(SpawnPoint[Random.Range(0, SpawnPoint.Length)].position, Randomrange, out pos);
	      		CloneBOAR[i] = Instantiate(PrefabsBOAR, pos, transform.rotation) as GameObject;	
			}   			
		}
		
		if (PrefabsFOX != null && FOXAmount != 0){
			CloneFOX = new GameObject[FOXAmount];
			for (int i = 0, c = CloneFOX.Length; i < c; i++){
				RandomPoint(SpawnPoint[Random.Range(0, SpawnPoint.Length)].position, Randomrange, out pos);
	      		CloneFOX[i] = Instantiate(PrefabsFOX, pos, transform.rotation) as GameObject;	
			}   
		}
		
		if (PrefabsRABBIT != null && RABBITAmount != 0){
			CloneRABBIT = new GameObject[RABBITAmount];
			for (int i = 0, c = CloneRABBIT.Length; i < c; i++){
				RandomPoint(SpawnPoint[Random.Range(0, SpawnPoint.Length)].position, Randomrange, out pos);
	      		CloneRABBIT[i] = Instantiate(PrefabsRABBIT, pos, transform.rotation) as GameObject;	
			}   
		}
		
		if (PrefabsSTAG != null && STAGAmount != 0){
			CloneSTAG = new GameObject[STAGAmount];
			for (int i = 0, c = CloneSTAG.Length; i < c; i++){
				RandomPoint(SpawnPoint[Random.Range(0, SpawnPoint.Length)].position, Randomrange, out pos);
	      		CloneSTAG[i] = Instantiate(PrefabsSTAG, pos, transform.rotation) as GameObject;	
			}   
		}
		
	}
	
	/// <summary>
	/// Samples up to 30 points in a sphere of radius Randomrange around center and returns the
	/// first one that NavMesh.SamplePosition finds within 100 units on area mask 1. After 30 misses
	/// it returns false with result at Vector3.zero. Generation ignores the flag, so such a clone
	/// is placed at the world origin.
	/// </summary>
	bool RandomPoint(Vector3 center, float Randomrange, out Vector3 result) {
	    
	    for (int i = 0; i < 30; i++) {
	        Vector3 randomPoint = center + Random.insideUnitSphere * Randomrange;
	        NavMeshHit hit;
	        if (NavMesh.SamplePosition(randomPoint, out hit, 100f, 1)) {
	            result = hit.position;
	            return true;
	        }
	    }
	    result = Vector3.zero;
	    return false;
	}

}
