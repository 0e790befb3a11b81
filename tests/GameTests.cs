/*
 * Drives the example host's commands through the scenes and checks the printed output, the static
 * Global flags and PlayerPrefs. Play resets the pause flag, sets the level as selectedLevel and
 * loads a scene through Program.Build, with the console sent to a StringWriter. Run then feeds
 * commands and returns only what they printed. Stags and HealthBar read the objects and screen
 * listings.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's state is static (Global, PlayerPrefs, the frame loop): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	static StringWriter output;

	// Loads a scene as the host does (level: the saved selectedLevel) and runs the example's commands.
	static string Play(int scene, int level, params string[] commands)
	{
		// Console.SetOut routes both Program's lines and the stub's print into this writer.
		Console.SetOut(output = new StringWriter());
		// Global is static and outlives a test; a test left paused would freeze the next test's
		// enemies.
		Global.isPause = false;
		PlayerPrefs.SetInt("selectedLevel", level);
		Engine.build = Program.Build;
		Engine.Load(scene);
		return Run(commands);
	}

	static string Run(params string[] commands)
	{
		// Clearing here also drops the scene line printed by Play's own Load, so any scene line in
		// a result comes from a load that a command caused.
		output.GetStringBuilder().Clear();
		foreach (string command in commands)
		{
			Program.Command(command);
		}
		return output.ToString();
	}

	static int Stags(string objects)
	{
		// The spaces around stag match the tag field of an objects line, which reads name tag x y
		// z.
		return objects.Split('\n').Count(line => line.Contains(" stag "));
	}

	static float HealthBar()
	{
		// In box health x y w h, the fifth field, index 4, is the drawn width of the bar.
		return float.Parse(Run("screen").Split('\n').First(line => line.StartsWith("box health ")).Split(' ')[4]);
	}

	[Fact]
	public void MenuPlaysShowsMoreGamesAndAsksBeforeQuitting()
	{
		Assert.Contains("scene 1", Play(0, 1, "click 400 240"));
		// The click left the level select loaded, so the menu is loaded again directly.
		Engine.Load(0);
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.moregames", Run("click 400 300"));
		Assert.Contains("texture exitDialog", Run("key Escape", "screen"));
		Assert.DoesNotContain("exitDialog", Run("click 670 290", "wait 0.1", "screen"));
		Engine.quit = false;
		Run("key Escape", "click 400 290");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LevelSelectLoadsAnUnlockedLevelOnly()
	{
		PlayerPrefs.SetInt("unlockLevel", 2);
		string screen = Play(1, 1, "wait 0.1", "screen");
		// For level 2, x = 800 × (0.1 + 0.17) = 216 and y = 480 × 0.3 = 144, at 96 by 96; level 3,
		// at x 352, is locked with unlockLevel 2.
		Assert.Contains("button level:2 216 144 96 96", screen);
		Assert.Contains("box locked 352 144 96 96", screen);
		// (400, 180) falls in level 3's locked box, which is not a button; (250, 180) lies inside
		// level 2's button, which spans 216 to 312.
		Assert.DoesNotContain("scene", Run("click 400 180", "wait 0.1"));
		Assert.Contains("scene 3", Run("click 250 180"));
		Assert.Equal(2, PlayerPrefs.GetInt("selectedLevel", 0));
	}

	[Fact]
	public void LevelStartResetsTheStateShowsTheLevelsGunAndLoadsAnAd()
	{
		Global.isSucess = Global.attack = Global.attackOnPlayer = Global.selectGuns = true;
		string log = Play(3, 2, "wait 0.1", "objects");
		Assert.False(Global.isSucess || Global.attack || Global.attackOnPlayer || Global.selectGuns);
		Assert.Contains("ad loaded", log);
		Assert.Contains("Gun2 ", log);
		Assert.DoesNotContain("Gun1 ", log);
		Assert.DoesNotContain("Gun3 ", log);
		Assert.DoesNotContain("Gun4 ", log);
	}

	[Fact]
	public void EnemiesComeEverySevenSecondsAndTheFirstToArriveAttacks()
	{
		Assert.Equal(2, Stags(Play(2, 1, "wait 7.1", "objects")));
		Assert.True(GameObject.Find("Enemy(Clone)").GetComponent<Animation>().IsPlaying("walk"));
		Assert.False(Global.attackOnPlayer);
		Run("wait 40");
		Assert.True(Global.attackOnPlayer);
		Assert.Equal(6, Stags(Run("wait 20", "objects")));
	}

	[Fact]
	public void UnderAttackTheBarDrainsAtTheLevelsRateUntilGameOver()
	{
		Play(3, 2, "wait 41");
		float before = HealthBar();
		string log = Run("wait 10", "objects");
		Assert.Contains("play BombSound", log);
		Assert.Contains("Explosion(Clone)", log);
		Assert.Contains("play FireSound", log);
		// InRange includes both ends: the bar should lose 59 to 61 pixels over these ten seconds.
		Assert.InRange(before - HealthBar(), 59, 61);
		Assert.Contains("texture gameOver", Run("wait 30", "screen"));
		Assert.True(Global.attack);
		log = Run("click 500 260");
		Assert.Contains("activity indicator", log);
		Assert.Contains("scene 3", log);
	}

	[Fact]
	public void PauseStopsTheEnemiesAndResumesRestartsOrLeaves()
	{
		Assert.Contains("texture paused", Play(2, 1, "wait 1", "key Escape", "screen"));
		string objects = Run("objects");
		// Equal listings one second apart mean that nothing moved while paused.
		Assert.Equal(objects, Run("wait 1", "objects"));
		Run("click 380 260");
		Assert.False(Global.isPause);
		Assert.NotEqual(objects, Run("wait 1", "objects"));
		// On the pause screen, click 500 260 is expected to restart scene 2, and click 680 260 to
		// go back to the menu, scene 0.
		Assert.Contains("scene 2", Run("key Escape", "click 500 260"));
		Assert.Contains("scene 0", Run("key Escape", "click 680 260"));
	}

	[Theory]
	[InlineData(1, 2)]
	[InlineData(3, 3)]
	public void ATapKillsAnEnemyUnlessPausedAndNoneLeftClearsTheLevel(int unlocked, int unlockedAfter)
	{
		PlayerPrefs.SetInt("unlockLevel", unlocked);
		string[] enemy = Play(2, 1, "wait 0.1", "key Escape", "objects").Split('\n').First(line => line.Contains(" stag ")).Split(' ');
		// An enemy line reads name tag x y z screen sx sy, so fields 6 and 7 are its screen point,
		// in the coordinates that click takes.
		string tap = "click " + enemy[6] + " " + enemy[7];
		Assert.Equal(1, Stags(Run(tap, "key Escape", "click 100 400", "objects")));
		Assert.Contains("texture cleared", Run(tap, "screen"));
		Assert.Contains("scene 1", Run("click 520 260"));
		Assert.Equal(2, PlayerPrefs.GetInt("selectedLevel", 0));
		// Across the two cases, clearing level 1 takes unlockLevel from 1 to 2 but leaves 3 at 3.
		Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("unlockLevel", 0));
	}

	[Fact]
	public void TheGunsButtonOpensTheSelectionWhereLockedGunsCannotBeChosen()
	{
		string screen = Play(2, 1, "click 740 30", "screen");
		FPSInputController input = GameObject.Find("Player").GetComponent<FPSInputController>();
		Assert.False(input.enabled);
		Assert.Contains("button gun3 200 288 160 96", screen);
		Assert.Contains("button lock 200 288 120 96", screen);
		Run("click 450 200");
		Assert.True(Global.selectGuns);
		Assert.Contains("Gun1 ", Run("click 300 200", "objects"));
		Assert.False(Global.selectGuns);
		Assert.True(input.enabled);
		Run("click 740 30", "key Escape", "click 380 260");
		Assert.True(input.enabled);
		// gun4 is static, so the test sets it back right after use.
		Global.gun4 = true;
		Assert.Contains("Gun4 ", Run("click 740 30", "click 480 330", "objects"));
		Global.gun4 = false;
		Assert.True(input.enabled);
	}

	[Fact]
	public void ParatroopersDropOnTheAttackFourOnLevelTwoTwelveOnLevelThree()
	{
		Assert.DoesNotContain("Paratrooper1 ", Play(3, 2, "wait 30", "objects"));
		string objects = Run("wait 15", "objects");
		Assert.Contains("Paratrooper4 ", objects);
		Assert.DoesNotContain("Paratrooper5 ", objects);
		Assert.DoesNotContain("Parachute1 ", objects);
		Assert.Contains("Parachute2 ", objects);
		Assert.Contains("Paratrooper12 ", Play(3, 3, "wait 45", "objects"));
	}
}
