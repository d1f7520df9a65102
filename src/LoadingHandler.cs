using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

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
	/// Only waits 0.05 s; nothing follows the wait.
	/// </summary>
	IEnumerator LoadIt()
	{
		yield return new WaitForSeconds (0.05f);
	}

}
