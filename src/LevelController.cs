/*
 * Builds the current level from the inspector-filled GameMissions list, indexed by the 1-based
 * static LevelModel.LevelNumber, and fronts the LevelModel counters that GameController counts
 * down. SetCurrentLevel keeps the chosen base and destroys the others, sets the skybox and moves
 * the player to the spawn point. It then spawns NPCController prefabs at tagged position markers
 * under that base and stores the kill targets. Awake fills Bases and the controller references
 * that the spawn methods use, so it must run before SetCurrentLevel.
 */
using AIBehavior;
using UnityEngine;
using System.Collections.Generic;

public class LevelController : MonoBehaviour {
    public List<MissionsClass> GameMissions;
    private EnemyDeathController _enemyDeathController;
    private NPCController _npcController;
    private LevelModel _levelModel;
    public GameObject Player;
    public GameObject EnemySpawner;

    /// <summary>
    /// Overwritten in Awake with every object tagged "Base", so inspector contents are replaced.
    /// </summary>
    public GameObject[] Bases;

    public Material Base01Material;
    public Material Base02Material;
    public Material Base03Material;
    public Material Base04Material;


    private EnemySpawner _enemySpawner;

    [System.Serializable]
    public class MissionsClass {
        public string MissionDescription;
        /// <summary>
        /// CheckMission returns these as ints 0–3 and scenes store them as those numbers, so this
        /// order must not change.
        /// </summary>
        public enum Missions {
            OfficerToKill,
            NormalEnemiesToKill,
            RescueHostages,
            KillCaptives
        }

        public Missions MissionName = Missions.NormalEnemiesToKill;
        [Header( "Mission GameObjects" )]
        public GameObject Base;

        public GameObject PlayerSpawnPoint;

        public GameObject Waypoints;

        [Header( "Mission Integers" )]
        public int NoOfNormalEnemiesToKill;
        public int NoOfOfficersToKill;
        public int NoOfHostagesToRescue;
        public int NoOfCaptivesToKill;
        public int NoOfBuildingGaurds;
    }

    void Awake() {
        _enemyDeathController = GameObject.FindGameObjectWithTag( "EnemyController" ).GetComponent<EnemyDeathController>();
        _levelModel = LevelModel.Instance;
        _npcController = GameObject.FindGameObjectWithTag( "NPCController" ).GetComponent<NPCController>();
        Bases = GameObject.FindGameObjectsWithTag( "Base" );

    }


    void Start() {

    }

    public int CheckMission() {
        // LevelNumber is 1-based, so level 3 reads GameMissions[2]; LevelNumber must stay within 1
        // to GameMissions.Count.
        return ( int ) GameMissions[LevelModel.LevelNumber - 1].MissionName;
    }
    /// <summary>
    /// Performs the same base selection and player placement as SetCurrentLevel, without spawning
    /// or setting counters.
    /// </summary>
    public void LoadLevel() {
        SelectBase( GameMissions[LevelModel.LevelNumber - 1].Base.name );
        Player.transform.position = GameMissions[LevelModel.LevelNumber - 1].PlayerSpawnPoint.transform.position;

    }
    public void SetLevelNumber( int value ) {
        // Clamps to the last level: with 10 missions, 12 becomes 10. LevelModel also ignores
        // values of 11 or more.
        if ( value > GameMissions.Count ) {
            LevelModel.LevelNumber = GameMissions.Count;
        } else {
            LevelModel.LevelNumber = value;
        }
    }
    public int GetLevelNumber() {
        return LevelModel.LevelNumber;
    }

    void Update() {

    }




    public void IncrementWave() {
        // Goes through LevelModel's setter, so at 10 the value stays 10. Unlike SetLevelNumber, it
        // does not clamp to GameMissions.Count.
        LevelModel.LevelNumber++;

    }
    public void ResetWaveNumber() {
        LevelModel.LevelNumber = 1;
    }
    public string GetMissionDescription() {
        return GameMissions[LevelModel.LevelNumber - 1].MissionDescription.ToString();
    }
    public void SetCurrentLevel() {
        SelectBase( GameMissions[LevelModel.LevelNumber - 1].Base.name );
        Player.transform.position = GameMissions[LevelModel.LevelNumber - 1].PlayerSpawnPoint.transform.position;
        InstantiateNormalEnemies( GameMissions[LevelModel.LevelNumber - 1].NoOfNormalEnemiesToKill , GameMissions[LevelModel.LevelNumber - 1].Waypoints );
        // Officers and guards spawn only in officer missions (0); hostages and guards only in
        // hostage missions (2); captives only in captive missions (3).
        if ( CheckMission() == ( int ) MissionsClass.Missions.OfficerToKill ) {
            InstantiateEnemyOfficers( GameMissions[LevelModel.LevelNumber - 1].NoOfOfficersToKill );
            InstantiateBulidingGaurds( GameMissions[LevelModel.LevelNumber - 1].NoOfBuildingGaurds );
        } else if ( CheckMission() == ( int ) MissionsClass.Missions.RescueHostages ) {
            InstantiateHostages( GameMissions[LevelModel.LevelNumber - 1].NoOfHostagesToRescue );
            InstantiateBulidingGaurds( GameMissions[LevelModel.LevelNumber - 1].NoOfBuildingGaurds );
        } else if ( CheckMission() == ( int ) MissionsClass.Missions.KillCaptives ) {
            InstantiateCaptives( GameMissions[LevelModel.LevelNumber - 1].NoOfCaptivesToKill );
        }
        // Every mission type stores normal enemies plus guards, even those that spawn no guards;
        // for example 6 normal and 0 guards gives 6.
        SetEnemiesToKill( GameMissions[LevelModel.LevelNumber - 1].NoOfNormalEnemiesToKill + GameMissions[LevelModel.LevelNumber - 1].NoOfBuildingGaurds );
    }

    /// <summary>
    /// The counter n starts at 1, so at most numberOfEnemies officers spawn, at matching markers
    /// taken in the order FindGameObjectsWithTag returns them. The officer target is set to the
    /// full numberOfEnemies even when fewer markers matched; for example, 3 requested with 2
    /// markers gives a target of 3.
    /// </summary>
    private void InstantiateEnemyOfficers( int numberOfEnemies ) {
        GameObject[] CoverPoints = GameObject.FindGameObjectsWithTag( "EnemyOfficersPosition" );
        int n = 1;
        for ( int i = 0 ; i < CoverPoints.Length ; i++ ) {
            // Keeps only markers whose root object has the chosen base's name. Destroy in
            // SelectBase takes effect at the end of the frame, so markers under discarded bases
            // are still found by the tag search.
            if ( n <= numberOfEnemies && CoverPoints[i].transform.parent.root.name == GameMissions[LevelModel.LevelNumber - 1].Base.name ) {
                Instantiate( _npcController.EnemyOfficerPrefab , CoverPoints[i].transform.position , Quaternion.identity );
                n++;
            }
        }
        SetOfficersToKill( numberOfEnemies );

    }
    private void InstantiateBulidingGaurds( int numberOfEnemies ) {
        GameObject[] CoverPoints = GameObject.FindGameObjectsWithTag( "BuildingGaurdsPosition" );
        int n = 1;
        for ( int i = 0 ; i < CoverPoints.Length ; i++ ) {
            if ( n <= numberOfEnemies && CoverPoints[i].transform.parent.root.name == GameMissions[LevelModel.LevelNumber - 1].Base.name ) {
                // Guards take the marker's rotation; the other spawn methods use
                // Quaternion.identity.
                Instantiate( _npcController.BuildingGaurdPrefab , CoverPoints[i].transform.position , CoverPoints[i].transform.rotation );
                n++;
            }
        }
    }
    private void InstantiateNormalEnemies( int numberOfEnemies , GameObject wayPointsGroup ) {
        GameObject[] CoverPoints = GameObject.FindGameObjectsWithTag( "EnemyNormalPostion" );
        int n = 1;
        for ( int i = 0 ; i < CoverPoints.Length ; i++ ) {
            if ( n <= numberOfEnemies && CoverPoints[i].transform.parent.root.name == GameMissions[LevelModel.LevelNumber - 1].Base.name ) {
                GameObject clone = Instantiate( _npcController.EnemyNormalPrefab , CoverPoints[i].transform.position , Quaternion.identity ) as GameObject;
                // Each normal enemy receives the mission's Waypoints group as its patrol route.
                PatrolState patrolState = clone.GetComponent<AIBehaviors>().GetState<PatrolState>();
                patrolState.SetPatrolPoints( wayPointsGroup.transform );
                n++;
            }
        }
    }
    private void InstantiateHostages( int numberOfHostages ) {
        GameObject[] CoverPoints = GameObject.FindGameObjectsWithTag( "HostagePosition" );
        int n = 1;
        for ( int i = 0 ; i < CoverPoints.Length ; i++ ) {
            if ( n <= numberOfHostages && CoverPoints[i].transform.parent.root.name == GameMissions[LevelModel.LevelNumber - 1].Base.name ) {
                Instantiate( _npcController.HostagePrefab , CoverPoints[i].transform.position , Quaternion.identity );
                n++;
            }
        }
    }
    private void InstantiateCaptives( int numberOfCaptives ) {
        GameObject[] CoverPoints = GameObject.FindGameObjectsWithTag( "CaptivePosition" );
        // No base filter here: this uses the first numberOfCaptives captive markers in the order
        // returned, so at least that many must exist.
        for ( int i = 0 ; i < numberOfCaptives ; i++ ) {
            Instantiate( _npcController.CaptivePrefab , CoverPoints[i].transform.position , Quaternion.identity );
        }
        SetCaptivesToKill( numberOfCaptives );
    }

    public int GetTotalTime() {
        // 180 unless LevelModel's field is changed.
        return _levelModel.MaxTimeInSeconds;
    }

    /// <summary>
    /// Walks the first four entries of Bases, destroying every one whose name differs from BaseName
    /// and keeping the match.
    /// </summary>
    public void SelectBase( string BaseName ) {
        for ( int i = 0 ; i < 4 ; i++ ) {
            if ( Bases[i].name == BaseName )
                continue;
            Destroy( Bases[i] );
        }
        SetSkybox( BaseName );
    }
    private void SetSkybox( string BaseName ) {
        // Any name other than these four leaves the current skybox in place.
        switch ( BaseName ) {
            case "Base 01":
                RenderSettings.skybox = Base01Material;
                break;

            case "Base 02":
                RenderSettings.skybox = Base02Material;
                break;

            case "Base 03":
                RenderSettings.skybox = Base03Material;
                break;

            case "Base 04":
                RenderSettings.skybox = Base04Material;
                break;
        }
    }
    public void SetOfficersToKill( int value ) {
        _levelModel.OfficerToKill = value;
    }

    public void SetEnemiesToKill( int value ) {
        _levelModel.EnemiesToKill = value;
    }
    public void SetCaptivesToKill( int value ) {
        _levelModel.CaptivesToKill = value;
    }

    public void SetHostagesToRescue( int value ) {
        _levelModel.HostagesToRescue = value;
    }
    public int GetOfficersToKill() {
        return _levelModel.OfficerToKill;
    }


    public int GetEnemiesToKill() {
        return _levelModel.EnemiesToKill;
    }

    public int GetCaptivesToKill() {
        return _levelModel.CaptivesToKill;
    }
    public int GetHostagesToRescue() {
        return _levelModel.HostagesToRescue;
    }


    /// <summary>
    /// Runs only when more than 5 enemies must be killed. Example: 9 gives cal = 4 and totalWaves =
    /// 3. The spawner component is fetched only in the call that activates it.
    /// </summary>
    public void SetEnemies() {
        if ( _enemyDeathController.NoOfEnemiesToKill > 5 ) {

            if ( EnemySpawner.activeSelf == false ) {
                EnemySpawner.SetActive( true );
                _enemySpawner = EnemySpawner.GetComponent<EnemySpawner>();
            }

            Debug.Log( "Value is greater" );
            int cal = _enemyDeathController.NoOfEnemiesToKill - 5;
            _enemySpawner.totalWaves = cal - 1;

        }

    }


}
