using UnityEngine;

public class TkMissionPopup : TkPopupbase {

	static TkPopupbase instance = null;
	public static TkPopupbase Instance{
		get{
			if(instance == null){
				Utils.LoadPrefab<TkPopupbase>(ref instance, "TkMissionPopup", false, false);
			}
			return instance;
		}
	}

	public override void AssignLayerMark ()
	{
		popupLayerMark = LayerMask.NameToLayer("Popup");
	}

	public void OnStartClick(){
		Close();
		// Undoes the pause set in Show.
		Time.timeScale = 1f;
	}

	public void ShowInfo(){

	}

	/// <summary>
	/// Overrides the base Show, so calls through a TkPopupbase reference such as Instance pause too.
	/// </summary>
	public override void Show (Transform parent)
	{
		base.Show (parent);
		// A time scale of 0 pauses the game until OnStartClick sets it back to 1.
		Time.timeScale = 0f;
	}
}
