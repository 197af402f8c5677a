/*
 * Checks the pieces a ball or other body can touch: rotators, switches and the planes their
 * animators move, the balloon and the spring. It also checks the pulsing trajectory dots, camera
 * fit and sound settings. Hit finds a piece by name and reports a contact with the shared static
 * ball, which a test must first set from Play.Shoot. Sprite and Triggers read back a sprite name
 * and the animator triggers fired.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PieceTests
{
	static GameObject ball;

	static GameObject Hit(string piece)
	{
		GameObject go = Play.Find(piece);
		Engine.Contact(ball, go);
		return go;
	}

	static string Sprite(GameObject go)
	{
		return go.GetComponent<SpriteRenderer>().sprite.name;
	}

	static List<string> Triggers(string animator)
	{
		return Play.Find(animator).GetComponent<Animator>().triggers;
	}

	[Fact]
	public void RotatorsTurnAt120DegreesAndReverseOnEachBall()
	{
		Play.Level(1);
		ball = Play.Shoot();
		Transform clockwise = Play.Find("ClockwiseRotator").transform, anticlockwise = Play.Find("AnticlockwiseRevolver").transform;
		float before = clockwise.localEulerAngles.z, other = anticlockwise.localEulerAngles.z;
		Engine.Run(0.5f);
		// At 120 degrees per second, half a second turns each rotator 60 degrees: the clockwise
		// one lowers z, wrapped into 0 to 360, and the anticlockwise one raises it.
		Assert.Equal((before - 60f + 360f) % 360f, clockwise.localEulerAngles.z, 2);
		Assert.Equal(other + 60f, anticlockwise.localEulerAngles.z, 2);
		Hit("ClockwiseSwitch");
		Hit("AnticlockwiseSwitch");
		// After both switches are hit, the next half second turns each rotator back to where it
		// began.
		Engine.Run(0.5f);
		Assert.Equal(before, clockwise.localEulerAngles.z, 2);
		Assert.Equal(other, anticlockwise.localEulerAngles.z, 2);
	}

	[Fact]
	public void PlaneSpringSpriteAndPressOnceSwitches()
	{
		Play.Level(1);
		ball = Play.Shoot();
		string log = Play.Log(() => Hit("PlaneSwitch"));
		Assert.Contains("sound: SwitchClip 1", log);
		Assert.Equal(new List<string> { "movePlane" }, Triggers("Plane"));
		Assert.Equal("PlaneSwitchPressed", Sprite(Play.Find("PlaneSwitch")));
		// The spring switch still reads unpressed on its first hit, which fires rotateSpring, and
		// shows pressed on the second. The plane switch stays pressed throughout.
		Assert.Equal("SpringSwitch", Sprite(Hit("SpringSwitch")));
		Assert.Equal(new List<string> { "rotateSpring" }, Triggers("SpringRotater"));
		Assert.Equal("SpringSwitchPressed", Sprite(Hit("SpringSwitch")));
		Assert.Equal("PlaneSwitchPressed", Sprite(Play.Find("PlaneSwitch")));

		Hit("PressOnceSwitch");
		Hit("PressOnceSwitch");
		Assert.Equal(new List<string> { "movePlane" }, Triggers("PressOncePlane"));
	}

	[Fact]
	public void Level16SwitchTogglesOnEveryBallAndCanTurnItsColliderOff()
	{
		Play.Level(1);
		ball = Play.Shoot();
		Assert.Equal("Level16SwitchPressed", Sprite(Hit("Level16Switch")));
		Assert.Equal("Level16Switch", Sprite(Hit("Level16Switch")));
		Assert.Equal("Level16SwitchPressed", Sprite(Hit("Level16Switch")));
		GameObject once = Hit("Level16SwitchOnce");
		// The once variant turns its own collider off on the first hit.
		Assert.False(once.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal("Level16SwitchOncePressed", Sprite(Hit("Level16SwitchOnce")));
	}

	[Fact]
	public void KeepOnPressSwitchesHoldWhileARockOrBoxIsOn()
	{
		Play.Level(2);
		GameObject keep = Play.Find("KeepSwitch"), two = Play.Find("KeepSwitchTwoPlanes");
		Engine.Contact(Play.Find("RollerRock"), keep);
		Assert.Equal("KeepSwitchPressed", Sprite(keep));
		Engine.Separate(Play.Find("RollerRock"), keep);
		Assert.Equal("KeepSwitch", Sprite(keep));
		Engine.Contact(Play.Find("Box"), keep);
		// Pressing, releasing and pressing again fires movePlane, closePlane, movePlane.
		Assert.Equal(new List<string> { "movePlane", "closePlane", "movePlane" }, Triggers("KeepPlane"));

		Engine.Contact(Play.Find("Box"), two);
		Assert.Equal("KeepSwitchTwoPlanesPressed", Sprite(two));
		Assert.Equal(new List<string> { "closePlane" }, Triggers("MiddlePlane"));
		Assert.Equal(new List<string> { "movePlane" }, Triggers("PlaneP1"));
		Assert.Equal(new List<string> { "movePlane" }, Triggers("PlaneP2"));
		// The rock arriving while the box already holds the two-plane switch turns the switch's
		// collider off.
		Engine.Contact(Play.Find("RollerRock"), two);
		Assert.False(two.GetComponent<BoxCollider2D>().enabled);
	}

	[Fact]
	public void BasketSwitchMovesItsPlaneOnTheThirdBasket()
	{
		Play.Level(2);
		// SwitchCount is static, so it is reset before counting.
		ButtonSwitchScript.SwitchCount = 0;
		GameObject basketSwitch = Play.Find("BasketSwitch");
		Engine.Contact(Play.Find("Basket1"), basketSwitch);
		Engine.Contact(Play.Find("Basket2"), basketSwitch);
		Engine.Separate(Play.Find("Basket2"), basketSwitch);
		Engine.Contact(Play.Find("Basket2"), basketSwitch);
		ball = Play.Shoot();
		Engine.Contact(ball, basketSwitch);
		Engine.Separate(ball, basketSwitch);
		// Contacts from Basket1, Basket2 and the ball leave the plane still. Basket3 moves it and
		// leaves the count at 3.
		Assert.Empty(Triggers("BasketPlane"));
		Engine.Contact(Play.Find("Basket3"), basketSwitch);
		Assert.Equal(new List<string> { "movePlane" }, Triggers("BasketPlane"));
		Assert.Equal(3, ButtonSwitchScript.SwitchCount);
	}

	[Fact]
	public void BalloonBurstsOnSpikesAndDropsItsLoad()
	{
		Play.Level(0);
		GameObject balloon = Play.Find("Balloon"), load = Play.Find("HangingWeight");
		Assert.False(balloon.GetComponent<ParticleSystem>().isPlaying);
		string log = Play.Log(() => Engine.Contact(balloon, Play.Find("Spikes")));
		Assert.Contains("sound: BallBurstClip 1", log);
		Assert.True(balloon.GetComponent<ParticleSystem>().isPlaying);
		// Bursting hides both sprites and frees the weight by disabling the hinge and clearing its
		// connected body.
		Assert.False(balloon.GetComponent<SpriteRenderer>().enabled || load.GetComponent<SpriteRenderer>().enabled);
		Assert.False(load.GetComponent<HingeJoint2D>().enabled);
		Assert.Null(load.GetComponent<HingeJoint2D>().connectedBody);
	}

	[Fact]
	public void SpringShowsPressedWhileABallIsIn()
	{
		Play.Level(0);
		ball = Play.Shoot();
		GameObject spring = null;
		string log = Play.Log(() => spring = Hit("Spring"));
		Assert.Contains("sound: SpringBounceClip 1", log);
		Assert.Equal("SpringPressed", Sprite(spring));
		Engine.Separate(ball, spring);
		Assert.Equal("Spring", Sprite(spring));
	}

	[Fact]
	public void DotsPulseFromTheirInvoke()
	{
		Play.Level(0);
		SpriteRenderer dot = ShooterScript.trajectoryPoints[0].GetComponent<SpriteRenderer>();
		float low = 1f, high = 0f;
		for (int i = 0; i < 300; i++)
		{
			Engine.Frame();
			// Clamp(a, 0, low) keeps the running minimum of alpha and Clamp(a, high, 1) the
			// running maximum; over 300 frames they span 0.2 to 1.
			low = Mathf.Clamp(dot.color.a, 0f, low);
			high = Mathf.Clamp(dot.color.a, high, 1f);
		}
		Assert.Equal(0.2f, low, 4);
		Assert.Equal(1f, high, 4);
	}

	[Fact]
	public void CamerasFitTheScreen()
	{
		Play.Level(0);
		Assert.Equal(1.7777778f, Camera.main.aspect);
		Assert.Equal(5.4f, Camera.main.orthographicSize);
		Engine.SetScreen(1440, 1080);
		Play.Menu();
		// A 4:3 screen keeps the 16:9 view by letterboxing: height 1.3333 / 1.7778 = 0.75, centred
		// at y = (1 - 0.75) / 2 = 0.125.
		Assert.Equal(0.75f, Camera.main.rect.height, 4);
		Assert.Equal(0.125f, Camera.main.rect.y, 4);
		Engine.SetScreen(2520, 1080);
		Play.Menu();
		Engine.SetScreen(1920, 1080);
		// The rect was set when the menu loaded at 2520 by 1080, and resetting the screen
		// afterwards leaves it: width 1.7778 / 2.3333 ≈ 0.762, x = (1 - 0.762) / 2 ≈ 0.119.
		Assert.Equal(0.762f, Camera.main.rect.width, 3);
		Assert.Equal(0.119f, Camera.main.rect.x, 3);
	}

	[Fact]
	public void SoundSettingsAreSavedAndApplied()
	{
		Play.Menu(2);
		PlayerPrefs.SetString("SoundFlag", "off");
		PlayerPrefs.SetString("MusicFlag", "off");
		LoadingScenes.instance.ClickedLevel(0);
		Engine.Run(0.6f);
		SoundScript sound = SoundScript.instance;
		// Flags saved as off before the level loads are applied: all three sources are muted, the
		// on buttons are shown, and a shot logs no sound.
		Assert.True(sound.myAudiSource.mute && sound.CannonBlast.mute && sound.musicAudiSource.mute);
		Assert.True(sound.sOn.activeSelf && !sound.sOff.activeSelf && sound.mOn.activeSelf && !sound.mOff.activeSelf);
		Assert.DoesNotContain("sound:", Play.Log(() => Play.Shoot()));
		sound.TurnMusicOn();
		sound.TurnSoundEffectOn();
		Assert.False(sound.myAudiSource.mute || sound.CannonBlast.mute || sound.musicAudiSource.mute);
		Assert.Equal("on", PlayerPrefs.GetString("SoundFlag"));
		sound.TurnMusicOff();
		sound.TurnSoundEffectOff();
		Assert.True(sound.myAudiSource.mute && sound.CannonBlast.mute && sound.musicAudiSource.mute);
		Assert.Equal("off", PlayerPrefs.GetString("MusicFlag"));
		sound.RESTORESound();
		Assert.False(sound.myAudiSource.mute || sound.CannonBlast.mute || sound.musicAudiSource.mute || sound.sOn.activeSelf || sound.mOn.activeSelf);
		Assert.True(sound.sOff.activeSelf && sound.mOff.activeSelf);

		// A second copy of the sound object is destroyed by the next frame, and the first one
		// stays as instance.
		GameObject second = Object.Instantiate(sound.gameObject);
		Engine.Frame();
		Assert.True(second == null);
		Assert.Equal(sound, SoundScript.instance);
	}

	[Fact]
	public void EachSoundEffectPlaysItsOwnClip()
	{
		Play.Level(0);
		SoundScript sound = SoundScript.instance;
		string log = Play.Log(() =>
		{
			sound.SwitchPlaySound();
			sound.DialogueClickPlaySound();
		});
		// Each effect logs its clip and volume on its own line. Removing carriage returns lets the
		// text match with either line ending.
		Assert.Equal("sound: SwitchClip 1\nsound: DialogueClickClip 1\n", log.Replace("\r", ""));
	}
}
