/*
 * Static helpers for reloading the saved level's scene, opening store links and instantiating
 * popup prefabs from Resources.
 */
using UnityEngine;

public class Utils{
	public static void ReloadCurrentScence(){
		// Scene name comes from the saved level, e.g. level 4 loads LevelNew4.
		Application.LoadLevel ("LevelNew" + PrefManager.GetCurrentLevel());
	}
	public static void OpenRateUrl(){
		Application.OpenURL("market://details?id=com.norritor.super.ario.adventure");
	}
	public static void OpenMoreGameUrl(){
		Application.OpenURL("market://search?q=pub:NorriTor");
	}
	
	public static void OpenCollection(){
		Application.OpenURL ("market://apps/collection/<collection_name>");
	}
	
	public static void SearchApp(){
		Application.OpenURL ("market://search?q=<seach_query>&c=apps");
	}

	public static void LoadPrefab<T>(ref T component, string path, bool setActive, bool dontDetroyOnLoad) where T : MonoBehaviour{
		GameObject go = (GameObject) Object.Instantiate(Resources.Load(path));
		// The instance is named after the last path segment, e.g. Popups/TkWinPopup gives
		// [TkWinPopup].
		string[] segments = path.Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
		go.name = "[" + segments[segments.Length - 1] + "]";
		
		if(dontDetroyOnLoad)
			Object.DontDestroyOnLoad(go);
		component = go.GetComponent<T> ();
		// The prefab must carry a T component, otherwise this line throws.
		component.gameObject.SetActive (setActive);
	}
}
