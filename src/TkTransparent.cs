/*
 * Backdrop sprite for popups, loaded lazily as one instance: Show parents it to the popup at its
 * origin and sorts it just below the popup, and Hide deactivates it.
 */
using UnityEngine;

public class TkTransparent : MonoBehaviour {

	private tk2dSprite background;

	private static TkTransparent instance = null;
	public static TkTransparent Instance{
		get{
			if(instance == null){
				Utils.LoadPrefab<TkTransparent>(ref instance, "TkTransparent", false, true);
			}
			return instance;
		}
	}

	void Awake () {
		background = GetComponent<tk2dSprite>();
	}

	void SetDepth(TkPopupbase popup){
		// A popup at depth 10 puts the backdrop at 9, just behind it.
		background.SortingOrder = popup.PopupDepth - 1;
	}

	public TkTransparent Show(TkPopupbase popup){
		SetDepth(popup);
		gameObject.SetActive(true);
		transform.parent = popup.transform;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		return this;
	}

	public void Hide(){
		gameObject.SetActive(false);
	}
}
