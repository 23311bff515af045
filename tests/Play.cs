using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Loads a scene through the host's builder with fresh saved values; level tests go on behind the signature check.
static class Play
{
	public static void Scene (string scene)
	{
		Scenes.Setup ();
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Application.quitRequested = false;
		Application.openedUrls.Clear ();
		Scenes.Load (scene);
		Scenes.Wait (0.2f);
	}

	public static Player Player { get { return GameContext.Instance.Player; } }

	public static string Score { get { return GameManager.Instance.score.text; } }
}
