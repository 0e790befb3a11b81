/*
 * Runs the in-level flow: it resets the shared Global flags on load, draws the pause, game-over,
 * level-cleared and gun-select screens, and moves between scenes. Update toggles pause on Escape
 * and calls checkDeath, which sets Global.isSucess once no stag-tagged objects remain. OnGUI tests
 * Global.isPause, then Global.attack, then Global.isSucess, and only the first one set shows its
 * screen. Timers started in Start play bomb and fire effects during an attack and pick the level's
 * starting gun once. Progress is kept in PlayerPrefs under selectedLevel and unlockLevel.
 */
using UnityEngine;

public class MainGame : MonoBehaviour {

	public static bool checkLevel = false;
	GeneratePoints generate;
	
	public Texture buttonPause;
	public Texture buttonCleared;
	public GUISkin skin;
	private GunHanddle gunHanddler ;
	public RadarSystem redar;
	private int selectedLevel;
	public static bool sucess;
	public GunHanddle gunHanddle;
	public FPSInputController inputControler;
	private bool isNextLevel;
	public BombBlast blst;
	public Texture gunsbg;

	public Texture gameOverBg;
	
	public Transform bombexploin;
	public Transform bulletExplosion;
	
	public GameObject[] bombGeneratePoint;
	
	public GameObject[] bulletGeneratePoint;
	
	private int totalGenPoints;
	public GameObject other,sound;
	private int currentLevel = 1;

	/// <summary>
	/// Global flags are static and survive scene loads, so they are cleared here before this
	/// scene's Start and Update methods read them.
	/// </summary>
	void Awake()
	{
		Global.isSucess = false;
		Global.attack = false;
		HealthBar.curHealth = HealthBar.maxHealth;
		Global.selectGuns = false;
		Global.attackOnPlayer = false;
	}	

	public void StartApptInitialize()
	{
		StartAppWrapper.loadAd();
	}
	
	public void ShowStartApp()
	{
		StartAppWrapper.showAd();
		StartAppWrapper.loadAd();
	}
	// Use this for initialization
	void Start () {
		
		// Needs an object named Player carrying GunHanddle; pause handling and the gun menu show
		// and hide guns through this reference.
		gunHanddler = GameObject.Find ("Player").GetComponent<GunHanddle>();
		selectedLevel = PlayerPrefs.GetInt("selectedLevel",1);
		//play bomb sound
		InvokeRepeating("bombBlast",0, 3.0f);
		// These timers run for the whole level, but their methods return early unless the player
		// is under attack and no menu or end screen is up.
		InvokeRepeating("playFireSound",0, 1f);
		// changeGun runs only once because it cancels its own repeat after the first call.
		InvokeRepeating("changeGun",0, 1f);
		currentLevel = PlayerPrefs.GetInt("selectedLevel",1);
		StartApptInitialize();
	}
	
	void OnGUI(){
		
		// The corner gun-menu button is drawn only when none of the pause, game-over or cleared
		// screens is up.
		if(Global.isPause)
		{
			gunHanddler .HideAllGuns();
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), buttonPause);
			
			if(GUI.Button(new Rect(Screen.width*0.42f , Screen.height*0.5f ,Screen.width*0.12f, Screen.height*0.1f),string.Empty,skin.customStyles[5]))
			{
				Global.isPause = !Global.isPause;
				gunHanddler.showGuns();
				inputControler.enabled = true;
			}
			
			if(GUI.Button(new Rect(Screen.width*0.61f ,Screen.height*0.5f ,Screen.width*0.12f, Screen.height*0.1f),string.Empty,skin.customStyles[1]))
			{
				print ("Restart...");
				
				Global.isPause = false;
				Global.isSucess = false;
				// Restart reloads scene 2 for level 1 and scene 3 for any other level, then shows
				// an ad.
				if(currentLevel == 1)
				{
					Application.LoadLevel(2);
				}
				else
				{
					Application.LoadLevel(3);
				}
				ShowStartApp();
				
			}
			
			if(GUI.Button(new Rect(Screen.width*0.8f ,Screen.height*0.5f ,Screen.width*0.12f, Screen.height*0.1f),string.Empty,skin.customStyles[2]))
			{
				print("Main Menu...");
				Global.isPause = false;
				Global.isSucess = false;
				Global.attack = false;
				Application.LoadLevel(0);
			}
		}
		else if(Global.attack)
		{
			
			print ("game over !!!!!!");
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), gameOverBg);
			
			if(GUI.Button(new Rect(Screen.width*0.42f , Screen.height*0.5f ,Screen.width*0.12f, Screen.height*0.1f),string.Empty,skin.customStyles[5]))
			{
				// Resumes in place: only the game-over flag is cleared and the guns are shown
				// again.
				Global.attack = false;
				gunHanddler.showGuns();
			}
			
			if(GUI.Button(new Rect(Screen.width*0.61f ,Screen.height*0.5f ,Screen.width*0.12f, Screen.height*0.1f),string.Empty,skin.customStyles[1]))
			{
				print ("Restart...");
				
				print ("Restart...");
				Global.attack = false;
				// Shows the platform's large busy indicator while the scene reloads.
				Load();
				if(currentLevel == 1)
				{
					Application.LoadLevel(2);
				}
				else
				{
					Application.LoadLevel(3);
				}
				ShowStartApp();
			}
			
			if(GUI.Button(new Rect(Screen.width*0.8f ,Screen.height*0.5f ,Screen.width*0.12f, Screen.height*0.1f),string.Empty,skin.customStyles[2]))
			{
				print("Main Menu...");
				Global.isPause = false;
				Global.isSucess = false;
				Global.attack = false;
				Application.LoadLevel(0);
			}
			
		}
		
		else if(Global.isSucess)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), buttonCleared);
			if(GUI.Button(new Rect(Screen.width*0.42f ,Screen.height*0.5f ,Screen.width*0.12f, Screen.height*0.1f),string.Empty,skin.customStyles[1]) || Input.GetKeyDown("a"))
			{
				print ("Restart...");
				
				Global.isPause = false;
				Global.isSucess = false;
				if(currentLevel == 1)
				{
					Application.LoadLevel(2);
				}
				else
				{
					Application.LoadLevel(3);
				}
				
				ShowStartApp();
			}
			
			if(GUI.Button(new Rect(Screen.width*0.61f ,Screen.height*0.5f ,Screen.width*0.12f, Screen.height*0.1f),string.Empty,skin.customStyles[0]) || Input.GetKeyDown("n"))
			{
				print ("next level...");
				// Keeps checkDeath from setting Global.isSucess again after this press.
				isNextLevel = true;
				Global.isSucess = false;
				
				// The next level is saved before the load, and unlockLevel only grows: at
				// selectedLevel 3 with unlockLevel 3 both become 4, but with unlockLevel 6 it
				// stays 6.
				PlayerPrefs.SetInt("selectedLevel",selectedLevel+1);
				PlayerPrefs.Save();	
				if(selectedLevel+1 > PlayerPrefs.GetInt("unlockLevel",1))
				{
					PlayerPrefs.SetInt("unlockLevel",selectedLevel+1);
				}
				PlayerPrefs.Save();
				Application.LoadLevel(1);
				
			}
			
			if(GUI.Button(new Rect(Screen.width*0.8f ,Screen.height*0.5f ,Screen.width*0.12f, Screen.height*0.1f),string.Empty,skin.customStyles[2]))
			{
				print("Main Menu...");
				Application.LoadLevel(0);
			}
		}
		else if(!Global.selectGuns && GUI.Button(new Rect(Screen.width*0.88f , Screen.height*0.02f ,Screen.width*0.1f, Screen.height*0.12f),string.Empty,skin.customStyles[6]))
		{
			inputControler.enabled = false;
			Global.selectGuns = true;
		}
		
		// This is checked apart from the screen chain, so the panel draws in the same pass as
		// anything else; entering pause clears it.
		if(Global.selectGuns)
		{
			gunHanddler.HideAllGuns();
			
			GUI.DrawTexture(new Rect(Screen.width*0.2f, Screen.height*0.2f, Screen.width*0.6f, Screen.height*0.7f), gunsbg);
			
			// Gun 1 is always offered. Picking any gun re-enables input, shows guns through
			// gunHanddler, switches through the inspector-assigned gunHanddle and closes the menu.
			if(GUI.Button(new Rect(Screen.width*0.25f , Screen.height*0.35f ,Screen.width*0.2f, Screen.height*0.2f),string.Empty,skin.customStyles[7])|| Input.GetKeyDown(KeyCode.F1))
			{
				print ("gun1");
				inputControler.enabled = true;
				gunHanddler.showGuns();
				gunHanddle.SwitchGun(0);
				Global.selectGuns = false;
			}
			
			if(Global.gun2)
			{
				if(GUI.Button(new Rect(Screen.width*0.5f , Screen.height*0.35f ,Screen.width*0.2f, Screen.height*0.2f),string.Empty,skin.customStyles[8])|| Input.GetKeyDown(KeyCode.F1))
				{
					inputControler.enabled = true;
					gunHanddler.showGuns();
					gunHanddle.SwitchGun(1);
					Global.selectGuns = false;
				}
			}
			else
			{
				// A locked gun is drawn with a style-11 overlay button, and its click result is
				// ignored, so it cannot be picked.
				GUI.Button(new Rect(Screen.width*0.5f , Screen.height*0.35f ,Screen.width*0.2f, Screen.height*0.2f),string.Empty,skin.customStyles[8]);
				GUI.Button(new Rect(Screen.width*0.5f , Screen.height*0.38f ,Screen.width*0.15f, Screen.height*0.2f),string.Empty,skin.customStyles[11]);
			}
			
			if(Global.gun3)
			{
				if(GUI.Button(new Rect(Screen.width*0.25f , Screen.height*0.6f ,Screen.width*0.2f, Screen.height*0.2f),string.Empty,skin.customStyles[9]) || Input.GetKeyDown(KeyCode.F2))
				{
					inputControler.enabled = true;
					gunHanddler.showGuns();
					gunHanddle.SwitchGun(2);
					Global.selectGuns = false;
				}
			}
			else
			{
				GUI.Button(new Rect(Screen.width*0.25f , Screen.height*0.6f ,Screen.width*0.2f, Screen.height*0.2f),string.Empty,skin.customStyles[9]);
				GUI.Button(new Rect(Screen.width*0.25f , Screen.height*0.6f ,Screen.width*0.15f, Screen.height*0.2f),string.Empty,skin.customStyles[11]);
			}
			
			if(Global.gun4)
			{
				print("gi=un 4");
				if(GUI.Button(new Rect(Screen.width*0.5f , Screen.height*0.6f ,Screen.width*0.2f, Screen.height*0.2f),string.Empty,skin.customStyles[10]) || Input.GetKeyDown(KeyCode.F3))
				{
					inputControler.enabled = true;
					gunHanddler.showGuns();
					gunHanddle.SwitchGun(3);
					Global.selectGuns = false;
				}
			}
			else
			{
				print("gun 4...");
				GUI.Button(new Rect(Screen.width*0.5f , Screen.height*0.6f ,Screen.width*0.2f, Screen.height*0.2f),string.Empty,skin.customStyles[10]);
				GUI.Button(new Rect(Screen.width*0.5f , Screen.height*0.6f ,Screen.width*0.15f, Screen.height*0.2f),string.Empty,skin.customStyles[11]);
			}
			
		}
		
	}
	
	void checkDeath(){
		
		// Any frame with no stag-tagged objects and no pending next-level load marks the level as
		// won.
		GameObject[] stags = GameObject.FindGameObjectsWithTag("stag");
		
		if(stags.Length == 0)
		{
			if(!isNextLevel)
			{
				Global.isSucess = true;
			}
			else{return;}
		}
		
	}
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Entering pause also closes the gun menu; leaving it shows the guns and restores
			// input, as the pause screen's resume button does.
			if(!Global.isPause) {Global.isPause = true;Global.selectGuns = false;}
			else if(Global.isPause){Global.isPause = false;gunHanddler .showGuns();inputControler.enabled = true;}
		}
		
		checkDeath();
		
	}
	
	void bombBlast(){
		
		if(Global.isSucess || Global.isPause || Global.attack || Global.selectGuns ||  !(Global.attackOnPlayer))
		{
			return;
		}
		
		// Random.Range(0,4) yields 0 to 3, so only the first four bomb points are used and the
		// array needs at least four.
		Instantiate (bombexploin, bombGeneratePoint[Random.Range (0,4)].transform.position, Quaternion.identity);
		other.GetComponent<AudioSource>().Play();
	}
	
	void playFireSound()
	{
		if(Global.isSucess || Global.isPause || Global.attack || Global.selectGuns ||  !(Global.attackOnPlayer))
		{
			return;
		}
		sound.GetComponent<AudioSource>().Play();
	}
	
	void Load()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
	}
	
	void changeGun(){
		
		// Levels 1 to 3 start with gun 0, 1 and 2; higher levels keep whichever gun is active.
		if(selectedLevel == 1)
		{
			gunHanddler .SwitchGun(0);
		}
		else if(selectedLevel == 2)
		{
			gunHanddler .SwitchGun(1);
		}
		else if(selectedLevel == 3)
		{
			gunHanddler .SwitchGun(2);
		}
		CancelInvoke("changeGun");
	}
}
