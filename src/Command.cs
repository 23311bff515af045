/*
 * Turns on-screen button events into the Player's key flags and handles the replay button. Each
 * Down handler sets both a Down flag and a Press flag, then uses Invoke to schedule the matching
 * AutoUp 0.05 seconds later. Down therefore acts as a short pulse, while Press holds until the
 * Release handler clears it. Handlers use the player cached in Start, so they must not fire before
 * Start has run.
 */
using UnityEngine;

public class Command : MonoBehaviour {
	
	// Use this for initialization
	Player playerInputController;
	void Start ()
	{
		playerInputController = GameContext.Instance.Player;
	}
	
	public void OnRightClick () {
	}

	public void OnRightDown()
	{
		playerInputController.keyRightDown = true;
		playerInputController.keyRightPress = true;
		// The string must match the private AutoUp method's name exactly, because Invoke looks the
		// method up by name.
		Invoke("OnRightAutoUp", 0.05f);
	}

	public void OnRightUp()
	{
	}

	public void OnRightRelease()
	{
		playerInputController.keyRightPress = false;
	}

	void OnRightAutoUp()
	{
		playerInputController.keyRightDown = false;
	}

	/// <summary>
	/// Chooses the next scene from saved progress. After game over the level is first reset to 1,
	/// so the else branch reloads level 1; after a win the level advances. Example: winning on
	/// level 3 saves 4, resets lives and loads LevelNew4.
	/// </summary>
	public void OnReplayClick()
	{
		if (GameManager.Instance.isGameOver) 
		{
			PrefManager.SaveCurrentLevel(1);
		}
		
		if (GameManager.Instance.isWin) 
		{
			int currentLevel = PrefManager.GetCurrentLevel() + 1;//update level
			PrefManager.SaveCurrentLevel(currentLevel);
			PrefManager.ResetLife();
			Application.LoadLevel ("LevelNew" +currentLevel);//next level
		}
		else 
		{
			Application.LoadLevel ("LevelNew" + PrefManager.GetCurrentLevel());//reload current level
		}
	}

	public void OnLeftClick()
	{
	}
	
	public void OnLeftDown()
	{
		playerInputController.keyLeftDown = true;
		playerInputController.keyLeftPress = true;
		Invoke("OnLeftAutoUp", 0.05f);
	}
	
	public void OnLeftUp()
	{
	}
	
	public void OnLeftRelease()
	{
		playerInputController.keyLeftPress = false;
	}

	void OnLeftAutoUp()
	{
		playerInputController.keyLeftDown = false;
	}
	
	public void OnDownClick()
	{
		// Click only raises Press; only OnDownRelease clears it again.
		playerInputController.keyDownPress = true;
	}

	public void OnDownDown()
	{
		playerInputController.keyDownDown = true;
		playerInputController.keyDownPress = true;
		Invoke("OnDownAutoUp", 0.05f);
		
	}
	
	public void OnDownUp()
	{
		playerInputController.keyDownDown = false;
	}
	
	public void OnDownRelease()
	{
		playerInputController.keyDownPress = false;
	}

	void OnDownAutoUp()
	{
		playerInputController.keyDownDown = false;
	}

	public void OnUpClick()
	{
		playerInputController.keyUpPress = true;
	}
	
	public void OnUpDown()
	{
		playerInputController.keyUpDown = true;
		playerInputController.keyUpPress = true;
		Invoke("OnUpAutoUp", 0.05f);
		
	}
	
	public void OnUpUp()
	{
		playerInputController.keyUpDown = false;
	}
	
	public void OnUpRelease()
	{
		playerInputController.keyUpPress = false;
	}

	void OnUpAutoUp()
	{
		playerInputController.keyUpDown = false;
	}
	
	public void OnCtrl1Click()
	{
	}
	
	public void OnCtrl1Down()
	{
		playerInputController.keyJumpDown = true;
		playerInputController.keyJumpPress = true;
		Invoke("OnCtrl1AutoUp", 0.05f);
		
	}
	
	public void OnCtrl1Up()
	{
	}
	
	public void OnCtrl1Release()
	{
		playerInputController.keyJumpPress = false;
	}
	
	void OnCtrl1AutoUp()
	{
		playerInputController.keyJumpDown = false;
	}
	
	public void OnCtrl2Click()
	{
	}
	
	public void OnCtrl2Down()
	{
		playerInputController.keyFireDown = true;
		playerInputController.keyFirePress = true;
		Invoke("OnCtrl2AutoUp", 0.05f);
	}
	
	public void OnCtrl2Up()
	{
	}
	
	public void OnCtrl2Release()
	{
		playerInputController.keyFirePress = false;
	}
	
	void OnCtrl2AutoUp()
	{
		playerInputController.keyFireDown = false;
	}
}
