/*
 * Drives the main menu: button handlers open links, share, switch between the menu, instructions
 * and quit panels, and toggle music and sound. Music and sound state lives in the EnableMusic and
 * EnableSounds PlayerPrefs keys. Each frame Update reads both, brings the on/off icons, background
 * sound object and UI click sounds into line, writes the value back and saves. It pauses all audio
 * only when both are off. The toggle methods do the same work immediately, and Update then keeps
 * following the key they wrote.
 */
using UnityEngine;

public class MenuClicksHandler : MonoBehaviour {
    public FacebookSharing FacebookShare;
    public GameObject MainMenu;
    public GameObject QuitMenu;
    public GameObject Instructions;
    public GameObject SoundOnGameObject;
    public GameObject SoundOffGameObject;
    public GameObject MusicOnGameObject;
    public GameObject MusicOffGameObject;
    public GameObject BackgroundSound;
    private Helper _helper;
    public UIPlaySound[] _uiPlaySounds;

    public string RateUsGameLink;
    public string MoreGamesLink;
    public string PromoGame1;
    public string PromoGame2;
    public string PromoGame3;

    private void Awake() {
        _helper = new Helper();
    }
    void Start() {

    }


    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so with no saved setting the off branch runs
    /// and stores 0. QuitYes deletes both keys, so the next launch starts the same way.
    /// </summary>
    void Update() {
        if ( PlayerPrefs.GetInt( "EnableMusic" ) == 0 ) {
            _helper.EnableDisable( MusicOnGameObject , false );
            _helper.EnableDisable( MusicOffGameObject , true );
            _helper.EnableDisable( BackgroundSound , false );
            PlayerPrefs.SetInt( "EnableMusic" , 0 );
            PlayerPrefs.Save();
        } else {
            _helper.EnableDisable( MusicOffGameObject , false );
            _helper.EnableDisable( MusicOnGameObject , true );
            _helper.EnableDisable( BackgroundSound , true );
            PlayerPrefs.SetInt( "EnableMusic" , 1 );
            PlayerPrefs.Save();
        }

        if ( PlayerPrefs.GetInt( "EnableSounds" ) == 0 ) {
            _helper.EnableDisable( SoundOnGameObject , false );
            _helper.EnableDisable( SoundOffGameObject , true );

            _helper.DisableSounds( _uiPlaySounds );



            PlayerPrefs.SetInt( "EnableSounds" , 0 );
            PlayerPrefs.Save();
        } else {
            _helper.EnableDisable( SoundOffGameObject , false );
            _helper.EnableDisable( SoundOnGameObject , true );

            _helper.EnableSounds( _uiPlaySounds );

            PlayerPrefs.SetInt( "EnableSounds" , 1 );
            PlayerPrefs.Save();
        }
        // Audio pauses only when both settings are off, whereas GameController.CheckSoundStatus
        // pauses on EnableSounds alone.
        if ( PlayerPrefs.GetInt( "EnableSounds" ) == 0 && PlayerPrefs.GetInt( "EnableMusic" ) == 0 ) {
            AudioListener.pause = true;
        }
        else {
            AudioListener.pause = false;
        }

        Debug.Log( "ES 1 : " + PlayerPrefs.GetInt( "EnableSounds" ) );

        // Acts only while the quit menu is hidden, so holding Escape neither repeats the ad nor
        // re-toggles the panels.
        if( Input.GetKeyDown(KeyCode.Escape) && !QuitMenu.activeSelf ) {
            AdsManager.Instance.ShowUnityAdmobHeyzap();
            QuitMenu.SetActive( true );
            MainMenu.SetActive( false );
        }

    }

    public void Play() {
        // Loads the next build index asynchronously.
        Application.LoadLevelAsync( Application.loadedLevel + 1 );
    }

    public void Share() {
        FacebookShare.ShareScoreOnFB();
    }
    public void MoreGames() {
        Application.OpenURL( MoreGamesLink );

    }
    public void QuitYes() {

        // Clears these keys before quitting, so the next launch reads them as missing.
        PlayerPrefs.DeleteKey( "GameMode" );
        PlayerPrefs.DeleteKey( "EnableMusic" );
        PlayerPrefs.DeleteKey( "EnableSounds" );
        Application.Quit();
    }
    public void QuitNo() {
        if ( QuitMenu.activeSelf ) {
            QuitMenu.SetActive( false );
            MainMenu.SetActive( true );
        }

    }
    public void RateUs() {
        Application.OpenURL( RateUsGameLink );
    }
    public void GamePromo1() {
        Application.OpenURL( PromoGame1 );
    }
    public void GamePromo2() {
        Application.OpenURL( PromoGame2 );
    }
    public void GamePromo3() {
        Application.OpenURL( PromoGame3 );
    }

    public void CloseInstructions() {
        if ( Instructions.activeSelf ) {
            Instructions.SetActive( false );
            MainMenu.SetActive( true );
        }
    }
    public void ShowInstructions() {
        if ( !Instructions.activeSelf ) {
            Instructions.SetActive( true );
            MainMenu.SetActive( false );
        }
    }

    /// <summary>
    /// Sets the same state as Update's music-off branch, at the moment of the click rather than on
    /// the next frame; MusicOn, SoundOff and SoundOn follow the same pattern.
    /// </summary>
    public void MusicOff() {
        _helper.EnableDisable( MusicOnGameObject , false );
        _helper.EnableDisable( MusicOffGameObject , true );
        _helper.EnableDisable( BackgroundSound , false );
        PlayerPrefs.SetInt( "EnableMusic" , 0 );
        PlayerPrefs.Save();
    }
    public void MusicOn() {
        _helper.EnableDisable( MusicOffGameObject , false );
        _helper.EnableDisable( MusicOnGameObject , true );
        _helper.EnableDisable( BackgroundSound , true );
        PlayerPrefs.SetInt( "EnableMusic" , 1 );
        PlayerPrefs.Save();
    }
    public void SoundOff() {
        _helper.EnableDisable( SoundOnGameObject , false );
        _helper.EnableDisable( SoundOffGameObject , true );
        _helper.DisableSounds( _uiPlaySounds );
        PlayerPrefs.SetInt( "EnableSounds" , 0 );
        PlayerPrefs.Save();
    }
    public void SoundOn() {
        _helper.EnableDisable( SoundOffGameObject , false );
        _helper.EnableDisable( SoundOnGameObject , true );
        _helper.EnableSounds( _uiPlaySounds );
        PlayerPrefs.SetInt( "EnableSounds" , 1 );
        PlayerPrefs.Save();
    }
}
