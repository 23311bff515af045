/*
 * Animates the player through pipes with DOTween and switches between the main and bonus maps.
 * MoveIntoPipe disables the Player component and the pipe's collision with the player, slides the
 * player in, then swaps maps. The Player stays disabled until a MoveOutPipe tween finishes, which
 * re-enables it and restores sorting order 4.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerTween : MonoBehaviour
{

	private Player player;
	private Transform myTransform;
	private MapManager mapManager;
	private bool inMainMap = true;

	public float movePipeSpeed = 1;
	// Use this for initialization
	void Start ()
	{
		player = GetComponent<Player> ();
		mapManager = FindObjectOfType<MapManager>();
		myTransform = transform;
	}

	private void MoveHoriziontal(float distance, System.Action callback)
	{
		// Duration is the absolute distance divided by movePipeSpeed; with a speed of 1, moving
		// -1.5 units takes 1.5 seconds.
		DOTween.Sequence().Append(myTransform.DOMoveX(myTransform.position.x + distance, (distance < 0 ? - distance : distance) / movePipeSpeed)).AppendCallback(() => {
			callback ();
		});
	}

	private void MoveVertical(float distance, System.Action callback)
	{
		DOTween.Sequence().Append(myTransform.DOMoveY(myTransform.position.y + distance, (distance < 0 ? - distance : distance) / movePipeSpeed)).AppendCallback(() => {
			callback ();
		});
	}

	public void SetupMap()
	{
		// inMainMap starts true, so the first call sets up the bonus map, and each call flips the
		// flag.
		if (inMainMap)
		{
			mapManager.SetupBonusMap();
		}
		else
		{
			mapManager.SetupMainMap();
		}
		inMainMap = !inMainMap;
	}

	public void MoveIntoPipe(EntryPipe entryPipe)
	{
		player.enabled = false;
		player.GetComponent<tk2dSprite> ().SortingOrder = 1;
		entryPipe.DisableCollidePlayer ();
		if (entryPipe.entry == Entry.Horiziontal)
		{
			MoveHoriziontal (player.Scaler.CurrentWidth, () => {
				player.SetIdle ();
				entryPipe.ReenableCollidePlayer ();
				SetupMap ();
			});
		}
		else
		{
			// Vertical entry first snaps the player's x to the pipe's centre, so the sinking move
			// stays centred on the pipe.
			Vector3 position = GameContext.Instance.PlayerTrans.position;
			position.x = entryPipe.transform.position.x;
			player.transform.position = position;
			MoveVertical (-player.Scaler.CurrentHeigh, () => {
				player.SetIdle ();
				entryPipe.ReenableCollidePlayer ();
				SetupMap ();
			});
		}
	}

	public void MoveOutPipe(EntryPipe entryPipe, bool up)
	{
		GameContext.Instance.PlayerTrans.position = entryPipe.transform.position;
		player.enabled = false;
		player.GetComponent<tk2dSprite> ().SortingOrder = 1;
		entryPipe.DisableCollidePlayer ();
		if (entryPipe.entry == Entry.Horiziontal)
		{
			MoveHoriziontal (-entryPipe.Width/2, () => {
				player.SetIdle ();
				entryPipe.ReenableCollidePlayer ();
				player.enabled = true;
				player.GetComponent<tk2dSprite> ().SortingOrder = 4;
			});
		}
		else
		{
			// Moves by half the pipe height plus half the player height, starting from the pipe's
			// centre. Going up, this leaves the player's bottom at the pipe's top. Example: a pipe
			// of height 2 and a player of height 1 give a 1.5 unit move.
			MoveVertical ((up ? entryPipe.Heigh*0.5f + player.Scaler.CurrentHeigh * 0.5f : - (entryPipe.Heigh*0.5f + player.Scaler.CurrentHeigh * 0.5f)), () => {
				player.SetIdle ();
				entryPipe.ReenableCollidePlayer ();
				player.enabled = true;
				player.GetComponent<tk2dSprite> ().SortingOrder = 4;
			});
		}
	}
}
