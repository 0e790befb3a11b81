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
		Console.SetOut(output = new StringWriter());
		PlayerPrefs.SetInt("selectedLevel", level);
		Engine.build = Program.Build;
		Engine.Load(scene);
		return Run(commands);
	}

	static string Run(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string command in commands)
		{
			Program.Command(command);
		}
		return output.ToString();
	}

	static int Stags(string objects)
	{
		return objects.Split('\n').Count(line => line.Contains(" stag "));
	}

	static float HealthBar()
	{
		return float.Parse(Run("screen").Split('\n').First(line => line.StartsWith("box health ")).Split(' ')[4]);
	}

	[Fact]
	public void MenuPlaysShowsMoreGamesAndAsksBeforeQuitting()
	{
		Assert.Contains("scene 1", Play(0, 1, "click 400 240"));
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
		Assert.Contains("button level:2 216 144 96 96", screen);
		Assert.Contains("box locked 352 144 96 96", screen);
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
		Assert.Equal(objects, Run("wait 1", "objects"));
		Run("click 380 260");
		Assert.False(Global.isPause);
		Assert.NotEqual(objects, Run("wait 1", "objects"));
		Assert.Contains("scene 2", Run("key Escape", "click 500 260"));
		Assert.Contains("scene 0", Run("key Escape", "click 680 260"));
	}
}
