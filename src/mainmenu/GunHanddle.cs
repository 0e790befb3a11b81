/*
 * Shows one gun at a time and turns a click into a shot. Unless the game is paused, attacking,
 * cleared or choosing guns, a ray from the main camera through the mouse destroys the nearest
 * collider hit within 100 units, if it is tagged stag.
 */
using UnityEngine;

public class GunHanddle : MonoBehaviour {

	public GameObject[] guns;
	private int currentGun = 0;

	public void SwitchGun(int index)
	{
		currentGun = index;
		showGuns();
	}

	public void HideAllGuns()
	{
		foreach(GameObject gun in guns)
		{
			gun.SetActive(false);
		}
	}

	public void showGuns()
	{
		HideAllGuns();
		guns[currentGun].SetActive(true);
	}

	// Update is called once per frame
	void Update () {

		if(Global.isPause || Global.attack || Global.isSucess || Global.selectGuns || !Input.GetMouseButtonDown(0))
		{
			return;
		}

		RaycastHit hit;
		if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f) && hit.collider.tag == "stag")
		{
			Destroy(hit.collider.gameObject);
		}
	}
}
