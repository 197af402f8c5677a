using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes the way the engine would load them: scene 0 "LevelSelect" and
/// scene 1 "GamePlay", with every object, component and field the scripts read. Sprites and clips
/// are blank named placeholders.
/// </summary>
public static class Scenes
{
	public const int LevelCount = 3;

	public static void Register()
	{
		Engine.AddScene(0, "LevelSelect", LevelSelect);
		Engine.AddScene(1, "GamePlay", GamePlay);
	}

	/// <summary>
	/// The parent is set before the position, so x and y end up local to the parent; SetParent
	/// keeps the world position and would shift them if set first.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null)
		{
			go.transform.SetParent(parent.transform);
		}
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Sprites carry only a name, which is enough for the scripts to swap them.
	/// </summary>
	static Sprite Art(string name)
	{
		return new Sprite { name = name };
	}

	static void LevelSelect()
	{
		GameObject camera = Make("Main Camera", tag: "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraScript1>();

		LoadingScenes menu = Make("LoadingScenes").AddComponent<LoadingScenes>();
		// Slot i holds the button for level i.
		menu.LevelGBArray = new GameObject[LevelCount];
		for (int i = 0; i < LevelCount; i++)
		{
			GameObject level = Make("LevelButton" + i);
			// Every level button starts locked and shows as "locked" until the menu script opens
			// it.
			level.AddComponent<Button>().interactable = false;
			Make("highlight", level);
			Make("lock", level);
			// PrintMenu finds these children by exact name, so renaming one breaks the star count.
			foreach (string hidden in new[] { "watchVideo", "star1", "star2", "star3" })
			{
				Make(hidden, level, active: false);
			}
			menu.LevelGBArray[i] = level;
		}
		menu.SideButtonLight = new[] { Make("SideButtonLight0"), Make("SideButtonLight1") };
		menu.StartButton = Make("StartButton").AddComponent<Button>();
		menu.loadingScreenDialogue = Make("LoadingScreen", active: false);
	}

	static void GamePlay()
	{
		GameObject camera = Make("Main Camera", tag: "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraScript>();
		GameObject secondaryCamera = Make("SecondaryCamera");
		secondaryCamera.AddComponent<Camera>();

		GameObject soundObject = Make("SoundManager");
		SoundScript sound = soundObject.AddComponent<SoundScript>();
		soundObject.AddComponent<AudioSource>();
		sound.musicAudiSource = Make("Music", soundObject).AddComponent<AudioSource>();
		sound.CannonBlast = Make("CannonBlast", soundObject).AddComponent<AudioSource>();
		// Every public AudioClip field gets a clip named after the field, so the sound log reads,
		// for example, "CannonFireClip". A new clip field needs no line here.
		foreach (FieldInfo clip in typeof(SoundScript).GetFields())
		{
			if (clip.FieldType == typeof(AudioClip))
			{
				clip.SetValue(sound, new AudioClip { name = clip.Name });
			}
		}
		sound.sOn = Make("sOn");
		sound.sOff = Make("sOff");
		sound.mOn = Make("mOn");
		sound.mOff = Make("mOff");

		GameManager game = Make("GameManager").AddComponent<GameManager>();
		game.TutorialHand = Make("TutorialHand", active: false);
		game.MainCanvas = Make("MainCanvas");
		game.SecondaryCanvas = Make("SecondaryCanvas", active: false);
		game.SecondaryCamera = secondaryCamera;
		game.LightRotater = Make("LightRotater");
		game.FailLight = Make("FailLight");
		game.ParentVictoryEffects = Make("VictoryEffects");
		game.loadingScreenDialogue = Make("LoadingScreen", active: false);
		game.Star1 = Make("HudStar1", game.MainCanvas);
		game.Star2 = Make("HudStar2", game.MainCanvas);
		game.Star3 = Make("HudStar3", game.MainCanvas);
		game.StarCollectPosition = Make("StarCollectPosition", game.MainCanvas, -8f, 4.5f);
		game.BallsText = Make("BallsText", game.MainCanvas).AddComponent<Text>();
		game.TimerText = Make("TimerText", game.MainCanvas).AddComponent<Text>();
		game.LevelCompleteDialogBox = Make("LevelCompleteDialog", game.SecondaryCanvas, active: false);
		game.PauseDialogBox = Make("PauseDialog", game.SecondaryCanvas, active: false);
		game.ReviveDialogBox = Make("ReviveDialog", game.SecondaryCanvas, active: false);
		game.LevelFailedDialogBox = Make("LevelFailedDialog", game.SecondaryCanvas, active: false);
		game.RateUsDialogBox = Make("RateUsDialog", game.SecondaryCanvas, active: false);
		game.FailSlider = Make("FailSlider", game.ReviveDialogBox).AddComponent<Slider>();
		// The revive slider starts full; once it reaches 0, the failed dialog replaces the revive
		// dialog.
		game.FailSlider.value = 1f;
		game.LevelParent = Make("LevelParent");
		for (int i = 0; i < LevelCount; i++)
		{
			// All levels start hidden, and only the current one is shown when play begins.
			Level(Make("Level" + i, game.LevelParent, active: false), i);
		}

		GameObject rig = Make("CannonRig", y: -4f);
		// Program and the tests find "Slider" by name. Its local x shows the power: -1 at the
		// start, 0 at full power and -2 at the lowest.
		Make("Slider", Make("barmask", Make("barbg", Make("CannonStand", rig))));
		GameObject cannon = Make("Cannon", rig);
		cannon.AddComponent<SpriteRenderer>();
		cannon.AddComponent<CircleCollider2D>();
		ShooterScript shooter = cannon.AddComponent<ShooterScript>();
		Make("Target", cannon, 0, 3f);
		Make("PressedState", cannon, active: false);
		// Balls start here, one unit along the cannon.
		shooter.StartPosition = Make("StartPosition", cannon, 0, 1f);

		shooter.BallPrefab = Make("Ball", tag: "BallObject");
		shooter.BallPrefab.AddComponent<BallScript>();
		shooter.BallPrefab.AddComponent<Rigidbody2D>();
		shooter.BallPrefab.AddComponent<CircleCollider2D>();
		shooter.TrajectoryPointPrefab = Make("TrajectoryPoint");
		shooter.TrajectoryPointPrefab.AddComponent<SpriteRenderer>();
		shooter.TrajectoryPointPrefab.AddComponent<DotScaleScript>();
		shooter.AimMovePrefab = Make("AimMove");
		shooter.AimMovePrefab.AddComponent<SpriteRenderer>();
		shooter.AimMovePrefab.AddComponent<AimMoveScript>();
		// These become prefabs only after every component is on them.
		Engine.MakePrefab(shooter.BallPrefab);
		Engine.MakePrefab(shooter.TrajectoryPointPrefab);
		Engine.MakePrefab(shooter.AimMovePrefab);
	}

	// Each level: its net first, three stars, then its share of the level pieces.
	static void Level(GameObject level, int index)
	{
		GameObject net = Make("Net", level, 6f, 2f, tag: "Net");
		net.AddComponent<Animator>();
		net.AddComponent<EdgeCollider2D>();
		net.AddComponent<BoxCollider2D>();
		for (int i = 1; i <= 3; i++)
		{
			// The stars sit at x = -2, 0 and 2, at y = 2.
			GameObject star = Make("Star" + i, level, i * 2f - 4f, 2f, tag: "star");
			star.AddComponent<StarScript>();
			star.AddComponent<itwana>().enabled = false;
			star.AddComponent<Animator>();
			star.AddComponent<CircleCollider2D>();
			Make("Glow", star);
		}

		if (index == 0)
		{
			GameObject balloon = Piece("Balloon", level, "Untagged");
			balloon.AddComponent<SpriteRenderer>();
			balloon.AddComponent<HingeJoint2D>();
			Rigidbody2D body = balloon.AddComponent<Rigidbody2D>();
			balloon.AddComponent<BalloonScript>().part = balloon.AddComponent<ParticleSystem>();
			GameObject hanging = Make("HangingWeight", balloon, 0, -1f);
			hanging.AddComponent<SpriteRenderer>();
			// The weight hangs from the balloon's own body.
			hanging.AddComponent<HingeJoint2D>().connectedBody = body;

			GameObject spring = Piece("Spring", level, "Untagged");
			SpringScript springScript = spring.AddComponent<SpringScript>();
			springScript.PressedSpring = Art("SpringPressed");
			springScript.OriginalSpring = Art("Spring");
			spring.AddComponent<SpriteRenderer>().sprite = springScript.OriginalSpring;

			// Tags are compared as exact strings, case included. The turned blower pushes a ball
			// straight up at (0, 18), and the unturned right blower pushes it along x at (18, 0).
			Piece("WindBlower", level, "windBlower").transform.localEulerAngles = new Vector3(0, 0, 90f);
			Piece("WindBlowerRight", level, "windblower-Right");
			Piece("Spikes", level, "sharp");
			Piece("Bucket", level, "CancelDestroyBall");
			Piece("QuickDestroy", level, "QuickDestroy");
			Piece("Teleport", level, "TeleportIN");
		}
		else if (index == 1)
		{
			Switch("ClockwiseSwitch", level, "Untagged", false).ClockWiseRotator = Make("ClockwiseRotator", level);
			Switch("AnticlockwiseSwitch", level, "Untagged", false).AntiClockwiseRevolver = Make("AnticlockwiseRevolver", level);
			Switch("PlaneSwitch", level, "Untagged", true).Plane = Make("Plane", level).AddComponent<Animator>();
			Switch("SpringSwitch", level, "Untagged", true).SpringRotater = Make("SpringRotater", level).AddComponent<Animator>();
			Switch("Level16Switch", level, "level16switch", true);
			// Same tag as the switch above, but set to turn its collider off.
			Switch("Level16SwitchOnce", level, "level16switch", true).ColliderOff = true;
			Switch("PressOnceSwitch", level, "PressOnce", true).Plane = Make("PressOncePlane", level).AddComponent<Animator>();
		}
		else
		{
			ButtonSwitchScript keep = Switch("KeepSwitch", level, "keepOnPress", true);
			keep.BoxSwitch = true;
			keep.Plane = Make("KeepPlane", level).AddComponent<Animator>();
			ButtonSwitchScript twoPlanes = Switch("KeepSwitchTwoPlanes", level, "keepOnPress", true);
			twoPlanes.Plane = Make("MiddlePlane", level).AddComponent<Animator>();
			twoPlanes.p1 = Make("PlaneP1", level).AddComponent<Animator>();
			twoPlanes.p2 = Make("PlaneP2", level).AddComponent<Animator>();
			Piece("Box", level, "Box");
			Piece("RollerRock", level, "RollerRock");
			ButtonSwitchScript basket = Switch("BasketSwitch", level, "Untagged", false);
			basket.BasketPressSwitch = true;
			basket.BasketPlane = Make("BasketPlane", level).AddComponent<Animator>();
			for (int i = 1; i <= 3; i++)
			{
				// All three baskets share the one "Basket" tag.
				Piece("Basket" + i, level, "Basket");
			}
		}
	}

	static GameObject Piece(string name, GameObject level, string tag)
	{
		// x follows the level's child count. With the net and three stars in place the first piece
		// sits at x = -2, and every later child of the level, piece or not, moves the next piece
		// one unit right.
		GameObject piece = Make(name, level, level.transform.childCount - 6f, -2f, tag: tag);
		piece.AddComponent<BoxCollider2D>();
		return piece;
	}

	static ButtonSwitchScript Switch(string name, GameObject level, string tag, bool sprites)
	{
		GameObject piece = Piece(name, level, tag);
		ButtonSwitchScript script = piece.AddComponent<ButtonSwitchScript>();
		if (sprites)
		{
			script.PressedState = Art(name + "Pressed");
			script.OriginalState = Art(name);
		}
		// When sprites is false, OriginalState is never set and the renderer gets no sprite.
		piece.AddComponent<SpriteRenderer>().sprite = script.OriginalState;
		return script;
	}
}
