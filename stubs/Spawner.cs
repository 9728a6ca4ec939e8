// Stand-in for the spawner kit: the enemy spawner's wave count, kept as set. It spawns nothing.
using UnityEngine;

public class EnemySpawner : MonoBehaviour {
    public int totalWaves;
}
