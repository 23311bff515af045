/*
 * Sets a fixed horizontal velocity on the Rigidbody2D and mirrors the sprite through the x scale:
 * leftward keeps scale 1, rightward uses -1.
 */
using UnityEngine;

public class ShotItem : MonoBehaviour {
	public float speed;
	Transform myTransform;
	// Use this for initialization
	void Awake () {
		myTransform = transform;
	}
	public void Shoot(bool moveToLeft)
	{
		if(moveToLeft)
		{
			myTransform.localScale = new Vector3(1,1,1);
			GetComponent<Rigidbody2D>().velocity = new Vector3(- speed,0,0);
		}
		else 
		{
			myTransform.localScale = new Vector3(-1,1,1);
			GetComponent<Rigidbody2D>().velocity = new Vector3(speed,0,0);
		}
	}
}
