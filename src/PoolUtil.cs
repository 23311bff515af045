/*
 * Static shortcuts around a pool registry: every method looks up the pool named MyPool and, for
 * spawns, resolves the prefab by name through PrefabManager.
 */
using UnityEngine;

public class PoolUtil : MonoBehaviour {

	public static Transform Spawn(string prefabName, Vector3 atPos, Vector3 rotation){
		// Euler angles in degrees become a quaternion, e.g. (0, 90, 0) gives a quarter turn around
		// the vertical axis.
		Quaternion rotationQuat = new Quaternion();
		rotationQuat.eulerAngles = rotation;
		return PoolManager.Pools ["MyPool"].Spawn(PrefabManager.Prefabs[prefabName], atPos,rotationQuat);  
	}  
	
	public static Transform Spawn(string prefabName, Vector3 atPos){
		return PoolManager.Pools ["MyPool"].Spawn(PrefabManager.Prefabs[prefabName], atPos, Quaternion.identity);  
	}  
	
	public static Transform Spawn(string prefabName){
		return PoolManager.Pools ["MyPool"].Spawn (PrefabManager.Prefabs [prefabName]);  
	}  

	public static T Spawn<T>(string prefabName) where T : MonoBehaviour{
		Transform tran =  PoolManager.Pools ["MyPool"].Spawn (PrefabManager.Prefabs [prefabName]); 
		// When the prefab lacks a component of type T this returns null, yet the instance still
		// stays spawned in the pool.
		return tran.GetComponent<T> ();
	}  
	
	public static T Spawn<T>(string prefabName, Vector3 atPos) where T : MonoBehaviour{
		Transform tran = PoolManager.Pools ["MyPool"].Spawn(PrefabManager.Prefabs[prefabName], atPos, Quaternion.identity);  
		return tran.GetComponent<T> ();
	}  
	
	public static void Despawn (Transform tran)
	{
		PoolManager.Pools ["MyPool"].Despawn (tran);  
	}
	
	public static void DespawnAll(){
		PoolManager.Pools ["MyPool"].DespawnAll ();  
	}
}
