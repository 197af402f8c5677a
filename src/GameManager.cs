/*
 * Runs a level from scene load to its end: it activates the level chosen by the static CurrLevel,
 * counts the timer down and shows it, and opens the pause, revive, failed, complete and rate-us
 * dialogs. Other scripts reach the single instance through instance and use the statics score,
 * WinFlag and NumOfBalls. Moving on, restarting and going home all reload a scene through
 * LoadingScreenON, and CurrLevel carries across the reload. Every dialog swaps to the secondary
 * canvas and camera through SwitchMainCanvasOff.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public GameObject TutorialHand;
    public GameObject MainCanvas;
    public GameObject SecondaryCanvas;
    public GameObject SecondaryCamera;

    public bool CanMove;
    public List<GameObject> LevelsList = new List<GameObject>();
    public GameObject BallsParent, LightRotater, FailLight;
    public GameObject ParentVictoryEffects;
    public ParticleSystem winstar1, winstar2, winstar3;
    public static GameManager _Obj;
  public GameObject loadingScreenDialogue;

    public AsyncOperation ao;
    /// <summary>
    /// Picks the scene LoadSceneWithProgressBar loads: 1 loads build index 1, and 2 loads build
    /// index 0.
    /// </summary>
    int mycall;

    public static GameManager instance { get { return _Obj; } }

    bool StartTime;

    public GameObject Star1, Star2, Star3;
    public GameObject StarImagePrefab, StarParent;
    public GameObject StarCollectPosition;
    public GameObject LevelParent;
    public Text ScoreText;

    public static int CurrLevel;
    public static int score = 0;
    public static int NumOfBalls;
    
   public Text BallsText;
    public Text TimerText;
    public GameObject TargetPos;
    public float timeLeft = 60.0f;
    float minutes, seconds;
    public GameObject LevelCompleteDialogBox;
    public GameObject PauseDialogBox;
    public GameObject ReviveDialogBox;
    public GameObject LevelFailedDialogBox;
    public GameObject RateUsDialogBox;


   
    public static string NetPosition;

    public Slider FailSlider;

    public bool stop = true;
    bool ReviveFlag;
    public static bool WinFlag;

    public int tutocheck;








    private void Awake()
    {
        // The first GameManager to wake becomes the instance; a later one destroys its own object.
        if (_Obj == null)
        {
            _Obj = gameObject.GetComponent<GameManager>();
        }
        else if (this != _Obj)
        {
            Destroy(this.gameObject);
        }

        WinFlag = false;
        ReviveFlag = false;
        NumOfBalls = 50;
        // A fresh empty parent replaces any inspector value; destroying it at the end of a level
        // removes everything under it.
        BallsParent = new GameObject();
        BallsParent.name = "BallsParent";


      tutocheck = PlayerPrefs.GetInt("tutorial", 0);
       
        if(tutocheck == 0)
        {

            TutorialHand.gameObject.SetActive(true);
        }

       

    }

    public void startTimer(float from)
    {
        stop = false;
        timeLeft = from;
        // Update is called once directly so minutes and seconds are current before the coroutine
        // first writes TimerText.
        Update();


        StartCoroutine(updateCoroutine());


    }

    bool instantiated;

    void Start()
    {

        SecondaryCamera.gameObject.SetActive(false);
        CanMove = true;
        Time.timeScale = 1f;


        // Levels are indexed in child order under LevelParent, and CurrLevel picks which child
        // becomes active.
        for (int i = 0; i < LevelParent.transform.childCount; i++)
        {
            LevelsList.Add(LevelParent.transform.GetChild(i).gameObject);
          
        }

        score = 0;
        Star1.gameObject.SetActive(false);
        Star2.gameObject.SetActive(false);
        Star3.gameObject.SetActive(false);

        LevelsList[CurrLevel].transform.gameObject.SetActive(true);
        NetPosition = LevelsList[CurrLevel].transform.gameObject.transform.GetChild(0).name;


        minutes = 3f;

        startTimer(timeLeft);
        ParentVictoryEffects.gameObject.SetActive(false);
        StartTime = true;
        int randomTip = UnityEngine.Random.Range(1, 7);
        if(randomTip == 2)
        {
        }
    }



    void Update()
    {

       
  
        BallsText.text = NumOfBalls.ToString();

        // While the revive dialog is up, time scale is 0 but Update still runs, so the slider
        // reaching 0 falls through to LevelFailed.
        if (ReviveFlag && FailSlider.value == 0)
        {
            ReviveFlag = false;
            LevelFailed();
        }

        if (!stop)
        {
            timeLeft -= Time.deltaTime;


            // With 75.3 seconds left, minutes is 1 and seconds 15.3, shown as 1:15; once timeLeft
            // goes below 0, minutes becomes -1, which ends the countdown.
            minutes = Mathf.Floor(timeLeft / 60);



            seconds = timeLeft % 60;

            // Values above 59 would round to 60 in the two-digit format, so they are held at 59.
            if (seconds > 59)
                seconds = 59;


            if (minutes < 0)
            {
                stop = true;

                minutes = 0;
                seconds = 0;

                ReviveDialogueShow();

            }
        }



        if (LightRotater)
        {
            // These lights turn one degree per frame, not per second.
            LightRotater.transform.localEulerAngles = new Vector3(0, 0, LightRotater.transform.localEulerAngles.z - 1f);
        }

        if (FailLight)
        {
            FailLight.transform.localEulerAngles = new Vector3(0, 0, FailLight.transform.localEulerAngles.z - 1f);
        }
    }



    public void ShowStar()
    {

        // Stars show cumulatively: score 1 shows Star1, 2 shows the first two, and 3 or more shows
        // all three.
        if (score > 0)
        {
            Star1.gameObject.SetActive(true);

            if (score > 1)
            {
                Star2.gameObject.SetActive(true);
                if (score > 2)
                {
                    Star3.gameObject.SetActive(true);

                }
            }
        }

    }
    IEnumerator updateCoroutine()
    {
        // The loop ends once stop is set, so startTimer must be called again to resume the
        // display.
        while (!stop)
        {
            TimerText.text = string.Format("{0:0}:{1:00}", minutes, seconds);
            yield return new WaitForSeconds(0.2f);
        }
    }



    public void LevelCompleteInvoke()
    {
        Invoke("LevelCompletePopUp", 1.2f);
    }
    public void LevelCompletePopUp()
    {
        print(CurrLevel + "==========" +PlayerPrefs.GetInt("rate"));
        
        // The rate-us dialog appears once, on completing level index 1, and the stored flag keeps
        // it from returning.
        if(CurrLevel == 1 && PlayerPrefs.GetInt("rate") == 0)
        {
            PlayerPrefs.SetInt("rate", 1);

            Time.timeScale = 1f;

            RateUsPopUp();
        }

        SwitchMainCanvasOff();

        stop = true;
        SoundScript.instance.WinPlaySound();
       
        LevelCompleteDialogBox.gameObject.SetActive(true);
        Destroy(BallsParent.gameObject);

   

   
        // Best stars per level are kept under "level" plus the index and are only ever raised;
        // unlocklevel holds the highest level index unlocked so far.
        int prevbest = PlayerPrefs.GetInt("level" + CurrLevel, 0);

        if (prevbest < score)
        {
            PlayerPrefs.SetInt("level" + CurrLevel, score);
        }

        ParentVictoryEffects.gameObject.SetActive(true);

        int unlocklevel = PlayerPrefs.GetInt("unlocklevel", 0);

        if (CurrLevel + 1 > unlocklevel)
        {
            PlayerPrefs.SetInt("unlocklevel", CurrLevel + 1);
        }
    }
   

   
    public void NextLevelButton()
    {

       
        // CurrLevel is static, so Start in the reloaded scene activates the next level; past the
        // last entry, for example index 3 of 3 levels, the game goes to scene 0 instead.
        CurrLevel++;
        if (CurrLevel < LevelsList.Count)
        {
          LoadingScreenON(1);

        }
        else
        {
            print("Levels finished");

            LoadingScreenON(2);
        }
    }



    #region PauseDialog

    public void PauseGame()
    {
        // Time scale 0 stops physics and also the timer, since timeLeft falls by Time.deltaTime.
        Time.timeScale = 0f;
        CanMove = false;
        PauseDialogBox.gameObject.SetActive(true);
        SwitchMainCanvasOff();
    }

    public void ResumeGame()
    {
        PauseDialogBox.gameObject.SetActive(false);
        Time.timeScale = 1f;
        CanMove = true;
       SwitchMainCanvasOn();

    }

    public void HomePageButton()
    {
        Time.timeScale = 1f;
        LoadingScreenON(2);
    }

    public void RestartLevel()
    {
        print("restart level");
       LoadingScreenON(1);
        Time.timeScale = 1f;

    }
    #endregion

    public void InvokeReviveTime()
    {
        print("invoke chala");
        Invoke("ReviveDialogueShow", 3f);
    }
    public void ReviveDialogueShow()
    {
        if (!WinFlag)
        {

            // A revive is offered only when a rewarded video is ready; otherwise the level fails
            // at once. WinFlag prevents both after a goal.
            if (S_Ads._instance.isRewardedVideoReady())
            {
                stop = true;
                ReviveFlag = true;
                ReviveDialogBox.gameObject.SetActive(true);
                Time.timeScale = 0f;
            }
            else
            {
                LevelFailed();
            }
        }
    }
    
    public void ReviveButton()
    {
        // Running out of balls adds 25; otherwise, with the clock at 0:00, three more minutes are
        // given.
        if(NumOfBalls == 0)
        {
            NumOfBalls += 25;
        }
        else if(minutes == 0 && seconds == 0)
        {
            timeLeft = 180;
        }
        ReviveFlag = false;
        Time.timeScale = 1f;
        ReviveDialogBox.gameObject.SetActive(false);

        startTimer(timeLeft);
        stop = false;
        SwitchMainCanvasOn();
    }

    public void LevelFailed()
    {
        stop = true;
        Destroy(BallsParent.gameObject);
        // Time scale is restored because this can follow the paused revive dialog.
        Time.timeScale = 1f;
        ReviveDialogBox.gameObject.SetActive(false);
        LevelFailedDialogBox.gameObject.SetActive(true);
        SwitchMainCanvasOff();

    }

    #region Loading Screen
    IEnumerator LoadSceneWithProgressBar()
    {
        // WaitForSeconds runs on scaled time, so this wait passes only while time scale is above
        // 0.
        yield return new WaitForSeconds(0.5f);
       print("call yahan aaiiii ====== "+mycall);
        if (mycall == 1)
        {
            ao = SceneManager.LoadSceneAsync(1);
        }
        else if(mycall == 2)
        {
            ao = SceneManager.LoadSceneAsync(0);
        }
        // Activation is held back, and the load's progress stops at 0.9 until it is allowed, so
        // the scaled value reaches 1 exactly when loading is done and the scene is then let
        // through.
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            // [0, 0.9] > [0, 1]  
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            if (progress == 1f)
            {
                ao.allowSceneActivation = true;

            }
            yield return null;
        }

    }

    public void LoadingScreenON(int call)
    {
        SwitchMainCanvasOff();
        mycall = call;
        ParentVictoryEffects.gameObject.SetActive(false);
        loadingScreenDialogue.gameObject.SetActive(true);
        StartCoroutine(LoadSceneWithProgressBar());
    }

    public void SceneActivate()
    {
        // Lets the loaded scene activate at once without waiting for the loop; a load must already
        // have been started.
        ao.allowSceneActivation = true;
    }

    #endregion


    #region RateUs

    public void RateUsPopUp()
    {
        RateUsDialogBox.gameObject.SetActive(true);
        SwitchMainCanvasOff();
    }


    public void OnLaterPress()
    {
        RateUsDialogBox.gameObject.SetActive(false);
        Time.timeScale = 1f;
    }


    #endregion

    #region SwitchCanvases

    public void SwitchMainCanvasOn()
    {
        MainCanvas.gameObject.SetActive(true);
        SecondaryCanvas.gameObject.SetActive(false);
        SecondaryCamera.gameObject.SetActive(false);


    }


    public void SwitchMainCanvasOff()
    {
        // Every dialog runs on the secondary canvas and camera; SwitchMainCanvasOn reverses this.
        SecondaryCamera.gameObject.SetActive(true);
        MainCanvas.gameObject.SetActive(false);
        SecondaryCanvas.gameObject.SetActive(true);


    }

    #endregion
}
