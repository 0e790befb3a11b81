/*
 * Draws the title screen with immediate-mode GUI: a full-screen background with Play and More
 * buttons. Escape swaps those buttons for an exit overlay whose buttons either quit or go back.
 * The isExit flag, set in Update and read in OnGUI, is the only state the two share.
 */
using UnityEngine;

public class FirstSceneScript : MonoBehaviour {
	
	public GUISkin skin;
	public Texture backgroung;
	public Texture playButton;
	public Texture moreButton;
	public Texture btnExit;
	/// <summary>
	/// While true, the Play and More buttons are not drawn; only the overlay's second button clears
	/// it.
	/// </summary>
	private bool isExit  = false;

	public void StartApptInitialize()
	{
		StartAppWrapper.loadAd();
	}
	
	public void ShowStartApp()
	{
		// Shows the current ad, then requests another one for the next call.
		StartAppWrapper.showAd();
		StartAppWrapper.loadAd();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			isExit = true;
		}

	}

	void OnGUI(){

		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), backgroung);


		if(!isExit)
		{
			if(GUI.Button(new Rect(Screen.width*0.4f , Screen.height*0.45f ,Screen.width*0.2f, Screen.height*0.1f),string.Empty,skin.customStyles[0]))
			{
				Application.LoadLevel(1);
			}

			if(GUI.Button(new Rect(Screen.width*0.4f ,Screen.height*0.6f ,Screen.width*0.2f, Screen.height*0.1f),string.Empty,skin.customStyles[1]))
			{
				print ("More Games...");
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregames");
			}
		}

		if(isExit)
		{
			// Drawn after the background, so the exit art covers the whole menu.
			GUI.DrawTexture (new Rect (0, 0, Screen.width*1, Screen.height*1), btnExit);

			if(GUI.Button(new Rect(Screen.width*0.425f ,Screen.height*0.55f ,Screen.width*0.15f, Screen.height*0.1f),string.Empty,skin.customStyles[3]))
			{
				Application.Quit();
			}

			if(GUI.Button(new Rect(Screen.width*0.77f ,Screen.height*0.55f ,Screen.width*0.15f, Screen.height*0.1f),string.Empty,skin.customStyles[4]))
			{
				isExit = false;
			}
		}
	}
	
}
