using UnityEngine;
using PathologicalGames;	// We use the SpawnPool and PoolManager

/// <summary>
/// This script's methods shows how to implement methods OnSpawned and OnDespawned.
/// </summary>
public class OnSpawnedExample : MonoBehaviour
{
	/// <summary>
	/// Runs each time this instance is taken from or returned to a pool, so per-use setup and reset
	/// belong here rather than in Start or OnDestroy.
	/// </summary>
	void OnSpawned(SpawnPool pool)
	{
		// This OnSpawned has the SpawnPool passed into it...
		Debug.Log(string.Format("OnSpawnedExample | OnSpawned running for '{0}' in pool '{1}'."
			, this.name, pool.poolName)
		);
	}

	void OnDespawned(SpawnPool pool)
	{	// And OnDespawned has the SpawnPool passed into it...
		Debug.Log(string.Format("OnSpawnedExample | OnDespawned unning for '{0}' in pool '{1}'."
			, this.name, pool.poolName)
		);
	}
}
