/*
 * Thin static wrapper whose only working call sends a friend-invite app request.
 */
using UnityEngine;

public class FBUtils {
	public static void PostWall(){
	}
	public static void Login(){
	}
	public static void InviteFriend(){
		FB.AppRequest("Come and play with me!", "Invite friends");
	}
}
