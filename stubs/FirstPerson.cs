// Stand-in for the first-person kit: the player's zoom switch, the camera's field of view, the
// crosshair and the weapon's spread, each keeping the state its members set. It renders nothing.
using UnityEngine;

public class vp_FPPlayerEventHandler : MonoBehaviour {
    public class Activity {
        public bool Active;
    }

    /// <summary>The scope: on while the player zooms.</summary>
    public Activity Zoom = new Activity();
}

public class vp_FPCamera : MonoBehaviour {
    public float RenderingFieldOfView = 60;
}

public class vp_UICrosshair : MonoBehaviour {
    public bool ZoomStopped;
    public float StoppedAt;

    public void OnStop_Zoom() {
        ZoomStopped = true;
    }

    public void StopCrossHair( float value ) {
        StoppedAt = value;
    }
}

public class vp_FPWeaponShooter : MonoBehaviour {
    public float ProjectileSpread = 1;
}
