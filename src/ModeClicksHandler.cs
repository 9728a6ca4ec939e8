/*
 * Menu handler that saves the chosen game mode to PlayerPrefs, shows an ad and the loading
 * spinner, then loads the next scene asynchronously. Each frame it pauses all audio when
 * EnableMusic is 0, and on Escape it returns to the previous scene.
 */
using UnityEngine;

public class ModeClicksHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public GameObject LoadingSpinner;
	// Update is called once per frame
	void Update () {
		
		Debug.Log ("ES : " + PlayerPrefs.GetInt("EnableSounds"));
		
		if (PlayerPrefs.GetInt("EnableMusic") == 0)
		{
			AudioListener.pause = true;
		} 
		else
		{
			AudioListener.pause = false;
		}
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			AdsManager.Instance.ShowUnityAdmobHeyzap();
			Application.LoadLevel(Application.loadedLevel - 1);		
		}
	}
	
	public void ArcadeMode()
	{
		PlayerPrefs.SetInt("GameMode", 1);
		// A spinner that is already active means a load has started, so a repeat click shows no
		// second ad, but the scene load is still requested again.
		if (!LoadingSpinner.activeSelf)
		{
		AdsManager.Instance.ShowUnityAdmobHeyzap();
		LoadingSpinner.SetActive(true);
		}
		Application.LoadLevelAsync(Application.loadedLevel + 1);
	}
	public void TimeTrialMode()
	{
		PlayerPrefs.SetInt("GameMode",2);
		if (!LoadingSpinner.activeSelf)
		{
		AdsManager.Instance.ShowUnityAdmobHeyzap();
		LoadingSpinner.SetActive(true);
		}
		Application.LoadLevelAsync(Application.loadedLevel + 1);
	}
	
	public void EnableSpinner()
	{
		if (!LoadingSpinner.activeSelf)
		{
		LoadingSpinner.SetActive(true);
		}
		
	}
}
