using System.Linq;
using AIBehavior;
using UnityEngine;
using Xunit;

// The scenes and the engine's state are static, as in the game: one test at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>Drives the example's scenes as a player does.</summary>
static class Scenes {
    /// <summary>Starts the example at the main menu with nothing saved.</summary>
    public static void Fresh() {
        foreach ( var key in Game.PrefKeys ) {
            PlayerPrefs.DeleteKey( key );
        }
        LevelModel.LevelNumber = 1;
        Game.Boot();
    }

    /// <summary>From the menu through mode and mission choice into the level, music on.</summary>
    public static GameController Play( int level , int sounds = 1 ) {
        Fresh();
        PlayerPrefs.SetInt( "EnableMusic" , 1 );
        PlayerPrefs.SetInt( "EnableSounds" , sounds );
        PlayerPrefs.SetInt( "Level 0" + level , 1 );
        Game.Do( "click Play" );
        Game.Do( "click ArcadeMode" );
        Game.Do( "click Level 0" + level );
        return Tagged<GameController>( "GameController" );
    }

    public static T Tagged<T>( string tag ) {
        return GameObject.FindGameObjectWithTag( tag ).GetComponent<T>();
    }

    public static T Find<T>() where T : Object {
        return ( T ) Object.FindObjectOfType( typeof( T ) );
    }

    public static int Alive( string tag ) {
        return GameObject.FindGameObjectsWithTag( tag ).Count( o => o.GetComponent<AIBehaviors>().health > 0 );
    }

    public static void ShootAll( string tag ) {
        while ( Alive( tag ) > 0 ) {
            Game.Do( "shoot " + tag );
        }
    }

    public static string KillLabel => Tagged<GUIController>( "GUIController" ).EnemyKilledLabel.text;
}
