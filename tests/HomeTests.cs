/*
 * Checks the home menu and the saved values behind it, then, in PopupTests, the popups shown
 * inside a level. Handlers are sent by name through Go, which waits 0.2 seconds so that a
 * requested scene load has happened before the checks read the loaded level name, PrefManager
 * values or the music source.
 */
using UnityEngine;
using Xunit;

public class HomeTests
{
	static AudioSource Music { get { return SoundManager.Instance.music; } }

	static HomeManager Home { get { return Object.FindObjectOfType<HomeManager> (); } }

	static void Go (string handler, params object[] args)
	{
		Scenes.Send (handler, args);
		Scenes.Wait (0.2f);
	}

	[Fact]
	public void NewGameClearsSavedValuesAndLoadsLevel1 ()
	{
		Play.Scene ("HomeScene");
		PrefManager.SaveHighScore (500);
		PrefManager.SaveLevelHighScore (300, 2);
		PrefManager.SaveCurrentLevel (4);
		PrefManager.SaveCurrentLife (1);
		// Every value is changed first so the new game is seen to reset each one: both high scores
		// to 0, level to 1, lives to 3 and the new-level flag to true.
		PrefManager.StartingState (false);
		Go ("OnNewGameClick");
		Assert.Equal ("LevelNew1", Application.loadedLevelName);
		Assert.Equal (0, PrefManager.GetHighScore () + PrefManager.GetLevelHighScore (2));
		Assert.Equal (1, PrefManager.GetCurrentLevel ());
		Assert.Equal (3, PrefManager.CurrentLife ());
		Assert.True (PrefManager.StartingNewLevel ());
	}

	[Fact]
	public void ContinueLoadsSavedLevel ()
	{
		Play.Scene ("HomeScene");
		PrefManager.SaveCurrentLevel (3);
		Go ("OnContinueClick");
		Assert.Equal ("LevelNew3", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectLoadsThatLevel ()
	{
		Play.Scene ("HomeScene");
		// The item index counts from zero, so 6 loads LevelNew7. Neither way of picking a level
		// changes the saved current level.
		Go ("OnItemClick", 6);
		Assert.Equal ("LevelNew7", Application.loadedLevelName);
		Play.Scene ("HomeScene");
		Go ("OnLevel7Click");
		Assert.Equal ("LevelNew7", Application.loadedLevelName);
		Assert.Equal (1, PrefManager.GetCurrentLevel ());
	}

	[Fact]
	public void TogglesMuteAndShowSavedStateAtStart ()
	{
		Play.Scene ("HomeScene");
		Assert.True (Home.musicToggle.IsOn && Home.soundToggle.IsOn);
		Assert.Equal ("music_main", Music.clip.name);
		Assert.True (Music.isPlaying);
		Go ("OnToogleMusicClick");
		Assert.False (Music.isPlaying);
		Go ("OnToogleSoundClick");
		// Reloading the scene shows the muted choices were saved: both toggles start off, and
		// music stays stopped until unmuted again.
		Scenes.Load ("HomeScene");
		Scenes.Wait (0.2f);
		Assert.False (Home.musicToggle.IsOn || Home.soundToggle.IsOn);
		Assert.False (Music.isPlaying);
		Go ("OnToogleMusicClick");
		Assert.True (Music.isPlaying);
	}

	[Fact]
	public void MutedChannelsPlayNothingInLevel ()
	{
		Play.Scene ("HomeScene");
		Go ("OnToogleMusicClick");
		Go ("OnToogleSoundClick");
		Go ("OnContinueClick");
		Go ("OnCtrl1Down");
		// In the level the music keeps its clip but is not playing, and the OnCtrl1Down press adds
		// no one-shot sound.
		Assert.Equal ("music_main", Music.clip.name);
		Assert.False (Music.isPlaying);
		Assert.Empty (SoundManager.Instance.sfx.oneShots);
	}

	[Fact]
	public void RateAndStoreLinksOpenTheirPages ()
	{
		Play.Scene ("HomeScene");
		Go ("OnRateClick");
		Utils.OpenMoreGameUrl ();
		Utils.OpenCollection ();
		Utils.SearchApp ();
		// The rate button and the three Utils calls each add one entry to Application.openedUrls
		// in call order, and the list must equal these four exactly.
		Assert.Equal (new[] {
			"market://details?id=com.norritor.super.ario.adventure",
			"market://search?q=pub:NorriTor",
			"market://apps/collection/<collection_name>",
			"market://search?q=<seach_query>&c=apps"
		}, Application.openedUrls);
	}

	[Fact]
	public void BackKeyShowsQuitPanel ()
	{
		Play.Scene ("HomeScene");
		GameObject panel = Home.QuitPanel;
		Assert.False (panel.activeSelf);
		Input.Press (KeyCode.Escape);
		Scenes.Wait (Scenes.Frame);
		Assert.True (panel.activeSelf);
		Go ("OnNoClick");
		Assert.False (panel.activeSelf || Application.quitRequested);
		Input.Press (KeyCode.Escape);
		Scenes.Wait (Scenes.Frame);
		Go ("OnYesClick");
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void SignatureCheckQuitsInLevelOnly ()
	{
		// The signature check must not quit during a second in the home scene, yet must quit once
		// a new game loads a level.
		Play.Scene ("HomeScene");
		Scenes.Wait (1);
		Assert.False (Application.quitRequested);
		Go ("OnNewGameClick");
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void SavedValuesKeepLargerHighScores ()
	{
		Play.Scene ("HomeScene");
		// Traced: saving 300 after 500 keeps 500, and saving 100 after 200 keeps 200 for level 1,
		// while level 2 takes its first 50. Score, lives and level are stored as given, level 1
		// keeps the default 3 lives, and StartingState(false) clears the new-level flag.
		Assert.True (PrefManager.StartingNewLevel ());
		Assert.Equal (3, PrefManager.CurrentLife ());
		Assert.Equal (3, PrefManager.GetLife (2));
		PrefManager.SaveHighScore (500);
		PrefManager.SaveHighScore (300);
		PrefManager.SaveLevelHighScore (200, 1);
		PrefManager.SaveLevelHighScore (100, 1);
		PrefManager.SaveLevelHighScore (50, 2);
		PrefManager.SaveScore (700);
		PrefManager.SaveLife (2, 1);
		PrefManager.SaveCurrentLevel (5);
		PrefManager.StartingState (false);
		Assert.Equal (500, PrefManager.GetHighScore ());
		Assert.Equal (200, PrefManager.GetLevelHighScore (1));
		Assert.Equal (50, PrefManager.GetLevelHighScore (2));
		Assert.Equal (700, PrefManager.GetScore ());
		Assert.Equal (1, PrefManager.GetLife (2));
		Assert.Equal (3, PrefManager.GetLife (1));
		Assert.Equal (5, PrefManager.GetCurrentLevel ());
		Assert.False (PrefManager.StartingNewLevel ());
	}
}

public class PopupTests
{
	static Transform Cam { get { return Object.FindObjectOfType<tk2dCamera> ().transform; } }

	/// <summary>
	/// A shown popup narrows the raycast mask to the Popup layer, and a hidden one returns it to
	/// UI. 1 &lt;&lt; layer turns a layer index into its bit, so layer 5 gives 32.
	/// </summary>
	static void Shown (TkPopupbase popup, bool on)
	{
		Assert.Equal (on, popup.gameObject.activeSelf);
		Assert.Equal (on, TkTransparent.Instance.gameObject.activeSelf);
		Assert.Equal (1 << LayerMask.NameToLayer (on ? "Popup" : "UI"), TK2dUtils.GetCurrentLayeMark ());
	}

	static void Go (string handler)
	{
		Scenes.Send (handler);
		Scenes.Wait (0.2f);
	}

	[Fact]
	public void PausePopupPausesAndItsButtons ()
	{
		Play.Scene ("LevelNew1");
		// Showing the pause popup sets timeScale to 0. Resume, Rate, the popup's replay and Home
		// each leave it at 1.
		TkPausePopup.Instance.Show (Cam);
		TkPausePopup pause = (TkPausePopup)TkPausePopup.Instance;
		Shown (pause, true);
		Assert.Equal (0, Time.timeScale);
		Go ("OnResumeClick");
		Shown (pause, false);
		Assert.Equal (1, Time.timeScale);
		pause.Show (Cam);
		Go ("OnRateClick");
		Shown (pause, false);
		Assert.Equal (1, Time.timeScale);
		Assert.Single (Application.openedUrls);
		PrefManager.SaveCurrentLevel (2);
		PrefManager.StartingState (false);
		pause.Show (Cam);
		// Command has an OnReplayClick too: press the popup's own.
		pause.OnReplayClick ();
		Scenes.Wait (0.2f);
		Assert.Equal ("LevelNew2", Application.loadedLevelName);
		Assert.True (PrefManager.StartingNewLevel ());
		Assert.Equal (1, Time.timeScale);
		// Replay loaded a new scene, so Instance is read again to reach that scene's pause popup.
		pause = (TkPausePopup)TkPausePopup.Instance;
		pause.Show (Cam);
		Go ("OnHomeClick");
		Assert.Equal ("HomeScene", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void MissionPopupPausesUntilStart ()
	{
		Play.Scene ("LevelNew1");
		TkPopupbase mission = TkMissionPopup.Instance;
		mission.Show (Cam);
		Shown (mission, true);
		Assert.Equal (0, Time.timeScale);
		Go ("OnStartClick");
		Shown (mission, false);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void RateLoseAndSavemePopupButtons ()
	{
		Play.Scene ("LevelNew1");
		TkRatePopup.Instance.Show (Cam);
		// Rate opens the page yet leaves the rate popup shown; only No hides it.
		Go ("OnRateClick");
		Shown (TkRatePopup.Instance, true);
		Assert.Single (Application.openedUrls);
		Go ("OnNoClick");
		Shown (TkRatePopup.Instance, false);
		int sent = FB.AppRequests.Count;
		TkSavemePopup.Instance.Show (Cam);
		Go ("OnShareFbClick");
		Shown (TkSavemePopup.Instance, false);
		Assert.Equal (sent + 1, FB.AppRequests.Count);
		// With 0 lives, a Saveme success reloads saved level 2 with 3 lives and no new-level flag.
		// With 1 life, No goes to LevelNew1, also with 3 lives.
		PrefManager.SaveCurrentLevel (2);
		PrefManager.SaveCurrentLife (0);
		TkSavemePopup.Instance.Show (Cam);
		Go ("OnSavemeSuccess");
		Assert.Equal ("LevelNew2", Application.loadedLevelName);
		Assert.Equal (3, PrefManager.CurrentLife ());
		Assert.False (PrefManager.StartingNewLevel ());
		PrefManager.SaveCurrentLife (1);
		TkSavemePopup.Instance.Show (Cam);
		Go ("OnNoClick");
		Assert.Equal ("LevelNew1", Application.loadedLevelName);
		Assert.Equal (3, PrefManager.CurrentLife ());
		TkLosePopup.Instance.Show (Cam);
		Go ("OnHomeClick");
		Assert.Equal ("HomeScene", Application.loadedLevelName);
	}
}
