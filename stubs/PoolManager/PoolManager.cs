// Stand-in for the spawn pool plug-in: pools registered by name, Spawn reusing a despawned instance of a prefab or
// instantiating one, Despawn deactivating. Only what the game's scripts call.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool> ();
}

public class SpawnPool : MonoBehaviour
{
	readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform> ();
	readonly List<Transform> despawned = new List<Transform> ();

	void Awake ()
	{
		PoolManager.Pools [gameObject.name] = this;
	}

	public Transform Spawn (Transform prefab)
	{
		return Spawn (prefab, prefab.position, prefab.rotation);
	}

	// A despawned instance of that prefab comes back placed and active (so it is enabled again); else a new copy.
	public Transform Spawn (Transform prefab, Vector3 pos, Quaternion rot)
	{
		despawned.RemoveAll (t => t == null);
		Transform instance = despawned.Find (t => prefabOf [t] == prefab);
		if (instance == null) {
			instance = (Transform)Instantiate (prefab, pos, rot);
			prefabOf [instance] = prefab;
			return instance;
		}
		despawned.Remove (instance);
		instance.position = pos;
		instance.rotation = rot;
		instance.gameObject.SetActive (true);
		return instance;
	}

	public void Despawn (Transform instance)
	{
		instance.gameObject.SetActive (false);
		if (!despawned.Contains (instance))
			despawned.Add (instance);
	}

	public void DespawnAll ()
	{
		foreach (Transform instance in new List<Transform> (prefabOf.Keys))
			if (instance != null)
				Despawn (instance);
	}
}
