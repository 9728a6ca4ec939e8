// Stand-in for the social sharing service (a sign-in service): not rebuilt. It logs and counts each
// share asked for.
using UnityEngine;

public class FacebookSharing : MonoBehaviour {
    public int Shared;

    public void ShareScoreOnFB() {
        Shared++;
        Debug.Log( "score shared" );
    }
}
