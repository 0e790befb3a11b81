/*
 * Draws levels 1 to 10 in two rows of five, showing those above the saved unlockLevel (1 when
 * unset) as locked boxes. Clicking an open level saves it as selectedLevel and loads scene 2 for
 * level 1, scene 3 otherwise.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {

	public GUISkin skin;
	public Texture background;
	private int unlockLevel;

	// Use this for initialization
	void Start () {
		unlockLevel = PlayerPrefs.GetInt("unlockLevel",1);
	}

	void OnGUI(){

		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), background);

		for(int level = 1; level <= 10; level++)
		{
			// Level 7: (7-1)%5 = 1 and (7-1)/5 = 1, so on an 800 by 480 screen its cell starts at
			// 216, 288.
			Rect rect = new Rect(Screen.width*(0.1f + 0.17f*((level-1)%5)), Screen.height*(0.3f + 0.3f*((level-1)/5)), Screen.width*0.12f, Screen.height*0.2f);

			if(level > unlockLevel)
			{
				GUI.Box(rect,string.Empty,skin.customStyles[1]);
			}
			else if(GUI.Button(rect,level.ToString(),skin.customStyles[0]))
			{
				PlayerPrefs.SetInt("selectedLevel",level);
				PlayerPrefs.Save();
				if(level == 1)
				{
					Application.LoadLevel(2);
				}
				else
				{
					Application.LoadLevel(3);
				}
			}
		}
	}
}
