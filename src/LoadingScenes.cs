/*
 * Drives a level-select screen and its scene loading. Start reads each level's saved star count
 * and the saved unlock index from PlayerPrefs, opens every level button up to that index, lights
 * its stars and shows the watch-video prompt on the next locked level. Clicking a level stores its
 * number in GameManager.CurrLevel, shows the loading dialogue and starts a coroutine that loads a
 * scene by build index chosen through mycall. Awake keeps the first instance in _Obj, which
 * instance returns, and destroys later copies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScenes : MonoBehaviour
{
	public static LoadingScenes _Obj = null;
	public GameObject[] SideButtonLight;
	public Button StartButton;

	public GameObject[] LevelGBArray;
	public List<int> LevelScoreList = new List<int>();
	public GameObject loadingScreenDialogue;
	public AsyncOperation ao;
	bool instantiated;

	int mycall;

	public static LoadingScenes instance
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
			_Obj = gameObject.GetComponent<LoadingScenes>();
		}
		else if (this != _Obj)
		{
			Destroy(gameObject);
		}
	}

	void Start()
	{
		StartButton.interactable = false;
		Time.timeScale = 1;
		for (int i = 0; i < LevelGBArray.Length; i++)
		{
			// Filled in order so LevelScoreList[i] matches LevelGBArray[i]; a level with no saved
			// key counts as 0 stars.
			LevelScoreList.Add(PlayerPrefs.GetInt("level" + i, 0));
		}

		int unlockedLevel = PlayerPrefs.GetInt("unlocklevel", 0);
		print("nnnnnnnnnn ===== " + unlockedLevel);
		// Opens levels 0 through unlockedLevel inclusive, capped at the array length; with the
		// default 0 only the first level opens.
		for (int i = 0; i <= unlockedLevel && i < LevelGBArray.Length; i++)
		{
			LevelGBArray[i].transform.Find("lock").gameObject.SetActive(false);
			LevelGBArray[i].transform.Find("watchVideo").gameObject.SetActive(false);
			LevelGBArray[i].transform.GetChild(0).gameObject.SetActive(false);          //====== highlight
			LevelGBArray[i].gameObject.GetComponent<Button>().interactable = true;
			print(LevelGBArray[i].transform.Find("lock").gameObject.name);

			//stars collected from saved data
			if (LevelScoreList[i] > 0)
			{
				// The star checks are nested, so a score of 2 lights star1 and star2, and 3 or
				// more lights all three.
				LevelGBArray[i].transform.Find("star1").gameObject.SetActive(true);
				if (LevelScoreList[i] > 1)
				{
					LevelGBArray[i].transform.Find("star2").gameObject.SetActive(true);
					if (LevelScoreList[i] > 2)
					{
						LevelGBArray[i].transform.Find("star3").gameObject.SetActive(true);
					}
				}

			}
		}

		// Only the level right after the last unlocked one offers the video unlock, and only when
		// that level exists.
		if (unlockedLevel + 1 < LevelGBArray.Length)
		{
			LevelGBArray[unlockedLevel + 1].transform.Find("watchVideo").gameObject.SetActive(true);
		}

		SideButtonsSelectFunc(0);
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void ClickedLevel(int lvlnum)
	{
		print("Level selected ======== " + lvlnum);
		GameManager.CurrLevel = lvlnum;
		LoadingScreenON(1);
		HighlightImageFunction(lvlnum);
	}

	public void HighlightImageFunction(int LevelIndex)
	{
		for (int i = 0; i < LevelGBArray.Length; i++)
		{
			if (i == LevelIndex)
			{
				LevelGBArray[i].transform.GetChild(0).gameObject.SetActive(true);
			}
			else
			{
				LevelGBArray[i].transform.GetChild(0).gameObject.SetActive(false);
			}
		}
	}

	public void GoToGamePlay()
	{
		Application.LoadLevel("GamePlay");
	}
	public void OnExitPress()
	{
		Application.Quit();
	}

	IEnumerator LoadSceneWithProgressBar()
	{

		yield return new WaitForSeconds(0.5f);

		// mycall 1 loads build index 1 and mycall 2 loads build index 0; LoadingScreenON sets it
		// before starting this coroutine.
		if (mycall == 1)
		{
			ao = SceneManager.LoadSceneAsync(1);
		}
		else if (mycall == 2)
		{
			ao = SceneManager.LoadSceneAsync(0);
		}


		// An async load with activation held stops at progress 0.9, so the loop releases
		// activation there, after which isDone can become true and the loop ends.
		ao.allowSceneActivation = false;

		while (!ao.isDone)
		{
			if (ao.progress == .9f)
			{
				ao.allowSceneActivation = true;
			}
			yield return null;
		}
	}

	public void LoadingScreenON(int call)
	{
		mycall = call;
		loadingScreenDialogue.gameObject.SetActive(true);

		StartCoroutine(LoadSceneWithProgressBar());
	}

	public void SceneActivate()
	{
		ao.allowSceneActivation = true;

	}

	public void DisableLevelStartButton()
	{
		StartButton.interactable = false;
	}

	public void SideButtonsSelectFunc(int ind)
	{
		for (int i = 0; i < SideButtonLight.Length; i++)
		{
			if (ind == i)
			{
				SideButtonLight[i].gameObject.SetActive(true);
			}
			else
			{
				SideButtonLight[i].gameObject.SetActive(false);
			}
		}
	}

	public void UNLOCKlevelOnVideo()
	{
		// Each call raises the saved unlock index by one and opens that level, then offers the
		// video on the level after it: a saved 2 becomes 3, level 3 opens and level 4 shows the
		// prompt.
		int k = PlayerPrefs.GetInt("unlocklevel");
		k++;
		PlayerPrefs.SetInt("unlocklevel", k);
		
		LevelGBArray[k].transform.Find("lock").gameObject.SetActive(false);
		LevelGBArray[k].transform.Find("watchVideo").gameObject.SetActive(false);
		LevelGBArray[k].transform.GetChild(0).gameObject.SetActive(false);
		LevelGBArray[k].gameObject.GetComponent<Button>().interactable = true;

		k++;

		if (k < 30 && k < LevelGBArray.Length)
		{
			LevelGBArray[k].transform.Find("watchVideo").gameObject.SetActive(true);
		}
	}

}
