/*
 * Resets the static GameController.once flag to false when this component starts.
 */
using UnityEngine;

public class ResetBooleans : MonoBehaviour {
	void Start () {
        GameController.once = false;
	}
	
	void Update () {
		
	}
}
