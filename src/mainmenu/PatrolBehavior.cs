using UnityEngine;

public class PatrolBehavior : MonoBehaviour {

	public Transform[] patrolPoints;
	public AnimationClip[] patrolWalkAnimationList;
	public float patrolWalkSpeed = 1.0f;
	private int currentPoint = 0;

	// Use this for initialization
	void Start () {
		// Needs an Animation component and a non-empty list. The upper bound of Random.Range is
		// exclusive, so every index is valid.
		GetComponent<Animation>().CrossFade(patrolWalkAnimationList[Random.Range(0,patrolWalkAnimationList.Length)].name);
	}

	// Update is called once per frame
	void Update () {

		// Once the last point is reached, currentPoint equals Length and the enemy stands still.
		// An empty path never moves.
		if(Global.isPause || Global.attack || Global.isSucess || Global.selectGuns || currentPoint >= patrolPoints.Length)
		{
			return;
		}

		transform.position = Vector3.MoveTowards(transform.position, patrolPoints[currentPoint].position, patrolWalkSpeed*Time.deltaTime);
		// Exact equality holds because MoveTowards returns the target itself once it is within one
		// step.
		if(transform.position == patrolPoints[currentPoint].position)
		{
			currentPoint++;
			if(currentPoint == patrolPoints.Length)
			{
				//reached the player: the attack on the player starts
				Global.attackOnPlayer = true;
			}
		}
	}
}
