using UnityEngine;

public class PlayerMessages : MonoBehaviour {

	/// <summary>
	/// Public flag; this class never reads or writes it.
	/// </summary>
	public bool IsEnvironmentClear;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
