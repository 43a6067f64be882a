/*
 * Counts real seconds of play in builds whose payment parameter is not "pro". When
 * `timeWhenShowButton` minutes have passed and an interstitial ad is loaded, it calls
 * `ShowButtonWatchVideo` once and stops the timer. `GameStartedHandler` starts the count again
 * from zero.
 */
using System;

using AMConfigsParser;


using AMEvents;

using UnityEngine;
using CustomCode;

public class InterstitialController : MonoBehaviour {

    public Action ShowButtonWatchVideo;
    public float timeWhenShowButton;

    private float nowtime = -1.0f;

    private void Awake()
    {
        // The inspector value is in minutes; for example, 2 becomes 120 seconds.
        timeWhenShowButton *= 60;
    }

    public void GameStartedHandler(){
        if (AMParseJsonConfig.GetAMBuildParams() == null)
        {
            CustomResourcesManager.isInitPlugin(() => { });
        }

        if(AMParseJsonConfig.GetAMBuildParams().payment != "pro")
        {
            nowtime = 0.0f;
        }
    }

	// Update is called once per frame
	void LateUpdate () {

        if (nowtime != -1 && Time.timeScale > 0)
        {
            // Dividing by `timeScale` turns scaled frame time back into real seconds. The
            // `timeScale > 0` guard skips counting while the game is paused, which also avoids
            // dividing by zero.
            nowtime += Time.deltaTime / Time.timeScale;
        }


        if (nowtime >= timeWhenShowButton && Ad.Interstitial.IsInterstitialLoaded())
        {
            // Resetting to -1 stops counting until the next `GameStartedHandler` call.
            nowtime = -1.0f;

            ShowButtonWatchVideo();
        }
	}

    [ContextMenu("ShowAD")]
    public void ShowAd()
    {
        ShowButtonWatchVideo();
    }
}
