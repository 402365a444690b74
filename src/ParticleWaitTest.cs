using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// Spawns particle systems from a pool, waits while they are alive and
/// despawns one of them after a delay.
/// </summary>
public class ParticleWaitTest : MonoBehaviour
{
	public string particlesPoolName;
	public ParticleSystem particleSystemPrefab;
	public float spawnInterval = 0.25f;
	
	IEnumerator Start()
    {
        // The pool is looked up once, so it must already be registered when Start runs.
        SpawnPool particlesPool = PoolManager.Pools[particlesPoolName];
        ParticleSystem prefab = particleSystemPrefab;
        // Every spawn reuses the prefab's own position and rotation.
        Vector3 prefabXform = particleSystemPrefab.transform.position;
        Quaternion prefabRot = particleSystemPrefab.transform.rotation;

        while (true)
		{
            yield return new WaitForSeconds(spawnInterval);
			
			ParticleSystem emitter = particlesPool.Spawn(prefab, prefabXform, prefabRot);
			
			// Polls every three seconds until the emitter and its children finish, so the wait can
			// run up to three seconds past the real lifetime.
			while (emitter.IsAlive(true))
			{
                yield return new WaitForSeconds(3);
			}
			
			// This new particle will be despawned 2 seconds after instantiating so that it will appear to
			// disappear while the previous one still shows.
			ParticleSystem second = particlesPool.Spawn(prefab, prefabXform, prefabRot);
			particlesPool.Despawn(second.transform, 2f);
			yield return new WaitForSeconds(2);
			// This third instance is not despawned here.
			particlesPool.Spawn(prefab, prefabXform, prefabRot);
		}
	}
}
