/*
 * Wraps PlayerPrefs in static methods for progress: lives, current level, a new-level flag, score
 * and high scores, both global and per level. Each getter supplies a default when its key is
 * missing, such as 3 lives and level 1.
 */
using UnityEngine;

public class PrefManager : MonoBehaviour {

	public static void SaveHighScore(int score){
		int maximum = PlayerPrefs.GetInt("highscore", 0);
		// Keeps the larger value: stored 500 and score 300 leaves 500, score 700 writes 700.
		if(maximum < score) {
			maximum = score;
		} 
		PlayerPrefs.SetInt("highscore", maximum);
	}

	public static bool StartingNewLevel(){
		// A missing key counts as starting.
		return PlayerPrefs.GetInt("startnewLevel", 1) == 1? true: false;
	}

	public static void StartingState(bool isStarting){
		PlayerPrefs.SetInt("startnewLevel", isStarting ? 1 : 0);
	}

	public static int CurrentLife(){
		return PlayerPrefs.GetInt("currentLife", 3);
	}

	public static void SaveCurrentLife(int life){
		PlayerPrefs.SetInt("currentLife", life);
	}

	public static void ResetLife()
	{
		// Matches the default that CurrentLife returns.
		SaveCurrentLife(3);
	}

	public static int GetHighScore(){
		return PlayerPrefs.GetInt("highscore", 0);
	}
	
	public static int GetCurrentLevel(){
		return PlayerPrefs.GetInt("currentlevel", 1);
	}

	public static void SaveCurrentLevel(int level){
		PlayerPrefs.SetInt("currentlevel", level);
	}

	public static void SaveLevelHighScore(int score, int level){
		// Per-level keys append the number, so level 2 uses "highscore2", apart from the global
		// "highscore".
		int maximum = PlayerPrefs.GetInt("highscore"+level, 0);
		if(maximum < score) {
			maximum = score;
		} 
		PlayerPrefs.SetInt("highscore" + level, maximum);
	}
	
	public static int GetLevelHighScore(int level){
		return PlayerPrefs.GetInt("highscore" + level, 0);
	}

	public static void SaveScore(int score){
		PlayerPrefs.SetInt("score", score);
	}
	
	public static int GetScore(){
		return PlayerPrefs.GetInt("score", 0);
	}
	
	public static void SaveLife(int level, int life){
		PlayerPrefs.SetInt("life" + level, life);
	}
	
	public static int GetLife(int level){
		return PlayerPrefs.GetInt("life" + level, 3);
	}
}
