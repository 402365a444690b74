using UnityEngine;
using PathologicalGames;	// This is important for SpawnPool and PoolManager

/// <summary>
/// This script adds a delegate before any SpawnPools are created.  
/// This is for debugging purposes only, not an example of how anything 
/// should be done in a game.
/// </summary>
public class OnCreatedDelegateExample : MonoBehaviour
{
	/// <summary>
	/// Must match the poolName of the SpawnPool created later, otherwise RunMe never runs.
	/// </summary>
	public string poolName = "Shapes";
	
	
	void Awake()
	{	// We want to add the delegate BEFORE the SpawnPool is created so that the
		// event will get called.
		PoolManager.Pools.AddOnCreatedDelegate(poolName, RunMe);
	}
	
	/// <summary>
	/// Receives the newly created pool once it is registered under poolName.
	/// </summary>
	public void RunMe(SpawnPool pool)
	{
		Debug.Log("OnCreatedDelegateExample RunMe ran for pool "+pool.poolName);
	}
}
