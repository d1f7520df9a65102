/*
 * Fires one rocket per launcher click and locks the fire button meanwhile. A click broadcasts
 * false through SetRocketButton, plays the rocket sound, spawns the rocket prefab one second later
 * and broadcasts true after ten seconds, with both timers started together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Invector.vCharacterController;
public class LauncherMechanics_Handler : MonoBehaviour {

	public delegate void SetRocketFireButton(bool check);
	public static event SetRocketFireButton SetRocketButton;

	public GameObject rocketSpawn_Point;
	public GameObject rocket;

	public void rocketLauncher_Clicked()
	{
		if (SetRocketButton != null)
		{
			SetRocketButton(false);
		}
		StartCoroutine (activeRocketButton ());
		StartCoroutine (delayedRocketFire ());
	}

	IEnumerator activeRocketButton()
	{
		yield return new WaitForSeconds (10f);
		if (SetRocketButton != null)
		{
			SetRocketButton(true);
		}
	}

	IEnumerator delayedRocketFire()
	{
		SoundManager.instance.SetRocketFiredSound (true);
		yield return new WaitForSeconds (1f);
		Instantiate (rocket, rocketSpawn_Point.transform.position, rocket.transform.rotation);
	}
}
