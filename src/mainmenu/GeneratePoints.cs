/*
 * Spawns patrolling enemies from generateObject on a timer and decides when the spawn quota for a
 * level is met. Awake reads the saved level, resets Global.enemyCounter and, for levels 1 to 10,
 * starts WalkOnAtATime every 7 seconds. Update keeps totalGenPoints, the number of spawn points in
 * use, in step with the level. Each spawn gets a random patrol route plus the walk animations and
 * speed. Once the level's quota is reached the timer is cancelled, and Global.isSucess is set if
 * no stag-tagged objects remain.
 */
using UnityEngine;

public class GeneratePoints : MonoBehaviour {
	
 
	/// <summary>
	/// Wraps one route in a class so routes of different lengths can be listed in the inspector,
	/// which does not show nested arrays directly.
	/// </summary>
	[System.Serializable]
	public class PatrolPoints{
		public Transform[] points;
	}
	
	public PatrolPoints[] patrolPoints;
	public GameObject generateObject;
	public GameObject secondGenerateObject;
	public Transform[] generatingPoints;
	public AnimationClip[] walkAnimationList;
	public AnimationClip[] runAnimationList;
	public float walkSpeed = 1.0f;
	public float runSpeed = 2.0f;
	private int selectedLevel;
	
	public Material skb1;
	public Material skb2;
	public Material skb3;
	public Material skb4;
	public Material skb5;
	
	int totalGenPoints;
	float enemyGenerateTime = 7.0f;
	
	void Awake(){
		
		selectedLevel = PlayerPrefs.GetInt("selectedLevel",1);
		Global.enemyCounter = 0;
		// A saved level outside 1 to 10 starts no spawning at all; level 9 also switches on
		// secondGenerateObject.
		if(selectedLevel == 1){
			
			InvokeRepeating("WalkOnAtATime",0, enemyGenerateTime);
		}
		else if(selectedLevel == 2){
			
			print ("level2");
			InvokeRepeating("WalkOnAtATime",0, enemyGenerateTime);
		}
		else if(selectedLevel == 3){
			
			print ("level3");
			InvokeRepeating("WalkOnAtATime",0, enemyGenerateTime);
		}
		else if(selectedLevel == 4){
			
			print ("level4");
			InvokeRepeating("WalkOnAtATime",0, enemyGenerateTime);
		}
		else if(selectedLevel == 5){
			
			InvokeRepeating("WalkOnAtATime",0, enemyGenerateTime);
		}
		else if(selectedLevel == 6){
			
			InvokeRepeating("WalkOnAtATime",0, enemyGenerateTime);
		}
		else if(selectedLevel == 7){
			
			InvokeRepeating("WalkOnAtATime",0, enemyGenerateTime);
		}
		else if(selectedLevel == 8){
			
			InvokeRepeating("WalkOnAtATime",0, enemyGenerateTime);
		}
		else if(selectedLevel == 9){
			
			print ("9");
			secondGenerateObject.SetActive(true);
			InvokeRepeating("WalkOnAtATime",0, enemyGenerateTime);
		}
		else if(selectedLevel == 10){
			
			InvokeRepeating("WalkOnAtATime",0, enemyGenerateTime);
		}
	}
	
	// Use this for initialization
	void Start () { 
		
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
		// Random.Range on ints excludes its upper bound, so a count of 2 picks spawn index 0 or 1,
		// and level 9's count of 5 picks 0 to 4; generatingPoints must hold at least that many
		// entries. Unlisted levels fall back to 2.
		if(selectedLevel == 1){
			totalGenPoints = 2;
		}
		else if(selectedLevel == 3){
			totalGenPoints = 3;
		}
		else if(selectedLevel == 5){
			totalGenPoints = 4;
		}
		else if(selectedLevel == 7){
			totalGenPoints = 4;
		}
		else if(selectedLevel == 9){
			totalGenPoints = 5;
		}
		else{
			totalGenPoints = 2;
		}
	}
	
	void WalkOnAtATime () {
		
		// A skipped tick does not count toward the quota, so pauses, the game-over and win states
		// and the gun menu delay the level rather than shorten it.
		if(Global.isPause || Global.attack || Global.isSucess || Global.selectGuns)
		{
			return;
		}
		// Counted before spawning, so on level 1 the sixth call spawns the sixth enemy and then
		// meets the >= 6 check.
		Global.enemyCounter++;
		GameObject go = Instantiate(generateObject, generatingPoints[Random.Range(0,totalGenPoints)].transform.position, Quaternion.identity)as GameObject;
		PatrolBehavior movement = go.GetComponent<PatrolBehavior>();
		movement.patrolPoints = patrolPoints[Random.Range(0,patrolPoints.Length)].points;
		movement.patrolWalkAnimationList = walkAnimationList;
		movement.patrolWalkSpeed = walkSpeed;
		GameObject[] stags = GameObject.FindGameObjectsWithTag("stag");
		// Quotas for levels 1 to 10 are 6, 8, 10, 12, 12, 12, 14, 16, 18 and 20. Once a quota is
		// reached the timer stops, so this win check runs only once. If stags still exist at that
		// moment, the win comes later from MainGame.checkDeath.
		if(selectedLevel == 1){
			if(Global.enemyCounter >=6){
				CancelInvoke("WalkOnAtATime");
				print ("cleared level");
				if(stags.Length == 0)
				{
					Global.isSucess = true;
					print ("won");
				}
			}
		}else if(selectedLevel == 2){
			if(Global.enemyCounter >=8){
				CancelInvoke("WalkOnAtATime");
				if(stags.Length == 0)
				{
					Global.isSucess = true;
					print ("won");
				}
			}	
		}else if(selectedLevel == 3){
				if(Global.enemyCounter >=10){
					CancelInvoke("WalkOnAtATime");
					if(stags.Length == 0)
					{
						Global.isSucess = true;
						print ("won");
					}
			}	
		}else if(selectedLevel == 4){
			if(Global.enemyCounter >=12){
				CancelInvoke("WalkOnAtATime");
				if(stags.Length == 0)
				{
					Global.isSucess = true;
					print ("won");
				}
			}	
		}else if(selectedLevel == 5){
			if(Global.enemyCounter >=12){
				CancelInvoke("WalkOnAtATime");
				if(stags.Length == 0)
				{
					Global.isSucess = true;
					print ("won");
				}
			}
		}else if(selectedLevel == 6){
			if(Global.enemyCounter >=12){
				CancelInvoke("WalkOnAtATime");
				if(stags.Length == 0)
				{
					Global.isSucess = true;
					print ("won");
				}
			}	
		}else if(selectedLevel == 7){
			if(Global.enemyCounter >=14){
				CancelInvoke("WalkOnAtATime");
				if(stags.Length == 0)
				{
					Global.isSucess = true;
					print ("won");
				}
			}
		}else if(selectedLevel == 8){
			if(Global.enemyCounter >=16){
				CancelInvoke("WalkOnAtATime");
				if(stags.Length == 0)
				{
					Global.isSucess = true;
					print ("won");
				}
			}	
		}else if(selectedLevel == 9){
			if(Global.enemyCounter >=18){
				CancelInvoke("WalkOnAtATime");
				if(stags.Length == 0)
				{
					Global.isSucess = true;
					print ("won");
				}
			}	
		}else if(selectedLevel == 10){
			if(Global.enemyCounter >=20){
				CancelInvoke("WalkOnAtATime");
				if(stags.Length == 0)
				{
					Global.isSucess = true;
					print ("won");
				}
			}
		}
	}
	
	
	void WalkAndRun () {
		// Unlike WalkOnAtATime, this draws from every spawn point and flips a coin between the run
		// and walk sets.
		GameObject go = Instantiate(generateObject, generatingPoints[Random.Range(0,generatingPoints.Length)].transform.position, Quaternion.identity)as GameObject;
		PatrolBehavior movement = go.GetComponent<PatrolBehavior>();
		movement.patrolPoints = patrolPoints[Random.Range(0,patrolPoints.Length)].points;
		
		if(Random.Range(0,2) == 1)
		{
			movement.patrolWalkAnimationList = runAnimationList;
			movement.patrolWalkSpeed = runSpeed;
		}
		else
		{
			movement.patrolWalkAnimationList = walkAnimationList;
			movement.patrolWalkSpeed = walkSpeed;
		}
		
		
		GameObject[] stags = GameObject.FindGameObjectsWithTag("stag");
		// With nine or more stags alive, the schedule is reset to wait 13 seconds and then repeat
		// every 15.
		if(stags.Length >= 9)
		{
			CancelInvoke("WalkAndRun");
			InvokeRepeating("WalkAndRun",13f, 15f);
		}
	}
	
}
