using UnityEngine;

/// <summary>
/// Parent of the pooled objects: the pool enables an object again on every spawn, so OnEnable resets it.
/// </summary>
public class PoolObject : MonoBehaviour
{
	protected Transform myTransform;

	public virtual void Awake ()
	{
		myTransform = transform;
	}

	void OnEnable ()
	{
		ResetAll ();
	}

	public virtual void ResetAll ()
	{
	}
}
