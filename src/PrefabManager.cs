using UnityEngine;
using System.Collections.Generic;

public class PrefabManager : MonoBehaviour {	
	
	public Transform[] prefabReferences;
	private static PrefabManager mInstance=null;
	public static PrefabManager Instance
	{
		get{
			// Searches the scene on every access, and the static field is overwritten each time.
			mInstance = FindObjectOfType<PrefabManager>();
			return mInstance;
		}
	}
	public static Dictionary<string, Transform> Prefabs = new Dictionary<string, Transform>();
	
	
	void Awake()
	{		
		foreach (Transform prefab in prefabReferences) 
		{
			// Prefabs is static and outlives scenes. A later prefab with a name already used
			// replaces the earlier one.
			if (!Prefabs.ContainsValue (prefab)) 
				Prefabs[prefab.name] = prefab;
		}		
		
	}

}
