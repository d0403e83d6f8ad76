/*
 * Destroys its own GameObject despawnTime seconds after Start, using a coroutine that waits and
 * then destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WoodImpactScript : MonoBehaviour
{
    public float despawnTime;

    void Start()
    {
        StartCoroutine(DespawnTimer());
    }

    IEnumerator DespawnTimer()
    {
        yield return new WaitForSeconds(despawnTime);
        Destroy(this.gameObject);
    }
}
