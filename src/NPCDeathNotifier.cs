using UnityEngine;
using AIBehavior;

/// <summary>
/// Polls AI health each frame and reports a death to the game controller once; IsAlive then stays
/// false, so later frames at zero health report nothing.
/// </summary>
public class NPCDeathNotifier : MonoBehaviour {



	//Reference to the fsm provides information about whether the npc has died
	public  AIBehaviors _aiFSM;
	//Reference to the game controller
	public  GameController _gameController;
	//Remebers wether the npc has been already killed or not
	public  bool IsAlive = true;
	
	
	// Use this for initialization
	void Start () {
		//Gets the reference to the fsm
		_aiFSM = gameObject.GetComponent<AIBehavior.AIBehaviors>();
		//Gets the reference to the gamecontroller
		_gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	
		
	}
	
	
	
	
	
	
	// Update is called once per frame
	void Update () {
		
		//Checks whether the npc is dead for the very first time
		if (IsAlive && _aiFSM.health <= 0)
		{ 
			
		
		_gameController.IdentifyKilledPerson (this.gameObject);
    
    //Marks the NPC as dead so it is reported only once
    IsAlive = false;
	}

	}
}
