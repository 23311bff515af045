/*
 * Quit-confirmation popup: yes exits the application, no just closes the popup.
 */
using UnityEngine;

public class TkQuitPopup : TkPopupbase {
	public override void AssignLayerMark ()
	{
		popupLayerMark = LayerMask.NameToLayer ("Popup");

	}

	public void OnYesClick()
	{
		Application.Quit ();
	}
	
	public void OnNoClick()
	{
		this.Close ();
	}
}
