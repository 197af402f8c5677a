using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes afresh, as the program does, and reads what they show.
/// </summary>
static class Play
{
	public static GameManager Game
	{
		get { return GameManager.instance; }
	}

	// The level select screen with nothing saved but the open levels and their stars.
	public static LoadingScenes Menu(int unlocklevel = 0, params int[] stars)
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("unlocklevel", unlocklevel);
		for (int i = 0; i < stars.Length; i++)
		{
			PlayerPrefs.SetInt("level" + i, stars[i]);
		}
		Time.timeScale = 1f;
		GameManager.CurrLevel = 0;
		S_Ads._instance.RewardedVideoReady = false;
		Scenes.Register();
		Engine.LoadScene(0);
		Engine.Frame();
		return LoadingScenes.instance;
	}

	// A level picked from the menu, with the game scene up and started.
	public static GameManager Level(int level)
	{
		Menu(2).ClickedLevel(level);
		Engine.Run(0.6f);
		return Game;
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	public static bool Shown(GameObject level, string child)
	{
		return level.transform.Find(child).gameObject.activeSelf;
	}

	public static GameObject Shoot()
	{
		Engine.TouchDown(new Vector2(960, 300));
		Engine.TouchUp();
		Engine.Frame();
		return Find("Cannon").GetComponent<ShooterScript>().CloneBall;
	}

	// What the scripts write to the player log while the action runs, the sounds among it.
	public static string Log(System.Action action)
	{
		TextWriter before = System.Console.Error;
		StringWriter log = new StringWriter();
		System.Console.SetError(log);
		try
		{
			action();
		}
		finally
		{
			System.Console.SetError(before);
		}
		return log.ToString();
	}
}
