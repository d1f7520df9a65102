/*
 * Holds one level's settings and, on fighting levels, tracks the remaining enemies until the level
 * is won. EnemyDied lowers enemiesCount, refreshes the punch counter text and hides the enemy
 * three seconds later. A polling coroutine started in Start shows the complete dialog once the
 * count reaches zero or below.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SA.Analytics.Google;
using Invector.IK;

public class LevelModel : MonoBehaviour {
	public bool isShootingLevel;
	public bool isRescueLevel;
	public bool isFightingLevel;
	public string objectiveText;
	public Transform startPosition;
	public Transform pickingPosition;
	public int criminalCount;
	public bool isDualLevel;
	public int enemiesCount;

	public void EnemyDied(GameObject enemy)
	{
		enemiesCount--;
		GpUiManager.instance.criminalCountPunch.text = enemiesCount.ToString ();
		StartCoroutine(DestroyEnemy(enemy));
	}

	IEnumerator DestroyEnemy(GameObject enemy)
	{
		yield return new WaitForSeconds (3f);
		enemy.SetActive (false);
	}

	void Start()
	{
		Debug.Log ("LevelModel--------" + objectiveText);
		// Reads the flag from LevelHandler's current model. Example: with enemiesCount 3, three
		// EnemyDied calls leave 0, so the next 1.5 s poll opens the dialog.
		if (LevelHandler.instance.levelModel.isFightingLevel) {
			GpUiManager.instance.criminalCountPunch.text = enemiesCount.ToString ();
			StartCoroutine (LevelCompleteLoop ());

		}
	}

	/// <summary>
	/// Polls every 1.5 s and restarts itself until the count is at or below zero, then requests
	/// the complete dialog once.
	/// </summary>
	IEnumerator LevelCompleteLoop()
	{
		yield return new WaitForSeconds (1.5f);
		if (enemiesCount <= 0) {
			GpUiManager.instance.ShowLevelCompleteDialogue ();
			yield break;
		}
		StartCoroutine (LevelCompleteLoop());


	}
}
