/*
 * Handles the pause dialog's buttons. Resume re-enables joystick movement, hides the dialog and
 * raises ShowGameControls; Home and Restart both show an ad and raise OnRestartPressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class PauseHandler : MonoBehaviour {
	public delegate void RestartButtonPressed();
	public static event RestartButtonPressed OnRestartPressed;


	public delegate void ShowControls(GameObject dialogueReference);
	public static event ShowControls ShowGameControls;

	public GameObject thirdPersonJoystick;

	public void ResumeClicked()
	{
		thirdPersonJoystick.GetComponent<InvectorJoystick> ().stopMovement = false;
		Time.timeScale = 1;
		SoundManager.instance.PlayButtonClickSound();

		this.gameObject.SetActive (false);
		if (ShowGameControls != null) {
			ShowGameControls(this.gameObject);
		}
	}

	public void HomeClicked()
	{
		// Time.timeScale is not reset by a scene load, so it goes back to 1 here first.
		Time.timeScale = 1;

		SoundManager.instance.PlayButtonClickSound();
		GameObject.Find ("Ads_Manager").GetComponent<Ads_Manager> ().ShowRewardedVideo ();

		if (OnRestartPressed != null) {
			OnRestartPressed ();
		}
	}

	public void RestartClicked()
	{
		// Only Restart sets PlayLevel, which LoadingHandler reads to open GamePlay instead of
		// MainMenu.
		GameConstants.PlayLevel = true;
		Time.timeScale = 1;

		SoundManager.instance.PlayButtonClickSound();

		GameObject.Find ("Ads_Manager").GetComponent<Ads_Manager> ().ShowInterstitial ();

		if (OnRestartPressed != null) {
			OnRestartPressed ();
		}
	}
}
