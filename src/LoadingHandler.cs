using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingHandler : MonoBehaviour {

	public Image LoadingLayer;
	public float alphaDecreaseAmount;
	/// <summary>
	/// The ad manager must exist under the name "Ads_Manager" or Find returns null and this throws.
	/// </summary>
	void Start () {
		GameObject.Find ("Ads_Manager").GetComponent<Ads_Manager> ().HideBanner ();
		StartCoroutine (LoadIt ());
	}
	
	/// <summary>
	/// Fades the layer by alphaDecreaseAmount every 0.05 s, then opens the level when one was
	/// chosen, else the main menu.
	/// </summary>
	IEnumerator LoadIt()
	{
		while (LoadingLayer.color.a > 0) {
			yield return new WaitForSeconds (0.05f);
			Color color = LoadingLayer.color;
			color.a -= alphaDecreaseAmount;
			LoadingLayer.color = color;
		}
		if (GameConstants.PlayLevel) {
			GameConstants.PlayLevel = false;
			SceneManager.LoadScene ("GamePlay");
		} else {
			SceneManager.LoadScene ("MainMenu");
		}
	}

}
