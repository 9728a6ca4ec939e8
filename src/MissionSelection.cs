/*
 * Drives one mission button: unless it is Level 01, it is enabled only when PlayerPrefs has a key
 * named after it, and a click shows an ad and loads the next scene.
 */
using UnityEngine;

public class MissionSelection : MonoBehaviour 
{
	public string ButtonName;
	public int LevelNumber;
	public ModeClicksHandler _modeClicksHandler;

	private UIButton _uiButton;

	// Use this for initialization
	void Awake () 
	{
		this._uiButton = this.gameObject.GetComponent<UIButton>();	
	}

	void Start()
	{
		//The first mission is always available
		if (!this.ButtonName.Equals("Level 01"))
		{
			this.SetMissionSprites();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnClick()
	{
		AdsManager.Instance.ShowUnityAdmobHeyzap();

		_modeClicksHandler.EnableSpinner();
		Application.LoadLevelAsync(Application.loadedLevel+1);
		// The async load finishes in a later frame, so this value is already set when the next
		// scene starts.
		LevelModel.LevelNumber = this.LevelNumber;
	}

	public void SetMissionSprites()
	{
		if (PlayerPrefs.HasKey(ButtonName))
		{
			this._uiButton.isEnabled = true;
		}
		else
		{
			this._uiButton.isEnabled = false;
		}
	}
}
