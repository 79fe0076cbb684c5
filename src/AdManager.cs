/*
 * Initializes Unity Ads when the platform supports it, then polls every frame until an ad is ready
 * and shows it with the game paused, logging the result from the callback.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {

	private static bool playAd;

	// Use this for initialization
	void Awake () {

		if (Advertisement.isSupported) 
		{
			Advertisement.allowPrecache = true;
			Advertisement.Initialize ("YOUR_ADS_GAME_ID", false);
		} else {
			Debug.Log ("Platform not supported");
		}

		playAd = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (playAd) 
		{
			if (Advertisement.isReady ()) 
			{
				ShowOptions options = new ShowOptions();
				options.pause = true;
				options.resultCallback = result => {
					Debug.Log (result.ToString());
				};
				Advertisement.Show (null, options);
				// Cleared after showing, so one ad plays; Awake sets the static flag again on the
				// next load.
				playAd = false;
			}
		}
	}
}
