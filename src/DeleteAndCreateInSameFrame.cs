using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// Shows that you can Destroy or DestroyAll on PoolManager and SpawnPool in the
/// same frame that the objects where created that are being removed.
/// </summary>
public class DeleteAndCreateInSameFrame : MonoBehaviour
{
	public SpawnPool poolPrefab;
	
	// Use this for initialization
	void Start()
	{
		StartCoroutine(DoIt());
	}
	
	/// <summary>
	/// Loops forever, alternating between removing one pool by its name and removing every
	/// registered pool, each two seconds after creation.
	/// </summary>
	IEnumerator DoIt()
	{
		while(true)
		{
			SpawnPool pool = Instantiate(poolPrefab);
			yield return new WaitForSeconds(2);
			PoolManager.Pools.Destroy(pool.poolName);
			
			pool = Instantiate(poolPrefab);
			yield return new WaitForSeconds(2);
			PoolManager.Pools.DestroyAll();
		}
	}
}
