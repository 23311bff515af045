/*
 * Moves the camera each frame toward the object tagged Player, but only on an axis where the gap
 * is larger than that axis's margin. Each move eases by a lerp scaled by frame time, the result is
 * clamped inside the min/max box, and z stays at the depth read in Awake.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public Vector2 maxXAndY;
	public Vector2 minXAndY;
	Transform playerTransform;
	Transform camTransform;
	float targetX;
	float targetY;
	float distance;
	public float xMargin = 1f;
	public float yMargin  =1f;
	public float xSmooth = 8f;
	public float ySmooth = 8f;
	Vector3 updatedPos = Vector3.zero;
	// Use this for initialization
	void Awake () {
		playerTransform = GameObject.FindGameObjectWithTag ("Player").transform;
		camTransform = transform;
		updatedPos.z = camTransform.position.z;
	}

	bool CheckXMargin()
	{
		return Mathf.Abs(camTransform.position.x - playerTransform.position.x) > xMargin;
	}

	bool CheckYMargin()
	{
		return Mathf.Abs(camTransform.position.y - playerTransform.position.y) > yMargin;
	}
	// Update is called once per frame
	void Update () {
		targetX = camTransform.position.x;
		targetY = camTransform.position.y;
		distance = camTransform.position.x - playerTransform.position.x;
		// True when the absolute gap exceeds xMargin. Example: camera x 10, player x 12 and
		// xMargin 1 give distance -2, which is below -1; with xSmooth 8 and deltaTime 0.016, t is
		// 0.128 and targetX becomes 10.256.
		if(distance > 0 ? distance > xMargin : distance < -xMargin)
		{
			targetX = Mathf.Lerp (camTransform.position.x, playerTransform.position.x, xSmooth * Time.deltaTime);
		}
		distance = camTransform.position.y - playerTransform.position.y;
		if(distance > 0 ? distance > yMargin : distance < -yMargin)
		{
			targetY = Mathf.Lerp (camTransform.position.y, playerTransform.position.y, ySmooth * Time.deltaTime);
		}
		targetX = targetX < minXAndY.x ? minXAndY.x : (targetX > maxXAndY.x ? maxXAndY.x : targetX);
		targetY = targetY < minXAndY.y ? minXAndY.y : (targetY > maxXAndY.y ? maxXAndY.y : targetY);

		updatedPos.x = targetX;
		updatedPos.y = targetY;
		camTransform.position = updatedPos;
	}
}
