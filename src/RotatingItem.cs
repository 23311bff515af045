using UnityEngine;

/// <summary>
/// Spins around z by speed degrees every frame, so the rate depends on frame rate.
/// </summary>
public class RotatingItem : MonoBehaviour {
	public float speed;
	Transform myTransform;
	Vector3 rotation;
	public bool repeat  = true;
	/// <summary>
	/// Reused each frame to avoid allocating a new rotation.
	/// </summary>
	Quaternion quaternion = new Quaternion ();
	// Use this for initialization
	void Awake () {
		myTransform = transform;
		rotation = myTransform.localRotation.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		rotation.z -= speed;
		quaternion.eulerAngles = rotation;
		myTransform.localRotation = quaternion; 
	}
}
