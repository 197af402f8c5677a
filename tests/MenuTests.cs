/*
 * Checks the level-select menu and scene changes: which levels open and what their buttons show
 * for saved progress, level loading, video unlocks, and the game's Next, Restart and Home buttons.
 * Play.Menu takes the saved unlocklevel first and then the stars for levels 0, 1 and on. Open
 * reads a level button's interactable flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static GameObject[] Levels
	{
		get { return LoadingScenes.instance.LevelGBArray; }
	}

	static bool Open(int level)
	{
		return Levels[level].GetComponent<Button>().interactable;
	}

	[Fact]
	public void OpensSavedLevelsWithTheirStars()
	{
		LoadingScenes menu = Play.Menu(1, 3, 2);
		// Unlock 1 opens levels 0 and 1. Locked level 2 shows its lock and the watch-video offer,
		// and level 1 shows two stars but not a third.
		Assert.True(Open(0) && Open(1) && !Open(2));
		Assert.False(Play.Shown(Levels[1], "lock") || Play.Shown(Levels[1], "watchVideo") || Play.Shown(Levels[1], "highlight"));
		Assert.True(Play.Shown(Levels[2], "lock") && Play.Shown(Levels[2], "watchVideo"));
		Assert.False(Play.Shown(Levels[0], "watchVideo"));
		Assert.True(Play.Shown(Levels[0], "star3") && Play.Shown(Levels[1], "star2"));
		Assert.False(Play.Shown(Levels[1], "star3") || Play.Shown(Levels[2], "star1"));
		Assert.True(menu.SideButtonLight[0].activeSelf && !menu.SideButtonLight[1].activeSelf);
		Assert.False(menu.StartButton.interactable);
	}

	[Fact]
	public void SavedUnlockPastTheLastLevelOpensThemAll()
	{
		// An unlock of 7, past the last of the three levels, opens them all with no video offer.
		Play.Menu(7);
		Assert.True(Open(0) && Open(1) && Open(2));
		Assert.False(Play.Shown(Levels[2], "watchVideo"));
	}

	[Fact]
	public void PickingALevelLoadsItAfterHalfASecond()
	{
		LoadingScenes menu = Play.Menu(2);
		menu.ClickedLevel(1);
		Assert.Equal(1, GameManager.CurrLevel);
		Assert.True(Play.Shown(Levels[1], "highlight"));
		Assert.False(Play.Shown(Levels[0], "highlight") || Play.Shown(Levels[2], "highlight"));
		Assert.True(menu.loadingScreenDialogue.activeSelf);
		// The scene is still LevelSelect at 0.45 seconds and GamePlay by 0.55, with only the
		// chosen level's object present.
		Engine.Run(0.45f);
		Assert.Equal("LevelSelect", Engine.SceneName);
		Engine.Run(0.1f);
		Assert.Equal("GamePlay", Engine.SceneName);
		Assert.True(Play.Find("Level1").activeSelf);
		Assert.True(Play.Find("Level0") == null);
	}

	[Fact]
	public void VideoUnlocksTheNextLevelAndMovesTheOffer()
	{
		LoadingScenes menu = Play.Menu(0);
		// Each video unlock raises unlocklevel by one and moves the offer to the next locked
		// level.
		menu.UNLOCKlevelOnVideo();
		Assert.Equal(1, PlayerPrefs.GetInt("unlocklevel"));
		Assert.True(Open(1) && !Play.Shown(Levels[1], "lock") && !Play.Shown(Levels[1], "watchVideo"));
		Assert.True(Play.Shown(Levels[2], "watchVideo"));
		menu.UNLOCKlevelOnVideo();
		Assert.True(Open(2) && !Play.Shown(Levels[2], "watchVideo"));
	}

	[Fact]
	public void MenuButtons()
	{
		LoadingScenes menu = Play.Menu();
		menu.SideButtonsSelectFunc(1);
		Assert.True(!menu.SideButtonLight[0].activeSelf && menu.SideButtonLight[1].activeSelf);
		menu.StartButton.interactable = true;
		menu.DisableLevelStartButton();
		Assert.False(menu.StartButton.interactable);
		menu.OnExitPress();
		Assert.True(Engine.QuitRequested);

		menu.ao = SceneManager.LoadSceneAsync(1);
		menu.ao.allowSceneActivation = false;
		// With activation held back, the load stops at progress 0.9, as Unity's async loading
		// does, until SceneActivate lets it finish within a frame.
		Engine.Run(0.1f);
		Assert.Equal(0.9f, menu.ao.progress);
		menu.SceneActivate();
		Engine.Frame();
		Assert.True(menu.ao.isDone);
		Assert.Equal("GamePlay", Engine.SceneName);

		Play.Menu().GoToGamePlay();
		Engine.Frame();
		Assert.Equal("GamePlay", Engine.SceneName);
	}

	[Fact]
	public void NextLevelGoesOnAndPastTheLastBackToTheMenu()
	{
		GameManager game = Play.Level(1);
		game.NextLevelButton();
		Assert.True(game.loadingScreenDialogue.activeSelf);
		// 0.6 seconds after Next, the old GameManager is gone and level 2 is up. Next from level
		// 2, the last level, returns to the menu.
		Engine.Run(0.6f);
		Assert.True(game == null);
		Assert.Equal(2, GameManager.CurrLevel);
		Assert.True(Play.Find("Level2").activeSelf);
		Play.Game.NextLevelButton();
		Engine.Run(0.6f);
		Assert.Equal("LevelSelect", Engine.SceneName);
	}

	[Fact]
	public void RestartAndHomeLeaveTheLevelAfresh()
	{
		GameManager game = Play.Level(0);
		GameObject ball = Play.Shoot();
		Engine.Contact(ball, Play.Find("Star1"));
		// Two seconds after collecting a star, a restart from pause rebuilds the level with 50
		// balls, no score or stars, a full 60-second clock and time scale 1. Home from pause
		// likewise restores time scale 1.
		Engine.Run(2f);
		game.PauseGame();
		game.RestartLevel();
		Engine.Run(0.6f);
		Assert.True(game == null);
		Assert.True(ball == null);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Level0", Play.Find("Level0").name);
		Assert.Equal("50", Play.Game.BallsText.text);
		Assert.Equal(0, GameManager.score);
		Assert.False(Play.Game.Star1.activeSelf);
		Assert.InRange(Play.Game.timeLeft, 59.9f, 60f);

		Play.Game.PauseGame();
		Play.Game.HomePageButton();
		Engine.Run(0.6f);
		Assert.Equal("LevelSelect", Engine.SceneName);
		Assert.Equal(1f, Time.timeScale);
	}
}
