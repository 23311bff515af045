/*
 * Drives the home menu: the buttons write progress through PrefManager and load scenes named
 * "LevelNew" plus a level number, Start mirrors SoundManager's mute flags onto the toggles, and
 * Escape opens the quit panel.
 */
using UnityEngine;

public class HomeManager : MonoBehaviour {

	public tk2dUIToggleButton musicToggle;
	public tk2dUIToggleButton soundToggle;
	public GameObject QuitPanel;

	void OnEnable()
	{
	}

	void OnDisable () {
	}

	public void OnNewGameClick(){
		// Clears every saved key, high scores included; the calls below then store 3 lives, level
		// 1 and the starting flag, so "LevelNew1" loads.
		PlayerPrefs.DeleteAll();
		Debug.Log("NewGame");
		PrefManager.ResetLife();
		Debug.Log("remainlife" + PrefManager.CurrentLife());
		PrefManager.SaveCurrentLevel(1);
		PrefManager.StartingState(true);
		Application.LoadLevel("LevelNew" + PrefManager.GetCurrentLevel());
	}
	public void OnContinueClick(){
		Application.LoadLevel("LevelNew" + PrefManager.GetCurrentLevel());
	}

	public void OnFacebookClick(){
		Debug.Log("NewGame");
	}
	
	public void OnGooglePlusClick(){
		Debug.Log("NewGame");
	}
	
	public void OnTweeterClick(){
		Debug.Log("NewGame");
	}

	public void OnToogleSoundClick(){
		Debug.Log("OnToogleSoundClick");
		SoundManager.ToggleSound();
	}
	
	public void OnToogleMusicClick(){
		Debug.Log("OnToogleMusicClick");
		SoundManager.ToggleMusic();
	}
	// Use this for initialization
	void Start () {

		// A toggle shows on when its channel is not muted.
		musicToggle.IsOn = !SoundManager.IsMusicMute;
		soundToggle.IsOn = !SoundManager.IsSoundMute;
		SoundManager.Instance.playMusic("music_main");
	}

	public void OnItemClick(int index){
		Debug.Log(string.Empty + index);
		// The index is zero-based: item 0 loads "LevelNew1".
		Application.LoadLevel("LevelNew" + (index + 1));
	}

	public void OnRateClick(){
		Utils.OpenRateUrl ();
	}

	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)) {
			QuitPanel.SetActive(true);
		}
	}
}
