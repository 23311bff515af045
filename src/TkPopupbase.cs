using UnityEngine;

/// <summary>
/// Parent of the tk2d popups: shows over a backdrop and takes the UI camera's raycasts to its own layer until closed.
/// </summary>
public abstract class TkPopupbase : MonoBehaviour
{
	/// <summary>
	/// Sorting order of the popup; the backdrop goes one below.
	/// </summary>
	public int PopupDepth;

	protected int popupLayerMark;

	public abstract void AssignLayerMark ();

	public virtual void Show (Transform parent)
	{
		AssignLayerMark ();
		TK2dUtils.AssignLayerMark (popupLayerMark);
		transform.parent = parent;
		transform.localPosition = Vector3.zero;
		gameObject.SetActive (true);
		TkTransparent.Instance.Show (this);
	}

	public void Close ()
	{
		TkTransparent.Instance.Hide ();
		TK2dUtils.AssignLayerMark (Const.UI_LAYER);
		gameObject.SetActive (false);
	}
}
