/*
 * Small stateless utilities for MenuClicksHandler: setting a GameObject's active flag only when it
 * differs, and switching every UIPlaySound component in an array on or off.
 */
using UnityEngine;

public class Helper{
    /// <summary>
    /// Both early returns only skip a SetActive call that would not change anything.
    /// </summary>
    public void EnableDisable( GameObject go, bool b ) {
        if ( b ) {
            if ( !go.activeSelf ) {
                go.SetActive( true );
            } else {
                return;
            }
        } else {
            if ( go.activeSelf ) {
                go.SetActive( false );
            } else {
                return;
            }
        }
    }
    /// <summary>
    /// Loops over every entry, so a null array throws and an empty one does nothing; DisableSounds
    /// works the same way.
    /// </summary>
    public void EnableSounds( UIPlaySound[] sounds ) {
        for ( int i = 0 ; i < sounds.Length ; i++ ) {
            sounds[i].enabled = true;
        }
    }
    public void DisableSounds( UIPlaySound[] sounds ) {
        for ( int i = 0 ; i < sounds.Length ; i++ ) {
            sounds[i].enabled = false;
        }
    }
}
