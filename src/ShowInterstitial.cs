using UnityEngine;
using UnityEngine.Advertisements;

public class ShowInterstitial : MonoBehaviour
{
    public ShowInterstitial()
    {
    }

    private void Start()
    {
        // Runs once when the object first starts; AdsManager.Instance must already exist.
        AdsManager.Instance.ShowInterstitial();
    }

    private void Update()
    {
    }
}
