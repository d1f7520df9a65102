/*
 * Takes hit points away on direct calls and on the minigun's hit event when that event names its
 * own object. The first time the points reach zero or below, it marks itself dead and reports to
 * the level model; later damage is ignored.
 */
using UnityEngine;

/// <summary>
/// An enemy's health. Its death is reported to the level once.
/// </summary>
public class CharacterDamage : MonoBehaviour {
	public float hitPoints = 100;
	public float bulletDamage = 5;
	bool dead;

	void OnEnable ()
	{
		MiniGun_FireScript_Handler.GunBulletsFired += BulletsFired;
	}

	void OnDisable ()
	{
		MiniGun_FireScript_Handler.GunBulletsFired -= BulletsFired;
	}

	void BulletsFired (GameObject enemy)
	{
		if (enemy == gameObject) {
			ApplyDamage (bulletDamage, Vector3.zero, Vector3.zero, null);
		}
	}

	public void ApplyDamage (float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker)
	{
		if (dead) {
			return;
		}
		hitPoints -= damage;
		if (hitPoints <= 0) {
			dead = true;
			LevelHandler.instance.levelModel.EnemyDied (gameObject);
		}
	}
}
