/*
 * Exercises the main menu and the mode and mission screens the way a player would. Each test first
 * calls Fresh, which clears the saved prefs and boots at the menu, then sends clicks and key
 * presses through Game.Do. It checks the menu handler's objects, PlayerPrefs, AudioListener.pause,
 * the loaded level, the ad count and the opened URL. The tests share the engine's static state, so
 * each one relies on Fresh running first.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Scenes;

public class MenuTests {
    [Fact]
    public void MusicSwitchFollowsTheSavedPrefAndAMissingKeyIsOff() {
        Fresh();
        var menu = Find<MenuClicksHandler>();
        // With no EnableMusic key saved, the menu must start showing music as off, with the
        // background sound inactive.
        Assert.True( menu.MusicOffGameObject.activeSelf );
        Assert.False( menu.BackgroundSound.activeSelf );
        Game.Do( "click MusicOn" );
        Assert.Equal( 1 , PlayerPrefs.GetInt( "EnableMusic" ) );
        Assert.True( menu.MusicOnGameObject.activeSelf );
        Assert.False( menu.MusicOffGameObject.activeSelf );
        Assert.True( menu.BackgroundSound.activeSelf );
        Game.Do( "click MusicOff" );
        Assert.False( menu.BackgroundSound.activeSelf );
    }

    [Fact]
    public void SoundSwitchSetsTheClickSoundsAndPausesOnlyWhenBothAreOff() {
        Fresh();
        var menu = Find<MenuClicksHandler>();
        // Fresh leaves both sound and music unset, so the listener starts paused.
        Assert.True( AudioListener.pause );
        Game.Do( "click SoundOn" );
        Assert.True( menu.SoundOnGameObject.activeSelf );
        Assert.All( menu._uiPlaySounds , s => Assert.True( s.enabled ) );
        Assert.False( AudioListener.pause );
        Game.Do( "click SoundOff" );
        // Music is turned on right after sound goes off, so the listener must stay unpaused; a
        // pause is expected only when both switches are off.
        Game.Do( "click MusicOn" );
        Assert.True( menu.SoundOffGameObject.activeSelf );
        Assert.All( menu._uiPlaySounds , s => Assert.False( s.enabled ) );
        Assert.False( AudioListener.pause );
    }

    [Fact]
    public void PlayLoadsModeSelect() {
        Fresh();
        Game.Do( "click Play" );
        Assert.Equal( 1 , Application.loadedLevel );
    }

    [Fact]
    public void EscapeAsksOnceAndQuitYesForgetsThePrefs() {
        Fresh();
        var menu = Find<MenuClicksHandler>();
        // The ad count is read first so the checks compare a difference rather than an absolute
        // count.
        int ads = Advertisement.Shown;
        Game.Do( "key Escape" );
        Game.Do( "key Escape" );
        // Two Escape presses must add only one ad, so pressing again while the quit menu is open
        // shows no second ad.
        Assert.Equal( ads + 1 , Advertisement.Shown );
        Assert.True( menu.QuitMenu.activeSelf );
        Assert.False( menu.MainMenu.activeSelf );
        Game.Do( "click QuitNo" );
        Assert.True( menu.MainMenu.activeSelf );
        Assert.False( menu.QuitMenu.activeSelf );
        // Saving GameMode just before quitting makes the check below prove that QuitYes deletes an
        // existing key.
        PlayerPrefs.SetInt( "GameMode" , 1 );
        Engine.Click( "QuitYes" );
        Assert.False( PlayerPrefs.HasKey( "GameMode" ) || PlayerPrefs.HasKey( "EnableMusic" ) || PlayerPrefs.HasKey( "EnableSounds" ) );
        Assert.True( Application.HasQuit );
    }

    [Fact]
    public void InstructionsSwapWithTheMainMenu() {
        Fresh();
        var menu = Find<MenuClicksHandler>();
        Game.Do( "click ShowInstructions" );
        Assert.True( menu.Instructions.activeSelf );
        Assert.False( menu.MainMenu.activeSelf );
        Game.Do( "click CloseInstructions" );
        Assert.False( menu.Instructions.activeSelf );
        Assert.True( menu.MainMenu.activeSelf );
    }

    [Fact]
    public void EachLinkButtonOpensItsOwnLinkAndShareReachesTheService() {
        Fresh();
        var menu = Find<MenuClicksHandler>();
        // Pairs each button name with the menu field holding its expected link, and the loop
        // checks OpenedURL after each click.
        var links = new[] { ("RateUs", menu.RateUsGameLink) , ("MoreGames", menu.MoreGamesLink) , ("GamePromo1", menu.PromoGame1) , ("GamePromo2", menu.PromoGame2) , ("GamePromo3", menu.PromoGame3) };
        foreach ( var (button, link) in links ) {
            Game.Do( "click " + button );
            Assert.Equal( link , Application.OpenedURL );
        }
        Game.Do( "click Share" );
        Assert.Equal( 1 , menu.FacebookShare.Shared );
    }

    [Fact]
    public void ModeChoiceSavesTheModeAndEscapeGoesBack() {
        Fresh();
        // Sounds are saved as on, yet once a mode is chosen the listener is expected to be paused.
        PlayerPrefs.SetInt( "EnableSounds" , 1 );
        Game.Do( "click Play" );
        var modes = Find<ModeClicksHandler>();
        int ads = Advertisement.Shown;
        Game.Do( "click ArcadeMode" );
        Assert.Equal( 1 , PlayerPrefs.GetInt( "GameMode" ) );
        Assert.Equal( ads + 1 , Advertisement.Shown );
        Assert.True( modes.LoadingSpinner.activeSelf );
        Assert.Equal( 2 , Application.loadedLevel );
        Assert.True( AudioListener.pause );
        Game.Do( "key Escape" );
        // Escape from the mission screen goes back to level 1 and shows one more ad.
        Assert.Equal( ads + 2 , Advertisement.Shown );
        Assert.Equal( 1 , Application.loadedLevel );
        Game.Do( "click TimeTrialMode" );
        Assert.Equal( 2 , PlayerPrefs.GetInt( "GameMode" ) );
    }

    [Fact]
    public void MissionButtonsUnlockBySavedKeyAndAClickPlaysThatMission() {
        Fresh();
        // Level 02 is saved with value 0, and Level 03 has no key at all. The look check shows
        // that unlocking follows whether a key exists, not its value, while Level 01 is open with
        // no key.
        PlayerPrefs.SetInt( "Level 02" , 0 );
        Game.Do( "click Play" );
        Game.Do( "click ArcadeMode" );
        var modes = Find<ModeClicksHandler>();
        Assert.Contains( "Level 01, Level 02, Level 03 (locked)" , Game.Do( "look" ) );
        // A locked mission offers no button, so Game.Do answers with this message.
        Assert.Equal( "nothing to click: Level 03" , Game.Do( "click Level 03" ) );
        int ads = Advertisement.Shown;
        Game.Do( "click Level 02" );
        Assert.Equal( ads + 1 , Advertisement.Shown );
        Assert.True( modes.LoadingSpinner.activeSelf );
        Assert.Equal( 3 , Application.loadedLevel );
        // Fresh reset LevelNumber to 1, so a value of 2 proves the click set it.
        Assert.Equal( 2 , LevelModel.LevelNumber );
    }
}
