/*
 * When the player enters, fallObject slides to local y -50 over 20 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class FreeFallUnlocker : MonoBehaviour {
    public Transform fallObject;

	
	void OnTriggerEnter2D(Collider2D col){
		if(col.CompareTag("Player")){
    	fallObject.DOLocalMoveY(-50,20,false);}
	}
}
