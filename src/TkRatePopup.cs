/*
 * Lazily loaded rating popup; rate opens the store page, no closes it.
 */
using UnityEngine;

public class TkRatePopup : TkPopupbase {
	private static TkPopupbase instance = null;
	public static TkPopupbase Instance {
		get{ 
			// First access instantiates the prefab inactive and keeps it across scene loads.
			if (instance == null) {
				Utils.LoadPrefab<TkPopupbase>(ref instance,"TkRatePopup",false,true);
			}
			return instance;
		}
	}

	private string rateUrl;
	public override void AssignLayerMark ()
	{
		popupLayerMark = LayerMask.NameToLayer ("Popup");
	}

	public void OnRateClick(){
		Utils.OpenRateUrl ();
	}
	public void OnNoClick ()
	{
		Close ();
	}
}
