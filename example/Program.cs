// The host's part of the Unity player: builds each scene in code with placeholder art, wiring the fields that the
// scripts read, and feeds the frame loop with commands typed on standard input, one a line (see README.md).
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Build must be in Engine.build before Load, which calls it to make the scene. Frames run only
	/// inside commands, so time stands still between input lines.
	/// </summary>
	public static void Main()
	{
		Engine.build = Build;
		Engine.Load(0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Command(line);
		}
		if (Engine.quit)
		{
			Console.WriteLine("quit");
		}
	}

	public static void Command(string line)
	{
		// Repeated spaces give no empty words. A blank line gives a null first word, which matches
		// no case, just as an unknown word does. A missing or malformed argument throws.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.FirstOrDefault())
		{
			case "click":
				// Coordinates are in GUI space, with the origin at top left, as GUI.Button
				// compares them; the stub's Input.mousePosition flips y for raycasts. The one
				// frame run here sees the click, and Frame clears it afterwards.
				Engine.mouse = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
				Engine.clicked = true;
				Engine.Frame();
				break;
			case "key":
				// The key name matches KeyCode ignoring case, so key escape works too.
				Engine.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), word[1], true));
				Engine.Frame();
				break;
			case "wait":
				// The bound is seconds times 30 frames, recomputed each pass: wait 1 runs 30
				// frames, and a fraction rounds up, so wait 0.55 (bound about 16.5) runs 17.
				for (int i = 0; i < float.Parse(word[1]) * 30; i++)
				{
					Engine.Frame();
				}
				break;
			case "screen":
				// Frame clears this list before drawing, so it holds the last frame's GUI calls;
				// screen itself runs no frame.
				Engine.drawn.ForEach(Console.WriteLine);
				break;
			case "objects":
				Camera camera = Camera.main;
				foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
				{
					// With no camera the screen point is the zero vector, and its z of 0 fails the
					// z > 0 test, which keeps only points in front of the camera.
					Vector3 p = o.transform.position, s = camera == null ? new Vector3() : camera.WorldToScreenPoint(p);
					bool seen = s.z > 0 && s.x >= 0 && s.x < Screen.width && s.y >= 0 && s.y < Screen.height;
					// Screen y is turned to a top-left origin, the space that click takes, so a
					// listed screen point can be clicked as it stands.
					Console.WriteLine("{0} {1} {2:0.##} {3:0.##} {4:0.##}{5}", o.name, o.tag, p.x, p.y, p.z, seen ? string.Format(" screen {0:0} {1:0}", s.x, Screen.height - s.y) : "");
				}
				break;
		}
	}

	// Scene 0: the menu; 1: the level select; 2 (level 1) and 3 (levels 2 and up): a level.
	public static void Build(int scene)
	{
		// Tests look for this line to tell which scene loaded.
		Console.WriteLine("scene " + scene);
		if (scene == 0)
		{
			FirstSceneScript menu = new GameObject("Menu").AddComponent<FirstSceneScript>();
			menu.backgroung = Art<Texture>("menu");
			menu.btnExit = Art<Texture>("exitDialog");
			// The names are given in customStyles order, which the scripts index by number;
			// LevelSelect, for one, draws style 0 for an open level and 1 for a locked one.
			menu.skin = Skin("play", "more", "unused", "quit", "cancel");
			return;
		}
		if (scene == 1)
		{
			LevelSelect levels = new GameObject("LevelSelect").AddComponent<LevelSelect>();
			levels.background = Art<Texture>("levels");
			levels.skin = Skin("level", "locked");
			return;
		}

		GameObject player = new GameObject("Player");
		GunHanddle guns = player.AddComponent<GunHanddle>();
		guns.guns = Enumerable.Range(1, 4).Select(i => new GameObject("Gun" + i)).ToArray();
		FPSInputController input = player.AddComponent<FPSInputController>();
		// The player stands at the origin, so its camera looks along +z and every level object
		// placed at a positive z lies in front of it.
		player.AddComponent<Camera>();

		MainGame game = new GameObject("Game").AddComponent<MainGame>();
		game.buttonPause = Art<Texture>("paused");
		game.buttonCleared = Art<Texture>("cleared");
		game.gameOverBg = Art<Texture>("gameOver");
		game.gunsbg = Art<Texture>("gunSelect");
		game.skin = Skin("next", "restart", "menu", "unused", "unused", "resume", "guns", "gun1", "gun2", "gun3", "gun4", "lock");
		game.gunHanddle = guns;
		game.inputControler = input;
		game.bombexploin = Prefab("Explosion").transform;
		game.bombGeneratePoint = new[] { Place("BombPoint", -4, 0, 12), Place("BombPoint", 4, 0, 12), Place("BombPoint", -6, 0, 20), Place("BombPoint", 6, 0, 20) };
		game.other = Sound("BombSound");
		game.sound = Sound("FireSound");

		// Enemies' boxes stand on the ground, their centres 0.5 up; the paths end just in front of the player.
		GeneratePoints generator = new GameObject("Generator").AddComponent<GeneratePoints>();
		// Made by Prefab, the template is inactive, so the frame loop, Find, tag searches and
		// raycasts all skip it.
		GameObject enemy = Prefab("Enemy");
		enemy.tag = "stag";
		enemy.AddComponent<PatrolBehavior>();
		enemy.AddComponent<Animation>();
		enemy.AddComponent<Collider>();
		generator.generateObject = enemy;
		generator.secondGenerateObject = Prefab("SecondGroup");
		generator.generatingPoints = new[] { -8, -4, 0, 4, 8 }.Select(x => Place("GeneratingPoint", x, 0.5f, 40).transform).ToArray();
		// Each path has two points, (2x, 0.5, 20) then (x, 0.5, 2); for x = 1 that is (2, 0.5, 20)
		// then (1, 0.5, 2).
		generator.patrolPoints = new[] { -1, 0, 1 }.Select(x => new GeneratePoints.PatrolPoints { points = new[] { Place("PatrolPoint", 2 * x, 0.5f, 20).transform, Place("PatrolPoint", x, 0.5f, 2).transform } }).ToArray();
		generator.walkAnimationList = new[] { Art<AnimationClip>("walk") };
		generator.runAnimationList = new[] { Art<AnimationClip>("run") };

		GameObject bar = new GameObject("HealthBar");
		HealthBar health = bar.AddComponent<HealthBar>();
		bar.AddComponent<AudioSource>();
		health.sking = Skin("healthBack", "health");
		health.EnergyLowsound = Sound("EnergyLow");

		// Paratroopers wait hidden in front of the player, the odd ones just above the ground, the even ones high up.
		GeneratePerachuteEnemies paratroopers = new GameObject("Paratroopers").AddComponent<GeneratePerachuteEnemies>();
		// The 200 by 1 by 200 box centred at y -0.5 has its top at y 0; it is tagged scene, not
		// stag, so a tap that hits it destroys nothing.
		GameObject ground = Place("Ground", 0, -0.5f, 50);
		ground.tag = "scene";
		ground.AddComponent<Collider>().size = new Vector3(200, 1, 200);
		for (int i = 1; i <= 12; i++)
		{
			// x runs from (1 - 6.5) × 1.2 = -6.6 to 6.6 in steps of 1.2.
			float x = (i - 6.5f) * 1.2f, y = i % 2 == 1 ? 0.3f : 6;
			GameObject trooper = Place("Paratrooper" + i, x, y, 25);
			trooper.tag = "stag";
			trooper.AddComponent<Collider>();
			trooper.AddComponent<RemoveParachot>().parachot = Place("Parachute" + i, x, y + 1.5f, 25);
			trooper.SetActive(false);
			// GeneratePerachuteEnemies needs public fields enemy1 to enemy12; for a missing one,
			// GetField returns null and the SetValue call throws.
			typeof(GeneratePerachuteEnemies).GetField("enemy" + i).SetValue(paratroopers, trooper);
		}
	}

	static T Art<T>(string name) where T : UnityEngine.Object, new()
	{
		// Art is only a named object; the stub draws a texture as texture and its name, which
		// screen prints.
		return new T { name = name };
	}

	static GUISkin Skin(params string[] styles)
	{
		return new GUISkin { customStyles = styles.Select(s => new GUIStyle { name = s }).ToArray() };
	}

	static GameObject Place(string name, float x, float y, float z)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static GameObject Prefab(string name)
	{
		GameObject o = new GameObject(name);
		o.SetActive(false);
		return o;
	}

	static GameObject Sound(string name)
	{
		GameObject o = new GameObject(name);
		o.AddComponent<AudioSource>();
		return o;
	}
}
