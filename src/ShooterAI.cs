/*
 * Every 3 seconds, after a first wait of 0.1 seconds, spawns a pooled Shot at its own position and
 * fires it toward the player; when both have the same x, it fires left.
 */
using UnityEngine;

public class ShooterAI : MonoBehaviour {
	public Transform shotRightPos;
	public Transform shotLeftPos;
	Transform myTransfrom;
	// Use this for initialization
	void Start () {
		myTransfrom = transform;
		InvokeRepeating ("CheckToShoot", 0.1f, 3f);
	}
	
	public void CheckToShoot () {
		if (GameContext.Instance.Player.CurrentPosition().x > myTransfrom.position.x) {
			ShotItem shotItem = PoolUtil.Spawn<ShotItem> ("Shot", myTransfrom.position);
			shotItem.Shoot (false);
		} else {
			ShotItem shotItem = PoolUtil.Spawn<ShotItem> ("Shot", myTransfrom.position);
			shotItem.Shoot (true);
		}
	}
}
