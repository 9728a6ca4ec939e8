/*
 * Holds level state. A lazily created single instance carries the per-level kill and rescue
 * counters and the time limit, and a static LevelNumber holds the current 1-based level. Both are
 * plain C# statics rather than scene objects, so their values persist across scene loads; that is
 * how a level number advanced by GameController.LevelClear reaches the reloaded scene.
 */
using UnityEngine;

public class LevelModel {
    private LevelModel() {
    }
    /// <summary>
    /// Created on first access to Instance and then shared by every caller.
    /// </summary>
    private static LevelModel _instance;

    public static LevelModel Instance {
        get {
            if ( _instance == null ) {
                _instance = new LevelModel();
                return _instance;
            } else {
                return _instance;
            }

        }

    }
    /// <summary>
    /// Counters start at 0. Since the instance persists, a counter that SetCurrentLevel does not
    /// reset keeps its value from the previous level.
    /// </summary>
    private int _officersToKill;
    private int _enemiesToKill;
    private int _captivesToKill;
    private int _hostagesToRescue;


    public int MaxTimeInSeconds = 180;                  // Maximum Time allowed for a Wave

    public int OfficerToKill {
        get {
            return _officersToKill;
        }
        set {
            _officersToKill = value;
        }
    }
    public int EnemiesToKill {
        get {
            return _enemiesToKill;
        }
        set {
            _enemiesToKill = value;
        }
    }
    public int CaptivesToKill {
        get {
            return _captivesToKill;
        }
        set {
            _captivesToKill = value;
        }
    }
    public int HostagesToRescue {
        get {
            return _hostagesToRescue;
        }
        set {
            _hostagesToRescue = value;
        }
    }
    /// <summary>
    /// Starts at 1. The setter stores any value below 11 as given, including 0 or negatives.
    /// </summary>
    static int _levelNumber = 1;
    public static int LevelNumber {
        get {
            return _levelNumber;
        }
        set {
            if ( value < 11 ) {
                _levelNumber = value;
            }
        }
    }
}
