// The start: does the engine's part for the scripts in src/. It builds the four scenes in build
// order (0 main menu, 1 mode select, 2 mission select, 3 game) as their scene files would hold them:
// the real classes on GameObjects, with their tags and inspector fields wired, and blank
// placeholders for art. It loads scene 0, then reads one player action a line and runs a frame
// after each:
//   click NAME    a button: the handler it calls (Play, MusicOn, ArcadeMode, Retry, ...) or a
//                 mission button (Level 01)
//   key Escape    a key press
//   shoot TAG     kills one live NPC of that tag (EnemyNormal, EnemyOfficer, BuildingGaurd, Hostage,
//                 Captive)
//   scope on|off  the sniper scope
//   look          what the screen shows
using System;
using System.Collections.Generic;
using System.Linq;
using AIBehavior;
using UnityEngine;
using UnityEngine.Advertisements;
using Missions = LevelController.MissionsClass.Missions;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the four scenes and turns text commands into engine calls; each scene builder refills
/// Screen, so a look reports only objects of the scene loaded last.
/// </summary>
public static class Game {
    /// <summary>
    /// Look prints only those of these keys that have been set, each read as an int; the five level
    /// keys are the same strings as the mission button names built in MissionSelect.
    /// </summary>
    public static readonly string[] PrefKeys = { "GameMode" , "EnableMusic" , "EnableSounds" , "StartLevel" , "Level 01" , "Level 02" , "Level 03" , "Level 04" , "Level 05" };
    /// <summary>
    /// The NPC tags Look counts in the game scene; each is also the tag given to one prefab in
    /// GameScene, and Instantiate copies it to every clone.
    /// </summary>
    private static readonly string[] NpcTags = { "EnemyNormal" , "EnemyOfficer" , "BuildingGaurd" , "Hostage" , "Captive" };
    /// <summary>The loaded scene's panels, labels, buttons and messages that a look reports.</summary>
    private static readonly List<GameObject> Screen = new List<GameObject>();

    public static void Main() {
        Boot();
        // HasQuit is checked before each read, so once a clicked handler calls Application.Quit no
        // further line is read; end of input also stops the loop.
        for ( string line ; !Application.HasQuit && ( line = Console.ReadLine() ) != null ; ) {
            string reply = Do( line );
            // An empty reply means the action went through with nothing to report, so nothing is
            // printed.
            if ( reply != "" ) {
                Console.WriteLine( reply );
            }
        }
    }

    /// <summary>Loads the main menu and runs its first frame.</summary>
    public static void Boot() {
        // The build list is filled only once, so calling Boot again restarts at scene 0 without
        // appending the four scenes a second time; index i in the list is build index i.
        if ( Engine.Scenes.Count == 0 ) {
            Engine.Scenes.AddRange( new Action[] { MainMenu , ModeSelect , MissionSelect , GameScene } );
        }
        Engine.Load( 0 );
        // Load has already run Awake on the menu's scripts; this frame runs their Start and their
        // first Update and OnGUI.
        Engine.Frame();
    }

    /// <summary>One player action, then a frame (two when it loads a scene, so the new one starts).</summary>
    public static string Do( string line ) {
        // At most two parts, so "click Level 01" keeps "Level 01" whole as the argument; a blank
        // line gives an empty first word, which only runs a frame.
        string[] words = line.Trim().Split( ' ' , 2 );
        string what = words.Length > 1 ? words[1] : "";
        string reply = "";
        switch ( words[0] ) {
            case "click":
                object result = Engine.Click( what );
                // Click gives false when nothing took the click, and true for a void handler or a
                // button message; otherwise it gives the handler's own return value, which is
                // printed, so "click GetTotalTime" prints 180. A handler that itself returns a
                // bool is read by the same rule, and a null result counts as true.
                reply = result is bool taken ? ( taken ? "" : "nothing to click: " + what ) : result.ToString();
                break;
            case "key":
                // Only Escape is defined in KeyCode; the key stays in Engine.Keys through the
                // frame run below and is cleared at its end.
                if ( Enum.TryParse( what , out KeyCode key ) ) {
                    Engine.Keys.Add( key );
                } else {
                    reply = "no such key: " + what;
                }
                break;
            case "shoot":
                // Takes the first live NPC of that tag in scene order; the shot only sets health
                // to 0, and whatever reacts to the death does so during the frame run below.
                var target = Alive( what ).FirstOrDefault();
                if ( target == null ) {
                    reply = "no live " + what;
                } else {
                    target.health = 0;
                }
                break;
            case "scope":
                // Only the game scene has a player, so in the menus this finds nothing; objects
                // that are not active in the hierarchy are not searched either.
                var player = Object.FindObjectOfType( typeof( vp_FPPlayerEventHandler ) ) as vp_FPPlayerEventHandler;
                if ( player == null ) {
                    reply = "no scope here";
                } else {
                    // Any argument other than "on" turns the scope off.
                    player.Zoom.Active = what == "on";
                }
                break;
            case "look":
            case "":
                break;
            default:
                reply = "unknown: " + line;
                break;
        }
        // Frame reports true when it ended by loading a scene; the second frame gives the new
        // scene's scripts their Start and first Update before a look reads it.
        if ( Engine.Frame() ) {
            Engine.Frame();
        }
        return words[0] == "look" ? Look() : reply;
    }

    /// <summary>
    /// Only active objects with the tag are searched; objects without AIBehaviors are dropped, and
    /// so are the dead ones, at health 0 or below.
    /// </summary>
    private static IEnumerable<AIBehaviors> Alive( string tag ) {
        return GameObject.FindGameObjectsWithTag( tag ).Select( o => o.GetComponent<AIBehaviors>() ).Where( a => a != null && a.health > 0 );
    }

    private static string Look() {
        // OpenedURL stays null until some script opens a page.
        string link = Application.OpenedURL ?? "none";
        var lines = new List<string> {
            $"scene {Application.loadedLevel}, level {LevelModel.LevelNumber}, time scale {Time.timeScale}, audio {( AudioListener.pause ? "paused" : "on" )}, ads shown {Advertisement.Shown}, last link {link}",
            "up: " + string.Join( ", " , Screen.Where( o => o.activeInHierarchy ).Select( Shows ) ),
            "prefs: " + string.Join( ", " , PrefKeys.Where( PlayerPrefs.HasKey ).Select( k => k + " = " + PlayerPrefs.GetInt( k ) ) )
        };
        // Only the game scene builds a vp_FPCamera, so its field of view is read only there.
        if ( Application.loadedLevel == 3 ) {
            var camera = ( vp_FPCamera ) Object.FindObjectOfType( typeof( vp_FPCamera ) );
            lines.Add( "alive: " + string.Join( ", " , NpcTags.Select( t => t + " " + Alive( t ).Count() ) ) + $"; field of view {camera.RenderingFieldOfView}" );
        }
        return string.Join( "\n" , lines );
    }

    private static string Shows( GameObject o ) {
        // A TextMesh adds its text in quotes. The locked and silent marks appear only when that
        // component exists and is switched off: a missing component gives null, which is not equal
        // to false.
        string text = o.GetComponent<TextMesh>() is TextMesh label ? $" \"{label.text}\"" : "";
        string locked = o.GetComponent<UIButton>()?.isEnabled == false ? " (locked)" : "";
        string silent = o.GetComponent<UIPlaySound>()?.enabled == false ? " (silent)" : "";
        return o.name + text + locked + silent;
    }

    /// <summary>
    /// Every object made here enters the engine's scene list through the GameObject constructor,
    /// and shown adds it to Screen as well. An object that starts inactive is skipped by updates,
    /// tag searches and look until something activates it.
    /// </summary>
    private static GameObject Make( string name , GameObject parent = null , string tag = "Untagged" , bool active = true , bool shown = false ) {
        var gameObject = new GameObject( name ) { tag = tag };
        // A null parent leaves the object at the root; with a parent, the child counts as active
        // only while the parent is.
        gameObject.transform.parent = parent?.transform;
        gameObject.SetActive( active );
        if ( shown ) {
            Screen.Add( gameObject );
        }
        return gameObject;
    }

    private static TextMesh Label( string name , GameObject parent = null , bool active = true ) {
        return Make( name , parent , active: active , shown: true ).AddComponent<TextMesh>();
    }

    /// <summary>Art placeholder.</summary>
    private static Material Blank( string name ) {
        return new Material { name = name };
    }

    private static void MainMenu() {
        // Each builder clears Screen because Load has already dropped the previous scene's
        // objects.
        Screen.Clear();
        var root = Make( "UI Root" );
        root.AddComponent<ShowInterstitial>();
        var menu = root.AddComponent<MenuClicksHandler>();
        menu.FacebookShare = root.AddComponent<FacebookSharing>();
        menu.MainMenu = Make( "Main Menu" , shown: true );
        // Both start inactive, so look lists them only once a handler activates them.
        menu.QuitMenu = Make( "Quit Menu" , active: false , shown: true );
        menu.Instructions = Make( "Instructions" , active: false , shown: true );
        menu.MusicOnGameObject = Make( "Music On" , menu.MainMenu , shown: true );
        menu.MusicOffGameObject = Make( "Music Off" , menu.MainMenu , shown: true );
        menu.SoundOnGameObject = Make( "Sound On" , menu.MainMenu , shown: true );
        menu.SoundOffGameObject = Make( "Sound Off" , menu.MainMenu , shown: true );
        menu.BackgroundSound = Make( "Background Sound" , shown: true );
        // Each of the three buttons sits under Main Menu and carries a UIPlaySound, so look marks
        // it silent when that sound is switched off, and it is hidden whenever the menu panel is.
        menu._uiPlaySounds = new[] { "Play" , "Rate Us" , "More Games" }.Select( n => Make( n + " Button" , menu.MainMenu , shown: true ).AddComponent<UIPlaySound>() ).ToArray();
        menu.RateUsGameLink = "https://example.com/rate-us";
        menu.MoreGamesLink = "https://example.com/more-games";
        menu.PromoGame1 = "https://example.com/promo-1";
        menu.PromoGame2 = "https://example.com/promo-2";
        menu.PromoGame3 = "https://example.com/promo-3";
    }

    private static void ModeSelect() {
        Screen.Clear();
        // The mode screen's handler sits on a root that look lists, with the loading spinner
        // hidden at start.
        Make( "Mode Select" , shown: true ).AddComponent<ModeClicksHandler>().LoadingSpinner = Make( "Loading Spinner" , active: false , shown: true );
    }

    private static void MissionSelect() {
        Screen.Clear();
        // One ModeClicksHandler serves all five mission buttons, each holding a reference to it;
        // look does not list the root itself.
        var modes = Make( "Mission Select" ).AddComponent<ModeClicksHandler>();
        modes.LoadingSpinner = Make( "Loading Spinner" , active: false , shown: true );
        // Builds buttons Level 01 to Level 05, the same names as the level keys in PrefKeys; each
        // button's MissionSelection holds its own name and number.
        for ( int n = 1 ; n <= 5 ; n++ ) {
            var button = Make( "Level 0" + n , shown: true );
            // The UIButton lets Click refuse a disabled button, which look shows as locked.
            button.AddComponent<UIButton>();
            var mission = button.AddComponent<MissionSelection>();
            mission.ButtonName = button.name;
            mission.LevelNumber = n;
            mission._modeClicksHandler = modes;
        }
    }

    private static void GameScene() {
        Screen.Clear();
        // Each controller is tagged so that a search by tag finds it.
        var game = Make( "GameController" , tag: "GameController" );
        var controller = game.AddComponent<GameController>();
        game.AddComponent<InGameClicksHandler>();
        game.AddComponent<ResetBooleans>();
        var gui = Make( "GUIController" , tag: "GUIController" ).AddComponent<GUIController>();
        // The three labels and Kill Stats hang under Main Panel, so hiding that panel hides them
        // all.
        controller.MainPanel = Make( "Main Panel" , shown: true );
        gui.GameModeLabel = Label( "Mode Label" , controller.MainPanel );
        gui.EnemyKilledLabel = Label( "Kill Label" , controller.MainPanel );
        gui.MissionDescription = Label( "Mission Label" , controller.MainPanel );
        gui.HostagesRescue = Make( "Hostages Rescued" , active: false , shown: true );
        gui.OfficerKilled = Make( "Officer Killed" , active: false , shown: true );
        gui.BaseCleared = Make( "Base Cleared" , active: false , shown: true );
        controller.KillStats = Make( "Kill Stats" , controller.MainPanel );
        controller.EnemiesKilled = Label( "Enemies Killed" , controller.KillStats );
        // The clear, fail and pause windows start inactive and appear in look only once shown.
        controller.LevelClearWindow = Make( "Level Clear Window" , active: false , shown: true );
        controller.LevelFailWindow = Make( "Level Fail Window" , active: false , shown: true );
        controller.LevelFailedText = Label( "Level Failed Text" , controller.LevelFailWindow );
        controller.LevelFailedText.text = "Mission failed";
        controller.PauseWindow = Make( "Pause Window" , active: false , shown: true );

        var player = Make( "Player" );
        player.AddComponent<vp_FPPlayerEventHandler>();
        player.AddComponent<vp_FPCamera>();
        player.AddComponent<vp_FPWeaponShooter>();
        // Dummy02 is a child of Player; the scope test finds it as the sniper gun and checks that
        // it is hidden while scoped.
        Make( "Dummy02" , player , shown: true );
        var crosshair = Make( "Crosshair" );
        // The scope swaps the texture on this material.
        crosshair.AddComponent<Renderer>().material = Blank( "Crosshair" );
        crosshair.AddComponent<vp_UICrosshair>();
        var sniper = player.AddComponent<SniperScript>();
        sniper.DefaultCrossHair = new Texture { name = "Default Crosshair" };
        sniper.SniperCrossHair = new Texture { name = "Sniper Crosshair" };
        sniper.SniperScopeMaterial = Blank( "Sniper Scope" );
        sniper.DefaultMaterial = Blank( "Default" );
        // Scoped settings: field of view 20 against the camera's default 60, spread 0 against the
        // shooter's default 1, and scale 3 x 3 x 1 against the default 1 x 1 x 1. The tests expect
        // the crosshair to stop at the 0.5 shake.
        sniper.FieldOfViewSetting = 20;
        sniper.CameraShake = 0.5f;
        sniper.BulletSpreadFactor = 0;
        sniper.CrossHairScale = new Vector3( 3 , 3 , 1 );
        sniper.UiCrossHairGameObject = crosshair;
        controller.Player = player;

        var npcs = Make( "NPCController" , tag: "NPCController" ).AddComponent<NPCController>();
        // Each prefab is taken out of the scene list, so it is never woken or updated and is not
        // counted as alive; only the clones made from it by Instantiate enter the scene.
        npcs.EnemyNormalPrefab = Npc( "EnemyNormal" );
        npcs.EnemyOfficerPrefab = Npc( "EnemyOfficer" );
        npcs.BuildingGaurdPrefab = Npc( "BuildingGaurd" );
        npcs.HostagePrefab = Npc( "Hostage" );
        npcs.CaptivePrefab = Npc( "Captive" );
        // 8 is the total shown after the slash in the kill report, as in "1 / 8".
        Make( "EnemyController" , tag: "EnemyController" ).AddComponent<EnemyDeathController>().NoOfEnemiesToKill = 8;

        var levels = Make( "LevelController" , tag: "LevelController" ).AddComponent<LevelController>();
        levels.Player = player;
        // The spawner starts inactive; the tests expect SetEnemies to turn it on and set its wave
        // count.
        levels.EnemySpawner = Make( "Enemy Spawner" , active: false );
        levels.EnemySpawner.AddComponent<EnemySpawner>();
        levels.Base01Material = Blank( "Base 01 Sky" );
        levels.Base02Material = Blank( "Base 02 Sky" );
        levels.Base03Material = Blank( "Base 03 Sky" );
        levels.Base04Material = Blank( "Base 04 Sky" );
        // Range(1, 4) yields 1 to 4, so bases Base 01 to Base 04 stand at x = 100, 200, 300 and
        // 400.
        var sites = Enumerable.Range( 1 , 4 ).Select( Site ).ToArray();
        // Missions are indexed by level minus one, so level 3 uses GameMissions[2]. The fifth
        // entry reuses Base 01, and counts that are not passed stay 0.
        levels.GameMissions = new List<LevelController.MissionsClass> {
            Mission( sites[0] , Missions.NormalEnemiesToKill , "Clear the base of its soldiers" , 3 ),
            Mission( sites[1] , Missions.OfficerToKill , "Take out both officers" , 2 , officers: 2 , guards: 1 ),
            Mission( sites[2] , Missions.RescueHostages , "Free the hostage: kill every guard and soldier" , 2 , guards: 2 , hostages: 1 ),
            Mission( sites[3] , Missions.KillCaptives , "Leave no captive alive" , 2 , captives: 2 ),
            Mission( sites[0] , Missions.NormalEnemiesToKill , "Hold the base" , 4 )
        };
    }

    /// <summary>An NPC prefab: its AI, its patrol state and the death notifier.</summary>
    private static GameObject Npc( string tag ) {
        // The name and the tag are both the NPC tag; a clone keeps the tag, and its name gains
        // "(Clone)".
        var npc = Make( tag , tag: tag );
        npc.AddComponent<AIBehaviors>();
        npc.AddComponent<PatrolState>();
        npc.AddComponent<NPCDeathNotifier>();
        // Load wakes only the objects still in the list after the builder runs, so a prefab
        // removed here is never woken.
        return Engine.Prefab( npc );
    }

    /// <summary>Base n with its spawn point, patrol route and tagged cover points.</summary>
    private static (GameObject Base, GameObject Spawn, GameObject Route) Site( int n ) {
        // The Base tag lets a tag search list the bases; the tests expect only the current level's
        // base to stay active.
        var site = Make( "Base 0" + n , tag: "Base" );
        site.transform.position = new Vector3( 100 * n , 0 , 0 );
        // The spawn point sits 50 back on z from its base, at (200, 0, -50) for Base 02.
        var spawn = Point( "Spawn Point" , site , "Untagged" , 0 , -50 );
        var route = Make( "Waypoints" , site );
        // The three waypoints are children of Waypoints, placed from that group's own position at
        // x offsets 20, 40 and 60 and a z offset of 20.
        for ( int i = 1 ; i <= 3 ; i++ ) {
            Point( "Waypoint " + i , route , "Untagged" , 20 * i , 20 );
        }
        // Each row pairs a point tag with a count: four normal-enemy points, two officer points,
        // two guard points and one hostage point at every base, and two captive points only at
        // Base 04.
        var points = new[] { ( "EnemyNormalPostion", 4 ) , ( "EnemyOfficersPosition", 2 ) , ( "BuildingGaurdsPosition", 2 ) , ( "HostagePosition", 1 ) , ( "CaptivePosition", n == 4 ? 2 : 0 ) };
        for ( int row = 0 ; row < points.Length ; row++ ) {
            for ( int i = 1 ; i <= points[row].Item2 ; i++ ) {
                // Each point is named by its tag and number and placed 10 apart in x, with the row
                // setting z; the second officer point of Base 02 lands at (220, 0, 10).
                Point( points[row].Item1 + " " + i , site , points[row].Item1 , 10 * i , 10 * row );
            }
        }
        return (site, spawn, route);
    }

    /// <summary>
    /// Transform keeps only a world position, so the offset is added to the parent's position by
    /// hand, and y is always 0.
    /// </summary>
    private static GameObject Point( string name , GameObject parent , string tag , float x , float z ) {
        var point = Make( name , parent , tag );
        point.transform.position = new Vector3( parent.transform.position.x + x , 0 , parent.transform.position.z + z );
        return point;
    }

    /// <summary>
    /// The counts that are left out default to 0; normal is the number of normal enemies to kill.
    /// </summary>
    private static LevelController.MissionsClass Mission( (GameObject Base, GameObject Spawn, GameObject Route) site , Missions kind , string text , int normal , int officers = 0 , int guards = 0 , int hostages = 0 , int captives = 0 ) {
        return new LevelController.MissionsClass {
            Base = site.Base , PlayerSpawnPoint = site.Spawn , Waypoints = site.Route , MissionName = kind , MissionDescription = text ,
            NoOfNormalEnemiesToKill = normal , NoOfOfficersToKill = officers , NoOfBuildingGaurds = guards , NoOfHostagesToRescue = hostages , NoOfCaptivesToKill = captives
        };
    }
}
