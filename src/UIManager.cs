/*
 * Runs the menus and the result screen of a game scene and reacts to game-wide events. Start
 * registers listeners on EventManager. On game start they switch to the stage's music and hide the
 * main menu. On game over they update deaths, attempts, best progress per stage, unlocks, the
 * result texts and the online stat. Other listeners handle leaderboard, new-user and purchase
 * events, and the public methods are button handlers that change Time.timeScale, load scenes,
 * start purchases or open panels. The static counters survive scene reloads, so attempts and ad
 * pacing carry over between runs until Home resets the attempt counts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Text.RegularExpressions;
using PlayFab;
using PlayFab.ClientModels;
using Newtonsoft.Json;
using Assets.Scripts;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened UIManager.
    /// </summary>
    public static UIManager Instance = null;

    public Transform PlayToRunTransform;
    public Transform MainMenuTransform;
    public GameObject MainMenuGameObject;

    public GameObject GameoverGameObject;

    public Text ProgressText;
    public Text AttemptsText;
    public Text JumpsText;

    public InputField FirstName;
    public InputField LastName;

    public GameObject NamePanel;

    public Button[] LeaderboardButton;

    public GameObject NewRecord;

    /// <summary>
    /// Static, so they survive a scene reload on retry; Home sets all three back to zero. They
    /// count this session's attempts, while gamedata keeps the saved totals.
    /// </summary>
    static int CurrentLivingAttempts;
    static int CurrentKitchenAttempts;
    static int CurrentJunkyardAttempts;

    /// <summary>
    /// Set on every game over; QuitPanelNo reads it so cancelling the quit panel does not restart a
    /// run that has ended.
    /// </summary>
    bool isGameOver;

    /// <summary>
    /// Paces interstitials across failed game-overs and survives scene reloads; see
    /// WaitShowGameOver.
    /// </summary>
    public static int AdCount;

    public GameObject QuitPanel;

    public Text QuitInfo;

    public GameObject YesButton;

    public GameObject YesButton1;


    /// <summary>
    /// Incremented on each game over; CloseButtonEvent shows cross promotion only when it equals
    /// exactly one.
    /// </summary>
    static int MoreGamesCount;

    public Button SoundButton;

    public Button MusicButton;

    public Text MessageText;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {

        // Shows the stored death total now, and again when the user data success event fires.
        GameManager.Instance.DeathsText.text = GameManager.Instance.gamedata.TotalDeath.ToString();

        EventManager.Instance.OnGetUserCustomDataRecievingSuccesEvent.AddListener((string b) => {

           GameManager.Instance.DeathsText.text = GameManager.Instance.gamedata.TotalDeath.ToString();

        });

        // The leaderboard is requested only when already logged in.
        if (OnlineServicesManager.Instance.IsLogin)
        {
            OnlineServicesManager.Instance.GetLeaderboard(PlayFabManager.PlayFabStats.Wins.ToString());
        }

        // Requests an interstitial at scene start, before any ShowAd call.
        ChartBoostManager.Instance.RequestInterstitial();

        // Fades the prompt to zero alpha and back every half second, forever.
        PlayToRunTransform.GetComponent<Image>().DOFade(0, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

        AudioManager.instance.PlaySingleBG(AudioManager.instance.MainMenuSound, 0.2f, true);

        // A stage not listed leaves the current music playing.
        EventManager.Instance.OnGameStart.AddListener(() =>
        {
            if (Singletone.SelectedStage == Singletone.Stages.LivingRoom)
            {
                AudioManager.instance.PlaySingleBG(AudioManager.instance.LivingRoomSound, 0.2f, true);
            }

            else if (Singletone.SelectedStage == Singletone.Stages.Junkyard)
            {
                AudioManager.instance.PlaySingleBG(AudioManager.instance.JunkyardSound, 0.2f, true);
            }

            else if (Singletone.SelectedStage == Singletone.Stages.Kitchen)
            {
                AudioManager.instance.PlaySingleBG(AudioManager.instance.KitchenSound, 0.2f, true);
            }

            MainMenuGameObject.SetActive(false);
        });

        // In PlayerScript, true comes only from reaching home; every other ending passes false.
        EventManager.Instance.OnGameOver.AddListener((completed) =>
        {
            // Every game over, completed or not, counts as a death.
            GameManager.Instance.gamedata.TotalDeath++;

            isGameOver = true;

            MoreGamesCount++;


            // A failure waits in WaitShowGameOver, which may show an ad first; a completed run
            // shows the panel at once.
            if (!completed)
            {
                StartCoroutine(WaitShowGameOver());
            }

            else
            {
                GameoverGameObject.SetActive(true);
            }


            Singletone.Gamestate = Singletone.GameState.GameOver;

            // Progress is the stage transform's x offset as a percentage of a fixed divisor; a
            // living-room x of -123.5 gives -123.5 / -247 * 100 = 50.
            double CurrentProgress = 0;

            if (Singletone.SelectedStage == Singletone.Stages.LivingRoom)
            {
                CurrentLivingAttempts++;
                GameManager.Instance.gamedata.LivingRoomAttemps++;
                CurrentProgress = (GameManager.Instance.LivingRoomTransform.localPosition.x / -247) * 100;

                // A new best is rounded to two decimals, so 50.456 is saved as 50.46, and shows
                // the NewRecord badge; equal or lower progress hides it.
                if (GameManager.Instance.gamedata.LivingRoomProgress < CurrentProgress)
                {
                    NewRecord.SetActive(true);
                    GameManager.Instance.gamedata.LivingRoomProgress = Math.Round(CurrentProgress, 2);
                }

                else
                {
                    NewRecord.SetActive(false);
                }
            }

            else if (Singletone.SelectedStage == Singletone.Stages.Kitchen)
            { 
                CurrentKitchenAttempts++;
                GameManager.Instance.gamedata.KitchenAttemps++;
                // The same rule with -343.6 as the divisor: an x of -171.8 gives 50 percent.
                CurrentProgress = (GameManager.Instance.KitchenTransform.localPosition.x / -343.6f) * 100;

                if (GameManager.Instance.gamedata.KitchenProgress < CurrentProgress)
                {
                    GameManager.Instance.gamedata.KitchenProgress = Math.Round(CurrentProgress, 2);
                    NewRecord.SetActive(true);
                }

                else
                {
                    NewRecord.SetActive(false);
                }
            }
            else if (Singletone.SelectedStage == Singletone.Stages.Junkyard)
            {               CurrentJunkyardAttempts++;
                GameManager.Instance.gamedata.JunkyardAttemps++;
                // Here the divisor is -405: an x of -202.5 gives 50 percent.
                CurrentProgress = (GameManager.Instance.JunkyardTransform.localPosition.x / -405) * 100;

                if (GameManager.Instance.gamedata.JunkyardProgress < CurrentProgress)
                {
                    GameManager.Instance.gamedata.JunkyardProgress = Math.Round(CurrentProgress, 2);
                    NewRecord.SetActive(true);
                }

                else
                {
                    NewRecord.SetActive(false);
                }
            }

            // Completing the living room unlocks the kitchen, and completing the kitchen unlocks
            // the junkyard; completing the junkyard unlocks nothing.
            if (completed)
            {
                if (Singletone.SelectedStage == Singletone.Stages.LivingRoom)
                {
                    GameManager.Instance.gamedata.KitchenUnlocked = true;
                }

                if (Singletone.SelectedStage == Singletone.Stages.Kitchen)
                {
                    GameManager.Instance.gamedata.JunkYardUnlocked = true;
                }
            }

            // The cast to int truncates the percentage, so 49.99 shows as 49%; a completed run
            // gets "Well Done!" below instead.
            if (Singletone.SelectedStage == Singletone.Stages.LivingRoom)
            {
                if (!completed)
                {
                ProgressText.text = (int)CurrentProgress + "%";
                }
                AttemptsText.text = "ATTEMPTS " + CurrentLivingAttempts;
                JumpsText.text = GameManager.Instance.LivingJumps + " JUMPS";
            }

            else if (Singletone.SelectedStage == Singletone.Stages.Kitchen)
            {
                if (!completed)
                {
                ProgressText.text = (int)CurrentProgress + "%";
                }
                AttemptsText.text = "ATTEMPTS " + CurrentKitchenAttempts;
                JumpsText.text = GameManager.Instance.KitchenJumps + " JUMPS";
            }
            else if (Singletone.SelectedStage == Singletone.Stages.Junkyard)
            {
                if (!completed)
                {
                    ProgressText.text = (int)CurrentProgress + "%";
                }
                AttemptsText.text = "ATTEMPTS " + CurrentJunkyardAttempts;
                JumpsText.text = GameManager.Instance.JunkyardJumps + " JUMPS";
            }

            if (completed)
            {
                ProgressText.text = "Well Done!";
            }

            GameManager.Instance.DeathsText.text = GameManager.Instance.gamedata.TotalDeath.ToString();

            // Called after every counter and progress field above has been updated.
            PlayFabManager.SendGameData();

            // The Wins stat sums the three truncated stage progresses: 100 + 45.67 + 12.3 gives
            // 100 + 45 + 12 = 157.
            int CurrentWins = (int)GameManager.Instance.gamedata.JunkyardProgress +
                              (int)GameManager.Instance.gamedata.KitchenProgress +
                              (int)GameManager.Instance.gamedata.LivingRoomProgress;

            // Only players who have set a name post the stat; SetPlayerName fills it.
            if (!string.IsNullOrEmpty(GameManager.Instance.gamedata.Name))
            {
                OnlineServicesManager.Instance.UpdatePlayerStat(PlayFabManager.PlayFabStats.Wins.ToString(), CurrentWins);
            }

            
        });

         // A new user is asked for a name.
         EventManager.Instance.OnNewUserCreatedEvent.AddListener(() =>
        {
            NamePanel.SetActive(true);
        });
         // The leaderboard buttons are disabled while a request runs or when the result is empty,
         // and enabled once it is ready to show.
         EventManager.Instance.OnLeaderboardCallEvent.AddListener(() =>
        {
            SetLeaderboardStatus(false);
        });
         EventManager.Instance.OnLeaderboardEmptyEvent.AddListener(() =>
        {
            SetLeaderboardStatus(false);
        });
         EventManager.Instance.OnLeaderboardReadyToShow.AddListener(() =>
        {
            SetLeaderboardStatus(true);
        });


        // These ids match the ones that PurchaseKitchen, PurchaseJunkyard and RemoveAds send. Each
        // grant is saved through SendGameData, and any other id still triggers a save.
        EventManager.Instance.OnSuccessfullStringEvent.AddListener((string id) =>
        {

            if (id == "buy_kitchen")
            {
                GameManager.Instance.gamedata.KitchenUnlocked = true;
                LevelDetailManager.Instance.KitchenLockedGameObject.SetActive(false);
                LevelDetailManager.Instance.KitchenUnloackedGameObject.SetActive(false);
            }

            if (id == "buy_junkyard")
            {
                GameManager.Instance.gamedata.JunkYardUnlocked = true;
                LevelDetailManager.Instance.JunkyardLockedGameObject.SetActive(false);
                LevelDetailManager.Instance.JunkyardUnloackedGameObject.SetActive(false);
            }

            if (id == "com_removeads")
            {
                GameManager.Instance.gamedata.RemoveAds = true;
            }

            PlayFabManager.SendGameData();
        });

    }

    /// <summary>
    /// Waits four real seconds; a realtime wait is unaffected by the time scale of 0 or 2 that the
    /// game over left in place.
    /// </summary>
    IEnumerator WaitShowGameOver()
    {

        yield return new WaitForSecondsRealtime(4f);

        
       // AdCount starts at 0, so the first failure only raises it to 1. After that, each failure
       // finds 1, resets it, calls ShowAd and raises it back to 1.
       if (AdCount == 1)
        {
            AdCount = 0;
            ShowAd();
        }

        AdCount++;

        GameoverGameObject.SetActive(true);
    }

    void Update() 
    {
       // Escape opens the quit panel. On the main menu it asks to quit; in game it pauses at time
       // scale 0 and asks to go home. Which Yes button is shown decides the outcome.
       if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (MainMenuGameObject.activeInHierarchy)
            {
                QuitInfo.text = "Are You Sure You Want To Quit?";
                YesButton.SetActive(true);
                YesButton1.SetActive(false);
            }
            else
            { 
                Time.timeScale = 0f;
                QuitInfo.text = "Are You Sure You Want To Go Home?";
                YesButton.SetActive(false);
                YesButton1.SetActive(true);
            }

            QuitPanel.SetActive(true);
            EventManager.Instance.OnGamePause.Invoke();
        }
    }

    /// <summary>
    /// Applies the same interactable state to every leaderboard button.
    /// </summary>
    void SetLeaderboardStatus(bool status) 
    {
        foreach (Button button in LeaderboardButton)
        {
            button.interactable = status;
        }
    }

    /// <summary>
    /// Gameplay runs at time scale 2; OnGameStart then starts the run and switches the music.
    /// </summary>
    public void PlayGame()
    {
        Time.timeScale = 2f;
        EventManager.Instance.OnGameStart.Invoke();
    }

    /// <summary>
    /// Reloads the game scene with the state set to Replay; unlike Home, it keeps the session
    /// attempt counters, so the attempt count keeps rising.
    /// </summary>
    public void Retry()
    {
        Singletone.Gamestate = Singletone.GameState.Replay;
        Time.timeScale = 2f;
       SceneManager.LoadScene("Kitchen");
    }
    public void LoadLevel()
    {
        SceneManager.LoadScene("New Main");
    }

    public void PlayButtonEvent()
    {
        // Tweens the main menu to x = -1280 over one second; CloseButtonEvent tweens it back to 0.
        MainMenuTransform.DOLocalMoveX(-1280, 1f);
    }

    public void CloseButtonEvent()
    {
       // Cross promotion appears only when exactly one game over has been counted, and on iPhone
       // only if ads have not been removed; showing it resets the counter.
       if (MoreGamesCount == 1)
        {
            if(Application.platform == RuntimePlatform.IPhonePlayer && !GameManager.Instance.gamedata.RemoveAds)
                        {
                    MoreGamesCount = 0;
                    ShowMoreGames();
                }

            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                    MoreGamesCount = 0;
                    ShowMoreGames();
            }
        }

        if (OnlineServicesManager.Instance.IsLogin)
        {
            OnlineServicesManager.Instance.GetLeaderboard(PlayFabManager.PlayFabStats.Wins.ToString());
        }

        MainMenuTransform.DOLocalMoveX(0, 1f);
    }



    /// <summary>
    /// Clears the session attempt counters before reloading, so the next run starts at one attempt.
    /// </summary>
    public void Home()
    {
        CurrentJunkyardAttempts = 0;
        CurrentKitchenAttempts = 0;
        CurrentLivingAttempts = 0;

        Time.timeScale = 2;
        SceneManager.LoadScene("Kitchen");

    }



    public void UnlockKitchen()
    {
        GameManager.Instance.gamedata.KitchenUnlocked = true;
    }
    public void UnlockJunkyard()
    {
        GameManager.Instance.gamedata.JunkYardUnlocked = true;
    }

    public void SoundToggle()
    {
        AudioManager.instance.SoundToggling(SoundButton);
    }

    public void MusicToggle()
    {
        AudioManager.instance.MusicToggling(MusicButton);

    }

    public void ShowMoreGames()
    {
  

        // Does nothing until the cross-promotion data has loaded.
        if (CrossPromotion.Instance.IsDataLoaded)
            {
                CrossPromotion.Instance.ShowCrossPromotionalPanel(1.0f);
            }

    }

    public void ShowAd()
    {

        // Interstitials are skipped once RemoveAds has been saved.
        if (!GameManager.Instance.gamedata.RemoveAds)
        {
            ChartBoostManager.Instance.ShowInterstitial();
        }
    }


    public void PurchaseKitchen()
    {
        InAppStoreController.Instance.BuyProductId("buy_kitchen");
    }

    public void PurchaseJunkyard()
    {
        InAppStoreController.Instance.BuyProductId("buy_junkyard");
    }

    public void RemoveAds()
    {
        InAppStoreController.Instance.BuyProductId("com_removeads");   
    }

    public void RestorePurchase()
    {
        InAppStoreController.Instance.RestorePurchases();
    }

    public void SetPlayerName()
    {

        // Both names must be one or more ASCII letters, and the saved name joins them with a
        // space, so "Abc" and "Def" give "Abc Def". An empty field, spaces or digits show the
        // error message instead.
        if (Regex.IsMatch(FirstName.text, @"^[a-zA-Z]+$") && Regex.IsMatch(LastName.text, @"^[a-zA-Z]+$"))
        {
            GameManager.Instance.gamedata.Name = FirstName.text + " " + LastName.text;
            NamePanel.SetActive(false);

            OnlineServicesManager.Instance.UpdatePlayerDisplayName(GameManager.Instance.gamedata.Name);

            MessageText.text = string.Empty;

        }

        else
        {
            MessageText.text = "Name is Not Valid! Please Enter Only Alphabets (A-Z or a-z)";
        }
    }

    public void QuitPanelYesButton()
    {
        Application.Quit();
    }

    public void GoHome()
    {
        // Same check as Update: on the main menu this quits, and in game it goes Home.
        if (MainMenuGameObject.activeInHierarchy)
        {
            Application.Quit();
        }
        else
        {
            Home();
        }
    }

    public void QuitPanelNo()
    {
        // Cancelling in game restarts play at time scale 2 unless the run has ended; OnGameStart
        // fires again, so its listeners, including the music switch and menu hiding, run a second
        // time.
        if (!MainMenuGameObject.activeInHierarchy)
        {
            if (!isGameOver)
            {
                Time.timeScale = 2f;
                EventManager.Instance.OnGameStart.Invoke();
            }
        }

      
       QuitPanel.SetActive(false);
       // Resume is raised in every case, including on the main menu.
       EventManager.Instance.OnGameResume.Invoke();
    }

    public void ClickSound()
    {
        // Plays the button click clip on its own audio source.
        AudioManager.instance.PlayOnShot(AudioManager.instance.BtnClickclip, 1f, AudioManager.instance.BtnClickSound);
    }

    public void CloseSound()
    {
        AudioManager.instance.PlayOnShot(AudioManager.instance.CloseClip, 1f, AudioManager.instance.CloseBtnSound);
    }

    public void TalvazaBtn()
    {
        Application.OpenURL("http://www.gamestudio.example/");
    }
}
