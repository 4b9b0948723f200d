/*
 * Runs the top-level flow of a Unity snake game. It moves between menu, play, game-over and
 * challenge screens by fading canvas groups and switching panels on and off. It keeps the score in
 * memory and loads and saves best scores and power-up counts through PlayerPrefs. Every frame,
 * Update refreshes the score labels and raises the best score for the current mode. While a
 * challenge runs, Update also advances that challenge's timer, score or distance goal and starts a
 * completion or failure coroutine. Power-up buttons spend a stored count, spawn a prefab above the
 * snake and run a short coroutine that later clears their flag. A call repeated once a second
 * compares a saved timestamp with a four-hour window to decide whether the bonus gift is shown.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. Other scripts reach this controller through it; if two controllers wake,
    /// the later one replaces the earlier.
    /// </summary>
    public static GameController Instance;
    /// <summary>
    /// Static, so any script can read or switch the phase without a reference. Update runs
    /// challenge logic only while this is GAME.
    /// </summary>
    public static GameState gameState;
    /// <summary>
    /// Decides which of the two best scores Update raises and displays. Start and the menu toggle
    /// are the only places here that change it.
    /// </summary>
    public static GamePlayType gamePlayType;

    public enum GameState
    {
        MENU,
        GAME,
        GAMEOVER,
        CHALLENGE
    }
    public enum GamePlayType
    {
        Versus,
        Solo
    }

    [Header("Managers")]
    public SnakeMovement SM;
    public BlocksManager BM;

    [Header("Canvas Groups")]
    public CanvasGroup MENU_CG;
    public CanvasGroup GAME_CG;
    public CanvasGroup GAMEOVER_CG;
    public GameObject store_Panel;

    [Header("Play Button")]
    public Text tapToStart;
    public Image versusAndSoloImg;
    /// <summary>
    /// Index 0 is the Solo picture and index 1 the Versus picture, matching the assignments in
    /// Start and SelectGameType.
    /// </summary>
    public Sprite[] versusAndSoloSprite;
    public GameObject userNameInputField;

    [Header("Score Management")]
    public Text ScoreText;
    public Text MenuScoreText;
    public Text BestScoreText;
    /// <summary>
    /// Reset to zero in Start, SetGame and TabToStartChallenge. It is static so scoring code
    /// elsewhere can add to it directly.
    /// </summary>
    public static int SCORE;
    /// <summary>
    /// Loaded from the "BESTSCORESOLO" key in Start and written back only in TabToContinue. Between
    /// those, Update raises it in memory.
    /// </summary>
    public static int BESTSCORESOLO;
    /// <summary>
    /// Stored under the "BESTSCORE" key, not under a versus-specific name. The load in Start and
    /// the save in TabToContinue both use that key.
    /// </summary>
    public static int BESTSCOREVERSUS;

    [Header("Coin Management")]
    public Text CoinText;

    [Header("Power Management")]
    public Text MagnetText;
    public Text PowerBallText;
    public Text BumbText;
    public Text WallBrekerText;

    [Header("Some Bool")]
    bool speedAdded;
    public bool isChallenge;

    [Header("controller - Magnet")]
    public GameObject magnetObj;
    /// <summary>
    /// True from activation until IsMagnetCoroutine drains the fill bar. While it is set, the
    /// magnet button only replays its animation.
    /// </summary>
    public bool isMagnet;
    public Image magnetFillBar;
    public GameObject magnetPrefab;
    public Image magnetAchieveImg;
    public Animation magnetAchieveAnimation;
    public ParticleSystem magnetBlastParticleSystem;

    [Header("controller - StarPower")]
    public bool isStarPower;

    [Header("controller - 2x Speed")]
    public GameObject twoxSpeedObj;
    public bool is2xSpeed;
    public Image twoxSpeedFillBar;
    public Animation twoxSpeedAchieveAnimation;
    public GameObject twoxSpeedPrefab;

    [Header("controller - 2x Score")]
    public bool is2xScore;
    public Image twoxScoreFillBar;

    [Header("controller - Bumb")]
    public GameObject bumbObj;
    public bool isBumb;
    public Animation BumbAchieveAnimation;
    public GameObject BumbPrefab;

    [Header("controller - Wall Breker")]
    public GameObject wallBrekerObj;
    public bool isWallBreker;
    public Animation wallBrekerAchieveAnimation;
    public GameObject wallBrekerPrefab;

    [Header("controller - Wall Breker")]
    public bool isPowerBall;

    [Header("controller - Trio")]
    public bool isTrio;

    [Header("Panel - Skin Change")]
    public GameObject panel_Skin;

    [Header("Panel - GameOver")]
    public GameObject panel_GameOver;
    public Text gameover_Score;
    public Text gameover_HighScore;

    [Header("Panel - One More Life")]
    public GameObject panel_OneMoreLifeCounter;
    public Text countDownText;
    public Animation countdownAnimation;
    /// <summary>
    /// Set when the revive video is requested. After that, the next game over in the same run hides
    /// every revive control. SetGame and TabToContinue clear it.
    /// </summary>
    public bool isOneMoreUse;
    public GameObject oneMoreLifeVideoBtn;
    public GameObject oneMoreLifeText;
    public Text oneMoreLifeTimerText;
    public GameObject oneMoreLifeBackButton;
    public Vector3 oneMoreLifeLastBodyDestroyPos;
    /// <summary>
    /// Seconds left on the revive offer. It counts down from 5 in OneMoreLifeInvoke, and the offer
    /// is withdrawn at 0.
    /// </summary>
    int oneMoreLife = 5;

    [Header("Panel - Settings")]
    public GameObject panel_Settings;
    public Animation settingBtnAnimation;

    [Header("Panel - Pause")]
    public GameObject panel_Pause;

    [Header("Panel - Quit")]
    public GameObject panel_Quit;

    [Header("Panel - TryYourLuck")]
    public GameObject panel_FortuneWheel;
    /// <summary>
    /// Recomputed every second by GetPerfectClock. TryYourLuck_Btn consumes it to open the wheel
    /// once.
    /// </summary>
    public bool isBonusAvailable;
    public Text nextBonusTimerText;

    [Header("Panel - Challenges")]
    public GameObject panel_Challenges;

    [Header("Panel - Challenges")]
    public GameObject panel_StartChallenge;

    [Header("Panel - Challenges Game Panel")]
    public GameObject panel_ChallengeGamePanel;

    [Header("Panel - Challenge Completed")]
    public GameObject panel_ChallengeCompleted;
    public ParticleSystem challengeCompletedParticleSystem;

    [Header("Panel - Challenge Over")]
    public GameObject panel_ChallengeOver;

    [Header("Panel - Store")]
    public GameObject panel_Store;

    [Header("Panel - Game Status")]
    public GameObject Panel_GameStatus;

    [Header("Panel - Gift Available")]
    public GameObject giftAvailable;
    public GameObject giftAvailableParticleSystem;

    [Header("Panel -About Us")]
    public GameObject Panel_aboutUs;

    [Header("Panel - Tutorial")]
    public GameObject Panel_Tutorial;

    public bool IsHighscoreAllow;

    /// <summary>
    /// -1 means no challenge is selected. The value picks the switch case in both Update and
    /// SetGameover, and forms the PlayerPrefs key "Challenge_&lt;n&gt;_Completed".
    /// </summary>
    public int currentChallenge = -1;

    /// <summary>
    /// Break counters for challenges 1, 11 and 22. Each matching completion call subtracts one, and
    /// the challenge finishes when its counter reaches exactly 0.
    /// </summary>
    public int tenOrMoreBlockBreak = 3;
    public int TwentyOrMoreBlockBreak = 3;
    public int thirtyOrMoreBlockBreak = 3;
    /// <summary>
    /// TabToStartChallenge spawns the block barrier only while this is true. Both challenge-end
    /// coroutines set it back to true.
    /// </summary>
    bool firstChallengePlay = true;

    /// <summary>
    /// Raised by the pause, store and quit panels and by the app going to the background. It is
    /// lowered by resume, by store back and by the quit panel's No button.
    /// </summary>
    public bool isPause;
    public GameObject hailParticleSystem;
    public GameObject HeartsParticleSystem;
    public GameObject bar;

    [Header("Panel - Message POpup")]
    public GameObject messagePopup;

    [Header("Panel - Challenges")]
    public Text challengeTxt;
    public bool isChallengeComp;
    public bool isChallengeFailed;
    /// <summary>
    /// Countdown in seconds for timed challenges, reduced by Time.deltaTime in Update. The checks
    /// use its integer part, so a value of 0.7 already counts as 0.
    /// </summary>
    public float Timer = 45f;
    /// <summary>
    /// Distance goal compared with the head's height. Completing challenge 8, 10, 19 or 20
    /// overwrites it with 99 or 89, and that value carries into later distance challenges.
    /// </summary>
    public int maxMeter = 100;
    /// <summary>
    /// Holds the head's height truncated to whole units. For example, 57.9 becomes 57.
    /// </summary>
    public float distanceTravelled;
    public Vector3 lastPosition;
    /// <summary>
    /// Compared against 15, 30 and 45 in challenges 9, 18 and 27. This class only reads it.
    /// </summary>
    public int totalDestroyBlock;

    /// <summary>
    /// Copy of the tap-to-start label colour captured in Start. Update changes only its alpha, and
    /// then writes the whole colour back.
    /// </summary>
    Color color;
    DateTime currentDateupdate;
    /// <summary>
    /// Starts one above the first number shown, because Counter subtracts before it displays. The
    /// sequence on screen is 3, 2, 1, then Go.
    /// </summary>
    int countdown = 4;
    /// <summary>
    /// Fraction of the magnet bar left, from 1 down to 0. It loses 0.1 per second, so the magnet
    /// lasts roughly ten seconds.
    /// </summary>
    float magnetFillValue = 1f;
    /// <summary>
    /// Same 1-to-0 scale as the magnet value. It drives only the timing of the 2x speed effect, not
    /// any bar.
    /// </summary>
    float twoXSpeedFillValue = 1f;

    private void OnEnable()
    {
        // Checks the bonus timer once a second, starting after one second. The matching cancel in
        // OnDisable stops a second repeat from stacking up when the object is re-enabled.
        InvokeRepeating("GetPerfectClock", 1f, 1f);
    }

    private void OnDisable()
    {
        CancelInvoke("GetPerfectClock");
    }

    void Awake()
    {
        // Runs before any Start, so other components can use Instance in their own Start.
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        isMagnet = false;
        isChallenge = false;
        // Shows the menu canvas and sets the MENU state before the saved values are read.
        SetMenu();
        SCORE = 0;
        speedAdded = false;
        // GetInt returns 0 for a key that has never been saved, so a first launch shows zero best
        // scores and zero power-up counts.
        BESTSCOREVERSUS = PlayerPrefs.GetInt("BESTSCORE");
        BESTSCORESOLO = PlayerPrefs.GetInt("BESTSCORESOLO");
        CoinText.text = PlayerPrefs.GetInt("Coin").ToString();
        MagnetText.text = PlayerPrefs.GetInt("Magnet").ToString();
        PowerBallText.text = PlayerPrefs.GetInt("PowerBall").ToString();
        BumbText.text = PlayerPrefs.GetInt("Bumb").ToString();
        WallBrekerText.text = PlayerPrefs.GetInt("WallBreker").ToString();
        gamePlayType = GamePlayType.Solo;
        // Every launch begins in Solo, whatever mode was used last time.
        versusAndSoloImg.sprite = versusAndSoloSprite[0];

        // Captured once so the pulsing in Update keeps the label's own RGB and changes only its
        // transparency.
        color = tapToStart.color;
    }

    // Update is called once per frame
    void Update()
    {
        // Rewritten every frame, so scoring code only has to change SCORE.
        ScoreText.text = SCORE + string.Empty;

        if (gamePlayType == GamePlayType.Versus)
        {
            // The best score is raised the moment the run passes it. IsHighscoreAllow makes the
            // sound play at most once per run, and SetGame arms it again for the next run.
            if (SCORE > BESTSCOREVERSUS)
            {
                BESTSCOREVERSUS = SCORE;
                if (IsHighscoreAllow)
                {
                    IsHighscoreAllow = false;
                    SoundManager.Inst.HighScoreSoundOnce();
                }
            }
            BestScoreText.text = BESTSCOREVERSUS + string.Empty;
        }
        else
        {
            if (SCORE > BESTSCORESOLO)
            {
                BESTSCORESOLO = SCORE;
                if (IsHighscoreAllow)
                {
                    IsHighscoreAllow = false;
                    SoundManager.Inst.HighScoreSoundOnce();
                }
            }
            BestScoreText.text = BESTSCORESOLO + string.Empty;
        }

        // GetKey stays true for as long as the key is held. This also catches the Android back
        // button, which Unity maps to escape. The quit panel is opened again on every frame of the
        // press.
        if (Input.GetKey("escape"))
        {
            isPause = true;
            panel_Quit.SetActive(true);
        }

        // Each challenge below first checks that neither flag is set, and sets its own flag before
        // calling the result method. Because of this, the outcome fires on a single frame even
        // though the coroutines that follow run for several seconds.
        if (gameState == GameState.GAME && isChallenge)
        {
            switch (currentChallenge)
            {
                // This challenge is to survive until the timer ends. The outer guard needs an
                // integer part above 0, so success fires on the frame the timer drops below 1.
                // With Timer at 45, that is about 44 seconds after the start. Dying earlier is
                // handled as a failure in SetGameover.
                case 4:
                    if (!isChallengeComp && !isChallengeFailed && (int)Timer > 0)
                    {
                        Timer -= Time.deltaTime;
                        challengeTxt.text = "00:" + (int)Timer;
                        if ((int)Timer == 0)
                        {
                            isChallengeComp = true;
                            Challenge_4_Completed();
                        }
                    }
                    break;
                case 5:
                    // This challenge is to lose every body part before time runs out. An empty
                    // body list while the integer timer is still positive completes it. Reaching 0
                    // with parts left fails it.
                    if (!isChallengeComp && !isChallengeFailed && (int)Timer > 0)
                    {
                        Timer -= Time.deltaTime;
                        challengeTxt.text = "Die: " + SM.BodyParts.Count + " 00:" + (int)Timer;
                        // Complete
                        if ((int)Timer != 0 && (SM.BodyParts.Count == 0))
                        {
                            isChallengeComp = true;
                            Challenge_5_Completed();
                        }
                        else if ((int)Timer <= 0)
                        {
                            isChallengeFailed = true;
                            Challenge_5_Failed();
                        }
                    }
                    break;
                case 6:
                    if (!isChallengeComp && !isChallengeFailed && (int)Timer > 0)
                    {
                        // This is a survival challenge shown as minutes and seconds. Timer 59.9
                        // gives 0 minutes and 59 seconds, so the label reads "01:00 00:59". The
                        // equality test runs first, so reaching 0 counts as success. The <= 0
                        // branch only runs if one frame's deltaTime pushes the integer part below
                        // zero.
                        Timer -= Time.deltaTime;
                        int minutes = Mathf.FloorToInt(Timer / 60F);
                        int seconds = Mathf.FloorToInt(Timer % 60F);
                        challengeTxt.text = "01:00 " + minutes.ToString("00") + ":" + seconds.ToString("00");
                        // Complete
                        if ((int)Timer == 0)
                        {
                            isChallengeComp = true;
                            Challenge_6_Completed();
                        }
                        else if ((int)Timer <= 0)
                        {
                            isChallengeFailed = true;
                            Challenge_6_Failed();
                        }
                        else if (SM.BodyParts.Count == 0)
                        {
                            isChallengeFailed = true;
                            Challenge_6_Failed();
                        }
                    }
                    break;
                case 7:
                    // The goal is to reach 750 points before the timer ends. Running out of time,
                    // or losing every body part, fails it.
                    if (!isChallengeComp && !isChallengeFailed && (int)Timer > 0)
                    {
                        Timer -= Time.deltaTime;

                        // Score
                        challengeTxt.text = SCORE + " / 750 00 : " + (int)Timer;

                        // Complete
                        if ((int)Timer > 0 && SCORE >= 750)
                        {
                            print("Challenge Comp...");
                            isChallengeComp = true;
                            Challenge_7_Completed();
                        }

                        // Fail
                        else if ((int)Timer <= 0 && SCORE <= 750)
                        {
                            isChallengeFailed = true;
                            Challenge_7_Failed();
                        }
                        else if (SM.BodyParts.Count == 0)
                        {
                            isChallengeFailed = true;
                            Challenge_7_Failed();
                        }
                    }
                    break;
                case 8:

                    // This distance challenge has no timer. It completes only when the truncated
                    // head height equals maxMeter exactly, and it is checked only while the snake
                    // has parts. Dying is handled in SetGameover.
                    if (!isChallengeComp && !isChallengeFailed && SM.BodyParts != null && SM.BodyParts.Count > 0)
                    {
                        distanceTravelled = (int)SM.BodyParts[0].transform.position.y;
                        challengeTxt.text = (int)distanceTravelled + "m / 100m";

                        if ((int)distanceTravelled == maxMeter)
                        {
                            maxMeter = 99;
                            isChallengeComp = true;
                            Challenge_8_Completed();
                        }
                    }
                    break;
                case 10:
                    // The outer guard does not look at Timer, so the countdown keeps going each
                    // frame until a branch sets a flag. The head height is read only while parts
                    // exist. Otherwise the last known distance is reused.
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        Timer -= Time.deltaTime;
                        if (SM.BodyParts != null && SM.BodyParts.Count > 0)
                        {
                            distanceTravelled = (int)SM.BodyParts[0].transform.position.y;
                            challengeTxt.text = (int)distanceTravelled + "m / 90m 00 : " + (int)Timer;
                        }

                        if ((int)distanceTravelled >= maxMeter && Timer != 0)
                        {
                            maxMeter = 89;
                            isChallengeComp = true;
                            Challenge_10_Completed();
                        }
                        else if ((int)distanceTravelled < maxMeter && ((int)Timer == 0))
                        {
                            isChallengeFailed = true;
                            Challenge_10_Failed();
                        }
                        else if (SM.BodyParts.Count == 0)
                        {
                            isChallengeFailed = true;
                            Challenge_10_Failed();
                        }
                    }
                    break;
                case 14:
                    // Works the same way as challenge 4. Surviving until the integer timer reaches
                    // 0 completes it, and an earlier death fails it through SetGameover.
                    if (!isChallengeComp && !isChallengeFailed && (int)Timer > 0)
                    {
                        Timer -= Time.deltaTime;
                        challengeTxt.text = "00:" + (int)Timer;
                        if ((int)Timer == 0)
                        {
                            isChallengeComp = true;
                            Challenge_14_Completed();
                        }
                    }
                    break;
                case 15:
                    // Same minutes-and-seconds survival logic as challenge 6, with its own fixed
                    // prefix on the label. Losing every body part before the end fails it.
                    if (!isChallengeComp && !isChallengeFailed && (int)Timer > 0)
                    {
                        Timer -= Time.deltaTime;
                        int minutes = Mathf.FloorToInt(Timer / 60F);
                        int seconds = Mathf.FloorToInt(Timer % 60F);
                        challengeTxt.text = "03:00 " + minutes.ToString("00") + ":" + seconds.ToString("00");

                        // Complete
                        if ((int)Timer == 0)
                        {
                            isChallengeComp = true;
                            Challenge_15_Completed();
                        }
                        // Fail
                        else if ((int)Timer <= 0)
                        {
                            isChallengeFailed = true;
                            Challenge_15_Failed();
                        }
                        else if (SM.BodyParts.Count == 0)
                        {
                            isChallengeFailed = true;
                            Challenge_15_Failed();
                        }
                    }
                    break;
                case 16:
                    // Same goal as challenge 5: empty the body list before the integer timer
                    // reaches 0.
                    if (!isChallengeComp && !isChallengeFailed && (int)Timer > 0)
                    {
                        Timer -= Time.deltaTime;
                        challengeTxt.text = "Die: " + SM.BodyParts.Count + " 00:" + (int)Timer;
                        // Complete
                        if ((int)Timer > 0 && SM.BodyParts.Count == 0)
                        {
                            isChallengeComp = true;
                            Challenge_16_Completed();
                        }
                        else if ((int)Timer <= 0)
                        {
                            isChallengeFailed = true;
                            Challenge_16_Failed();
                        }
                    }
                    break;
                case 17:
                    // Score goal of 850 inside the time limit. Unlike challenge 7, this case has
                    // no check for losing every part.
                    if (!isChallengeComp && !isChallengeFailed && (int)Timer > 0)
                    {
                        Timer -= Time.deltaTime;

                        // Score
                        challengeTxt.text = SCORE + "/850 00:" + (int)Timer;

                        // Complete
                        if ((int)Timer > 0 && SCORE >= 850)
                        {
                            isChallengeComp = true;
                            Challenge_17_Completed();
                        }

                        // Fail
                        else if ((int)Timer <= 0 && SCORE <= 850)
                        {
                            isChallengeFailed = true;
                            Challenge_17_Failed();
                        }
                    }
                    break;
                case 19:

                    // Same exact-height check as challenge 8, but the label shows a different
                    // target. Completion sets maxMeter to 99.
                    if (!isChallengeComp && !isChallengeFailed && SM.BodyParts != null && SM.BodyParts.Count > 0)
                    {
                        distanceTravelled = (int)SM.BodyParts[0].transform.position.y;
                        challengeTxt.text = (int)distanceTravelled + "m / 300m";

                        if ((int)distanceTravelled == maxMeter)
                        {
                            maxMeter = 99;
                            isChallengeComp = true;
                            Challenge_19_Completed();
                        }
                    }
                    break;
                case 20:
                    // Same timer-and-distance logic as challenge 10. Here an empty snake is tested
                    // before the timeout branch.
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        Timer -= Time.deltaTime;
                        if (SM.BodyParts != null && SM.BodyParts.Count > 0)
                        {
                            distanceTravelled = (int)SM.BodyParts[0].transform.position.y;
                            challengeTxt.text = (int)distanceTravelled + "m / 135m 00 " + (int)Timer;
                        }

                        // Complete
                        if ((int)distanceTravelled >= maxMeter && Timer != 0)
                        {
                            maxMeter = 89;
                            isChallengeComp = true;
                            Challenge_20_Completed();
                        }
                        else if (SM.BodyParts.Count == 0)
                        {
                            isChallengeFailed = true;
                            Challenge_20_Failed();
                        }
                        else if ((int)distanceTravelled < maxMeter && ((int)Timer == 0))
                        {
                            isChallengeFailed = true;
                            Challenge_20_Failed();
                        }
                    }
                    break;
                case 24:
                    // Minutes-and-seconds survival challenge, like challenges 6 and 15. It fails
                    // if the body list empties before the timer reaches 0.
                    if (!isChallengeComp && !isChallengeFailed && (int)Timer > 0)
                    {
                        Timer -= Time.deltaTime;
                        int minutes = Mathf.FloorToInt(Timer / 60F);
                        int seconds = Mathf.FloorToInt(Timer % 60F);
                        challengeTxt.text = "04:00 " + minutes.ToString("00") + ":" + seconds.ToString("00");
                        // Complete
                        if ((int)Timer == 0)
                        {
                            isChallengeComp = true;
                            Challenge_24_Completed();
                        }
                        // Fail
                        else if ((int)Timer <= 0)
                        {
                            isChallengeFailed = true;
                            Challenge_24_Failed();
                        }
                        else if (SM.BodyParts.Count == 0)
                        {
                            isChallengeFailed = true;
                            Challenge_24_Failed();
                        }
                    }
                    break;
                case 25:
                    // At time-out, 100 or more body parts completes it, because the >= branch is
                    // tested first. Fewer than 100 fails it. An empty body list fails it at any
                    // time.
                    if (!isChallengeComp && !isChallengeFailed && (int)Timer > 0)
                    {
                        Timer -= Time.deltaTime;
                        challengeTxt.text = "00:" + (int)Timer;
                        // Complete
                        if ((int)Timer == 0 && SM.BodyParts.Count >= 100)
                        {
                            isChallengeComp = true;
                            Challenge_25_Completed();
                        }
                        else if ((int)Timer == 0 && SM.BodyParts.Count <= 100)
                        {
                            isChallengeFailed = true;
                            Challenge_25_Failed();
                        }
                        else if (SM.BodyParts.Count == 0)
                        {
                            isChallengeFailed = true;
                            Challenge_25_Failed();
                        }
                    }
                    break;
                case 26:
                    // Empty-the-snake goal like challenges 5 and 16. The first test accepts any
                    // non-negative integer timer, so an empty list on the last frame still counts
                    // as success.
                    if (!isChallengeComp && !isChallengeFailed && (int)Timer > 0)
                    {
                        Timer -= Time.deltaTime;
                        challengeTxt.text = "Die: " + SM.BodyParts.Count + " 00:" + (int)Timer;
                        // Complete
                        if ((int)Timer >= 0 && SM.BodyParts.Count == 0)
                        {
                            isChallengeComp = true;
                            Challenge_26_Completed();
                        }
                        else if ((int)Timer <= 0)
                        {
                            isChallengeFailed = true;
                            Challenge_26_Failed();
                        }
                    }
                    break;
                case 28:
                    // Score goal of 1000. Failure comes from the integer timer reaching zero or
                    // below, or from losing every body part.
                    if (!isChallengeComp && !isChallengeFailed && (int)Timer > 0)
                    {
                        Timer -= Time.deltaTime;

                        // Score
                        challengeTxt.text = SCORE + "/1000 00:" + (int)Timer;

                        // Complete
                        if ((int)Timer != 0 && SCORE >= 1000)
                        {
                            isChallengeComp = true;
                            Challenge_28_Completed();
                        }

                        // Fail
                        else if ((int)Timer <= 0)
                        {
                            isChallengeFailed = true;
                            Challenge_28_Failed();
                        }
                        else if (SM.BodyParts.Count == 0)
                        {
                            isChallengeFailed = true;
                            Challenge_28_Failed();
                        }
                    }
                    break;
                case 29:
                    // Timer-and-distance challenge like 10 and 20. On success it leaves maxMeter
                    // unchanged.
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        Timer -= Time.deltaTime;
                        if (SM.BodyParts != null && SM.BodyParts.Count > 0)
                        {
                            distanceTravelled = (int)SM.BodyParts[0].transform.position.y;
                            challengeTxt.text = (int)distanceTravelled + "m / 225m 00 : " + (int)Timer;
                        }

                        // Complete
                        if ((int)distanceTravelled >= maxMeter && Timer != 0)
                        {
                            isChallengeComp = true;
                            Challenge_29_Completed();
                        }
                        else if ((int)distanceTravelled < maxMeter && ((int)Timer == 0))
                        {
                            isChallengeFailed = true;
                            Challenge_29_Failed();
                        }
                        else if (SM.BodyParts.Count == 0)
                        {
                            isChallengeFailed = true;
                            Challenge_29_Failed();
                        }
                    }
                    break;
                // Challenges without a case here are decided only by the completion methods called
                // from outside, or by SetGameover.
                default:
                    print("Other Challenges");
                    break;
            }
        }


        // PingPong sweeps between 0 and 1 and back every two seconds. At 0.25 s the alpha is 0.25,
        // and at 1.25 s it is 0.75, so the tap-to-start label fades in and out.
        float t = Mathf.PingPong(Time.time, 1f) / 1f;
        color.a = t;
        tapToStart.color = color;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Going to the background sets the pause flag. Coming back clears it, even when the pause
        // panel is still open.
        isPause = pauseStatus;
    }

    /// <summary>
    /// Used by Start to put the game in its menu state. The hail effect is only visible on the menu
    /// and is switched off again when play starts.
    /// </summary>
    public void SetMenu()
    {
        gameState = GameState.MENU;

        EnableCG(MENU_CG);
        DisableCG(GAME_CG);
        DisableCG(GAMEOVER_CG);
        hailParticleSystem.SetActive(true);
    }

    /// <summary>
    /// Flips between Solo and Versus. Only Versus shows the name field, which is filled with the
    /// last name stored under "UserName".
    /// </summary>
    public void SelectGameType()
    {
        SoundManager.Inst.PlayButtonAudio();
        if (gamePlayType == GamePlayType.Versus)
        {
            gamePlayType = GamePlayType.Solo;
            versusAndSoloImg.sprite = versusAndSoloSprite[0];
            userNameInputField.SetActive(false);
        }
        else
        {
            gamePlayType = GamePlayType.Versus;
            versusAndSoloImg.sprite = versusAndSoloSprite[1];
            userNameInputField.SetActive(true);

            userNameInputField.GetComponent<InputField>().text = PlayerPrefs.GetString("UserName");
        }
    }

    /// <summary>
    /// Begins a normal run. It sets the body to four parts, switches to GAME, swaps the canvases,
    /// spawns the first barrier and restores the power-up labels and revive state.
    /// </summary>
    public void SetGame()
    {
        isChallenge = false;

        isChallengeComp = false;
        isChallengeFailed = false;

        // Body parts beyond index 3 are destroyed first. RemoveRange then drops the same entries
        // so the list matches the scene. For example, seven parts lose indexes 4 to 6.
        if (SM.BodyParts.Count > 4)
        {
            for (int i = 4; i < SM.BodyParts.Count; i++)
            {
                Destroy(SM.BodyParts[i].gameObject);
            }
            SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
        }
        else if (SM.BodyParts.Count == 1)
        {
            // Queues three separate AddBodyPart calls 0.1 seconds ahead. Counts of two or three
            // parts are left unchanged by this block.
            for (int i = 0; i < 3; i++)
            {
                SM.Invoke("AddBodyPart", 0.1f);
            }
        }
        else if (SM.BodyParts.Count == 0)
        {
            for (int i = 0; i < 4; i++)
            {
                SM.Invoke("AddBodyPart", 0.1f);
            }
        }

        gameState = GameState.GAME;
        if (gamePlayType == GamePlayType.Versus)
        {
            // The name field's text is saved only in Versus, so in Solo the stored name is left
            // untouched.
            string userName = userNameInputField.GetComponent<InputField>().text;
            PlayerPrefs.SetString("UserName", userName);
        }

        // Set for both modes, not only Versus. SetGameover and OnHome clear it.
        SM.isVersusPlay = true;
        hailParticleSystem.SetActive(false);
        EnableCG(GAME_CG);
        DisableCG(MENU_CG);
        DisableCG(GAMEOVER_CG);
        panel_GameOver.SetActive(false);
        SCORE = 0;
        // Arms the one-time high-score sound that Update plays.
        IsHighscoreAllow = true;
        BM.SpawnBarrier();
        // The store may have changed these counts since Start, so they are read again from
        // PlayerPrefs for the new run.
        MagnetText.text = PlayerPrefs.GetInt("Magnet").ToString();
        PowerBallText.text = PlayerPrefs.GetInt("PowerBall").ToString();
        BumbText.text = PlayerPrefs.GetInt("Bumb").ToString();
        WallBrekerText.text = PlayerPrefs.GetInt("WallBreker").ToString();
        // Resets the revive countdown and button so that a new run can offer one more life again.
        oneMoreLife = 5;
        oneMoreLifeTimerText.text = oneMoreLife.ToString();
        oneMoreLifeVideoBtn.SetActive(true);
        isOneMoreUse = false;
    }

    /// <summary>
    /// Called when the run ends. Challenges decided by survival or by breaking blocks are marked as
    /// failed here. A normal run shows the game-over panel and may offer a revive.
    /// </summary>
    public void SetGameover()
    {
        gameState = GameState.GAMEOVER;
        SM.isVersusPlay = false;

        if (isChallenge)
        {
            // Only challenges that end when the snake dies appear here. Timer-based cases such as
            // 5, 6, 7 and 10 fall to default and are left to Update.
            switch (currentChallenge)
            {
                case 1:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_1_Failed();
                    }
                    break;
                case 2:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_2_Failed();
                    }
                    break;
                case 3:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_3_Failed();
                    }
                    break;
                case 4:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_4_Failed();
                    }
                    break;
                case 8:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_8_Failed();
                    }
                    break;
                case 9:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_9_Failed();
                    }
                    break;
                case 11:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_11_Failed();
                    }
                    break;
                case 12:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_12_Failed();
                    }
                    break;
                case 13:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_13_Failed();
                    }
                    break;
                case 14:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_14_Failed();
                    }
                    break;
                case 18:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_18_Failed();
                    }
                    break;
                case 19:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_19_Failed();
                    }
                    break;
                case 21:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_21_Failed();
                    }
                    break;
                case 22:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_22_Failed();
                    }
                    break;
                case 23:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_23_Failed();
                    }
                    break;
                case 27:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_27_Failed();
                    }
                    break;
                case 30:
                    if (!isChallengeComp && !isChallengeFailed)
                    {
                        isChallengeFailed = true;
                        Challenge_30_Failed();
                    }
                    break;
                default:
                    print("Other Challenges");
                    break;
            }
        }
        else
        {
            // The game-over panel is shown only outside challenges. Challenges use their own
            // completed and over panels instead.
            panel_GameOver.SetActive(true);
            if (gamePlayType == GamePlayType.Solo)
            {
                gameover_Score.text = SCORE.ToString();
                gameover_HighScore.text = BESTSCORESOLO.ToString();
            }
            else
            {
                gameover_Score.text = SCORE.ToString();
                gameover_HighScore.text = BESTSCOREVERSUS.ToString();
            }

            // A revive is offered once per run. A five-second countdown starts here, and
            // OneMoreLifeInvoke removes the offer when it reaches zero.
            if (!isOneMoreUse)
            {
                oneMoreLife = 5;
                InvokeRepeating("OneMoreLifeInvoke", 1f, 1f);
                oneMoreLifeTimerText.text = oneMoreLife.ToString();
                oneMoreLifeVideoBtn.SetActive(true);
                oneMoreLifeText.SetActive(true);
                oneMoreLifeTimerText.enabled = true;
                oneMoreLifeBackButton.SetActive(true);
            }
            else
            {
                oneMoreLifeVideoBtn.SetActive(false);
                oneMoreLifeText.SetActive(false);
                oneMoreLifeTimerText.enabled = false;
                oneMoreLifeBackButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each tick subtracts one and updates the label. Starting from 5, the ticks show 4, 3, 2, 1, 0
    /// over five seconds; at 0 the repeat is cancelled and every revive control is hidden.
    /// </summary>
    void OneMoreLifeInvoke()
    {
        oneMoreLife--;
        oneMoreLifeTimerText.text = oneMoreLife.ToString();
        if (oneMoreLife == 0)
        {
            CancelInvoke("OneMoreLifeInvoke");
            oneMoreLifeVideoBtn.SetActive(false);
            oneMoreLifeText.SetActive(false);
            oneMoreLifeTimerText.enabled = false;
            oneMoreLifeBackButton.SetActive(false);
        }
    }

    /// <summary>
    /// The ad is requested only when a network is reachable. The countdown is stopped, the
    /// game-over ad counter is reset, and the revive is marked as used. Offline, a message popup
    /// appears instead.
    /// </summary>
    public void OneMoreLifeBtn()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            AdManager.gameoverCounter = 0;
            CancelInvoke("OneMoreLifeInvoke");
            AdManager.Instance.OneMoreLifeVideoAds();
            oneMoreLife = 5;
            oneMoreLifeTimerText.text = oneMoreLife.ToString();
            isOneMoreUse = true;
        }
        else
        {
            Debug.Log("Network Not Available");
            messagePopup.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the game-over panel and starts the pre-revive countdown. Counter runs at once and then
    /// every second.
    /// </summary>
    public void OneMorePlay()
    {
        panel_GameOver.SetActive(false);
        panel_OneMoreLifeCounter.SetActive(true);
        InvokeRepeating("Counter", 0, 1);
    }

    /// <summary>
    /// Each call restarts the pop animation and shows the new number. At 0 the repeat is cancelled,
    /// "Go" is shown, and play resumes through GoInvoke half a second later.
    /// </summary>
    void Counter()
    {
        countdown -= 1;
        countdownAnimation.Stop();
        countdownAnimation.Play();
        countDownText.text = countdown.ToString();
        if (countdown == 0)
        {
            CancelInvoke("Counter");
            // countdown is reset to 4 before its next use.
            countdown = 4;
            countDownText.text = "Go";
            Invoke("GoInvoke", 0.5f);
        }
    }

    /// <summary>
    /// Body parts are rebuilt first. The state switches back to GAME a tenth of a second later in
    /// OneMorePlayInvoke.
    /// </summary>
    void GoInvoke()
    {
        panel_OneMoreLifeCounter.SetActive(false);
        SM.OneMoreLifeSpawnBodyParts();
        Invoke("OneMorePlayInvoke", 0.1f);
    }

    void OneMorePlayInvoke()
    {
        gameState = GameState.GAME;
        SM.isVersusPlay = true;
    }

    /// <summary>
    /// A canvas group is shown and hidden through alpha and its input flags, so its objects stay
    /// active and keep their state.
    /// </summary>
    public void EnableCG(CanvasGroup cg)
    {
        cg.alpha = 1;
        cg.blocksRaycasts = true;
        cg.interactable = true;
    }

    public void DisableCG(CanvasGroup cg)
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }

    /// <summary>
    /// Magnet button. It works only when the magnet is not already active, a stored magnet remains
    /// and the snake has parts. Otherwise, if no magnet is active, the game pauses and the store
    /// opens.
    /// </summary>
    public void OnMagnet()
    {
        SoundManager.Inst.PlayButtonAudio();
        magnetObj.GetComponent<Animation>().Play();

        if (!isMagnet && PlayerPrefs.GetInt("Magnet") > 0 && SnakeMovement.Inst.BodyParts.Count > 0)
        {
            isMagnet = true;
            // A Vibration setting of 0 means vibration is on; any other stored value keeps the
            // phone still.
            if (PlayerPrefs.GetInt("Vibration") == 0)
            {
                Handheld.Vibrate();
            }

            SoundManager.Inst.MagnetCollectAudio();
            if (SM.transform.childCount > 0)
            {
                // The pickup is spawned twelve units above the truncated height of the snake's
                // first child. For a child at y 37.6, the spawn height is 37 + 2 + 10 = 49.
                float spawnY = (int)SM.transform.GetChild(0).position.y + 2 + 10;
                Instantiate(magnetPrefab, new Vector3(-2, spawnY, 0), Quaternion.identity, transform);
            }

            magnetAchieveAnimation.Play();
            // The stored count is reduced even when there is no child to spawn the prefab above.
            PlayerPrefs.SetInt("Magnet", PlayerPrefs.GetInt("Magnet") - 1);
            MagnetText.text = PlayerPrefs.GetInt("Magnet").ToString();
            // Started by name so that OnPlayAreaMagnet can stop and restart it with StopCoroutine
            // using the same string.
            StartCoroutine("IsMagnetCoroutine");
        }
        else if (!isMagnet)
        {
            isPause = true;
            panel_Store.SetActive(true);
        }
    }

    /// <summary>
    /// Picking up a magnet during play restarts the timer from a full bar. A second pickup
    /// therefore extends the effect instead of running two timers at once.
    /// </summary>
    public void OnPlayAreaMagnet()
    {
        StopCoroutine("IsMagnetCoroutine");
        isMagnet = true;
        SoundManager.Inst.MagnetCollectAudio();
        magnetFillValue = 1f;
        magnetFillBar.fillAmount = magnetFillValue;
        StartCoroutine("IsMagnetCoroutine");
    }

    /// <summary>
    /// Loses a tenth of the bar per second. When the bar is empty, it clears isMagnet and refills
    /// the bar for the next use before stopping itself by name.
    /// </summary>
    IEnumerator IsMagnetCoroutine()
    {
        while (true)
        {
            magnetFillValue -= 0.1f;
            magnetFillBar.fillAmount = magnetFillValue;

            if (magnetFillValue <= 0f)
            {
                isMagnet = false;
                magnetFillValue = 1f;
                magnetFillBar.fillAmount = magnetFillValue;
                StopCoroutine("IsMagnetCoroutine");
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Picking up 2x speed during play restarts its timer from full and tells the snake to speed
    /// up. No stored count is spent.
    /// </summary>
    public void OnPlayArea2xSpeed()
    {
        StopCoroutine("TwoXSpeedCoroutine");
        is2xSpeed = true;
        twoXSpeedFillValue = 1f;
        StartCoroutine("TwoXSpeedCoroutine");
        SM.On2XSpeed();
    }

    public void On2xSpeed()
    {
        print("On2xSpeed");
        SoundManager.Inst.PlayButtonAudio();
        twoxSpeedObj.GetComponent<Animation>().Play();

        // The 2x speed button spends the count stored under "PowerBall". The spend, the sound, the
        // timer and the speed change all happen only when the snake object has a child to spawn
        // above.
        if (!is2xSpeed && PlayerPrefs.GetInt("PowerBall") > 0)
        {
            is2xSpeed = true;

            if (PlayerPrefs.GetInt("Vibration") == 0)
            {
                Handheld.Vibrate();
            }

            if (SM.transform.childCount > 0)
            {
                float spawnY = (int)SM.transform.GetChild(0).position.y + 2 + 10;
                Instantiate(twoxSpeedPrefab, new Vector3(-1, spawnY, 0), Quaternion.identity, transform);
                PlayerPrefs.SetInt("PowerBall", PlayerPrefs.GetInt("PowerBall") - 1);
                PowerBallText.text = PlayerPrefs.GetInt("PowerBall").ToString();
                SoundManager.Inst.PowerBallAudio();
                StartCoroutine("TwoXSpeedCoroutine");
                SM.On2XSpeed();
            }

            twoxSpeedAchieveAnimation.Play();
        }
        else if (!is2xSpeed)
        {
            isPause = true;
            panel_Store.SetActive(true);
        }
    }

    /// <summary>
    /// Counts down about ten seconds in steps of 0.1. At zero it clears is2xSpeed, resets the value
    /// and returns the snake to normal speed through Off2xSpeed.
    /// </summary>
    IEnumerator TwoXSpeedCoroutine()
    {
        while (true)
        {
            twoXSpeedFillValue -= 0.1f;

            if (twoXSpeedFillValue <= 0f)
            {
                is2xSpeed = false;
                twoXSpeedFillValue = 1f;
                StopCoroutine("TwoXSpeedCoroutine");
                SM.Off2xSpeed();
            }
            yield return new WaitForSeconds(1f);
        }
    }

    IEnumerator TwoxSpeedAnimation()
    {
        yield return new WaitForSeconds(twoxSpeedAchieveAnimation.clip.length);
    }

    /// <summary>
    /// Bomb button. It has the same checks and spawn rule as the magnet, with the prefab at x 1 and
    /// no check on the body list. isBumb stays true for one second.
    /// </summary>
    public void OnBumb()
    {
        print("OnBumb");
        SoundManager.Inst.PlayButtonAudio();
        bumbObj.GetComponent<Animation>().Play();

        if (!isBumb && PlayerPrefs.GetInt("Bumb") > 0)
        {
            isBumb = true;

            if (PlayerPrefs.GetInt("Vibration") == 0)
            {
                Handheld.Vibrate();
            }

            if (SM.transform.childCount > 0)
            {
                float spawnY = (int)SM.transform.GetChild(0).position.y + 2 + 10;
                Instantiate(BumbPrefab, new Vector3(1, spawnY, 0), Quaternion.identity, transform);
            }

            BumbAchieveAnimation.Play();
            SoundManager.Inst.BumbBlastAudio();
            PlayerPrefs.SetInt("Bumb", PlayerPrefs.GetInt("Bumb") - 1);
            BumbText.text = PlayerPrefs.GetInt("Bumb").ToString();
            StartCoroutine("BumbCoroutine");
        }
        else if (!isBumb)
        {
            isPause = true;
            panel_Store.SetActive(true);
        }
    }

    IEnumerator BumbAnimation()
    {
        yield return new WaitForSeconds(BumbAchieveAnimation.clip.length);
    }

    /// <summary>
    /// A bomb picked up during play sets the same one-second flag as the button, without spending
    /// the stored count.
    /// </summary>
    public void OnPlayAreaBumb()
    {
        isBumb = true;
        SoundManager.Inst.BumbBlastAudio();
        StartCoroutine("BumbCoroutine");
    }

    IEnumerator BumbCoroutine()
    {
        yield return new WaitForSeconds(1f);
        isBumb = false;
    }

    /// <summary>
    /// Wall breaker button. It spawns at x 2 and spends the "WallBreker" count. Like the bomb, its
    /// flag lasts one second through WallBrekerCoroutine.
    /// </summary>
    public void OnWallBreker()
    {
        SoundManager.Inst.PlayButtonAudio();
        wallBrekerObj.GetComponent<Animation>().Play();

        if (!isWallBreker && PlayerPrefs.GetInt("WallBreker") > 0)
        {

            if (PlayerPrefs.GetInt("Vibration") == 0)
            {
                Handheld.Vibrate();
            }

            isWallBreker = true;

            if (SM.transform.childCount > 0)
            {
                float spawnY = (int)SM.transform.GetChild(0).position.y + 2 + 10;
                Instantiate(wallBrekerPrefab, new Vector3(2, spawnY, 0), Quaternion.identity, transform);
            }
            wallBrekerAchieveAnimation.Play();
            PlayerPrefs.SetInt("WallBreker", PlayerPrefs.GetInt("WallBreker") - 1);
            WallBrekerText.text = PlayerPrefs.GetInt("WallBreker").ToString();
            StartCoroutine("WallBrekerCoroutine");
        }
        else if (!isWallBreker)
        {
            isPause = true;
            panel_Store.SetActive(true);
        }
    }

    /// <summary>
    /// Waits one frame, then spawns the wall breaker prefab with the same height rule the buttons
    /// use.
    /// </summary>
    IEnumerator WallBrekerAchieveCoroutine()
    {
        yield return null;
        if (SM.transform.childCount > 0)
        {
            float spawnY = (int)SM.transform.GetChild(0).position.y + 2 + 10;
            Instantiate(wallBrekerPrefab, new Vector3(2, spawnY, 0), Quaternion.identity, transform);
        }
    }

    /// <summary>
    /// A wall breaker picked up during play sets the one-second flag without spending the stored
    /// count.
    /// </summary>
    public void OnPlayAreaWallBreker()
    {
        isWallBreker = true;
        StartCoroutine("WallBrekerCoroutine");
    }

    IEnumerator WallBrekerCoroutine()
    {
        yield return new WaitForSeconds(1f);
        isWallBreker = false;
    }

    /// <summary>
    /// Opens the skin panel. If the menu script reports a pending skin notice, it records the
    /// current time through SkinStoreTimeNow.
    /// </summary>
    public void ChangeSkin()
    {
        SoundManager.Inst.PlayButtonAudio();
        panel_Skin.SetActive(true);

        if (ManuPanelScript.Inst.isSkinInformAvailable)
        {
            ManuPanelScript.Inst.SkinStoreTimeNow();
        }
    }

    public void SkinChange_BackBtn()
    {
        SoundManager.Inst.PlayButtonAudio();
        panel_Skin.SetActive(false);
    }

    /// <summary>
    /// Returns from game over to the menu. It removes every tagged gameplay and power-up object,
    /// respawns the snake, reapplies per-skin follow settings, saves the best scores, submits a
    /// leaderboard score if earned and counts one game over for ads.
    /// </summary>
    public void TabToContinue()
    {
        EnableCG(MENU_CG);
        DisableCG(GAME_CG);
        DisableCG(GAMEOVER_CG);
        panel_GameOver.SetActive(false);

        // DESTROY OBJECTS
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Box"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Snake"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("SimpleBox"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Bar"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Food"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("EnemyParticle"))
        {
            Destroy(g);
        }

        // POWERUPS
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Magnet"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Star"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("PowerBall"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Bumb"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Trio"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("WallBreker"))
        {
            Destroy(g);
        }

        isOneMoreUse = false;
        SM.isDeath = false;
        // isDeath is cleared before the new body is spawned, and the block manager then takes the
        // snake's position from that new body.
        SM.SpawnBodyParts();
        BM.SetPreviousSnakePosAfterGameover();
        speedAdded = false;
        SM.speed = 3f;

        // The skin index stored under "Skin" selects the body spacing and turn smoothing. For
        // example, skin 10 spaces parts at 0.26 with smoothing 2.5. An unknown index prints a
        // message and keeps whatever values SM already had.
        switch (PlayerPrefs.GetInt("Skin"))
        {
            case 0:
                SM.mindistance = 0.1f;
                SM.slerpSpeed = 2.5f;
                break;
            case 1:
                SM.mindistance = 0.1f;
                SM.slerpSpeed = 2.5f;
                break;
            case 2:
                SM.mindistance = 0.1f;
                SM.slerpSpeed = 2.5f;
                break;
            case 3:
                SM.mindistance = 0.1f;
                SM.slerpSpeed = 2.5f;
                break;
            case 4:
                SM.mindistance = 0.1f;
                SM.slerpSpeed = 2.5f;
                break;
            case 5:
                SM.mindistance = 0.1f;
                SM.slerpSpeed = 2.5f;
                break;
            case 6:
                SM.mindistance = 0.18f;
                SM.slerpSpeed = 2f;
                break;
            case 7:
                SM.mindistance = 0.15f;
                SM.slerpSpeed = 2f;
                break;
            case 8:
                SM.mindistance = 0.13f;
                SM.slerpSpeed = 2f;
                break;
            case 9:
                SM.mindistance = 0.1f;
                SM.slerpSpeed = 2f;
                break;
            case 10:
                SM.mindistance = 0.26f;
                SM.slerpSpeed = 2.5f;
                break;
            case 11:
                SM.mindistance = 0.1f;
                SM.slerpSpeed = 2f;
                break;
            case 12:
                SM.mindistance = 0.08f;
                SM.slerpSpeed = 2.3f;
                break;
            case 13:
                SM.mindistance = 0.08f;
                SM.slerpSpeed = 1.8f;
                break;
            case 14:
                SM.mindistance = 0.13f;
                SM.slerpSpeed = 1.6f;
                break;
            case 15:
                SM.mindistance = 0.15f;
                SM.slerpSpeed = 2.5f;
                break;
            case 16:
                SM.mindistance = 0.23f;
                SM.slerpSpeed = 2.5f;
                break;
            case 17:
                SM.mindistance = 0.15f;
                SM.slerpSpeed = 1f;
                break;
            default:
                print("Incorrect Skin Select.");
                break;
        }

        // Best scores are persisted only here. Update only raises them in memory.
        PlayerPrefs.SetInt("BESTSCORE", BESTSCOREVERSUS);
        PlayerPrefs.SetInt("BESTSCORESOLO", BESTSCORESOLO);
        // LEADERBOARD
        if (gamePlayType == GamePlayType.Versus)
        {
            // Update keeps the best score at or above SCORE, so these checks pass only when this
            // run set or tied the record. With a best of 120 and a run of 150, the best becomes
            // 150 and the score is submitted; a run of 90 is not.
            if (SCORE >= BESTSCOREVERSUS)
            {
                GPGSManager.Inst.OnAddScoreToLeaderBorad();
            }
        }
        else
        {
            if (BESTSCORESOLO == SCORE)
            {
                GPGSManager.Inst.OnAddScoreToLeaderBorad();
            }
        }


        // Stored box positions and the last snake position are cleared so the block spawner starts
        // fresh in the next run.
        BM.SimpleBoxPositions.Clear();
        BM.previousSnakePos = Vector2.zero;
        AdManager.gameoverCounter++;
    }

    /// <summary>
    /// The settings panel opens only after the button animation finishes, because of the Invoke
    /// delayed by the clip length.
    /// </summary>
    public void OnSettings()
    {
        SoundManager.Inst.PlayButtonAudio();
        settingBtnAnimation.Play();
        Invoke("SettingScreen", settingBtnAnimation.clip.length);
    }

    void SettingScreen()
    {
        panel_Settings.SetActive(true);
    }

    public void OnSeetings_BackBtn()
    {
        SoundManager.Inst.PlayButtonAudio();
        panel_Settings.SetActive(false);
    }

    public void OnPause()
    {
        SoundManager.Inst.PlayButtonAudio();
        isPause = true;
        panel_Pause.SetActive(true);
    }

    public void OnResume()
    {
        SoundManager.Inst.PlayButtonAudio();
        isPause = false;
        panel_Pause.SetActive(false);
    }

    /// <summary>
    /// Leaves a paused run for the menu. The part-count label is detached so destroying the snake
    /// does not take it along. The body list is cleared before TabToContinue respawns the snake.
    /// </summary>
    public void OnHome()
    {
        SoundManager.Inst.PlayButtonAudio();
        panel_Pause.SetActive(false);
        gameState = GameState.MENU;
        SM.isVersusPlay = false;
        SM.PartsAmountTextMesh.transform.parent = null;
        SM.BodyParts.Clear();
        isPause = false;

        TabToContinue();

        EnableCG(MENU_CG);
        DisableCG(GAME_CG);
        DisableCG(GAMEOVER_CG);
    }

    /// <summary>
    /// Opens the store from the menu. If the menu script has a pending shop notice, it records the
    /// time through ShopStoreTimeNow.
    /// </summary>
    public void OnStore()
    {
        SoundManager.Inst.PlayButtonAudio();
        panel_Store.SetActive(true);

        if (ManuPanelScript.Inst.isShopInformAvailable)
        {

            print("isShopInformAvailable");
            ManuPanelScript.Inst.ShopStoreTimeNow();
        }

    }

    /// <summary>
    /// Closing the store unpauses the game and refreshes the in-game power-up labels, since a
    /// purchase may have changed the counts.
    /// </summary>
    public void OnStore_BackBtn()
    {
        SoundManager.Inst.PlayButtonAudio();
        isPause = false;
        panel_Store.SetActive(false);
        GamePanel.Inst.UpdatePowerText();
    }

    public void ApplicationQuit_YesBtn()
    {
        SoundManager.Inst.PlayButtonAudio();
        // Quick Exit
        Application.Quit();
    }

    public void ApplicationQuit_NoBtn()
    {
        SoundManager.Inst.PlayButtonAudio();
        isPause = false;
        panel_Quit.SetActive(false);
    }

    /// <summary>
    /// The wheel opens only while the bonus is available, and opening it uses up that availability.
    /// GetPerfectClock sets the flag again within a second if the saved time still allows it.
    /// </summary>
    public void TryYourLuck_Btn()
    {
        SoundManager.Inst.PlayButtonAudio();
        if (isBonusAvailable)
        {
            isBonusAvailable = false;
            panel_FortuneWheel.SetActive(true);
        }
    }

    public void TryYourLuck_CloseBtn()
    {
        SoundManager.Inst.PlayButtonAudio();
        panel_FortuneWheel.SetActive(false);
    }

    /// <summary>
    /// Hides all three canvas groups so that only the challenge list is visible.
    /// </summary>
    public void OnChallenges()
    {
        SoundManager.Inst.PlayButtonAudio();
        DisableCG(MENU_CG);
        DisableCG(GAME_CG);
        DisableCG(GAMEOVER_CG);
        panel_Challenges.SetActive(true);

        if (ManuPanelScript.Inst.isTrophyInformAvailable)
        {
            ManuPanelScript.Inst.TrophyStoreTimeNow();
        }
    }

    /// <summary>
    /// Leaves the challenge list for the menu and clears isChallenge, so Update stops running
    /// challenge logic.
    /// </summary>
    public void OnChallenges_BackBtn()
    {
        SoundManager.Inst.PlayButtonAudio();
        EnableCG(MENU_CG);
        DisableCG(GAME_CG);
        DisableCG(GAMEOVER_CG);
        isChallenge = false;
        panel_Challenges.SetActive(false);
    }

    /// <summary>
    /// Starts the selected challenge. It resets the block timer and result flags, spawns a barrier
    /// only on a first play, switches to GAME and zeroes the score.
    /// </summary>
    public void TabToStartChallenge()
    {
        SoundManager.Inst.PlayButtonAudio();
        hailParticleSystem.SetActive(false);
        panel_StartChallenge.SetActive(false);
        panel_ChallengeGamePanel.SetActive(true);

        BlocksManager.Inst.thisTime = 0;
        isChallengeComp = false;
        isChallengeFailed = false;

        if (firstChallengePlay)
        {
            BlocksManager.Inst.SpawnBarrier();
        }

        isChallenge = true;
        BlocksManager.Inst.IsChallengeSelect();
        gameState = GameState.GAME;
        SM.isVersusPlay = true;
        SCORE = 0;

        // Challenge 7 removes all food at the start.
        if (currentChallenge == 7)
        {
            foreach (GameObject g in GameObject.FindGameObjectsWithTag("Food"))
            {
                Destroy(g);
            }
        }

        // Challenges 8 and 19 remove all food and destroy one randomly chosen stored box. Range
        // with integer bounds never returns the count itself, so the index is always valid. The
        // stored list is then emptied.
        if (currentChallenge == 8 || currentChallenge == 19)
        {
            foreach (GameObject g in GameObject.FindGameObjectsWithTag("Food"))
            {
                Destroy(g);
            }
            if (BlocksManager.Inst.boxStoreTemp.Count > 0)
            {
                int rand = UnityEngine.Random.Range(0, BlocksManager.Inst.boxStoreTemp.Count);
                Destroy(BlocksManager.Inst.boxStoreTemp[rand].gameObject);
                BlocksManager.Inst.boxStoreTemp.Clear();
            }
        }
    }

    /// <summary>
    /// Called from the challenge-over panel. It returns to the list, clears the result flags and
    /// respawns the snake for the next attempt.
    /// </summary>
    public void TabToContinueChallenge()
    {
        panel_Challenges.SetActive(true);
        panel_ChallengeOver.SetActive(false);
        isChallengeComp = false;
        isChallengeFailed = false;
        SM.SpawnBodyParts();
        BM.SetPreviousSnakePosAfterGameover();
    }

    /// <summary>
    /// Called once per qualifying block break. Starting from 3, the third call brings the counter
    /// to 0. That call ends the run through the snake's GameoverCoroutine and starts the success
    /// sequence.
    /// </summary>
    public void Challenge_1_Completed()
    {
        tenOrMoreBlockBreak--;
        challengeTxt.text = tenOrMoreBlockBreak + " Block > 10";

        if (tenOrMoreBlockBreak == 0)
        {
            isChallengeComp = true;
            SM.PartsAmountTextMesh.transform.parent = null;
            SM.StartCoroutine("GameoverCoroutine");
            StartCoroutine(ChallengeCompleteCoroutine());
        }
    }

    void Challenge_1_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    public void Challenge_2_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_2_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    public void Challenge_3_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_3_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_4_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_4_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_5_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_5_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_6_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_6_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_7_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_7_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_8_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_8_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    /// <summary>
    /// Refreshes the progress label on every call. It completes only once totalDestroyBlock reaches
    /// 15, and the 30 and 45 versions below follow the same pattern.
    /// </summary>
    public void Challenge_9_Completed()
    {
        challengeTxt.text = totalDestroyBlock + " / 15";
        if (totalDestroyBlock >= 15)
        {
            isChallengeComp = true;
            StartCoroutine(ChallengeCompleteCoroutine());
        }
    }

    void Challenge_9_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_10_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_10_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    /// <summary>
    /// Same countdown as challenge 1, using its own counter, but it does not stop the snake or
    /// detach the label first.
    /// </summary>
    public void Challenge_11_Completed()
    {
        TwentyOrMoreBlockBreak--;
        challengeTxt.text = TwentyOrMoreBlockBreak + " Block > 20";

        if (TwentyOrMoreBlockBreak == 0)
        {
            isChallengeComp = true;
            StartCoroutine(ChallengeCompleteCoroutine());
        }
    }

    void Challenge_11_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    public void Challenge_12_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_12_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    public void Challenge_13_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_13_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_14_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_14_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_15_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_15_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_16_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_16_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_17_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_17_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    public void Challenge_18_Completed()
    {
        challengeTxt.text = totalDestroyBlock + " / 30";
        if (totalDestroyBlock >= 30)
        {
            isChallengeComp = true;
            StartCoroutine(ChallengeCompleteCoroutine());
        }
    }

    void Challenge_18_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_19_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_19_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_20_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_20_Failed()
    {
        print("Challenge_20_Failed");
        StartCoroutine(ChallengeFaildCoroutine());
    }

    public void Challenge_21_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_21_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    /// <summary>
    /// Third break-count challenge, with its own counter. Like challenge 11, it starts the success
    /// sequence directly when the counter reaches 0.
    /// </summary>
    public void Challenge_22_Completed()
    {
        thirtyOrMoreBlockBreak--;
        challengeTxt.text = thirtyOrMoreBlockBreak + " Block > 30";

        if (thirtyOrMoreBlockBreak == 0)
        {
            isChallengeComp = true;
            StartCoroutine(ChallengeCompleteCoroutine());
        }
    }

    void Challenge_22_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    public void Challenge_23_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_23_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_24_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_24_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_25_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_25_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_26_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_26_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    public void Challenge_27_Completed()
    {
        challengeTxt.text = totalDestroyBlock + " / 45";
        if (totalDestroyBlock >= 45)
        {
            isChallengeComp = true;
            StartCoroutine(ChallengeCompleteCoroutine());
        }
    }

    void Challenge_27_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_28_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_28_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    void Challenge_29_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_29_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    public void Challenge_30_Completed()
    {
        StartCoroutine(ChallengeCompleteCoroutine());
    }

    void Challenge_30_Failed()
    {
        StartCoroutine(ChallengeFaildCoroutine());
    }

    /// <summary>
    /// Success sequence. It clears blocks, bars, enemies and food, shows the completed panel, saves
    /// the completion flag, then after three seconds rebuilds the snake and returns to the
    /// challenge list.
    /// </summary>
    IEnumerator ChallengeCompleteCoroutine()
    {
        SoundManager.Inst.ChallengeCompletedAudio();
        // The part-count label is detached and moved to the origin before the snake objects are
        // destroyed later in this coroutine.
        SM.PartsAmountTextMesh.transform.parent = null;
        SM.PartsAmountTextMesh.transform.position = Vector3.zero;
        // DESTROY OBJECTS
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Box"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("SimpleBox"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Bar"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Food"))
        {
            Destroy(g);
        }
        SM.speed = 3f;
        BM.SimpleBoxPositions.Clear();

        panel_ChallengeGamePanel.SetActive(false);
        panel_ChallengeCompleted.SetActive(true);
        // Challenges 5, 16 and 26 succeed with an empty body list, so there is no first part to
        // place the particle effect above.
        if (currentChallenge != 5 && currentChallenge != 16 && currentChallenge != 26)
        {
            challengeCompletedParticleSystem.transform.position = new Vector3(0, SM.BodyParts[0].transform.position.y + 5f, 0);
            challengeCompletedParticleSystem.Play();
        }
        // Saved as 1 under a key such as "Challenge_7_Completed" for challenge 7.
        PlayerPrefs.SetInt("Challenge_" + currentChallenge + "_Completed", 1);

        yield return new WaitForSeconds(3f);

        // After the delay the state becomes GAMEOVER, so Update no longer evaluates the challenge
        // while the flags are cleared.
        gameState = GameState.GAMEOVER;
        SM.isVersusPlay = false;
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Snake"))
        {
            Destroy(g);
        }
        SM.BodyParts.Clear();
        isChallengeComp = false;
        isChallengeFailed = false;
        SM.SpawnBodyParts();
        BM.SetPreviousSnakePosAfterGameover();
        panel_ChallengeCompleted.SetActive(false);
        panel_Challenges.SetActive(true);
        AdManager.gameoverCounter++;
        firstChallengePlay = true;
        isChallengeComp = false;
    }

    /// <summary>
    /// Failure sequence. It clears the level at once, then after one second removes the snake,
    /// shows the challenge-over panel and sets the state to MENU.
    /// </summary>
    IEnumerator ChallengeFaildCoroutine()
    {
        SM.PartsAmountTextMesh.transform.parent = null;
        SM.PartsAmountTextMesh.transform.position = Vector3.zero;
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Box"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("SimpleBox"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Bar"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Food"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("EnemyParticle"))
        {
            // On EnemyParticle objects only the ParticleSystem component is removed; the objects
            // themselves stay.
            Destroy(g.transform.GetComponent<ParticleSystem>());
        }
        SM.firstPart = true;
        SM.speed = 3f;
        BM.SimpleBoxPositions.Clear();
        AdManager.gameoverCounter++;
        firstChallengePlay = true;

        yield return new WaitForSeconds(1f);

        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Snake"))
        {
            Destroy(g);
        }
        SM.BodyParts.Clear();
        panel_ChallengeOver.SetActive(true);
        panel_ChallengeGamePanel.SetActive(false);
        gameState = GameState.MENU;
    }

    /// <summary>
    /// Decides whether the bonus gift is available. The saved "TICK_TIME" text is read as a
    /// DateTime binary value, and the gift is ready once four hours have passed since it. If the
    /// key is missing, the gift is available at once.
    /// </summary>
    private void GetPerfectClock()
    {
        if (PlayerPrefs.GetString("TICK_TIME", string.Empty) != string.Empty)
        {
            Int64 savedBinary = Convert.ToInt64(PlayerPrefs.GetString("TICK_TIME"));

            DateTime savedClock = DateTime.FromBinary(savedBinary);
            DateTime after4Hours = savedClock.AddHours(4);
            currentDateupdate = DateTime.Now;
            // This span is negative while the four hours are still running. For example, saved at
            // 10:00 with the time now 12:30, the target is 14:00 and the span is -1:30:00.
            TimeSpan finalTimespan = currentDateupdate.Subtract(after4Hours);
            int h = finalTimespan.Hours;

            int m = finalTimespan.Minutes;
            int s = finalTimespan.Seconds;

            // The parts of a TimeSpan share its sign, so all three being non-negative means the
            // wait is over. In the example, h is -1 and the countdown branch runs.
            if (h >= 0 && m >= 0 && s >= 0)
            {
                isBonusAvailable = true;
                nextBonusTimerText.text = string.Empty;
                giftAvailable.SetActive(true);
                giftAvailable.GetComponent<Animation>().Play();
                giftAvailableParticleSystem.SetActive(true);
            }
            else
            {
                isBonusAvailable = false;
                // Negative parts are made positive for display, so -1, -30 and 0 show as
                // "01:30:00".
                if (h < 0)
                {
                    h *= -1;
                }
                if (m < 0)
                {
                    m *= -1;
                }
                if (s < 0)
                {
                    s *= -1;
                }
                nextBonusTimerText.text = h.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");
                giftAvailable.SetActive(false);
                giftAvailableParticleSystem.SetActive(false);
            }
        }
        else
        {
            isBonusAvailable = true;
            nextBonusTimerText.text = string.Empty;
            giftAvailable.SetActive(true);
            giftAvailable.GetComponent<Animation>().Play();
            giftAvailableParticleSystem.SetActive(true);
        }
    }
}
