/*
 * Tracks enemy kills: each UpdateKillStatus call raises KillCount, tells the tagged
 * GameController, and in Elimination mode compares the count with NoOfEnemiesToKill.
 */
using UnityEngine;

public class EnemyDeathController : MonoBehaviour 
{

	private GameController _gameController;
	public int NoOfEnemiesToKill;
	public int KillCount;

	void Awake()
	{
		// The scene must hold an object tagged GameController, or this line throws.
		this._gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void UpdateKillStatus()
	{
		
		this.KillCount += 1;
		this._gameController.EnemyKilled();
		if(this._gameController.GamePlayMode.Equals(Modes.Elimination))
		{
			this.CheckKillStatus();
		}

	}

	void CheckKillStatus()
	{
		if (this.KillCount == this.NoOfEnemiesToKill)
		{
		}
		else if (this.KillCount < this.NoOfEnemiesToKill)
		{}
	}

	public void ResetEnemyData()
	{
	}

}
