/*
 * Drives the game scene through Game.Do commands and checks the objects, labels and shared statics
 * that the scripts change. Each test starts a level with Play, then uses helpers from Scenes to
 * find controllers and count live NPCs. PlayerPrefs, LevelModel and Advertisement.Shown are static
 * and outlive a single test, so ad counts are read before an action and compared after it. Level n
 * uses the mission at index n - 1 of the table built in Game.GameScene.
 */
using System.Linq;
using AIBehavior;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Scenes;

public class GameSceneTests {
    [Fact]
    public void LevelSetUpBuildsTheMission() {
        Play( 3 , sounds: 0 );
        var gui = Tagged<GUIController>( "GUIController" );
        var mission = Tagged<LevelController>( "LevelController" ).GameMissions[2];
        Assert.Equal( "Level 3" , gui.GameModeLabel.text );
        // Level 3 asks for 2 normal enemies and 2 guards, so the label starts at 4.
        Assert.Equal( "4" , gui.EnemyKilledLabel.text );
        Assert.Equal( mission.MissionDescription , gui.MissionDescription.text );
        // Only the level's own base is active; Base 01, 02 and 04 are hidden.
        Assert.Equal( new[] { "Base 03" } , GameObject.FindGameObjectsWithTag( "Base" ).Select( b => b.name ) );
        Assert.Equal( "Base 03 Sky" , RenderSettings.skybox.name );
        Assert.Equal( mission.PlayerSpawnPoint.transform.position , Find<SniperScript>().transform.position );
        var enemies = GameObject.FindGameObjectsWithTag( "EnemyNormal" );
        // Base 03 has four normal-enemy points, yet only the mission's 2 normal enemies are
        // spawned.
        Assert.Equal( 2 , enemies.Length );
        Assert.All( enemies , e => Assert.Same( mission.Waypoints.transform , e.GetComponent<PatrolState>().patrolPoints ) );
        // The guard and hostage counts follow the mission's 2 and 1, and no officer or captive is
        // spawned.
        Assert.Equal( new[] { 2 , 1 , 0 , 0 } , new[] { "BuildingGaurd" , "Hostage" , "EnemyOfficer" , "Captive" }.Select( Alive ) );
        Assert.Equal( 4 , LevelModel.Instance.EnemiesToKill );
        // This follows from the sounds: 0 passed to Play.
        Assert.True( AudioListener.pause );
    }

    [Fact]
    public void NormalEnemyKillsCountDownAndTheLastClearsTheBase() {
        var game = Play( 1 );
        Game.Do( "shoot EnemyNormal" );
        // Level 1 asks for 3 normal enemies, so one kill leaves 2 and the level is not yet clear.
        Assert.Equal( "2" , KillLabel );
        Assert.False( game.LevelClearWindow.activeSelf );
        ShootAll( "EnemyNormal" );
        Assert.True( Tagged<GUIController>( "GUIController" ).BaseCleared.activeSelf );
        Assert.True( game.LevelClearWindow.activeSelf );
    }

    [Fact]
    public void LevelClearSavesProgressAndShowsTheClearWindow() {
        var game = Play( 2 );
        ShootAll( "EnemyOfficer" );
        // Clearing level 2 unlocks Level 02 and Level 03 and saves 3 as the start level.
        Assert.Equal( new[] { 1 , 1 , 3 } , new[] { "Level 02" , "Level 03" , "StartLevel" }.Select( PlayerPrefs.GetInt ) );
        Assert.Equal( 3 , LevelModel.LevelNumber );
        Assert.True( game.LevelClearWindow.activeSelf );
        Assert.False( game.MainPanel.activeSelf );
        Assert.Equal( 0 , Time.timeScale );
        // The ad is not counted at the moment of the clear; it comes on the next frame, which look
        // runs here.
        int ads = Advertisement.Shown;
        Game.Do( "look" );
        Assert.Equal( ads + 1 , Advertisement.Shown );
        // Kills after the clear do not advance the level a second time.
        ShootAll( "EnemyNormal" );
        ShootAll( "BuildingGaurd" );
        Assert.Equal( 3 , LevelModel.LevelNumber );
    }

    [Fact]
    public void KillingAHostageFailsTheLevel() {
        var game = Play( 3 );
        Game.Do( "shoot Hostage" );
        Assert.True( game.LevelFailWindow.activeSelf );
        Assert.False( game.MainPanel.activeSelf );
        int ads = Advertisement.Shown;
        Game.Do( "look" );
        // A failed level also brings one ad, on the frame that follows it.
        Assert.Equal( ads + 1 , Advertisement.Shown );
    }

    [Fact]
    public void InGameButtonsReloadOrLeaveTheGameScene() {
        Play( 1 );
        ShootAll( "EnemyNormal" );
        // Proceed reloads the game scene at level 2 with time running again at 1.
        Game.Do( "click Proceed" );
        Assert.Equal( 3 , Application.loadedLevel );
        Assert.Equal( "Level 2" , Tagged<GUIController>( "GUIController" ).GameModeLabel.text );
        Assert.Equal( 1 , Time.timeScale );
        Game.Do( "shoot EnemyNormal" );
        // After one kill, Retry brings the kill count back to its starting 3.
        Game.Do( "click Retry" );
        Assert.Equal( "3" , KillLabel );
        // The flag and a stopped clock are set by hand so the test can check that MainMenu resets
        // both on its way to scene 2.
        GameController.once = true;
        Time.timeScale = 0;
        Game.Do( "click MainMenu" );
        Assert.Equal( 2 , Application.loadedLevel );
        Assert.False( GameController.once );
        Assert.Equal( 1 , Time.timeScale );
    }

    [Fact]
    public void ScopeOnSwapsTheViewAndOffRestoresIt() {
        Play( 1 );
        var sniper = Find<SniperScript>();
        var crosshair = sniper.UiCrossHairGameObject;
        var camera = sniper.GetComponent<vp_FPCamera>();
        Game.Do( "scope on" );
        // Scoped: the sniper crosshair texture and scale, a crosshair stopped at the shake value,
        // zero spread, a hidden gun and field of view 20.
        Assert.Same( sniper.SniperCrossHair , crosshair.GetComponent<Renderer>().material.mainTexture );
        Assert.Equal( sniper.CrossHairScale , crosshair.transform.localScale );
        Assert.True( crosshair.GetComponent<vp_UICrosshair>().ZoomStopped );
        Assert.Equal( sniper.CameraShake , crosshair.GetComponent<vp_UICrosshair>().StoppedAt );
        Assert.Equal( sniper.BulletSpreadFactor , sniper.GetComponent<vp_FPWeaponShooter>().ProjectileSpread );
        Assert.Equal( "Dummy02" , sniper.SniperGunRenderer.name );
        Assert.False( sniper.SniperGunRenderer.activeSelf );
        Assert.Equal( sniper.FieldOfViewSetting , camera.RenderingFieldOfView );
        // Unscoped: the default texture, scale 1 x 1 x 1, the gun shown again and the camera's 60.
        Game.Do( "scope off" );
        Assert.Same( sniper.DefaultCrossHair , crosshair.GetComponent<Renderer>().material.mainTexture );
        Assert.Equal( new Vector3( 1 , 1 , 1 ) , crosshair.transform.localScale );
        Assert.True( sniper.SniperGunRenderer.activeSelf );
        Assert.Equal( 60 , camera.RenderingFieldOfView );
    }

    [Fact]
    public void KillReportCountsAgainstTheRequiredKills() {
        Play( 1 );
        Game.Do( "click UpdateKillStatus" );
        // 8 is the NoOfEnemiesToKill set in GameScene.
        Assert.Equal( "1 / 8" , KillLabel );
    }

    [Fact]
    public void LevelCallsSetTheSpawnerTheBaseAndTheLevelNumber() {
        Play( 1 );
        var levels = Tagged<LevelController>( "LevelController" );
        Game.Do( "click SetEnemies" );
        Assert.True( levels.EnemySpawner.activeSelf );
        Assert.Equal( 2 , levels.EnemySpawner.GetComponent<EnemySpawner>().totalWaves );
        levels.Player.transform.position = new Vector3();
        Game.Do( "click LoadLevel" );
        Assert.Equal( levels.GameMissions[0].PlayerSpawnPoint.transform.position , levels.Player.transform.position );
        Assert.Equal( new[] { "Base 01" } , GameObject.FindGameObjectsWithTag( "Base" ).Select( b => b.name ) );
        Game.Do( "click IncrementWave" );
        Assert.Equal( 2 , LevelModel.LevelNumber );
        Game.Do( "click ResetWaveNumber" );
        Assert.Equal( 1 , LevelModel.LevelNumber );
        // Do prints the value that GetTotalTime returns, through ToString.
        Assert.Equal( "180" , Game.Do( "click GetTotalTime" ) );
    }

    [Fact]
    public void SceneStartHelpersShowAnAdClearTheFlagAndApplyTheSoundPref() {
        int ads = Advertisement.Shown;
        Fresh();
        // A fresh start shows exactly one ad.
        Assert.Equal( ads + 1 , Advertisement.Shown );
        GameController.once = true;
        Play( 1 );
        Assert.False( GameController.once );
        PlayerPrefs.SetInt( "EnableSounds" , 0 );
        // CheckSoundStatus pauses the audio when EnableSounds is 0 and unpauses it when it is 1.
        Game.Do( "click CheckSoundStatus" );
        Assert.True( AudioListener.pause );
        PlayerPrefs.SetInt( "EnableSounds" , 1 );
        Game.Do( "click CheckSoundStatus" );
        Assert.False( AudioListener.pause );
    }

    [Fact]
    public void CaptiveMissionSpawnsItsCaptivesAndTheLastOneShowsAnAdAndClearsToTheLastLevel() {
        var game = Play( 4 );
        // Only Base 04 has captive points, and mission 4 asks for 2 captives.
        Assert.Equal( 2 , Alive( "Captive" ) );
        int ads = Advertisement.Shown;
        Game.Do( "shoot Captive" );
        Assert.Equal( ads , Advertisement.Shown );
        Assert.False( game.LevelClearWindow.activeSelf );
        Game.Do( "shoot Captive" );
        // Only the second and last captive brings the ad and the clear, moving on to level 5.
        Assert.Equal( ads + 1 , Advertisement.Shown );
        Assert.True( game.LevelClearWindow.activeSelf );
        Assert.Equal( 5 , LevelModel.LevelNumber );
        Assert.Equal( 1 , PlayerPrefs.GetInt( "Level 05" ) );
    }

    [Fact]
    public void AClearAfterAHostageDiedSavesNoProgressAndShowsNoClearWindow() {
        var game = Play( 3 );
        Game.Do( "shoot Hostage" );
        ShootAll( "BuildingGaurd" );
        ShootAll( "EnemyNormal" );
        // With the hostage dead, clearing the rest saves no Level 04 key and keeps the fail window
        // up.
        Assert.False( PlayerPrefs.HasKey( "Level 04" ) );
        Assert.Equal( 3 , LevelModel.LevelNumber );
        Assert.False( game.LevelClearWindow.activeSelf );
        Assert.True( game.LevelFailWindow.activeSelf );
    }

    [Fact]
    public void OfficerMissionEnemiesCountTheSharedCounterAndTheLastOfThemClears() {
        var game = Play( 2 );
        Game.Do( "shoot EnemyOfficer" );
        // The officer count drops from 2 to 1, and a normal kill does not touch it.
        Assert.Equal( 1 , LevelModel.Instance.OfficerToKill );
        Assert.False( game.LevelClearWindow.activeSelf );
        Game.Do( "shoot EnemyNormal" );
        Assert.Equal( "2" , KillLabel );
        Assert.Equal( 1 , LevelModel.Instance.OfficerToKill );
        Assert.False( game.LevelClearWindow.activeSelf );
        ShootAll( "EnemyNormal" );
        ShootAll( "BuildingGaurd" );
        // Killing the normal enemies and the guard clears the level while one officer is still
        // alive.
        Assert.True( game.LevelClearWindow.activeSelf );
    }

    [Fact]
    public void HostageMissionLastGuardOrEnemyRescuesTheHostageAndClears() {
        var game = Play( 3 );
        ShootAll( "EnemyNormal" );
        Assert.False( game.LevelClearWindow.activeSelf );
        ShootAll( "BuildingGaurd" );
        // The rescued hostage is moved under Base 03.
        Assert.Equal( "Base 03" , GameObject.FindGameObjectWithTag( "Hostage" ).transform.parent.name );
        Assert.True( Tagged<GUIController>( "GUIController" ).HostagesRescue.activeSelf );
        Assert.True( game.LevelClearWindow.activeSelf );
    }

    [Fact]
    public void ADeathOfAnUnnamedTagChangesNothing() {
        var game = Play( 1 );
        // Made after the scene loaded, so it joins the scene list but Load never woke it; its tag
        // is Untagged.
        var stranger = new GameObject( "Stranger" );
        stranger.AddComponent<AIBehaviors>().health = 0;
        stranger.AddComponent<NPCDeathNotifier>();
        Game.Do( "look" );
        Assert.False( stranger.GetComponent<NPCDeathNotifier>().IsAlive );
        // The level 1 count stays at its starting 3.
        Assert.Equal( "3" , KillLabel );
        Assert.Equal( 3 , LevelModel.Instance.EnemiesToKill );
        Assert.False( game.LevelClearWindow.activeSelf || game.LevelFailWindow.activeSelf );
    }
}
