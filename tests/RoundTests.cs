/*
 * Plays level 0 from a fresh menu: a drag fires a ball, which touches one star and the net; then
 * the test checks the saved stars, the unlocked level and the completion dialog, and returns home
 * to see them on the level select.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
	[Fact]
	public void OneRoundFromMenuToNetAndBack()
	{
		Play.Menu().ClickedLevel(0);
		Engine.Run(1f);
		Assert.Equal("GamePlay", Engine.SceneName);
		Engine.Drag(new Vector2(960, 300), new Vector2(1260, 600));
		GameObject ball = Play.Find("Cannon").GetComponent<ShooterScript>().CloneBall;
		Assert.Equal(49, GameManager.NumOfBalls);

		// Only Star1 is touched before the net, so the save below expects one star, and the menu
		// later shows star1 but not star2.
		Engine.Contact(ball, Play.Find("Star1"));
		Engine.Contact(ball, Play.Find("Net"));
		Engine.Run(2f);
		Assert.True(Play.Game.LevelCompleteDialogBox.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("level0"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlocklevel"));

		Play.Game.HomePageButton();
		Engine.Run(1f);
		// The menu scene was rebuilt by the home button, so the test reads the level buttons from
		// the new instance.
		GameObject[] levels = LoadingScenes.instance.LevelGBArray;
		Assert.True(levels[1].GetComponent<Button>().interactable);
		Assert.True(levels[0].transform.Find("star1").gameObject.activeSelf);
		Assert.False(levels[0].transform.Find("star2").gameObject.activeSelf);
	}
}
