/*
 * Drains a player energy bar each frame while the player is under attack and turns the outcome
 * into global game state. If the bar runs out while stag-tagged enemies remain, Global.attack is
 * set; if the enemies are all gone while energy remains, Global.isSucess is set. healthBarLength
 * is both the drawn width in pixels and the remaining energy.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {
	
	public static int maxHealth = 100;
	public static float curHealth = 100f;
	public Texture2D bgImage;
	public Texture2D fgImage;
	public GUISkin sking;
	public float healthBarLength;
	private bool isGameOver;
	public Texture gameOver;
	public GameObject EnergyLowsound;
	private int selectedLevel;
	
	// Use this for initialization
	void Start () {
		
		healthBarLength = 200;
		InvokeRepeating("playEnergySound",0, 1f);
	} 
	
	// Update is called once per frame
	void Update () {
		
		if(Global.isPause || Global.attack || Global.isSucess || Global.selectGuns ||  !(Global.attackOnPlayer))
		{
			return;
		}
		
		AddjustCurrentHealth(2);
		
	}
	
	
	void OnGUI() {
		
		
		// The 200-pixel group clips the 1000-wide background box to the full-bar width, while the
		// foreground box shrinks with healthBarLength.
		GUI.BeginGroup(new Rect(0, 0, 200, Screen.height*0.3f));
		
		GUI.Box (new Rect(0, 0, 1000, 32), string.Empty, sking.customStyles[0]);
		
		GUI.Box(new Rect(0,0, healthBarLength, 32), string.Empty, sking.customStyles[1]);
		
		GUI.EndGroup();
	}
	
	public void AddjustCurrentHealth(int adj) {
		GameObject[] stags = GameObject.FindGameObjectsWithTag("stag");
		
		if(Global.attackOnPlayer)
		{
			selectedLevel = PlayerPrefs.GetInt("selectedLevel",1);
			// The drain per call is 0.2 on level 2, 0.1 on level 3 and 0.05 otherwise. Starting
			// from 200, level 2 empties in 1000 unpaused frames and level 1 in 4000.
			if(selectedLevel == 1)
			{
				healthBarLength  -= 0.05f;
			}
			else if(selectedLevel == 2)
			{
				healthBarLength  -= 0.2f;
			}
			else if(selectedLevel == 3)
			{
				healthBarLength  -= 0.1f;
			}
			else
			{
				healthBarLength  -= 0.05f;
			}
		}
		
		
		if(healthBarLength < 0 && stags.Length > 0)
		{
			curHealth = 0f;
			print ("health bar Zero ");
			isGameOver = true;
			Global.attack = true;
			Global.ads = true;
			
		}
		else if(healthBarLength > 0 && stags.Length <= 0)
		{
			Global.isSucess = true;
			print ("Sucess ");
		}
		
		// The low-energy cue sounds while the bar is in (185, 190], which at 0.05 per frame spans
		// 100 frames.
		if(healthBarLength <= 190 && healthBarLength > 185)
		{
			print ("energy low");
			EnergyLowsound.GetComponent<AudioSource>().Play();
		}
		
		if (curHealth > maxHealth)
			curHealth =  maxHealth;
		
		if (maxHealth < 1)
			maxHealth = 1;
	}
	
	void playEnergySound()
	{
		if(healthBarLength <= 190 && healthBarLength > 185)
		{
			
			print ("energy low");
			if(audio.volume < 1.0f)
			{
				audio.volume = 1.0f;
				EnergyLowsound.GetComponent<AudioSource>().Play();
			}
			
		}
		
		// Cancels its own repeat, so this check runs only once, at start.
		CancelInvoke("playEnergySound");
		
	}
	
}
