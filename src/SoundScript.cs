/*
 * Plays the game's one-shot effects and applies saved sound and music settings. Awake keeps the
 * first instance as the static singleton and destroys later copies; Start takes the AudioSource on
 * the same object and then applies PlayerPrefs. Effects go through myAudiSource.PlayOneShot and
 * music through musicAudiSource, and the SoundFlag and MusicFlag strings, read as "on" when unset,
 * decide which source is muted and which on/off button objects show.
 */
using UnityEngine;

public class SoundScript : MonoBehaviour
{

	public GameObject sOn;
	public GameObject sOff;
	public GameObject mOn;
	public GameObject mOff;

	public AudioSource musicAudiSource;
	public AudioSource CannonBlast;

	public AudioClip CannonFireClip;
	public AudioClip StarCollectClip;
	public AudioClip SwitchClip;
	public AudioClip SpringBounceClip;
	public AudioClip DunkClip;
	public AudioClip TeleportClip;
	public AudioClip BallBurstClip;
	public AudioClip WindBlowerClip;
	public AudioClip LevelWinClip;
	public AudioClip CountdownBeepClip;
	public AudioClip DialogueClickClip;

	public static SoundScript _Obj;
	public AudioSource myAudiSource;

	bool instantiated;

	/// <summary>
	/// Holds the last SoundFlag value read, or null before CheckSoundSettings runs.
	/// </summary>
	public static string SoundCheck = null;

	public static SoundScript instance
	{
		get
		{
			return _Obj;
		}

	}

	void Awake()
	{
		if (_Obj == null)
		{
			_Obj = gameObject.GetComponent<SoundScript>();
		}
		else if (this != _Obj)
		{
			Destroy(gameObject);
		}
	}

	void Start()
	{
		myAudiSource = transform.GetComponent<AudioSource>();
		print("AudioSource ========== " + myAudiSource);
		CheckSoundSettings();
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void CheckSoundSettings()
	{

		// Effect settings are applied only when a music source is assigned; stored values other
		// than "on" and "off" change nothing.
		if (musicAudiSource)
		{
			SoundCheck = PlayerPrefs.GetString("SoundFlag", "on");
			if (SoundCheck == "off")
			{
				myAudiSource.mute = true;
				if (CannonBlast)
				{
					CannonBlast.mute = true;
				}
				if (sOn && sOff)
				{
					// sOn is shown while effects are muted and sOff while they play; the music
					// buttons below follow the same pattern.
					sOn.gameObject.SetActive(true);
					sOff.gameObject.SetActive(false);
				}

			}
			else if (SoundCheck == "on")
			{
				myAudiSource.mute = false;
				if (CannonBlast)
				{
					CannonBlast.mute = false;
				}
				if (sOn && sOff)
				{
					sOn.gameObject.SetActive(false);
					sOff.gameObject.SetActive(true);
				}

			}
		}


		if (musicAudiSource)
		{
			string MusicFlag = PlayerPrefs.GetString("MusicFlag", "on");
			print("checcckkk ====== " + MusicFlag);
			if (MusicFlag == "on")
			{
				musicAudiSource.mute = false;
				if (mOn && mOff)
				{
					mOn.gameObject.SetActive(false);
					mOff.gameObject.SetActive(true);
				}
			}
			else if (MusicFlag == "off")
			{
				musicAudiSource.mute = true;
				if (mOn && mOff)
				{
					mOn.gameObject.SetActive(true);
					mOff.gameObject.SetActive(false);
				}

			}
		}
	}



	public void CannonShotPlaySound()
	{
		myAudiSource.PlayOneShot(CannonFireClip, 1);
		print("Cannon Shot Sound played");
	}
	public void StarCollectPlaySound()
	{
		myAudiSource.PlayOneShot(StarCollectClip, 1);
	}
	public void SwitchPlaySound()
	{
		myAudiSource.PlayOneShot(SwitchClip, 1);
	}
	public void SpringBouncePlaySound()
	{
		myAudiSource.PlayOneShot(SpringBounceClip, 1);
	}
	public void DunkPlaySound()
	{
		myAudiSource.PlayOneShot(DunkClip, 1);
	}
	public void TeleportPlaySound()
	{
		// Teleport plays at half volume; every other effect plays at full volume.
		myAudiSource.PlayOneShot(TeleportClip, .5f);
	}
	public void BallBurstSoundEffect()
	{
		myAudiSource.PlayOneShot(BallBurstClip, 1);
	}
	public void WindBlowerSoundEffect()
	{
		myAudiSource.PlayOneShot(WindBlowerClip, 1);
	}
	public void WinPlaySound()
	{
		myAudiSource.PlayOneShot(LevelWinClip, 1);
	}

	public void DialogueClickPlaySound()
	{
		myAudiSource.PlayOneShot(DialogueClickClip, 1);
	}

	public void TurnMusicOn()
	{
		PlayerPrefs.SetString("MusicFlag", "on");
		musicAudiSource.mute = false;

	}

	public void TurnMusicOff()
	{
		PlayerPrefs.SetString("MusicFlag", "off");
		musicAudiSource.mute = true;
	}

	public void TurnSoundEffectOn()
	{
		PlayerPrefs.SetString("SoundFlag", "on");
		// Acts on the singleton's sources rather than this component's, and leaves the on/off
		// button objects as they are.
		instance.myAudiSource.mute = false;
		if (instance.CannonBlast)
		{
			instance.CannonBlast.mute = false;
		}

	}

	public void TurnSoundEffectOff()
	{
		PlayerPrefs.SetString("SoundFlag", "off");
		instance.myAudiSource.mute = true;
		if (instance.CannonBlast)
		{
			instance.CannonBlast.mute = true;
		}
	}

	public void RESTORESound()
	{
		// Resets both settings to on and updates all four button objects, so sOn, sOff, mOn and
		// mOff must be assigned when this is called.
		PlayerPrefs.SetString("SoundFlag", "on");
		instance.myAudiSource.mute = false;
		if (instance.CannonBlast)
		{
			instance.CannonBlast.mute = false;
		}
		sOn.gameObject.SetActive(false);
		sOff.gameObject.SetActive(true);


		PlayerPrefs.SetString("MusicFlag", "on");
		musicAudiSource.mute = false;
		mOn.gameObject.SetActive(false);
		mOff.gameObject.SetActive(true);

	}

}
