/*
 * Runs the main menu. It seeds the unlocked level count, starts menu music, applies the saved mute
 * and opens the settings, store and level selection panels. It also draws an on-screen button that
 * toggles sound. The Escape key hands exit to a Java class through the Android bridge, and the
 * rate and more-games buttons show an interstitial before opening a web page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuHandler : MonoBehaviour
{
	bool once;
	public GameObject settingsDialogue;
	public GameObject levelSelection;
	public GameObject rateUsDialogue;
	public GameObject storeDialogue;
	public GameObject ExitDialogue;


	void Awake ()
	{
		// GetInt defaults to 0 on first run, so the count becomes 1 there and is never lowered
		// here.
		if (PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked) == 0) {
			Debug.LogError ("lvl work");
			PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, 1);
		}
	}

	void Start ()
	{
		Debug.Log ("MainMenuHandler Start----------");
		PlayerPrefs.GetInt ("RateUs", 1);

		SoundManager.instance.SetMainMenuMusic (true);
		// A mute stored under "CloseSound" holds from one start to the next.
		AudioListener.volume = PlayerPrefs.GetInt ("CloseSound", 0) == 1 ? 0 : 1;
		// GameObject.Find only sees active objects, so both must be active when Start runs or
		// these lines throw.
		GameObject.Find ("MoreApps").gameObject.SetActive (false);
		GameObject.Find ("RateUs").gameObject.SetActive (false);

	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Calls the static exit method of the Java class, passing the current Unity activity;
			// this works only in an Android player.
			AndroidJavaObject jo = new AndroidJavaClass("org.roid.sharp.ILBridge");
			jo.CallStatic("exit",new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"));
		}
	}

	IEnumerator EnableExitAd()
	{
		yield return new WaitForSeconds (1f);
		ExitDialogue.SetActive (true);
		once = false;
	}

	public void AboutUsClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();
	}

	public void StoreClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();
		storeDialogue.SetActive (true);

	}

	public void SettingsClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();
		settingsDialogue.SetActive (true);
	}

	public void PlayButtonClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();
		SoundManager.instance.SetMainMenuMusic (false);
		SoundManager.instance.SetSelectionScreenMusic (true);
		levelSelection.SetActive (true);
		this.gameObject.SetActive (false);
	}

	void ShowRateUsDialogue ()
	{

	}

	public void MoreGames ()
	{
		SoundManager.instance.PlayButtonClickSound ();
		GameObject.Find ("Ads_Manager").GetComponent<Ads_Manager> ().ShowInterstitial ();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void RateUs ()
	{
		SoundManager.instance.PlayButtonClickSound ();
		GameObject.Find ("Ads_Manager").GetComponent<Ads_Manager> ().ShowInterstitial ();

		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.robotgame");
	}

	public void ExitYesPress ()
	{
		Application.Quit ();
	}

	public void ExitNoPress ()
	{
		ExitDialogue.SetActive (false);
	}
		
	void OnGUI()
	{
		// tempStyle refers to the skin's shared button style, so the size and colour also apply to
		// other GUI buttons drawn with that skin.
		GUIStyle tempStyle = GUI.skin.button;
		tempStyle.fontSize = 50;
		tempStyle.normal.textColor = Color.white;

		string sound = "声音：开启";
		if (PlayerPrefs.GetInt ("CloseSound", 0) == 1) {
			sound = "声音：关闭";
		}

		// Each click flips the stored CloseSound value between 0 and 1 and sets
		// AudioListener.volume to match, so the label drawn on the next GUI pass follows.
		if (GUI.Button(new Rect(120, 120, 300, 100), sound, tempStyle)) {
			if (PlayerPrefs.GetInt ("CloseSound", 0) == 1) {
				PlayerPrefs.SetInt ("CloseSound", 0);
				Debug.Log ("打开声音");
				AudioListener.volume = 1;

			} else {
				PlayerPrefs.SetInt ("CloseSound", 1);
				Debug.Log ("关闭声音");
				AudioListener.volume = 0;
			}
		}
	}
}
