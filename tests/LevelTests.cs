/*
 * Plays levels in simulated scenes and checks what the player sees and what gets saved. Each test
 * loads a scene with Play.Level or Play.Menu. It then feeds the scene touches, drags, contacts and
 * separations, and advances simulated time with Engine.Run or single frames. Finally it asserts on
 * scene objects, PlayerPrefs and the sound lines captured by Play.Log. GameManager.score and
 * NumOfBalls are static, so a test writes them directly to set up a case such as one ball left.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static ShooterScript Cannon
	{
		get { return Play.Find("Cannon").GetComponent<ShooterScript>(); }
	}

	[Fact]
	public void LevelStartShowsItsLevelBallsClockAndTutorial()
	{
		GameManager game = Play.Level(1);
		Assert.True(Play.Find("Level1").activeSelf);
		Assert.False(game.LevelsList[0].activeSelf || game.LevelsList[2].activeSelf);
		Assert.Equal("Net", GameManager.NetPosition);
		Assert.Equal("50", game.BallsText.text);
		Assert.Equal("0:59", game.TimerText.text);
		Assert.False(game.Star1.activeSelf || game.Star2.activeSelf || game.Star3.activeSelf);
		Assert.Equal(0, GameManager.score);
		Assert.False(game.SecondaryCamera.activeSelf);
		Assert.True(game.TutorialHand.activeSelf);
		// 10.9 seconds of play take the clock from 0:59 to 0:49 and turn the light by a nonzero
		// angle.
		Engine.Run(10.9f);
		Assert.Equal("0:49", game.TimerText.text);
		Assert.NotEqual(0f, game.LightRotater.transform.localEulerAngles.z);
		Engine.TouchDown(new Vector2(960, 300));
		Assert.False(game.TutorialHand.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
	}

	[Fact]
	public void SidewaysDragTurnsTheCannonPastASmallMoveWithin70Degrees()
	{
		Play.Level(0);
		// A 30-pixel drag in one step leaves the cannon at 0, while a 60-pixel drag turns it to
		// 357.6, which is 2.4 degrees clockwise. Dragging back 120 pixels ends at 7.2, so
		// rightward drags lower z and leftward ones raise it.
		Engine.Drag(new Vector2(960, 300), new Vector2(990, 300), 1);
		Assert.Equal(0f, Cannon.transform.eulerAngles.z);
		Engine.Drag(new Vector2(960, 300), new Vector2(1020, 300), 2);
		Assert.Equal(357.6f, Cannon.transform.eulerAngles.z, 3);
		Engine.Drag(new Vector2(1020, 300), new Vector2(900, 300), 2);
		Assert.Equal(7.2f, Cannon.transform.eulerAngles.z, 3);
		// A full-width drag stops at 290, which is 70 degrees clockwise of upright.
		Engine.Drag(new Vector2(0, 300), new Vector2(1920, 300), 10);
		Assert.Equal(290f, Cannon.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void VerticalDragSetsThePowerShownByDotsAndBar()
	{
		Play.Level(0);
		Transform slider = Play.Find("Slider").transform;
		Vector3 start = Cannon.StartPosition.transform.position;
		Vector3 dot = ShooterScript.trajectoryPoints[1].transform.position;
		// Point 1 sits 0.1 seconds along a launch at 8 units per second straight up under 9.81
		// gravity: 0.8 - 0.049 = 0.751 above StartPosition.
		Assert.Equal(start.y + 8f * 0.1f - 9.81f * 0.01f / 2, dot.y, 4);
		Assert.Equal(6, Cannon.DotsIndex);
		// The bar's x follows the dot count as (DotsIndex - 10) / 4: 6 dots give -1, 10 give 0 and
		// 2 give -2.
		Assert.Equal(-1f, slider.localPosition.x, 4);

		// Far drags up and down pin the power at its ends, 8 and 1.5, with 10 and 2 dots; with 2,
		// only points 0 and 1 stay drawn.
		Engine.Drag(new Vector2(960, 0), new Vector2(960, 3000), 10);
		Assert.Equal(8f, Cannon.TargetPosChild.transform.localPosition.y);
		Assert.Equal(10, Cannon.DotsIndex);
		Assert.Equal(0f, slider.localPosition.x, 4);
		Engine.Drag(new Vector2(960, 3000), new Vector2(960, 0), 10);
		Assert.Equal(1.5f, Cannon.TargetPosChild.transform.localPosition.y);
		Assert.Equal(2, Cannon.DotsIndex);
		Assert.Equal(-2f, slider.localPosition.x, 4);
		Assert.True(ShooterScript.trajectoryPoints[1].GetComponent<Renderer>().enabled);
		Assert.False(ShooterScript.trajectoryPoints[2].GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void ReleaseShootsABallAlongTheCannonButNotFromAButton()
	{
		GameManager game = Play.Level(0);
		Engine.TouchDown(new Vector2(960, 300), true);
		Engine.TouchUp();
		Assert.Equal(50, GameManager.NumOfBalls);
		Assert.Null(Cannon.CloneBall);

		Engine.Drag(new Vector2(960, 300), new Vector2(1260, 300), 10);
		GameObject ball = null;
		string log = Play.Log(() => ball = Play.Shoot());
		Assert.Contains("sound: CannonFireClip 1", log);
		Assert.Equal(48, GameManager.NumOfBalls);
		Assert.Equal(game.BallsParent.transform, ball.transform.parent);
		Vector3 start = Cannon.StartPosition.transform.position, at = ball.transform.position;
		Assert.Equal(start.x, at.x, 4);
		// The expected launch velocity is the cannon's up vector times 8 × 60 × 0.02 = 9.6 units
		// per second.
		Vector3 push = Cannon.transform.up * 8f * 60f * 0.02f;
		Vector2 velocity = ball.GetComponent<Rigidbody2D>().velocity;
		Assert.Equal(push.x, velocity.x, 3);
		Assert.Equal(push.y, velocity.y, 3);

		// Touching the cannon swaps its sprite for the PressedState child, separating swaps back,
		// and a later contact leaves the sprite on.
		Engine.Contact(ball, Cannon.gameObject);
		Assert.False(Cannon.GetComponent<SpriteRenderer>().enabled);
		Assert.True(Cannon.transform.Find("PressedState").gameObject.activeSelf);
		Engine.Separate(ball, Cannon.gameObject);
		Assert.True(Cannon.GetComponent<SpriteRenderer>().enabled);
		Assert.False(Cannon.transform.Find("PressedState").gameObject.activeSelf);
		Engine.Contact(ball, Cannon.gameObject);
		Assert.True(Cannon.GetComponent<SpriteRenderer>().enabled);

		Engine.TouchDown(new Vector2(960, 300));
		// Ending the first touch while a second finger rests elsewhere still fires one ball,
		// taking the count from 48 to 47.
		Engine.Touches(new Touch { position = new Vector2(960, 300), phase = TouchPhase.Ended }, new Touch { position = new Vector2(600, 300), fingerId = 1 });
		Assert.Equal(47, GameManager.NumOfBalls);
	}

	[Fact]
	public void TheLastBallOffersARevive()
	{
		GameManager game = Play.Level(0);
		GameManager.NumOfBalls = 1;
		// With one ball left, the shot hides the main canvas. The failed dialog appears between
		// 2.9 and 3.1 seconds later, by which time the balls parent has been destroyed; a video
		// that becomes ready afterwards brings no revive.
		Play.Shoot();
		Assert.False(game.MainCanvas.activeSelf);
		Engine.Run(2.9f);
		Assert.False(game.LevelFailedDialogBox.activeSelf);
		Engine.Run(0.2f);
		Assert.True(game.LevelFailedDialogBox.activeSelf);
		Assert.True(game.BallsParent == null);
		S_Ads._instance.RewardedVideoReady = true;
		Engine.Run(60f);
		Assert.False(game.ReviveDialogBox.activeSelf);
	}

	[Fact]
	public void BallContactsWithStarNetTeleportAndWind()
	{
		GameManager game = Play.Level(0);
		GameObject ball = Play.Shoot();
		string log = Play.Log(() =>
		{
			Engine.Contact(ball, Play.Find("Star1"));
			Engine.Contact(ball, Play.Find("Teleport"));
			// The spin set here lets the wind contact show that it zeroes angular velocity as well
			// as setting the velocity to (0, 18); the right-facing blower gives (18, 0).
			ball.GetComponent<Rigidbody2D>().angularVelocity = 5f;
			Engine.Contact(ball, Play.Find("WindBlower"));
		});
		Assert.Equal(1, GameManager.score);
		Assert.Contains("sound: StarCollectClip 1", log);
		Assert.Contains("sound: TeleportClip 0.5", log);
		Assert.Contains("sound: WindBlowerClip 1", log);
		Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
		Assert.Equal(0f, body.velocity.x, 4);
		Assert.Equal(18f, body.velocity.y, 4);
		Assert.Equal(0f, body.angularVelocity);
		Engine.Contact(ball, Play.Find("WindBlowerRight"));
		Assert.Equal(18f, body.velocity.x, 4);
		Assert.Equal(0f, body.velocity.y, 4);

		GameObject net = Play.Find("Net");
		log = Play.Log(() => Engine.Contact(ball, net));
		Assert.Contains("sound: DunkClip 1", log);
		Assert.Equal(new List<string> { "Goal" }, net.GetComponent<Animator>().triggers);
		// A dunk turns both net colliders off and sets WinFlag, and the complete dialog opens
		// between 1.1 and 1.3 seconds later.
		Assert.False(net.GetComponent<EdgeCollider2D>().enabled || net.GetComponent<BoxCollider2D>().enabled);
		Assert.True(GameManager.WinFlag);
		Engine.Run(1.1f);
		Assert.False(game.LevelCompleteDialogBox.activeSelf);
		Engine.Run(0.2f);
		Assert.True(game.LevelCompleteDialogBox.activeSelf);
	}

	[Fact]
	public void SpikesBurstABallUnlessItIsInTheBucket()
	{
		// 500 seconds on the clock keep the 60-second timeout from ending the level during the
		// 85.1 seconds this test runs.
		Play.Level(0).timeLeft = 500f;
		GameObject ball = Play.Shoot(), kept = Play.Shoot();
		string log = Play.Log(() => Engine.Contact(ball, Play.Find("Spikes")));
		Assert.Contains("sound: BallBurstClip 1", log);
		// The bucket shields the ball from the spikes and from removal. It survives 45 seconds
		// inside, then goes between 39.9 and 40.1 seconds after leaving.
		Engine.Contact(kept, Play.Find("Bucket"));
		Engine.Contact(kept, Play.Find("Spikes"));
		Engine.Frame();
		Assert.True(ball == null);
		Engine.Run(45f);
		Assert.True(kept != null);
		Engine.Separate(kept, Play.Find("Bucket"));
		Engine.Run(39.9f);
		Assert.True(kept != null);
		Engine.Run(0.2f);
		Assert.True(kept == null);
	}

	[Fact]
	public void BallsRemoveThemselvesAfter40SecondsOr5InQuickDestroy()
	{
		Play.Level(0);
		GameObject ball = Play.Shoot(), quick = Play.Shoot();
		// QuickDestroy removes a ball after 4.9 to 5.1 seconds. The other ball is still there at
		// 39.9 seconds (4.9 + 0.2 + 34.8) and gone by 40.1.
		Engine.Contact(quick, Play.Find("QuickDestroy"));
		Engine.Run(4.9f);
		Assert.True(quick != null);
		Engine.Run(0.2f);
		Assert.True(quick == null);
		Engine.Run(34.8f);
		Assert.True(ball != null);
		Engine.Run(0.2f);
		Assert.True(ball == null);
	}

	[Fact]
	public void AStarFliesToTheHudShrinksAndCounts()
	{
		GameManager game = Play.Level(0);
		GameObject ball = Play.Shoot(), star = Play.Find("Star2");
		// The collected star loses its collider and first child at once and has shrunk within 0.3
		// seconds, while Star1 on the HUD is still dark that soon.
		Engine.Contact(ball, star);
		Assert.False(star.GetComponent<CircleCollider2D>().enabled);
		Assert.False(star.transform.GetChild(0).gameObject.activeSelf);
		Engine.Run(0.3f);
		Assert.True(star.transform.localScale.x < 1f);
		Assert.False(game.Star1.activeSelf);
		Engine.Contact(ball, Play.Find("Star1"));
		Engine.Contact(ball, Play.Find("Star3"));
		Engine.Run(2f);
		Assert.True(star == null);
		Assert.True(game.Star1.activeSelf && game.Star2.activeSelf && game.Star3.activeSelf);

		game = Play.Level(0);
		// With score 2, InvokeShowStar lights Star1 and Star2 but not Star3.
		GameManager.score = 2;
		Play.Shoot().GetComponent<BallScript>().InvokeShowStar();
		Assert.True(game.Star1.activeSelf && game.Star2.activeSelf && !game.Star3.activeSelf);
	}

	[Fact]
	public void LevelCompleteKeepsTheBestAndOffersRatingOnce()
	{
		// Menu(2, 3) saves unlocklevel 2 and three stars for level 0, and the click has level 1 in
		// play 0.6 seconds later.
		Play.Menu(2, 3).ClickedLevel(1);
		Engine.Run(0.6f);
		GameManager game = Play.Game;
		GameManager.score = 1;
		string log = Play.Log(() => game.LevelCompletePopUp());
		Assert.Contains("sound: LevelWinClip 1", log);
		Assert.True(game.LevelCompleteDialogBox.activeSelf && game.ParentVictoryEffects.activeSelf);
		Assert.True(game.stop);
		// One star is saved for level 1, unlocklevel stays 2, and the rating dialog appears until
		// OnLaterPress closes it.
		Assert.Equal(1, PlayerPrefs.GetInt("level1"));
		Assert.Equal(2, PlayerPrefs.GetInt("unlocklevel"));
		Assert.True(game.RateUsDialogBox.activeSelf);
		game.OnLaterPress();
		Assert.False(game.RateUsDialogBox.activeSelf);
		Engine.Frame();
		Assert.True(game.BallsParent == null);

		// Completing level 0 after a restart, with score back to 0, keeps its saved 3 and does not
		// lower unlocklevel. The rating dialog, once closed, is not offered again.
		game.RestartLevel();
		Engine.Run(0.6f);
		GameManager.CurrLevel = 0;
		Play.Game.LevelCompletePopUp();
		Assert.Equal(3, PlayerPrefs.GetInt("level0"));
		Assert.Equal(2, PlayerPrefs.GetInt("unlocklevel"));
		GameManager.CurrLevel = 1;
		Play.Game.RateUsDialogBox.SetActive(false);
		Play.Game.LevelCompletePopUp();
		Assert.False(Play.Game.RateUsDialogBox.activeSelf);
	}

	[Fact]
	public void TimeOutOffersAReviveOnlyWithAVideo()
	{
		GameManager game = Play.Level(0);
		Engine.Run(60f);
		Assert.True(game.LevelFailedDialogBox.activeSelf);
		Assert.False(game.MainCanvas.activeSelf);

		game = Play.Level(0);
		S_Ads._instance.RewardedVideoReady = true;
		// With a video ready, the timeout instead pauses time at 0:00 and offers a revive. The
		// revive restores time scale 1 and gives 180 seconds, shown as 2:5x after one second.
		Engine.Run(60f);
		Assert.True(game.ReviveDialogBox.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("0:00", game.TimerText.text);
		game.ReviveButton();
		Assert.False(game.ReviveDialogBox.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.InRange(game.timeLeft, 179.9f, 180f);
		Engine.Run(1f);
		Assert.StartsWith("2:5", game.TimerText.text);

		// A revive after losing the last ball refills 25 balls and keeps the running clock, so
		// timeLeft stays between 170 and 179.
		GameManager.NumOfBalls = 1;
		Play.Shoot();
		Engine.Run(3.1f);
		Assert.True(game.ReviveDialogBox.activeSelf);
		game.ReviveButton();
		Assert.Equal(25, GameManager.NumOfBalls);
		Assert.InRange(game.timeLeft, 170f, 179f);

		GameManager.NumOfBalls = 1;
		Play.Shoot();
		Engine.Run(3.1f);
		// Letting the revive slider reach 0 fails the level and restores time scale 1.
		game.FailSlider.value = 0f;
		Engine.Frame();
		Assert.True(game.LevelFailedDialogBox.activeSelf && !game.ReviveDialogBox.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestoresIt()
	{
		GameManager game = Play.Level(0);
		game.PauseGame();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(game.PauseDialogBox.activeSelf && !game.MainCanvas.activeSelf);
		float left = game.timeLeft;
		Engine.Run(1f);
		Assert.Equal(left, game.timeLeft);
		game.ResumeGame();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(!game.PauseDialogBox.activeSelf && game.MainCanvas.activeSelf);
	}

	[Fact]
	public void AimMarkerFollowsTheDotsAndGoes()
	{
		Play.Level(0);
		// The marker starts at StartPosition's height. After 0.2 seconds it follows a later
		// trajectory dot, and it is destroyed by 2.2 seconds.
		Cannon.AimMovingFunc();
		Transform marker = Cannon.AimParent.transform.GetChild(0);
		Assert.Equal(Cannon.StartPosition.transform.position.y, marker.position.y, 4);
		Engine.Run(0.2f);
		AimMoveScript script = marker.GetComponent<AimMoveScript>();
		Assert.True(script.index > 0);
		Assert.Equal(ShooterScript.trajectoryPoints[script.index], script.TargetToFollow);
		Engine.Run(2f);
		Assert.True(marker == null);
	}
}
