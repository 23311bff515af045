/*
 * Maps level-select button callbacks to scene loads: each OnLevelNClick handler loads the scene
 * named LevelNew followed by N, for N from 1 to 10.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Utils.ReloadCurrentScence builds scene names with the same LevelNew prefix, so renaming
	/// these scenes means changing both places.
	/// </summary>
	public void OnLevel1Click(){
		Application.LoadLevel ("LevelNew1");
	}
	public void OnLevel2Click(){
		Application.LoadLevel ("LevelNew2");
	}
	public void OnLevel3Click(){
		Application.LoadLevel ("LevelNew3");
	}
	public void OnLevel4Click(){
		Application.LoadLevel ("LevelNew4");
	}
	public void OnLevel5Click(){
		Application.LoadLevel ("LevelNew5");
	}
	public void OnLevel6Click(){
		Application.LoadLevel ("LevelNew6");
	}
	public void OnLevel7Click(){
		Application.LoadLevel ("LevelNew7");
	}
	public void OnLevel8Click(){
		Application.LoadLevel ("LevelNew8");
	}
	public void OnLevel9Click(){
		Application.LoadLevel ("LevelNew9");
	}
	public void OnLevel10Click(){
		Application.LoadLevel ("LevelNew10");
	}
}
