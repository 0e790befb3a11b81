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
}
