/*
 * Fires the minigun at whatever its aim line touches. Each LateUpdate casts a line from
 * startPosition to the first child, and a hit on an enemy first runs a half-second scan, then
 * locks on. While locked, every frame shakes the camera, shows the red crosshair, turns on
 * tracers, sound and the muzzle mesh, and raises GunBulletsFired with the hit object. Losing the
 * line resets the lock, stops the scan and turns all firing effects off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Invector.vActionCamera;

public class MiniGun_FireScript_Handler : MonoBehaviour {
	public string enemyTag;
	public string envTag;
	RaycastHit hit;

	public delegate void BulletsFired(GameObject enemy);
	public static event BulletsFired GunBulletsFired;

	public delegate void ChangeYAxis(int minY, int maxY);
	public static event ChangeYAxis SetYAxis;

	public GameObject miniGun_FrontSideRotator;
	public GameObject emptyShellSpawn_location;
	public GameObject emptyshells;
	public GameObject bulletTracer;
	public float customFire_delay;
	public float barrelRotationSpeed;
	public bool firing;
	public bool stopping;
	ParticleSystem pst;
	public bool gunStartFiring;
	bool once;

	public Transform startPosition;

	public GameObject scanner;
	public GameObject targetLocked;
	public GameObject greenCrossHair;
	public GameObject redCrossHair;
	public ShakeCamera cam;
	public Material playerMat;
	Color temp;

	bool isTargetLocked;
	bool onceAgain;
	public GameObject gun_object;

	void Start()
	{
		pst = bulletTracer.GetComponent<ParticleSystem>();
	}

	IEnumerator scanTarget()
	{

		scanner.SetActive (true);
		Debug.Log (" 扫描----------");
		yield return new WaitForSeconds (0.5f);

		scanner.SetActive (false);
		targetLocked.SetActive (true);
		onceAgain = false;
		isTargetLocked = true;
		
	}

	void LateUpdate()
	{
		// Compares against the literal "Enemy", not the enemyTag field. A line that hits nothing
		// resets the gun like a line that hits something else.
		if (Physics.Linecast (startPosition.position, transform.GetChild (0).position, out hit) && hit.transform.CompareTag ("Enemy"))
		{
			gun_object.GetComponent<Animation> ().Play ();
			// onceAgain keeps repeated hit frames from starting more than one scan before
			// scanTarget sets isTargetLocked.
			if (isTargetLocked) {
				if (!cam.isShakeRunning) {
					cam.shakeIntensity = 0.03f;
					cam.DoShake();
				}
				greenCrossHair.SetActive (false);
				redCrossHair.SetActive (true);
				fireBarrel_Rotation ();
				firing = true;
				stopping = false;
				// once lets only one shell-spawning chain start per firing spell; it is cleared
				// when the line loses the enemy.
				if (!once) {
					once = true;
					StartCoroutine ("spawnEmptyBullets");
				}
				var em = pst.emission;
				em.enabled = true;
				SoundManager.instance.SetMiniGunFiredSound (true);
				miniGun_FrontSideRotator.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = true;
				ApplyDamage (hit.transform.gameObject);
			} else if (!onceAgain) {
				onceAgain = true;
				StartCoroutine ("scanTarget");
			}
		}
		else
		{
			greenCrossHair.SetActive (true);
			redCrossHair.SetActive (false);
			isTargetLocked = false;

			// StopCoroutine by name stops only coroutines that were started by name, as scanTarget
			// is.
			StopCoroutine ("scanTarget");
			scanner.SetActive (false);
			targetLocked.SetActive (false);
			onceAgain = false;
			once = false;
			firing = false;
			stopping = true;
			SoundManager.instance.SetMiniGunFiredSound (false);
			miniGun_FrontSideRotator.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = false;
			var em = pst.emission;
			em.enabled = false;
			gun_object.GetComponent<Animation> ().Stop ();
		}
		Debug.DrawLine (startPosition.position, transform.GetChild (0).position, Color.red);
	}


	/// <summary>
	/// Spawns one shell every 0.1 s while firing stays true. Each pass starts the next, giving
	/// about ten shells a second until firing goes false.
	/// </summary>
	IEnumerator spawnEmptyBullets()
	{
		yield return new WaitForSeconds (0.1f);
		if (firing) {
			Instantiate (emptyshells, emptyShellSpawn_location.transform.position, emptyShellSpawn_location.transform.rotation);
			StartCoroutine ("spawnEmptyBullets");
		}
	}


	public void fireButton_State(bool isPressed)
	{
		if (isPressed) {
			gunStartFiring = true;

		} else {
			gunStartFiring = false;
		}
	}

	void ApplyDamage(GameObject enemyObject)
	{
		// Called once per locked frame, so the event is raised at the frame rate; stopping is
		// false on every such frame.
		if (stopping==false && GunBulletsFired != null)
		{
			GunBulletsFired(enemyObject);
		}
	}

	void fireBarrel_Rotation()
	{
	}
}
