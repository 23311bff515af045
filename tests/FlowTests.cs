/*
 * Plays scenes through to their outcomes: reaching the flag and using the win popup, the replay
 * button under each game state, the back key in a level, and a cube sent around a closed path.
 * Tests load a scene with Play.Scene, then alternate Scenes.Send and timed Scenes.Wait steps, and
 * check saved values, the loaded level name and what Application recorded.
 */
using Holoville.HOTween.Path;
using UnityEngine;
using Xunit;

public class FlowTests
{
	Transform cube;

	/// <summary>
	/// Runs right from x 25. isWin must still be false at 0.4 seconds and true by 0.9, which bounds
	/// the flag's delay from both sides.
	/// </summary>
	static void RunToFlag ()
	{
		Play.Player.transform.position = new Vector3 (25, 0.336f);
		Scenes.Send ("OnRightDown");
		Scenes.Wait (0.4f);
		Assert.False (GameManager.Instance.isWin);
		Scenes.Wait (0.5f);
	}

	[Fact]
	public void FlagWinsAfterHalfSecond ()
	{
		Play.Scene ("LevelNew1");
		RunToFlag ();
		Assert.True (GameManager.Instance.isWin);
		Assert.Equal (4, PrefManager.CurrentLife ());
		Assert.Single (Object.FindObjectsOfType<TkWinPopup> ());
		Assert.Equal ("music_level_complete", SoundManager.Instance.music.clip.name);
		float x = Play.Player.transform.position.x;
		Scenes.Wait (0.5f);
		Assert.Equal (x, Play.Player.transform.position.x);
		Assert.Equal (1, Scenes.Send ("OnRateClick"));
		Assert.Single (Application.openedUrls);
		int requests = FB.AppRequests.Count;
		Scenes.Send ("OnShareFbClick");
		Assert.Equal (requests + 1, FB.AppRequests.Count);
		Assert.Empty (Object.FindObjectsOfType<TkWinPopup> ());
	}

	[Fact]
	public void WinPopupGoesToNextLevelOrHome ()
	{
		Play.Scene ("LevelNew1");
		RunToFlag ();
		Scenes.Send ("OnNextClick");
		Scenes.Wait (0.2f);
		Assert.Equal ("LevelNew2", Application.loadedLevelName);
		Assert.Equal (2, PrefManager.GetCurrentLevel ());
		RunToFlag ();
		Scenes.Send ("OnHomeClick");
		Scenes.Wait (0.2f);
		Assert.Equal ("HomeScene", Application.loadedLevelName);
	}

	static void Replay (string scene)
	{
		Scenes.Send ("OnReplayClick");
		Scenes.Wait (0.2f);
		Assert.Equal (scene, Application.loadedLevelName);
	}

	[Fact]
	public void ReplayDependsOnGameState ()
	{
		// Traced: with no outcome set, replay reloads saved level 3. After game over, level 1 is
		// loaded and saved. After a win, level 2 follows and the 4 lives fall to 3.
		Play.Scene ("LevelNew1");
		PrefManager.SaveCurrentLevel (3);
		Replay ("LevelNew3");
		GameManager.Instance.isGameOver = true;
		Replay ("LevelNew1");
		Assert.Equal (1, PrefManager.GetCurrentLevel ());
		PrefManager.SaveCurrentLife (4);
		GameManager.Instance.isWin = true;
		Replay ("LevelNew2");
		Assert.Equal (2, PrefManager.GetCurrentLevel ());
		Assert.Equal (3, PrefManager.CurrentLife ());
	}

	[Fact]
	public void BackKeyInLevelGoesHomeAndAsksToQuit ()
	{
		Play.Scene ("LevelNew1");
		Application.quitRequested = false;
		Input.Press (KeyCode.Escape);
		Scenes.Wait (Scenes.Frame);
		Assert.True (Application.quitRequested);
		Assert.Equal ("HomeScene", Application.loadedLevelName);
	}

	void At (float wait, float x, float y)
	{
		Scenes.Wait (wait);
		Assert.True (Vector3.Distance (cube.position, new Vector3 (x, y)) < 0.1f, cube.position.ToString ());
	}

	[Fact]
	public void PathDemoLoopsCubeOnClosedCurve ()
	{
		Play.Scene ("HomeScene");
		cube = new GameObject ("Cube").transform;
		cube.gameObject.AddComponent<HOPath> ().Points = new[] { new Vector3 (0, 0), new Vector3 (4, 0), new Vector3 (4, 4), new Vector3 (0, 4) };
		new GameObject ("Brain").AddComponent<HOPathDemoBrain> ().CubeTrans1 = cube;
		// Curved: the first side bows out below y 0 half way.
		At (1.25f, 2, -0.5f);
		At (1.25f, 4, 0);
		At (5, 0, 4);
		At (2.5f, 0, 0);
		// (4,0) is reached at 2.5 s and again at 12.5 s, so one lap of the closed curve takes 10
		// s.
		At (2.5f, 4, 0);
	}
}
