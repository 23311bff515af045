/*
 * Offers a continue after losing. Sharing sends a friend invite and closes. Success restores three
 * lives and reloads the current level. Declining plays game-over music, resets to level 1 with
 * fresh lives and reloads.
 */
using UnityEngine;

public class TkSavemePopup : TkPopupbase {

	private static TkPopupbase instance = null;
	public static TkPopupbase Instance {
		get{ 
			if (instance == null) {
				// Kept across scene loads, so the cached popup survives the reloads its own
				// buttons trigger.
				Utils.LoadPrefab<TkPopupbase>(ref instance,"TkSavemePopup",false,true);
			}
			return instance;
		}
	}
	public override void AssignLayerMark ()
	{
		popupLayerMark = LayerMask.NameToLayer ("Popup");
	}
	public void OnShareFbClick ()
	{
		FBUtils.InviteFriend ();
		this.Close ();
	}
	public void OnSavemeSuccess ()
	{
		PrefManager.SaveCurrentLife (3);
		PrefManager.StartingState (false);
		Utils.ReloadCurrentScence ();
		this.Close ();
	}
	public void OnNoClick ()
	{
		SoundManager.Instance.playMusic("music_game_over");
		PrefManager.SaveCurrentLevel (1);
		PrefManager.ResetLife ();
		Utils.ReloadCurrentScence ();
		this.Close ();
	}
}
