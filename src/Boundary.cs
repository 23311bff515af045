using UnityEngine;

/// <summary>
/// Ranh gioi
/// </summary>
public class Boundary : MonoBehaviour {
	
	/// <summary>
	/// Khi ma va cham voi player
	/// </summary>
	public void OnTriggerEnter2D(Collider2D other){
		if(other.CompareTag("Player")) {
			// Any player contact with a boundary is a death.
			GameContext.Instance.Player.Death();//gameover
		}
	}

}
