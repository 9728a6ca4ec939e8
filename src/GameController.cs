/*
 * Runs one arcade level. At start it has LevelController build the current mission and fills the
 * HUD through GUIController. It then takes each killed NPC through IdentifyKilledPerson, turning
 * tag and mission type into countdowns on LevelModel through LevelController. When a countdown
 * reaches zero it starts the LevelClear coroutine, which saves progress to PlayerPrefs and later
 * swaps the main panel for the clear window and freezes time; killing a hostage starts LevelFailed
 * instead. The clear, fail and pause windows also serve as state: both coroutines check which are
 * active before acting, and Update shows an ad while one is up.
 */
using AIBehavior;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GameController : MonoBehaviour {
    public enum GameMode {
        Arcade
    }
    public GameObject Player;
    public GameObject LevelClearWindow;
    public GameObject LevelFailWindow;
    public GameObject KillStats;
    public GameObject PauseWindow;
    public GameObject MainPanel;
    public TextMesh EnemiesKilled;
    public TextMesh LevelFailedText;

    private LevelController _levelController;
    private EnemySpawner _enemySpawner;
    private EnemyDeathController _enemyDeathController;
    private int _timer;
    private int _timeLeft;
    public GUIController _guiController;
    /// <summary>
    /// Set true in DeductEnemiesToKill when the last counted enemy of a mission other than
    /// NormalEnemiesToKill falls; it is never set back to false here.
    /// </summary>
    public bool IsBaseClear;
    public GameMode GamePlayMode;

    /// <summary>
    /// Static, so it keeps its value across scene reloads; InGameClicksHandler clears it before
    /// every load so the next scene can show its ad again.
    /// </summary>
    public static bool once = false;
    void Awake() {
        // LevelClear leaves Time.timeScale at 0, and timeScale is global rather than per scene, so
        // a freshly loaded level resets it here before any WaitForSeconds runs.
        Time.timeScale = 1;
        // These objects are found by tag in Awake so that they exist before Start, which depends
        // on them.
        _guiController = GameObject.FindGameObjectWithTag( "GUIController" ).GetComponent<GUIController>();
        _levelController = GameObject.FindGameObjectWithTag( "LevelController" ).GetComponent<LevelController>();
        _enemyDeathController = GameObject.FindGameObjectWithTag( "EnemyController" ).GetComponent<EnemyDeathController>();
    }
    void Start() {
        CheckSoundStatus();
        switch ( GamePlayMode ) {
            case GameMode.Arcade:
                _guiController.SetModeLabel( "Level " + _levelController.GetLevelNumber() );
                // Must run before the kill label is set, because SetCurrentLevel is what stores
                // EnemiesToKill; for example 4 normal enemies plus 2 guards gives the label "6".
                _levelController.SetCurrentLevel();
                _guiController.SetKillLable( _levelController.GetEnemiesToKill().ToString() );
                _guiController.SetMissionDescription( _levelController.GetMissionDescription() );
                break;
        }

    }
    /// <summary>
    /// Reads only EnableSounds, not EnableMusic. If the key was never saved, AudioListener.pause is
    /// left as it was.
    /// </summary>
    public void CheckSoundStatus() {
        if ( PlayerPrefs.HasKey( "EnableSounds" ) ) {
            if ( PlayerPrefs.GetInt( "EnableSounds" ) == 0 ) {
                AudioListener.pause = true;
            } else if ( PlayerPrefs.GetInt( "EnableSounds" ) == 1 )
                AudioListener.pause = false;
        }
    }
    void Update() {
        // Checked every frame; the static once flag limits the pause-window case to a single ad
        // until a scene load clears it.
        if( LevelClearWindow.activeSelf || LevelFailWindow.activeSelf || (PauseWindow.activeSelf && !once)) {
            AdsManager.Instance.ShowUnityAdmobHeyzap();
            once = true;
        }
    }
    /// <summary>
    /// Waits first only in normal-enemy missions. A level already failed or cleared saves nothing
    /// more. Progress is saved before the window check, so it is written even when the pause window
    /// is already up. For level 3 it sets "Level 03" and "Level 04" to 1 and StartLevel to 4.
    /// </summary>
    public IEnumerator LevelClear( float seconds ) {
        if ( _levelController.CheckMission() == ( int ) LevelController.MissionsClass.Missions.NormalEnemiesToKill ) {
            yield return new WaitForSeconds( seconds );
        }
        if ( LevelFailWindow.activeSelf || LevelClearWindow.activeSelf ) {
            yield break;
        }
        PlayerPrefs.SetInt( "Level 0" + _levelController.GetLevelNumber(), 1 );
        _levelController.SetLevelNumber( _levelController.GetLevelNumber() + 1 );
        PlayerPrefs.SetInt( "Level 0" + _levelController.GetLevelNumber(), 1 );
        PlayerPrefs.SetInt( "StartLevel", _levelController.GetLevelNumber() );
        if ( LevelFailWindow.activeSelf == false && PauseWindow.activeSelf == false ) {
            yield return new WaitForSeconds( 2 );
            DisableGameObject( MainPanel );
            EnableGameObject( LevelClearWindow );
            // Freezing time stops play behind the clear window; the InGameClicksHandler buttons
            // set timeScale back to 1.
            Time.timeScale = 0f;
        }

    }
    /// <summary>
    /// Always waits a fixed 2 seconds, then shows the fail window unless the clear or pause window
    /// is already up. Unlike LevelClear, it neither saves progress nor changes timeScale.
    /// </summary>
    public IEnumerator LevelFailed() {
        yield return new WaitForSeconds( 2 );

        if ( LevelClearWindow.activeSelf == false && PauseWindow.activeSelf == false ) {
            EnableGameObject( LevelFailWindow );
            DisableGameObject( MainPanel );
        }

    }
    /// <summary>
    /// Calls SetActive only when the state would change; DisableGameObject mirrors this.
    /// </summary>
    public void EnableGameObject( GameObject value ) {
        if ( value.activeSelf == false ) {
            value.SetActive( true );
        }
    }
    public void DisableGameObject( GameObject value ) {
        if ( value.activeSelf == true ) {
            value.SetActive( false );
        }
    }
    /// <summary>
    /// Reads EnemyDeathController's counters, not LevelModel's. In Arcade mode this shows kills
    /// over target, such as "3 / 10"; any other mode shows the kill count alone.
    /// </summary>
    public void EnemyKilled() {

        switch ( GamePlayMode ) {
            case GameMode.Arcade:
                _guiController.UpdateKillLabel( _enemyDeathController.KillCount + " / " + _enemyDeathController.NoOfEnemiesToKill );
                break;
            default:
                _guiController.UpdateKillLabel( _enemyDeathController.KillCount.ToString() );
                break;
        }

    }
    /// <summary>
    /// A shared countdown for building guards and, outside NormalEnemiesToKill missions, normal
    /// enemies; it starts at normal plus guard count from SetCurrentLevel. Example: 2 normal + 3
    /// guards = 5, so the fifth kill reaches 0. Once the count is 0 further kills change nothing,
    /// so LevelClear starts only once.
    /// </summary>
    private void DeductEnemiesToKill() {
        if ( _levelController.GetEnemiesToKill() > 0 ) {
            _levelController.SetEnemiesToKill( _levelController.GetEnemiesToKill() - 1 );
            _guiController.SetKillLable( _levelController.GetEnemiesToKill().ToString() );
            if ( _levelController.GetEnemiesToKill() <= 0 ) {
                if ( _levelController.CheckMission() != ( int ) LevelController.MissionsClass.Missions.NormalEnemiesToKill ) {
                    IsBaseClear = true;
                    // FindGameObjectWithTag returns a single object, so only one hostage is
                    // parented to one Base object; officer and captive missions have no hostage,
                    // so there this is skipped.
                    if ( GameObject.FindGameObjectWithTag( "Hostage" ) != null ) {
                        GameObject.FindGameObjectWithTag( "Hostage" ).transform.parent = GameObject.FindGameObjectWithTag( "Base" ).transform;
                    }
                    _guiController.ShowHostageRescueMessage();
                    StartCoroutine( LevelClear( 3 ) );
                }
            } else {
                Debug.Log( "Enemies Still remaining " + _levelController.GetEnemiesToKill() );
            }
        }
    }
    /// <summary>
    /// Dispatches on the tag of the killed NPC; tags not listed are ignored. Each counter is
    /// decremented only while above zero, so the kill that reaches zero is the only one that starts
    /// LevelClear.
    /// </summary>
    public void IdentifyKilledPerson( GameObject npc ) {
        switch ( npc.tag ) {
            case "Hostage":
                Debug.Log( "Mission Failed You Killed the Hostage " );
                // A hostage kill fails the level whatever the mission type.
                StartCoroutine( LevelFailed() );
                break;

            case "EnemyOfficer":
                if ( _levelController.CheckMission() == ( int ) LevelController.MissionsClass.Missions.OfficerToKill ) {
                    if ( _levelController.GetOfficersToKill() > 0 ) {
                        _levelController.SetOfficersToKill( _levelController.GetOfficersToKill() - 1 );
                        if ( _levelController.GetOfficersToKill() <= 0 ) {
                            // StartCoroutine runs LevelClear at once up to its first yield. In
                            // officer missions there is no initial wait, so progress is saved
                            // before the message below is shown.
                            StartCoroutine( LevelClear( 3 ) );
                            _guiController.ShowOfficerKilledMessage();
                        }
                    }

                }
                break;
            case "BuildingGaurd":
                DeductEnemiesToKill();
                break;
            case "EnemyNormal":
                // In NormalEnemiesToKill missions normal enemies count down here with their own
                // label update. In every other mission they share DeductEnemiesToKill's count with
                // guards.
                if ( _levelController.CheckMission() == ( int ) LevelController.MissionsClass.Missions.NormalEnemiesToKill ) {
                    if ( _levelController.GetEnemiesToKill() > 0 ) {
                        _levelController.SetEnemiesToKill( _levelController.GetEnemiesToKill() - 1 );
                        if ( _levelController.GetEnemiesToKill() <= 0 ) {
                            // In this mission type LevelClear first waits the 3 seconds passed
                            // here.
                            StartCoroutine( LevelClear( 3 ) );
                            _guiController.ShowBaseClearedMessage();
                        } else {
                            _guiController.SetKillLable( _levelController.GetEnemiesToKill().ToString() );
                            Debug.Log( "Enemies Still remaining " + _levelController.GetEnemiesToKill() );
                        }
                    }
                } else {
                    DeductEnemiesToKill();
                }
                break;
            case "Captive":
                // In captive missions (3) the last captive triggers an ad and clears the level.
                if ( _levelController.CheckMission() == ( int ) LevelController.MissionsClass.Missions.KillCaptives ) {
                    if ( _levelController.GetCaptivesToKill() > 0 ) {
                        _levelController.SetCaptivesToKill( _levelController.GetCaptivesToKill() - 1 );
                        if ( _levelController.GetCaptivesToKill() <= 0 ) {
                            AdsManager.Instance.ShowUnityAdmobHeyzap();
                            StartCoroutine( LevelClear( 3 ) );
                        }
                    }
                }
                break;
        }
    }
}
