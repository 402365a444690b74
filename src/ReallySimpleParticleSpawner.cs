/*
 * Spawns prefab from the pool named poolName at this transform every spawnInterval seconds,
 * without end; the pool is looked up by name on each spawn.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// This spawns an explosion
/// </summary>
public class ReallySimpleParticleSpawner : MonoBehaviour
{
    public string poolName;
    public ParticleSystem prefab;
    public float spawnInterval = 1f;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(ParticleSpawner());
    }

    IEnumerator ParticleSpawner()
    {
        while (true)
        {
            PoolManager.Pools[poolName].Spawn(prefab, transform.position, transform.rotation);
            yield return new WaitForSeconds(spawnInterval);
        }
    }
}
