// Stand-in for the ad service: it prints what was asked for and shows no ad. It is kept across scenes.
using UnityEngine;

public class Ads_Manager : MonoBehaviour {
	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}

	public void HideBanner ()
	{
		Debug.Log ("Ad: HideBanner");
	}

	public void ShowInterstitial ()
	{
		Debug.Log ("Ad: ShowInterstitial");
	}

	public void ShowRewardedVideo ()
	{
		Debug.Log ("Ad: ShowRewardedVideo");
	}

	public void ShowNonSkipable ()
	{
		Debug.Log ("Ad: ShowNonSkipable");
	}
}
