/*
 * xUnit facts play the player through the "LevelNew1" scene after Play.Scene resets it. They press
 * and release input handlers by name with Scenes.Send and let time run with Scenes.Wait.
 * Assertions then read the player's state, position and clips, the camera, the score text, the
 * music and counts of sound one-shots. The static helpers all go through Play.Player, so each call
 * reads whichever player the scene holds at that moment, including one created after a respawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	static Player P { get { return Play.Player; } }

	static Vector3 Pos { get { return P.transform.position; } }

	static string Music { get { return SoundManager.Instance.music.clip.name; } }

	/// <summary>
	/// Without a seconds argument only one frame passes, just enough for the handler to take
	/// effect.
	/// </summary>
	static void Do (string handler, float seconds = Scenes.Frame)
	{
		Scenes.Send (handler);
		Scenes.Wait (seconds);
	}

	static void Put (float x, float y)
	{
		P.transform.position = new Vector3 (x, y);
		// The 0.2 s wait lets physics and the camera react to the jump before anything is
		// asserted.
		Scenes.Wait (0.2f);
	}

	static int Sfx (string clip)
	{
		// Each matching one-shot counts, so a sound played twice gives 2.
		return SoundManager.Instance.sfx.oneShots.Count (c => c.name == clip);
	}

	static float Peak (float seconds)
	{
		// Starting from the current height means a player who only falls returns that height.
		float top = Pos.y;
		for (float t = 0; t < seconds; t += Scenes.Frame) {
			Scenes.Wait (Scenes.Frame);
			top = Mathf.Max (top, Pos.y);
		}
		return top;
	}

	[Fact]
	public void LevelStartWarmsPoolPlaysMusicAndCameraFollowsWithinBounds ()
	{
		Play.Scene ("LevelNew1");
		Assert.Equal ("0", Play.Score);
		Assert.Equal ("music_main", Music);
		Assert.True (SoundManager.Instance.music.isPlaying);
		Transform cam = Object.FindObjectOfType<CameraFollow> ().transform;
		P.transform.position = new Vector3 (12, 0.4f);
		Scenes.Wait (0.1f);
		// One tenth of a second after the jump to x 12, the camera is moving but has not caught
		// up.
		Assert.InRange (cam.position.x, 1, 11);
		Put (105, -19.6f);
		Scenes.Wait (2);
		// Far right and low, the camera stops at its bound of (24, 0).
		Assert.Equal (new Vector3 (24, 0), cam.position);
		Put (-4, 0.4f);
		Scenes.Wait (2);
		Assert.Equal (0, cam.position.x);
	}

	[Fact]
	public void RunAcceleratesToTopSpeedSkidsOnReversalCrouchesAndIdles ()
	{
		Play.Scene ("LevelNew1");
		Do ("OnLeftDown", 0.1f);
		Assert.True (P.transform.localScale.x < 0);
		Do ("OnLeftRelease", 0.5f);
		Do ("OnRightDown", 0.5f);
		Assert.Equal (CharacterState.RUNNING, P.State);
		Assert.True (P.transform.localScale.x > 0);
		float x = Pos.x;
		Scenes.Wait (0.25f);
		// 0.25 s at top speed covers 1.8 to 2.05 units, about 7.2 to 8.2 units a second.
		Assert.InRange (Pos.x - x, 1.8f, 2.05f);
		Scenes.Send ("OnRightRelease");
		x = Pos.x;
		// Reversing while running plays the slide clip, and momentum still carries the player
		// right before he turns back.
		Do ("OnLeftDown", 0.1f);
		Assert.Equal ("slide_left", P.animator.CurrentClip.name);
		Assert.True (Pos.x > x);
		x = Pos.x;
		Scenes.Wait (0.8f);
		Assert.True (Pos.x < x);
		Scenes.Send ("OnLeftRelease");
		x = Pos.x;
		Do ("OnDownDown", 0.3f);
		Assert.Equal (CharacterState.SHITDOWN, P.State);
		// Crouching stops the player, allowing less than 0.5 units of drift in 0.3 s.
		Assert.True (x - Pos.x < 0.5f);
		Do ("OnDownRelease", 0.3f);
		Do ("OnUpDown", 0.2f);
		Assert.Equal (CharacterState.IDLE, P.State);
		Assert.Equal ("idle_right", P.animator.CurrentClip.name);
	}

	[Fact]
	public void JumpRisesFromGroundOnlyAndSpringLaunches ()
	{
		Play.Scene ("LevelNew1");
		Do ("OnCtrl1Down", 0.3f);
		Assert.Equal (CharacterState.JUMPING, P.State);
		// A second press in mid-air must add no height, so the peak stays in range and one jump
		// sound plays.
		Scenes.Send ("OnCtrl1Down");
		Assert.InRange (Peak (1.5f), 3.2f, 3.5f);
		Assert.Equal (1, Sfx ("jump_small"));
		Scenes.Put<Spring> ("Spring", -3, 0.25f, 1, 0.5f).force = new Vector2 (0, 5);
		P.transform.position = new Vector3 (-3, 2);
		Assert.True (Peak (1.5f) > 5);
	}

	[Fact]
	public void FireShootsTheWayThePlayerFacesBouncesAndKillsEnemies ()
	{
		Play.Scene ("LevelNew1");
		Do ("OnCtrl2Down", 0.1f);
		// Without the flower, fire spawns nothing.
		Assert.Empty (Object.FindObjectsOfType<FireBall> ());
		P.OnGetFlowerBonus ();
		Do ("OnCtrl2Down");
		FireBall ball = Object.FindObjectOfType<FireBall> ();
		Assert.True (ball.rigidbody2D.velocity.x > 0);
		Assert.Equal (1, Sfx ("fireball"));
		Scenes.Wait (0.25f);
		// Once the ball has hit the ground it bounces, so its vertical velocity is upward.
		Assert.True (ball.rigidbody2D.velocity.y > 0);
		Do ("OnLeftDown", 0.1f);
		Do ("OnLeftRelease", 0.5f);
		Scenes.Mover<Goomba> ("G", -1.5f, 0.25f, 0.5f, 0.5f, Const.GOOMBA_TAG, Const.ENEMY_LAYER);
		Do ("OnCtrl2Down");
		ball = Object.FindObjectsOfType<FireBall> ().Last ();
		Assert.True (ball.rigidbody2D.velocity.x < 0);
		Scenes.Wait (1);
		// A destroyed Unity object compares equal to null, so this shows the ball died hitting the
		// goomba, which scores 1000.
		Assert.True (ball == null);
		Assert.Equal ("1000", Play.Score);
		Put (-4, 0.336f);
		Do ("OnRightDown", 0.4f);
		Do ("OnCtrl2Down", 0.2f);
		Assert.Null (Object.FindObjectsOfType<FireBall> ().Last ().GetComponent<tk2dSpriteAnimator> ().CurrentClip);
	}

	[Fact]
	public void SideHitTakesFlowerThenShrinksLargePlayer ()
	{
		Play.Scene ("LevelNew1");
		Scenes.Mover<KoopaNormal> ("K", 1, 0.5f, 0.5f, 0.8f, Const.KOOPA_NORMAL_TAG, Const.ENEMY_LAYER);
		P.OnGetFlowerBonus ();
		Scenes.Wait (1);
		Do ("OnRightDown", 0.4f);
		Do ("OnRightRelease", 1.5f);
		Assert.False (P.IsFlowerBonus);
		// A side hit only costs the flower and the koopa survives.
		Assert.Single (Object.FindObjectsOfType<KoopaNormal> ());
		Put (-3, 0.4f);
		P.OnGetMushroomBonus ();
		Scenes.Wait (1.2f);
		Assert.Equal (BodyState.LARGE, P.bodyState);
		// The shrink comes between 0.9 and 1.2 s after the hit, and the life count of 3 is
		// untouched.
		P.OnDangerousCollide (null);
		Scenes.Wait (0.9f);
		Assert.Equal (BodyState.LARGE, P.bodyState);
		Scenes.Wait (0.3f);
		Assert.Equal (BodyState.SMALL, P.bodyState);
		Assert.Equal (3, PrefManager.CurrentLife ());
	}

	[Fact]
	public void HorizontalPipeTakesThePlayerOnlyFromTheLeft ()
	{
		Play.Scene ("LevelNew1");
		Put (106, -18);
		Do ("OnRightDown", 0.6f);
		// From here walking right does not enter the pipe, so the player passes x 107.
		Assert.True (Pos.x > 107);
		Do ("OnRightRelease");
		Put (104, -19.6f);
		Do ("OnRightDown", 0.9f);
		Do ("OnRightRelease", 1.5f);
		// Plain walking from x 104 would end further right, so ending between 102 and 103.5 shows
		// the pipe moved him.
		Assert.InRange (Pos.x, 102, 103.5f);
	}

	[Fact]
	public void SmallPlayerDiesLosesALifeRestartsAndLastLifeEndsTheGame ()
	{
		Play.Scene ("LevelNew1");
		Player first = P;
		Scenes.Mover<Goomba> ("G", 2, 0.25f, 0.5f, 0.5f, Const.GOOMBA_TAG, Const.ENEMY_LAYER);
		Do ("OnRightDown", 0.4f);
		Assert.Equal (2, PrefManager.CurrentLife ());
		Scenes.Wait (1.6f);
		// The respawned player is a new instance, created between 1.6 and 2.1 s after death.
		Assert.True (P == first);
		Scenes.Wait (0.5f);
		Assert.True (P != first);
		PrefManager.SaveCurrentLevel (3);
		PrefManager.SaveCurrentLife (1);
		first = P;
		// Dying on the last life resets the level to 1, the lives to 3 and reloads the scene.
		P.Death ();
		Scenes.Wait (0.1f);
		Assert.True (P != first);
		Assert.Equal (1, PrefManager.GetCurrentLevel ());
		Assert.Equal (3, PrefManager.CurrentLife ());
		Assert.Equal ("LevelNew1", Application.loadedLevelName);
	}

	[Fact]
	public void PowerUpsGrowGiveTimedStarAndFireWithScore ()
	{
		Play.Scene ("LevelNew1");
		Put (4, 0.336f);
		Do ("OnCtrl1Down", 3.5f);
		Assert.Equal (BodyState.LARGE, P.bodyState);
		Assert.True (P.Scaler.CurrentHeigh > 0.9f);
		Assert.Equal (new Vector2 (0.48f, 0.96f), P.GetComponent<BoxCollider2D> ().size);
		Do ("OnCtrl1Down", 1);
		Assert.Equal (1, Sfx ("jump_big"));
		PoolUtil.Spawn<Bonus> ("StarBonus", Pos).SetStarTime (1);
		MeshRenderer mesh = P.GetComponent<MeshRenderer> ();
		bool hidden = false;
		for (int i = 0; i < 10; i++) {
			Scenes.Wait (Scenes.Frame);
			// The star makes the mesh flash, and OR-ing over ten frames catches any hidden frame.
			hidden |= !mesh.enabled;
		}
		Assert.True (hidden);
		Assert.True (P.IsStarBonus);
		Assert.Equal ("17_hurry_starman", Music);
		Assert.Equal ("200", Play.Score);
		Scenes.Wait (1);
		// The star music stops after about one second, but the star itself lasts longer.
		Assert.Equal ("music_main", Music);
		Assert.True (P.IsStarBonus);
		Scenes.Wait (2);
		Assert.False (P.IsStarBonus);
		Assert.True (mesh.enabled);
		PoolUtil.Spawn<Bonus> ("FlowerBonus", Pos);
		Scenes.Wait (0.1f);
		Assert.True (P.IsFlowerBonus);
		// Each bonus adds 200, so the flower takes the score from 200 to 400.
		Assert.Equal ("400", Play.Score);
	}
}
