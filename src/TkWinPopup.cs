/*
 * Level-complete popup; next raises the saved level by one and reloads, so finishing level 3 loads
 * scene LevelNew4.
 */
using UnityEngine;

public class TkWinPopup : TkPopupbase {
	private static TkPopupbase instance = null;
	public static TkPopupbase Instance {
		get{ 
			if (instance == null) {
				// Not kept across scene loads, so after a scene change the cached reference
				// compares equal to null and the getter loads a fresh copy.
				Utils.LoadPrefab<TkPopupbase>(ref instance,"TkWinPopup",false,false);
			}
			return instance;
		}
	}
	public override void AssignLayerMark ()
	{
		popupLayerMark = LayerMask.NameToLayer ("Popup");
	}

	public void OnNextClick ()
	{
		PrefManager.StartingState(true);
		PrefManager.SaveCurrentLevel (PrefManager.GetCurrentLevel () + 1);
		Utils.ReloadCurrentScence ();
		this.Close ();
	}

	public void OnShareFbClick ()
	{
		FBUtils.InviteFriend ();
		this.Close ();
	}
	public void OnHomeClick ()
	{
		Application.LoadLevel ("HomeScene");
	}
	public void OnRateClick ()
	{
		Utils.OpenRateUrl ();
	}
}
