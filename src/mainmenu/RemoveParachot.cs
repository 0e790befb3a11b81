/*
 * Removes the attached parachute object once a short downward raycast from this object hits a
 * collider tagged terrainTag. It then destroys this component so the check stops.
 */
using UnityEngine;

public class RemoveParachot : MonoBehaviour {

	public GameObject parachot;
	public string terrainTag = "scene";
	private float distToGround;
	public float distanceFromGround = 0.4f;		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
			if(IsGrounded() && parachot != null)
			{
				Destroy(parachot);
				Destroy(this);
			}
	}
	
	bool IsGrounded()
	{
		RaycastHit hit;
		Vector3 direction = transform.TransformDirection(-Vector3.up);
		bool ret =  Physics.Raycast(transform.position,direction, out hit, distToGround + distanceFromGround);
		
		// Only the nearest hit is tested, so any other collider below this object blocks the
		// landing check.
		if(ret && hit.collider.tag == terrainTag){
			
			return true;
		}
		
		return false;
	}
}
