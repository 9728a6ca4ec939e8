using UnityEngine;
using AIBehavior;

/// <summary>
/// Holds NPC prefab references set in the inspector; it has no behaviour of its own.
/// </summary>
public class NPCController : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public GameObject  EnemyOfficerPrefab;
	public GameObject EnemyNormalPrefab;
	public GameObject CaptivePrefab;
	public GameObject HostagePrefab;
	public GameObject BuildingGaurdPrefab;

}
