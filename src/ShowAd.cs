/*
 * Wraps Unity Ads. It initializes the service with the game id on Start, then shows either an
 * interstitial from defaultZone or a rewarded video from rewardedVideoZone, each only when that
 * zone reports ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;



public class ShowAd : MonoBehaviour
{
    private string UNITY_GAME_ID = "YOUR_UNITY_GAME_ID";

    void Start()
    {
        Advertisement.Initialize(UNITY_GAME_ID);
    }

    public void ShowUnityInterstitial()
    {
        if (Advertisement.isReady("defaultZone"))
        {
            Advertisement.Show("defaultZone");
        }
    }

    public bool PlayUnityVideoAd()
    {
        if (Advertisement.isReady("rewardedVideoZone"))
        {
            bool resultBool = true;

            var options = new ShowOptions();
            // The callback maps Finished to true and Failed or Skipped to false. The method
            // returns resultBool as it stands when Show returns, and returns false when the zone
            // is not ready.
            options.resultCallback = result =>
            {
                switch (result)
                {
                    case ShowResult.Finished:
                        resultBool = true;
                        break;
                    case ShowResult.Failed:
                        resultBool = false;
                        break;
                    case ShowResult.Skipped:
                        resultBool = false;
                        break;
                }
            };
            options.pause = true;
            Advertisement.Show("rewardedVideoZone", options);

            return resultBool;
        }
        return false;
    }
}
