// Stand-in for the ad services (the ad network's namespace UnityEngine.Advertisements and the game's
// AdsManager over it): not rebuilt. It shows no ad; it logs and counts each ad asked for.
using UnityEngine.Advertisements;

namespace UnityEngine.Advertisements {
    public static class Advertisement {
        /// <summary>How many ads were asked for in this run.</summary>
        public static int Shown;

        public static void Show( string kind ) {
            Shown++;
            Debug.Log( "ad shown: " + kind );
        }
    }
}

public class AdsManager {
    public static readonly AdsManager Instance = new AdsManager();

    public void ShowUnityAdmobHeyzap() {
        Advertisement.Show( "video or interstitial" );
    }

    public void ShowInterstitial() {
        Advertisement.Show( "interstitial" );
    }
}
