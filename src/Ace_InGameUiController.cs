/*
 * Drives the in-game HUD and end-of-level menus from the static AceEvents and AceButton events,
 * keeping score, coins, health, crosshair, weapon-reload bars and mission progress on screen.
 * OnEnable subscribes every handler and OnDisable removes each one, so the handlers only run while
 * this component is enabled. Start reads the current mission from GameController and writes the
 * goal labels, and AddEnemyCount later fills in the progress numbers from GameController.Static's
 * counters. LateUpdate eases the displayed values toward their targets each frame and runs the
 * reload fills. Game end and mission completion both save score and coins to PlayerPrefs before
 * showing a result menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;

public class Ace_InGameUiController : MonoBehaviour
{
    // Ingame Canvas Menus

    public int IngameScoreCount;

   // ingame score count
   public GameObject HudMenu;
    /// <summary>
    /// Shown in place of GameEndMenu at game end, but only when canShowRewardAd is true at the
    /// moment the delayed callback in lateGameEnd runs.
    /// </summary>
    public GameObject watchvedio;
    //  Ingame UI Buttons getting access of
    public GameObject ResumeMenu;
    public GameObject LevelFinishMenu;
    public GameObject GameEndMenu;
    public GameObject AceelMenu;
    public GameObject HealthPickUpMenu;
    public GameObject LoadingMenu;
    public GameObject PreMissionComplete;

    // Ingame UI Texts
    public Text ScoreText;
    public Text DestroyEnemytext;
    public Text TotalEnemiestext;
    public Text CoinsText;
    public Text OutOfMissionAreaDisplaytext;
    public GameObject OutOfMissionAreaDisplay;
    /// <summary>
    /// Assigned in Start rather than OnEnable, so during this object's OnEnable it still holds null
    /// or whatever instance set it last.
    /// </summary>
    public static Ace_InGameUiController Static;
    /// <summary>
    /// Evaluated in LateUpdate with the frame's deltaTime times ten, and the result is used as the
    /// Lerp fraction that eases the score and coin counters toward their targets.
    /// </summary>
    public AnimationCurve CurveIncrement;
    int Coins;
    int Score;
    float MissionOutOfrangeTime;
    float Health;
    int destroyEnemyCount;
    int TotalEnemyCount;
    public Image TargetImage;
    public Text MissionInfo;

    public GameController Controller;
    public GameObject GamePlayControls;

    public Image HealthMainFill;
    public Image HealthSecondaryFill;

    /// <summary>
    /// Static, so it keeps its count across scene loads unless something assigns it.
    /// </summary>
    public static int BulletHitCount;

    public Text HitCounttext;
    public GameObject HitTextParent;

    /// <summary>
    /// Cleared in OnEnable and read by lateGameEnd after its delay, which picks between the reward
    /// prompt and the plain game-end menu.
    /// </summary>
    public static bool canShowRewardAd;

    public Slider heightUi;
    /// <summary>
    /// Taken from the camera found in OnEnable; pause, game end and mission finish turn it on, and
    /// resume turns it off.
    /// </summary>
    BlurOptimized blurScript;

    /// <summary>
    /// The _1 fields mirror the plain ones for the second goal of two-target missions and are only
    /// written for those missions.
    /// </summary>
    int destroyEnemyCount_1;
    int TotalEnemyCount_1;
    public Text DestroyEnemytext_1;
    public Text TotalEnemiestext_1;
    public Text MissionInfo_1;
    /// <summary>
    /// Parent of the second goal's texts; AddTotalEnemies shows it for two-target missions and
    /// hides it for single-target ones.
    /// </summary>
    public GameObject DuelTaskTextInfo;

    /// <summary>
    /// Runs before Start, so Controller is already found when Start and AddTotalEnemies read its
    /// mission.
    /// </summary>
    void OnEnable()
    {
        #region IronSourceAds
        // Reset on every enable so an earlier value can't pick the reward screen before
        // availability has been checked again.
        canShowRewardAd = false;

        #endregion 

        #region All ace events subscribe
        AceEvents.AddCoins += AddCoins;
        AceEvents.AddScore += AddScore;
        AceEvents.OnGameEnd += GameEnd;

        AceEvents.OnEnemyDestroyed += AddEnemyCount;
        AceEvents.OnPlayerHealthPickup += OnPlayerHealthPickup;

        AceEvents.OnMissionComplete += MissionComplete;

        //OutOfMission Area Displays

        Time.timeScale = 1;
        AceEvents.MissionInfoEnable += OutOfMissionAreaDisplayActive;
        AceEvents.MissionInfoDisable += OutOfMissionAreaDisplayDeActive;
        AceEvents.MisionInfoTimeSet += AddMissionOutOfRange;

        AceEvents.isEnemyOnSight += ChangeCrossHairColor;

        AceEvents.BulletsLoad += OnBulletloadTime;
        AceEvents.MissileLoad += OnMissileloadTime;

        AceEvents.OnBulletHitCount += OnBulletHitCount;

        AceButton.buttonDown += OnButtonDown;
        // Controller is used for PresentMission, while the kill counts are read from
        // GameController.Static; both point to whatever GameController instance is current.
        Controller = FindObjectOfType<GameController>();
        AceEvents.UpdateHeightUi += UpdateHeightUi;
        // Takes the first Camera FindObjectOfType returns and needs a BlurOptimized on that same
        // object, or the later blurScript.enabled calls would fail.
        blurScript = FindObjectOfType<Camera>().GetComponent<BlurOptimized>();
        // While the HUD is hidden, LateUpdate skips everything except the tap check for mission
        // completion.
        HudMenu.SetActive(false);
        #endregion
    }

    void Start()
    {
        AceelMenu.SetActive(true);
        Static = this;
        ResumeMenu.SetActive(false);
        // Sets the goal totals and labels once; AddEnemyCount later fills the matching progress
        // numbers.
        AddTotalEnemies();

        // Health is stored as a fraction, so 1 starts the health bars full.
        GameController.PlayerRemainingHealth = 1;

        // A mission value not listed here leaves MissionTargetStatus with whatever text it already
        // has.
        switch (Controller.PresentMission)
        {
            case Missions.Destroy_6_Enemies:
                MissionTargetStatus.text = "kill 6 Enemies";
                break;
            case Missions.Destroy_6_Towers:
                MissionTargetStatus.text = "Destroy 6 Towers";
                break;
            case Missions.Destroy_10_Tanker:
                MissionTargetStatus.text = "Destroy 10 Tankers";
                break;
            case Missions.Destroy_10_Tanker_And_Destroy_4_Boss:
                MissionTargetStatus.text = "Destroy 10 Tankers And_Destroy 4 Boss";
                break;
            case Missions.Destroy_10_Turrets_And_Destroy_5_Boss:
                MissionTargetStatus.text = "Destroy 10 Turrets And Destroy 5 Boss";
                break;
            case Missions.Destroy_2_Boss:
                MissionTargetStatus.text = "Destroy 2 Boss";
                break;
            case Missions.Destroy_2_Ships:
                MissionTargetStatus.text = "Destroy 2 Ships";
                break;

            case Missions.Destroy_3_Tankers_And_Destroy_3_Turrets:
                MissionTargetStatus.text = "Destroy 3 Tankers And Destroy 3 Turrets";
                break;
            case Missions.Destroy_5_Ships_And_Destroy_3_Boss:
                MissionTargetStatus.text = "Destroy 5 Ships And Destroy 3 Boss";
                break;
            case Missions.Destroy_5_Turrets_And_Destroy_5_Ships:
                MissionTargetStatus.text = "Destroy 5 Turrets And Destroy 5 Ships";
                break;
            case Missions.Destroy_6_Tanker:
                MissionTargetStatus.text = "Destroy 6 Tankes";
                break;
            case Missions.Destroy_6_Turrets:
                MissionTargetStatus.text = "Destroy 6 Turrets";
                break;
            case Missions.Destroy_8_Turrets:
                MissionTargetStatus.text = "Destroy 8 Turrets";
                break;
            case Missions.Detect_2_Areas:
                MissionTargetStatus.text = "Detect 2 Areas";
                break;
            case Missions.Destroy_3_Tankers_And_Destroy_4_Ships:
                MissionTargetStatus.text = "Destroy 3 Tankers And Destroy 4 Ships";
                break;
        }
    }
    void OnDisable()
    {
        AceEvents.AddScore -= AddScore;
        AceEvents.AddCoins -= AddCoins;
        AceEvents.OnGameEnd -= GameEnd;
        AceEvents.OnEnemyDestroyed -= AddEnemyCount;
        AceEvents.BulletsLoad -= OnBulletloadTime;
        AceEvents.MissileLoad -= OnMissileloadTime;
        AceEvents.OnBulletHitCount -= OnBulletHitCount;
        AceEvents.UpdateHeightUi -= UpdateHeightUi;
        AceEvents.OnPlayerHealthPickup -= OnPlayerHealthPickup;
        AceEvents.OnMissionComplete -= MissionComplete;

        //OutOfMission Area Displays
        AceEvents.MissionInfoEnable -= OutOfMissionAreaDisplayActive;
        AceEvents.MissionInfoDisable -= OutOfMissionAreaDisplayDeActive;
        AceEvents.MisionInfoTimeSet -= AddMissionOutOfRange;

        AceEvents.isEnemyOnSight -= ChangeCrossHairColor;


        AceButton.buttonDown -= OnButtonDown;
    }

    /// <summary>
    /// Shows the pickup notice and hides it again through a callback scheduled with
    /// AceHelper.waitThenCallback.
    /// </summary>
    public void OnPlayerHealthPickup(object obj, System.EventArgs args)
    {
        HealthPickUpMenu.SetActive(true);
        StartCoroutine(AceHelper.waitThenCallback(4, () => HealthPickUpMenu.SetActive(false)));
    }
    #region New Height
    public void UpdateHeightUi(object obj, System.EventArgs args)
    {
        // The sender must be a boxed float; any other type throws InvalidCastException when
        // unboxed.
        float height = (float)obj;

        // Whatever Remap returns, the clamp keeps the slider inside 0.089 to 0.938, so the marker
        // never reaches the slider's very ends.
        heightUi.value = Mathf.Clamp(height.Remap(2, -2, 0.089f, 0.938f), 0.089f, 0.938f);
    }

    #endregion 
    public void AddScore(object obj, System.EventArgs args)
    {
        // The event value is unboxed as an int and scaled by 100, so an event carrying 3 adds 300
        // to the score.
        IngameScoreCount = IngameScoreCount + (((int)obj)* 100);
        if (AceEvents.AceTweenCall != null)
            AceEvents.AceTweenCall("ScorePunch", null);
    }
    void AddCoins(object obj, System.EventArgs args)
    {
        // Same scaling as the score: an event carrying 2 adds 200 coins, and LateUpdate animates
        // the coin text toward the new total.
        Coins = Coins + (((int)obj) * 100);
        if (AceEvents.AceTweenCall != null)
            AceEvents.AceTweenCall("CoinPunch", null);
    }

    /// <summary>
    /// Stores the countdown sent with the event and shows it rounded; Mathf.RoundToInt turns 4.6
    /// into 5.
    /// </summary>
    void AddMissionOutOfRange(object obj, System.EventArgs args)
    {
        MissionOutOfrangeTime = (float)obj;
        if (OutOfMissionAreaDisplaytext != null)
        {
            OutOfMissionAreaDisplaytext.text = "Time       " + Mathf.RoundToInt(MissionOutOfrangeTime).ToString();
        }
    }
    /// <summary>
    /// Ignores the event value and reads GameController.Static's counters instead, so the numbers
    /// shown are whatever those counters hold at the moment the event is raised.
    /// </summary>
    void AddEnemyCount(object Obj, System.EventArgs args)
    {
        // Detect_2_Areas is refreshed through this same enemy-destroyed event, so its count on
        // screen changes only when that event fires.
        switch (Controller.PresentMission)
        {
            case Missions.Destroy_6_Enemies:
                // The total is rebuilt from four counters and written back to the controller;
                // bosses are left out, so 2 tankers, 1 turret, 0 towers and 3 ships give 6.
                GameController.Static.DestroyedEnemiesCount = GameController.Static.DestroyedTankerCount + GameController.Static.DestroyedTurretCount
                    + GameController.Static.DestroyedTowerCount + GameController.Static.DestroyedShipCount;
                destroyEnemyCount = GameController.Static.DestroyedEnemiesCount;
                DestroyEnemytext.text = "" + destroyEnemyCount;
                break;
            case Missions.Destroy_6_Towers:
                destroyEnemyCount = GameController.Static.DestroyedTowerCount;
                DestroyEnemytext.text = "" + destroyEnemyCount;
                break;
            case Missions.Destroy_6_Turrets:
                destroyEnemyCount = GameController.Static.DestroyedTurretCount;
                DestroyEnemytext.text = "" + destroyEnemyCount;
                break;
            case Missions.Destroy_2_Boss:
                destroyEnemyCount = GameController.Static.DestroyedBossCount;
                DestroyEnemytext.text = "" + destroyEnemyCount;
                break;
            case Missions.Destroy_2_Ships:
                destroyEnemyCount = GameController.Static.DestroyedShipCount;
                DestroyEnemytext.text = "" + destroyEnemyCount;
                break;
            case Missions.Detect_2_Areas:
                destroyEnemyCount = GameController.Static.DetectAreaCount;
                DestroyEnemytext.text = "" + destroyEnemyCount;
                break;
            case Missions.Destroy_6_Tanker:
                destroyEnemyCount = GameController.Static.DestroyedTankerCount;
                DestroyEnemytext.text = "" + destroyEnemyCount;
                break;
            case Missions.Destroy_8_Turrets:
                destroyEnemyCount = GameController.Static.DestroyedTurretCount;
                DestroyEnemytext.text = "" + destroyEnemyCount;
                break;
            case Missions.Destroy_10_Tanker:
                destroyEnemyCount = GameController.Static.DestroyedTankerCount;
                DestroyEnemytext.text = "" + destroyEnemyCount;
                break;
            // Two-target missions put the first counter in the main text and the second in the _1
            // text, in the order the mission name lists them.
            case Missions.Destroy_3_Tankers_And_Destroy_3_Turrets:
                {
                    destroyEnemyCount = GameController.Static.DestroyedTankerCount;
                    destroyEnemyCount_1 = GameController.Static.DestroyedTurretCount;

                    DestroyEnemytext.text = "" + GameController.Static.DestroyedTankerCount;
                    DestroyEnemytext_1.text = "" + GameController.Static.DestroyedTurretCount;
                }
                break;
            case Missions.Destroy_3_Tankers_And_Destroy_4_Ships:
                {
                    destroyEnemyCount = GameController.Static.DestroyedTankerCount;
                    destroyEnemyCount_1 = GameController.Static.DestroyedShipCount;
                    DestroyEnemytext.text = "" + GameController.Static.DestroyedTankerCount;
                    DestroyEnemytext_1.text = "" + GameController.Static.DestroyedShipCount;
                }
                break;
            case Missions.Destroy_5_Turrets_And_Destroy_5_Ships:
                {
                    destroyEnemyCount = GameController.Static.DestroyedTurretCount;
                    destroyEnemyCount_1 = GameController.Static.DestroyedShipCount;
                    DestroyEnemytext.text = "" + GameController.Static.DestroyedTurretCount;
                    DestroyEnemytext_1.text = "" + GameController.Static.DestroyedShipCount;
                }
                break;
            case Missions.Destroy_5_Ships_And_Destroy_3_Boss:
                {
                    destroyEnemyCount = GameController.Static.DestroyedShipCount;
                    destroyEnemyCount_1 = GameController.Static.DestroyedBossCount;
                    DestroyEnemytext.text = "" + GameController.Static.DestroyedShipCount;
                    DestroyEnemytext_1.text = "" + GameController.Static.DestroyedBossCount;
                }
                break;
            case Missions.Destroy_10_Tanker_And_Destroy_4_Boss:
                {
                    destroyEnemyCount = GameController.Static.DestroyedTankerCount;
                    destroyEnemyCount_1 = GameController.Static.DestroyedBossCount;
                    DestroyEnemytext.text = "" + GameController.Static.DestroyedTankerCount;
                    DestroyEnemytext_1.text = "" + GameController.Static.DestroyedBossCount;
                }
                break;
            case Missions.Destroy_10_Turrets_And_Destroy_5_Boss:
                {
                    destroyEnemyCount = GameController.Static.DestroyedTurretCount;
                    destroyEnemyCount_1 = GameController.Static.DestroyedBossCount;
                    DestroyEnemytext.text = "" + GameController.Static.DestroyedTurretCount;
                    DestroyEnemytext_1.text = "" + GameController.Static.DestroyedBossCount;
                }
                break;
        }
    }

    /// <summary>
    /// Goal totals are fixed here per mission rather than read from GameController; the label text
    /// is " / " plus the total, so 6 shows as " / 6".
    /// </summary>
    void AddTotalEnemies()
    {
        switch (Controller.PresentMission)
        {
            case Missions.Destroy_6_Enemies:
                MissionInfo.text = "Destroy Enemies";
                TotalEnemyCount = 6;
                TotalEnemiestext.text = " / " + TotalEnemyCount;
                // Single-target missions hide the second row so leftover texts from its layout
                // stay off screen.
                DuelTaskTextInfo.SetActive(false);
                break;
            case Missions.Destroy_6_Towers:
                MissionInfo.text = "Destroy Towers";
                TotalEnemyCount = 6;
                TotalEnemiestext.text = " / " + TotalEnemyCount;
                DuelTaskTextInfo.SetActive(false);
                break;
            case Missions.Destroy_6_Turrets:
                MissionInfo.text = "Destroy Turrets";
                TotalEnemyCount = 6;
                TotalEnemiestext.text = " / " + TotalEnemyCount;
                DuelTaskTextInfo.SetActive(false);
                break;
            case Missions.Destroy_2_Boss:
                TotalEnemyCount = 2;
                MissionInfo.text = "Destroy Boss";
                TotalEnemiestext.text = " / " + TotalEnemyCount;
                DuelTaskTextInfo.SetActive(false);
                break;
            case Missions.Destroy_2_Ships:
                TotalEnemyCount = 2;
                MissionInfo.text = "Destroy Ships";
                TotalEnemiestext.text = " / " + TotalEnemyCount;
                DuelTaskTextInfo.SetActive(false);

                break;
            case Missions.Detect_2_Areas:
                MissionInfo.text = "Detect Areas";
                TotalEnemyCount = 2;
                TotalEnemiestext.text = " / " + TotalEnemyCount;
                DuelTaskTextInfo.SetActive(false);
                break;
            case Missions.Destroy_6_Tanker:
                TotalEnemyCount = 6;
                MissionInfo.text = "Destroy Tanker";
                TotalEnemiestext.text = " / " + TotalEnemyCount;
                DuelTaskTextInfo.SetActive(false);
                break;
            case Missions.Destroy_8_Turrets:
                MissionInfo.text = "Destroy Turrets";
                TotalEnemyCount = 8;
                TotalEnemiestext.text = " / " + TotalEnemyCount;
                DuelTaskTextInfo.SetActive(false);
                break;
            case Missions.Destroy_10_Tanker:
                TotalEnemyCount = 10;
                MissionInfo.text = "Destroy Tanker";
                TotalEnemiestext.text = " / " + TotalEnemyCount;
                DuelTaskTextInfo.SetActive(false);
                break;
            case Missions.Destroy_3_Tankers_And_Destroy_3_Turrets:
                {
                    TotalEnemyCount = 3;
                    TotalEnemyCount_1 = 3;
                    MissionInfo.text = "Destroy Tanker";
                    MissionInfo_1.text = "Destroy Turrets";
                    TotalEnemiestext.text = " / " + TotalEnemyCount;
                    TotalEnemiestext_1.text = " / " + TotalEnemyCount_1;
                    // Two-target missions show the second row that carries MissionInfo_1 and the
                    // _1 counters.
                    DuelTaskTextInfo.SetActive(true);
                }
                break;



            case Missions.Destroy_3_Tankers_And_Destroy_4_Ships:
                {
                    TotalEnemyCount = 3;
                    TotalEnemyCount_1 = 4;
                    MissionInfo.text = "Destroy Tanker";
                    MissionInfo_1.text = "Destroy Ships";
                    TotalEnemiestext.text = " / " + TotalEnemyCount;
                    TotalEnemiestext_1.text = " / " + TotalEnemyCount_1;
                    DuelTaskTextInfo.SetActive(true);
                }
                break;
            case Missions.Destroy_5_Turrets_And_Destroy_5_Ships:
                {
                    TotalEnemyCount = 5;
                    TotalEnemyCount_1 = 5;
                    MissionInfo.text = "Destroy Turrets";
                    MissionInfo_1.text = "Destroy Ships";
                    TotalEnemiestext.text = " / " + TotalEnemyCount;
                    TotalEnemiestext_1.text = " / " + TotalEnemyCount_1;
                    DuelTaskTextInfo.SetActive(true);
                }
                break;

            case Missions.Destroy_5_Ships_And_Destroy_3_Boss:
                {
                    TotalEnemyCount = 5;
                    TotalEnemyCount_1 = 3;
                    MissionInfo.text = "Destroy Ships";
                    MissionInfo_1.text = "Destroy Boss";
                    TotalEnemiestext.text = " / " + TotalEnemyCount;
                    TotalEnemiestext_1.text = " / " + TotalEnemyCount_1;
                    DuelTaskTextInfo.SetActive(true);
                }
                break;
            case Missions.Destroy_10_Tanker_And_Destroy_4_Boss:
                {
                    TotalEnemyCount = 10;
                    TotalEnemyCount_1 = 4;
                    MissionInfo.text = "Destroy Tanks";
                    MissionInfo_1.text = "Destroy_Boss";
                    TotalEnemiestext.text = " / " + TotalEnemyCount;
                    TotalEnemiestext_1.text = " / " + TotalEnemyCount_1;
                    DuelTaskTextInfo.SetActive(true);
                }
                break;
            case Missions.Destroy_10_Turrets_And_Destroy_5_Boss:
                {
                    TotalEnemyCount = 10;
                    TotalEnemyCount_1 = 5;
                    MissionInfo.text = "Destroy Turrets";
                    MissionInfo_1.text = "Destroy Boss";
                    TotalEnemiestext.text = " / " + TotalEnemyCount;
                    TotalEnemiestext_1.text = " / " + TotalEnemyCount_1;
                    DuelTaskTextInfo.SetActive(true);
                }
                break;
        }
    }
    /// <summary>
    /// These start at 1 but are reset to 0 at the end of every LateUpdate pass, so after the first
    /// frame the curve is evaluated at just deltaTime times ten.
    /// </summary>
    float scoreIncrment = 1;
    float coinsIncrment = 1;
    float destroyenemycountIncrment = 1;
    float totalenemycountIncrment = 1;

    /// <summary>
    /// Float shadows of the score and coins that LateUpdate moves toward the real values and rounds
    /// for display.
    /// </summary>
    float tempScore;
    float tempcoincount;
    float tempdestroyEnemyCount;
    float tempTotalEneies;

    public Image bulletfirefillimage;
    public Image Missilefirefillimage;

    /// <summary>
    /// Static so other scripts can read them; note that bulletsLoaded is true once the bar is full,
    /// while isMissileLoaded is true while the bar is refilling from empty.
    /// </summary>
    public static bool bulletsLoaded;
    public static bool isMissileLoaded;

    /// <summary>
    /// Added to the fill once per frame, not scaled by time, so a value of 0.01 refills an empty
    /// bar in 100 frames at any frame rate.
    /// </summary>
    public float BulletReloadSpeed;
    public float MissileReloadSpeed;

    public Text MissileCountText;

    public Text MissionTargetStatus;

    /// <summary>
    /// Runs the tap check first so mission completion can be confirmed even though the HUD is
    /// hidden at that point.
    /// </summary>
    void LateUpdate()
    {
        // On touch devices Unity by default reports the first touch as Mouse0, so a tap also
        // completes.
        if (TouchToComplete && Input.GetKeyDown(KeyCode.Mouse0))
        {
            AfterPreMissionCompleted();
        }
        // Everything below only animates the HUD, so it stops while the HUD is off.
        if (!HudMenu.activeSelf)
            return;

        if(HealthSecondaryFill.fillAmount != GameController.PlayerRemainingHealth)
        {
            // The main bar closes 80% of the gap each frame and the secondary one 3%, so a drop
            // from 1 to 0.5 gives 0.6 and 0.985 after one frame and the secondary bar trails
            // behind.
            HealthMainFill.fillAmount = Mathf.Lerp(HealthMainFill.fillAmount, GameController.PlayerRemainingHealth, 0.8f);
            HealthSecondaryFill.fillAmount = Mathf.Lerp(HealthSecondaryFill.fillAmount, GameController.PlayerRemainingHealth, 0.03f);
        }

        //Score Update
        if (tempScore < IngameScoreCount)
        {
            // At 60 fps the curve is evaluated near 0.167 each frame, and the Lerp moves tempScore
            // by that curve value's share of the gap.
            scoreIncrment = scoreIncrment + Time.deltaTime * 10;
            tempScore = Mathf.Lerp(tempScore, IngameScoreCount, CurveIncrement.Evaluate(scoreIncrment));
            if (ScoreText != null)
            {
                ScoreText.text = "" + Mathf.RoundToInt(tempScore);
            }

        }
        // The reset keeps the curve input from building up over frames, so the easing fraction
        // depends only on the current frame time.
        scoreIncrment = 0;
        ///Coin Update
        if (tempcoincount < Coins)
        {
            coinsIncrment = coinsIncrment + Time.deltaTime * 10;
            tempcoincount = Mathf.Lerp(tempcoincount, Coins, CurveIncrement.Evaluate(coinsIncrment));
            if (CoinsText != null)
            {
                CoinsText.text = "" + Mathf.RoundToInt(tempcoincount);
            }
        }
        coinsIncrment = 0;

        // Eases the crosshair 10% of the way toward Maintarget per frame; Maintarget is 0 until
        // the first isEnemyOnSight event, so the crosshair shrinks toward zero scale until then.
        TargetImage.rectTransform.localScale = Vector3.Lerp(TargetImage.rectTransform.localScale, Vector3.one * Maintarget, 0.1f);//Machine Gun Loading
        // Only the exact ends change the flag, so after the bar is emptied it must refill all the
        // way to 1 before bullets count as loaded again; Image.fillAmount is clamped to 0..1, so
        // these ends are reached exactly.
        if (bulletfirefillimage.fillAmount == 0)
        {
            bulletsLoaded = false;
        }
        else if (bulletfirefillimage.fillAmount == 1)
        {
            bulletsLoaded = true;
        }

        // Refilling runs only while unloaded, so a partly drained but still loaded bar stays where
        // firing left it.
        if (bulletsLoaded == false)
        {
            bulletfirefillimage.fillAmount += BulletReloadSpeed;
        }


        //Misssile reloading
        if (Missilefirefillimage.fillAmount == 0)
        {
            // Here the sense is reversed: an empty bar sets the flag true and starts the refill,
            // and a full bar sets it false and stops it.
            isMissileLoaded = true;
        }
        else if (Missilefirefillimage.fillAmount == 1)
        {
            isMissileLoaded = false;
        }
        if (isMissileLoaded == true)
        {
            Missilefirefillimage.fillAmount += MissileReloadSpeed;
        }
    }
    /// <summary>
    /// Target crosshair scale that LateUpdate eases toward, set to the min or max below by
    /// ChangeCrossHairColor.
    /// </summary>
    float Maintarget;
    float targetImageScaleMin = .6f;
    float targetimageScaleMax = .8f;

    void OutOfMissionAreaDisplayActive(object Obj, System.EventArgs args)
    {
        OutOfMissionAreaDisplay.SetActive(true);
    }
    void OutOfMissionAreaDisplayDeActive(object Obj, System.EventArgs args)
    {
        OutOfMissionAreaDisplay.SetActive(false);
    }

    #region Bullet Hit Count And Enemy CrossHair
    /// <summary>
    /// The event value must be a boxed bool; true turns the crosshair half-transparent red at the
    /// larger scale, false half-transparent black at the smaller one.
    /// </summary>
    void ChangeCrossHairColor(object Obj, System.EventArgs args)
    {
        bool isenemy = (bool)Obj;
        if (isenemy)
        {
            // Subtracting only alpha turns opaque red (1,0,0,1) into (1,0,0,0.5).
            TargetImage.color = Color.red - new Color(0, 0, 0, 0.5f);
            Maintarget = targetimageScaleMax;
        }
        else
        {
            TargetImage.color = Color.black - new Color(0, 0, 0, 0.5f);
            Maintarget = targetImageScaleMin;
        }
    }
    #endregion

    public void GameEnd(object obj, System.EventArgs args)
    {
        // Invoke uses scaled time, so the one-second delay only elapses while Time.timeScale is
        // above zero.
        Invoke("lateGameEnd", 1);
    }
    /// <summary>
    /// Stops the loops and saves before any menu appears, so the stored values are written even if
    /// the player leaves from the result screen.
    /// </summary>
    void lateGameEnd()
    {
        AceEvents.stoploopsounds("BG_MUSIC", null);
        AceEvents.stoploopsounds("GunLoop", null);
        SaveScoreAndCoins();
        HudMenu.SetActive(false);
        // Asks listeners about a reward video; any answer that sets canShowRewardAd has until the
        // delayed callback below runs.
        if (AceEvents.CheckIfVideoAvailable != null)
        {
          AceEvents.CheckIfVideoAvailable(null, null);
        }

        // Chooses between the reward prompt and the game-end menu only after the delay, reading
        // canShowRewardAd at that time.
        StartCoroutine(AceHelper.waitThenCallback(2, () =>
        {
            if (canShowRewardAd)
            {
                watchvedio.SetActive(true);
            }
            else
            {
                GameEndMenu.SetActive(true);
            }
        }));
         // The blur is turned on straight away, before either menu is shown by the callback.
         blurScript.enabled = true;
    }

    /// <summary>
    /// Doesn't finish the level itself; it shows the intermediate panel and arms TouchToComplete,
    /// and the next click seen in LateUpdate calls AfterPreMissionCompleted.
    /// </summary>
    public void MissionComplete(object obj, System.EventArgs args)
    {
        AceEvents.stoploopsounds("GunLoop", null);
        TouchToComplete = true;
        PreMissionComplete.SetActive(true);
    }
    /// <summary>
    /// Set by MissionComplete and cleared by AfterPreMissionCompleted so one click finishes the
    /// level only once.
    /// </summary>
    bool TouchToComplete;
    void AfterPreMissionCompleted()
    {
        // Clearing the flag first stops later clicks from running the finish steps again.
        TouchToComplete = false;
        PreMissionComplete.SetActive(false);
        // Hides the game-end menu as well, so only the level-finish menu is left showing.
        GameEndMenu.SetActive(false);
        blurScript.enabled = true;
        SaveScoreAndCoins();
        HudMenu.SetActive(false);
        LevelFinishMenu.SetActive(true);
        AceEvents.stoploopsounds("GunLoop", null);
        AceEvents.stoploopsounds("BG_MUSIC", null);
    }
    /// <summary>
    /// Overwrites both keys with this run's totals rather than adding to stored values.
    /// </summary>
    void SaveScoreAndCoins()
    {
        PlayerPrefs.SetInt("CollectedCoins", Coins);
        PlayerPrefs.SetInt("InGameScore", IngameScoreCount);
    }
    float BulletFillTime;
    float MissileFillTime;

    /// <summary>
    /// Each shot's event value, a boxed float, is taken off the bullet bar; the clamp in Image
    /// stops it at 0, and reaching 0 starts the refill in LateUpdate.
    /// </summary>
    void OnBulletloadTime(object obj, System.EventArgs args)
    {
        BulletFillTime = (float)obj;
        bulletfirefillimage.fillAmount -= BulletFillTime;
    }

    /// <summary>
    /// Takes the sent amount off the missile bar and refreshes the missile count text in the same
    /// step.
    /// </summary>
    void OnMissileloadTime(object obj, System.EventArgs args)
    {
        MissileFillTime = (float)obj;
        Missilefirefillimage.fillAmount -= MissileFillTime;
        MissileCountText.text = "" + NumberOfMissiles;
    }

    void OnMisssileCount()
    {
        MissileCountText.text = "" + NumberOfMissiles;
    }

    /// <summary>
    /// Hidden from the Inspector, so it starts at 100 unless code assigns it.
    /// </summary>
    [HideInInspector]
    public int NumberOfMissiles = 100;
    /// <summary>
    /// Each hit increments the static counter, shows it and turns on the hit display.
    /// </summary>
    void OnBulletHitCount(object obj, System.EventArgs args)
    {
        BulletHitCount++;
        HitCounttext.text = "" + BulletHitCount;
        HitTextParent.SetActive(true);
    }
    /// <summary>
    /// Matches on substrings of the sender's ToString, case-sensitive and in order, so a name
    /// containing "pause" is handled as pause even if it also contains another keyword.
    /// </summary>
    void OnButtonDown(object obj , System.EventArgs args)
    {
        string name = obj.ToString();
        if(name.Contains("pause"))
        {
            blurScript.enabled = true;
            AceEvents.stoploopsounds("BG_MUSIC", null);
        }
        else if(name.Contains("Resume"))
        {
            blurScript.enabled = false;
            AceEvents.playloopsounds("BG_MUSIC", null);
        }
        else if(name.Contains("retry") || name.Contains("Retry"))
        {
            // Retry and home store a scene name under LoadLevel, while NextLevel stores a build
            // index as text, so whatever reads the key has to accept both forms.
            PlayerPrefs.SetString("LoadLevel", SceneManager.GetActiveScene().name);
            GameEndMenu.SetActive(false);
            LevelFinishMenu.SetActive(false);
            ResumeMenu.SetActive(false);
            LoadingMenu.SetActive(true);
        }
        else if (name.Contains("home"))
        {
            PlayerPrefs.SetString("LoadLevel", "MainMenu");
            GameEndMenu.SetActive(false);
            LevelFinishMenu.SetActive(false);
            ResumeMenu.SetActive(false);
            LoadingMenu.SetActive(true);
        }
        else if(name.Contains("NextLevel"))
        {
            // The next level is the active scene's build index plus one, so from index 3 the
            // stored value is "4".
            PlayerPrefs.SetString("LoadLevel", (SceneManager.GetActiveScene().buildIndex + 1).ToString());
            GameEndMenu.SetActive(false);
            LevelFinishMenu.SetActive(false);
            ResumeMenu.SetActive(false);
            LoadingMenu.SetActive(true);
        }
    }
}
