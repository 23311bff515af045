/*
 * Lose popup loaded lazily as one instance from the "TkLosePopup" prefab, drawn on the "Popup"
 * layer, with a home button that loads "HomeScene".
 */
using UnityEngine;

public class TkLosePopup : TkPopupbase {

	static TkPopupbase instance = null;
	public static TkPopupbase Instance{
		get{
			if(instance == null){
				Utils.LoadPrefab<TkPopupbase>(ref instance, "TkLosePopup", false, false);
			}
			return instance;
		}
	}

	public override void AssignLayerMark ()
	{
		popupLayerMark = LayerMask.NameToLayer("Popup");
	}

	public void OnHomeClick(){
		Application.LoadLevel("HomeScene");
	}

	public void ShowInfo(){

	}
}
