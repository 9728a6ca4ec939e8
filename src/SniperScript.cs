using UnityEngine;

/// <summary>
/// Applies or reverts the scope view from Player.Zoom.Active: crosshair texture and scale, bullet
/// spread, gun model visibility and camera field of view.
/// </summary>
public class SniperScript : MonoBehaviour {
	
	public  Texture DefaultCrossHair;
	public  Texture SniperCrossHair;
	
	public  Material SniperScopeMaterial;
	public  Material DefaultMaterial;

	public  float FieldOfViewSetting;
	public  float CameraShake;
	public  float BulletSpreadFactor;
	
	public GameObject UiCrossHairGameObject;
	public GameObject SniperGunRenderer;
	private Vector3 _crossHairCachedValues;
	
	
	public Vector3 CrossHairScale;
	
	protected vp_FPPlayerEventHandler Player = null;	// player event handler component
	protected vp_FPCamera FpCamera = null;  // camera component
	protected vp_UICrosshair CrossHair;
	
	private float _defaultFieldOfView;
	
	/// <summary>
	/// Caches the crosshair scale and field of view before OnGUI overrides them, so leaving the
	/// scope restores the starting values.
	/// </summary>
	public void Awake()
{
		
		// initial component setup
		Player = FindObjectOfType(typeof(vp_FPPlayerEventHandler)) as vp_FPPlayerEventHandler;
		FpCamera = FindObjectOfType(typeof(vp_FPCamera)) as vp_FPCamera;
		CrossHair = FindObjectOfType(typeof(vp_UICrosshair)) as vp_UICrosshair;
		
		//Caches the default values of the cross hair, so that when we turn it off, we can go back to original values
		 _crossHairCachedValues = UiCrossHairGameObject.transform.localScale;
		
		//Caches the values of the default field of view of the game
		_defaultFieldOfView = FpCamera.RenderingFieldOfView;
	
	}
	
	public void  Start ()
	{		
	}
	
	/// <summary>
	/// OnGUI can run several times per frame; every step just sets a value, so repeating it does no
	/// harm.
	/// </summary>
	public void OnGUI () {
	
	
		//Checks wether the player is using the sniper scope or not
		if (Player.Zoom.Active)
{			
			//Switches the cross hair to the sniper texture
			UiCrossHairGameObject.GetComponent<Renderer>().material.mainTexture = SniperCrossHair;
			
			//Sets the scale of croos hair when sniper is active
			UiCrossHairGameObject.transform.localScale = CrossHairScale;
			//Stops Zooming
			UiCrossHairGameObject.GetComponent<vp_UICrosshair>().OnStop_Zoom();
			//Stops Camera Shake
			
			UiCrossHairGameObject.GetComponent<vp_UICrosshair>().StopCrossHair(CameraShake);
			
			GetComponent<vp_FPWeaponShooter>().ProjectileSpread = BulletSpreadFactor;
				
				// If the gun object is not assigned in the inspector, it is looked up on the first
				// scoped frame and kept.
				if (SniperGunRenderer == null)
				{
					FindGunRenderer();
				}
					
			//Turns off the weapon renderer
			if (SniperGunRenderer.activeSelf)
			{
				SniperGunRenderer.SetActive(false);
			}
			
			//Changes the camera field of view
			FpCamera.RenderingFieldOfView = FieldOfViewSetting;
}
//Else it executes the else block, when the player presses the RMB button for the second time
		else
		{
			
			//Puts back the originaal crosshair
			UiCrossHairGameObject.GetComponent<Renderer>().material.mainTexture = DefaultCrossHair;
			//Puts back the default values of the cross hair
			UiCrossHairGameObject.transform.localScale = _crossHairCachedValues;
			
			//Turns back on the gun renderer
			if (SniperGunRenderer != null && !SniperGunRenderer.activeSelf)
			{
			// The null check is needed here because the gun object is only looked up once the
			// scope has been used.
			SniperGunRenderer.SetActive(true);
			}
			
			//Revert back to default field of view
			FpCamera.RenderingFieldOfView = _defaultFieldOfView;
			
		
		}
	
	
	
}//OnGUI Ends
	
	
	/// <summary>
	/// Takes the first child named Dummy02; inactive children are skipped, and if none matches the
	/// field stays null.
	/// </summary>
	private void FindGunRenderer()
	{
			
			
			    var arrayOfTransforms = GetComponentsInChildren<Transform>();
        
        foreach (Transform trans in arrayOfTransforms)
        {
          if(trans.gameObject.name == "Dummy02"){

            SniperGunRenderer = trans.gameObject;

            return;
          }
        }
		
	}
	
	
}
