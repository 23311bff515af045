/*
 * Switches the camera between the main map and a bonus area: Start records CameraFollow's bounds,
 * SetupBonusMap swaps in this component's bounds and brings the player out at startInEntry, and
 * SetupMainMap restores the recorded bounds and brings the player out at returnOutEntry.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {

	public Vector2 cameraMinXAndY;
	public Vector2 cameraMaxXAndY;
	public GameObject background;
	private Vector2 previousCameraMinXAndY;
	private Vector2 previousCameraMaxXAndY;
	private CameraFollow cameraFolow;
	public EntryPipe startInEntry;
	public EntryPipe returnOutEntry;
	// Use this for initialization
	void Start () {
		cameraFolow = FindObjectOfType<CameraFollow>();
		// Both setup methods use cameraFolow and these saved bounds, so they must run after Start.
		previousCameraMinXAndY = cameraFolow.minXAndY;
		previousCameraMaxXAndY = cameraFolow.maxXAndY;
	}

	public void SetupBonusMap(){
		background.SetActive(false);
		cameraFolow.maxXAndY = cameraMaxXAndY;
		cameraFolow.minXAndY = cameraMinXAndY;
		cameraFolow.camera.backgroundColor = Color.black;
		GameContext.Instance.PlayerTween.MoveOutPipe(startInEntry, false);
	}

	public void SetupMainMap(){
		cameraFolow.maxXAndY = previousCameraMaxXAndY;
		cameraFolow.minXAndY = previousCameraMinXAndY;
		background.SetActive(true);
		GameContext.Instance.PlayerTween.MoveOutPipe(returnOutEntry, true);
	}
}
