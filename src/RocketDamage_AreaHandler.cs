/*
 * Reacts to objects tagged Rocket entering this trigger. On an enemy it deals 200 damage through
 * the CharacterDamage on this object or a parent. In both cases it hides the missile, plays the
 * blast sound and destroys the missile one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RocketDamage_AreaHandler : MonoBehaviour
{
    public bool isEnemy;
    private void OnTriggerEnter(Collider col)
    {
        if (col.transform.CompareTag("Rocket") && isEnemy)
        {
            GetComponentInParent<CharacterDamage>().ApplyDamage(200, Vector3.zero, Vector3.zero, transform);
            StartCoroutine(DestroyMissile(col.gameObject));
        }
        else if (col.transform.CompareTag("Rocket"))
        {
            StartCoroutine(DestroyMissile(col.gameObject));
        }

    }

    IEnumerator DestroyMissile(GameObject missile)
    {

        missile.GetComponent<MeshRenderer>().enabled = false;
        SoundManager.instance.PlayBlastSound();
        yield return new WaitForSeconds(1f);
        Destroy(missile);
    }
}
