/*
 * Demonstrates pooled AudioSources from the SpawnPool on the same GameObject. One coroutine spawns
 * prefab at this transform every spawnInterval seconds with a random pitch between 0.7 and 1.4. If
 * musicPrefab is set, MusicSpawner spawns music three times: it despawns the first after two
 * seconds and calls Stop on the next two.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// This spawns AudioSources
/// </summary>
public class ReallySimpleAudioSpawner : MonoBehaviour
{
    public AudioSource prefab;
	public AudioSource musicPrefab;
    public float spawnInterval = 2f;

	SpawnPool pool;
	
    // Use this for initialization
    void Start()
    {
		// Must be set before either coroutine starts, since both use pool.
		pool = GetComponent<SpawnPool>();
        StartCoroutine(Spawner());

		if (musicPrefab != null)
			StartCoroutine(MusicSpawner());
    }
	
	private IEnumerator MusicSpawner()
	{
		AudioSource music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2);
		pool.Despawn(music.transform);
		yield return new WaitForSeconds(1);
		
		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2);
		music.Stop();
		yield return new WaitForSeconds(1);
		
		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2);
		music.Stop();
	}

    IEnumerator Spawner()
    {
        while (true)
        {
            AudioSource instance = pool.Spawn(prefab, transform.position, transform.rotation);
			instance.pitch = Random.Range(0.7f, 1.4f);
			yield return new WaitForSeconds(spawnInterval);			
		}
    }
}
