using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part for one round. The menu, level 0, one shot that takes a star
/// into the net, then back to the menu and out.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Scenes.Register();
		Engine.LoadScene(0);
		// One frame runs so the menu scripts set up their buttons before PrintMenu reads them.
		Engine.Frame();
		PrintMenu();

		LoadingScenes.instance.ClickedLevel(0);
		// The level loads over time, so a second of play comes before GameManager.instance is
		// read.
		Engine.Run(1f);
		GameManager game = GameManager.instance;
		Console.WriteLine("{0}: level {1}, balls {2}, clock {3}", Engine.SceneName, GameManager.CurrLevel, game.BallsText.text, game.TimerText.text);

		Engine.Drag(new Vector2(960, 300), new Vector2(1260, 600));
		ShooterScript cannon = GameObject.Find("Cannon").GetComponent<ShooterScript>();
		float angle = cannon.transform.eulerAngles.z;
		// eulerAngles runs from 0 to 360, so a reading of 357.6 prints as -2.4.
		Console.WriteLine("shot: cannon angle {0:0.0}, power bar {1:0.00} ({2} dots), balls left {3}",
			angle > 180 ? angle - 360 : angle, GameObject.Find("Slider").transform.localPosition.x, cannon.DotsIndex, GameManager.NumOfBalls);

		// The star is touched before the net so it counts towards the score that the level saves
		// on completion.
		Engine.Contact(cannon.CloneBall, GameObject.Find("Star1"));
		Engine.Contact(cannon.CloneBall, GameObject.Find("Net"));
		Engine.Run(2f);
		int shown = 0;
		foreach (GameObject star in new[] { game.Star1, game.Star2, game.Star3 })
		{
			shown += star.activeSelf ? 1 : 0;
		}
		Console.WriteLine("stars shown {0}, level complete dialog {1}, saved level0 {2}, unlocklevel {3}",
			shown, game.LevelCompleteDialogBox.activeSelf ? "shown" : "hidden", PlayerPrefs.GetInt("level0"), PlayerPrefs.GetInt("unlocklevel"));

		game.HomePageButton();
		Engine.Run(1f);
		PrintMenu();
		LoadingScenes.instance.OnExitPress();
		Console.WriteLine("exit requested: {0}", Engine.QuitRequested);
		// The exit code is 0 only when OnExitPress asked the engine to quit.
		return Engine.QuitRequested ? 0 : 1;
	}

	static void PrintMenu()
	{
		Console.Write(Engine.SceneName + ":");
		foreach (GameObject level in LoadingScenes.instance.LevelGBArray)
		{
			int stars = 0;
			for (int i = 1; i <= 3; i++)
			{
				// Each button's star1 to star3 children are built by Scenes and matched by exact
				// name.
				stars += level.transform.Find("star" + i).gameObject.activeSelf ? 1 : 0;
			}
			Console.Write(" {0} {1} ({2} stars);", level.name, level.GetComponent<Button>().interactable ? "open" : "locked", stars);
		}
		Console.WriteLine();
	}
}
