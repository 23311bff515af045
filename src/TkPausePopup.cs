using UnityEngine;

/// <summary>
/// Pause dialog that freezes the game by setting the time scale to zero.
/// </summary>
public class TkPausePopup : TkPopupbase {
	private static TkPopupbase instance = null;
	public static TkPopupbase Instance {
		get{ 
			if (instance == null) {
				// Created on first use from Resources, starts inactive and is kept across scene
				// loads.
				Utils.LoadPrefab<TkPopupbase>(ref instance,"TkPausePopup",false,true);
			}
			return instance;
		}
	}

	public override void Show (Transform parent)
	{
		base.Show (parent);
		// Freezes gameplay until one of its buttons sets the scale back to 1.
		Time.timeScale = 0;
	}

	public override void AssignLayerMark ()
	{
		popupLayerMark = LayerMask.NameToLayer ("Popup");

	}

	public void OnResumeClick ()
	{
		Close ();
		Time.timeScale = 1;
	}

	public void OnHomeClick ()
	{
		Close ();
		Time.timeScale = 1;
		Application.LoadLevel ("HomeScene");//reload home scene instead of push / pop scene to keep Home screen global singleton
	}

	public void OnRateClick ()
	{
		Close();
		Time.timeScale = 1;
		Utils.OpenRateUrl ();
	}
	public void OnReplayClick ()
	{
		Close ();
		Time.timeScale = 1;
		PrefManager.StartingState (true);
		Utils.ReloadCurrentScence ();
	}
}
