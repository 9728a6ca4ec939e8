/*
 * Asks AdsManager.Instance to show an interstitial ad once, when this component first starts.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ShowInterstitial : MonoBehaviour
{
    private void Start()
    {
        AdsManager.Instance.ShowInterstitial();
    }

    private void Update()
    {
    }
}
