/*
 * Holds the scene's text meshes and message objects and offers public setters to change the mode
 * label, kill label and mission description, or to show one of three message objects.
 */
using UnityEngine;

public class GUIController : MonoBehaviour 
{
	public TextMesh GameModeLabel;
	public TextMesh EnemyKilledLabel;
	
	public GameObject HostagesRescue;
	public GameObject OfficerKilled;
	public GameObject BaseCleared;
	
	public TextMesh MissionDescription;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetModeLabel(string value)
	{
		this.GameModeLabel.text = value;
	}

	public void UpdateKillLabel(string value)
	{
		this.EnemyKilledLabel.text = value;
	}

	public void SetKillLable(string value)
	{
		this.EnemyKilledLabel.text = value;
	}
	
	public void ShowHostageRescueMessage()
	{
		// These methods only activate and never hide, so a shown message stays visible and repeat
		// calls change nothing.
		if (!this.HostagesRescue.activeSelf)
		{
			HostagesRescue.SetActive(true);
		}
	}
	
	public void ShowOfficerKilledMessage()
	{
		if (!this.OfficerKilled.activeSelf)
		{
			this.OfficerKilled.SetActive(true);
		}
	}
	
	public void ShowBaseClearedMessage()
	{
		if (!this.BaseCleared.activeSelf)
		{
			this.BaseCleared.SetActive(true);
		}
	}
	
	public void SetMissionDescription(string description)
	{
		this.MissionDescription.text = description.ToString();
	}
	
}
