/*
 * Exercises enemies, blocks, bonuses, pipes, hazards and platforms in LevelNew1. Helpers set the
 * player's position with At, which then waits 0.2 seconds, jump with OnCtrl1Down, and read the
 * score text, one-shot sounds and animation clips. Make and Flyer build extra objects from
 * component types, with the requested type added last. Timings below include the 0.2 s of each At.
 */
using System;
using System.Linq;
using Holoville.HOTween.Path;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests
{
	static Player P { get { return Play.Player; } }

	static T Level<T> () where T : Object
	{
		Play.Scene ("LevelNew1");
		return Object.FindObjectOfType<T> ();
	}

	static void At (float x, float y = 0.336f)
	{
		P.transform.position = new Vector3 (x, y);
		Scenes.Wait (0.2f);
	}

	static void Near (float x, float y)
	{
		Assert.Equal (x, P.transform.position.x, 0.1);
		Assert.Equal (y, P.transform.position.y, 0.1);
	}

	static void Jump ()
	{
		Scenes.Send ("OnCtrl1Down");
		Scenes.Wait (0.8f);
	}

	/// <summary>
	/// Three jumps from x under a block, plus half a second for what they release to settle, then
	/// the score text.
	/// </summary>
	static string Bump3 (float x)
	{
		At (x);
		Jump ();
		Jump ();
		Jump ();
		Scenes.Wait (0.5f);
		return Play.Score;
	}

	static bool Sfx (string s)
	{
		return SoundManager.Instance.sfx.oneShots.Any (c => c.name == s);
	}

	static string Clip (Component c)
	{
		return c.GetComponent<tk2dSpriteAnimator> ().CurrentClip.name;
	}

	static MoveState State (Component c)
	{
		return c.GetComponent<Movement> ().MoveState;
	}

	static T Make<T> (float x, float y, params Type[] t)
	{
		return Scenes.Make ("O", x, y, 0.5f, 0.5f, "Untagged", Const.ENEMY_LAYER, false, null, t.Concat (new[] { typeof(T) }).ToArray ()).GetComponent<T> ();
	}

	static T Flyer<T> (float x, float y) where T : Base
	{
		T f = Make<T> (x, y, typeof(Rigidbody2D), typeof(HOPath));
		// The path runs from the start to 2 units right. At speed 2, half a second covers one
		// unit, taking the koopa from x 0 to 1 and the bat from -4 to -3.
		f.GetComponent<HOPath> ().Points = new[] { new Vector3 (x, y), new Vector3 (x + 2, y) };
		return f;
	}

	[Fact]
	public void GoombaWakesWalksTurnsAtWallAndFallsOffEdge ()
	{
		Goomba g = Level<Goomba> ();
		Scenes.Make ("Wall", 11, 0.5f, 1, 1, "Background", "Background", false, null);
		// Once the player at x 9 wakes it, the goomba moves left, and the wall at x 11 is expected
		// to have turned it right within 1.5 seconds.
		At (9);
		Scenes.Wait (0.2f);
		Assert.Equal (MoveState.MOVING_LEFT, State (g));
		Scenes.Wait (1.5f);
		Assert.Equal (MoveState.MOVING_RIGHT, State (g));
		// Near the right end of the ground (x 35).
		g.transform.position = new Vector3 (34.5f, 0.25f);
		Scenes.Wait (0.6f);
		Assert.True (g.transform.position.y < 0);
	}

	[Fact]
	public void GoombaStompedIsCrushed ()
	{
		Level<Goomba> ();
		At (14, 1.5f);
		Scenes.Wait (0.3f);
		Assert.Equal ("1000", Play.Score);
		Assert.True (Sfx ("squish_enemy"));
	}

	[Fact]
	public void GoombaHitFromBelowIsKnockedOut ()
	{
		Play.Scene ("LevelNew1");
		// Placed 2 units above x 0, the goomba is hit by one jump from below: 1000 points, the
		// kill_enemy sound and gravity scale 3.
		Goomba g = Scenes.Mover<Goomba> ("G", 0, 2, 0.5f, 0.5f, Const.GOOMBA_TAG, Const.ENEMY_LAYER);
		g.activeRange = -9;
		Jump ();
		Assert.Equal ("1000", Play.Score);
		Assert.True (Sfx ("kill_enemy"));
		Assert.Equal (3, g.rigidbody2D.gravityScale);
	}

	// Once the player has landed, it is put right on top of the shell for one frame.
	static MoveState Stomp (Component r)
	{
		Scenes.Wait (0.8f);
		P.transform.position = r.transform.position + new Vector3 (0, 0.486f);
		Scenes.Wait (Scenes.Frame);
		return State (r);
	}

	[Fact]
	public void KoopaStompedBecomesShellThatStompsStartAndStop ()
	{
		Play.Scene ("LevelNew1");
		KoopaNormal k = Scenes.Mover<KoopaNormal> ("K", 5, 0.6f, 0.5f, 0.8f, Const.KOOPA_NORMAL_TAG, Const.ENEMY_LAYER);
		At (5, 1.5f);
		// Assert.False on a component relies on Unity turning a destroyed object into false.
		Assert.False (k);
		KoopaRoot r = Object.FindObjectOfType<KoopaRoot> ();
		Assert.Equal (MoveState.STANDING, State (r));
		At (0);
		Assert.Equal (MoveState.MOVING_RIGHT, Stomp (r));
		Scenes.Wait (Scenes.Frame);
		Assert.Equal (CharacterState.JUMPING, P.State);
		Assert.Equal (MoveState.STANDING, Stomp (r));
	}

	[Fact]
	public void DeadEnemyIsNotWoken ()
	{
		Goomba g = Level<Goomba> ();
		g.CollideWithStarPlayer ();
		At (14);
		// In the tk2d animator shown, CurrentClip stays null until Play, so null means no
		// animation was started after the star kill.
		Assert.Null (g.GetComponent<tk2dSpriteAnimator> ().CurrentClip);
	}

	[Fact]
	public void PooledBonusAndBoxAreResetOnEverySpawn ()
	{
		Play.Scene ("LevelNew1");
		for (int i = 0; i < 2; i++) {
			At (-2);
			PoolUtil.Spawn<Bonus> ("FlowerBonus", P.transform.position);
			Transform box = PoolUtil.Spawn ("CoinBox", new Vector3 (-2, 2.5f));
			Jump ();
			PoolUtil.Despawn (box);
		}
		Scenes.Wait (1);
		// Each pass must give the same 300 points, 600 in all, so a reused bonus and box behave as
		// new ones.
		Assert.Equal ("600", Play.Score);
	}

	[Fact]
	public void FlyersFlyTheirPathAndFlyKoopaLosesWings ()
	{
		Play.Scene ("LevelNew1");
		FlyKoopa k = Flyer<FlyKoopa> (0, 1.5f);
		BatAI b = Flyer<BatAI> (-4, 3);
		k.speed = b.speed = 2;
		Scenes.Wait (0.5f);
		Assert.Equal (1, k.transform.position.x, 0.1);
		Assert.Equal (-3, b.transform.position.x, 0.1);
		Transform t = k.transform;
		At (k.transform.position.x + 0.2f, 2.2f);
		Assert.False (k);
		Assert.NotNull (Object.FindObjectOfType<KoopaNormal> ());
		Vector3 s = t.localScale;
		Scenes.Wait (1);
		Assert.Equal (s, t.localScale);
	}

	[Fact]
	public void FireBallKillsFlyersThatStopTurning ()
	{
		Play.Scene ("LevelNew1");
		Base[] flyers = { Flyer<FlyKoopa> (0, 1.5f), Flyer<BatAI> (-4, 3) };
		((FlyKoopa)flyers [0]).speed = ((BatAI)flyers [1]).speed = 2;
		Scenes.Wait (0.5f);
		foreach (Base f in flyers)
			PoolUtil.Spawn<FireBall> ("FireBall", f.transform.position).Shoot (true);
		Scenes.Wait (1);
		// Each flyer is hit by a fireball at its own position: 100 each gives 200, and scale one
		// shows neither flipped once dead.
		Assert.Equal ("200", Play.Score);
		Assert.All (flyers, f => Assert.Equal (Vector3.one, f.transform.localScale));
	}

	[Fact]
	public void ShooterShootsTowardPlayerEvery3s ()
	{
		Play.Scene ("LevelNew1");
		Scenes.Make ("S", 5, 3, 0, 0, "Untagged", "Default", false, null, typeof(ShooterAI));
		Scenes.Wait (0.2f);
		// The first shot flies left at 3 units per second within 0.2 seconds, and a second one
		// exists after 3 more.
		Assert.Equal (-3, Object.FindObjectOfType<ShotItem> ().rigidbody2D.velocity.x);
		Scenes.Wait (3);
		Assert.Equal (2, Object.FindObjectsOfType<ShotItem> ().Length);
	}

	[Theory]
	[InlineData (BrickType.NORMAL, 1)]
	[InlineData (BrickType.BLACK_BOX, 2)]
	[InlineData (BrickType.BOMB, 1)]
	public void SmallPlayerBumpsBrickLargeBreaksIt (BrickType t, int boxes)
	{
		// Small player: the brick at y 2.5 rises above 2.6 and is back at 2.5 by 0.8 s. Large
		// player: one jump breaks it. Counting the level's own BlackBox, a BLACK_BOX brick makes
		// the count 2, and only BOMB leaves a Bomb.
		Brick b = Level<Brick> ();
		b.type = t;
		At (2);
		Scenes.Send ("OnCtrl1Down");
		Scenes.Wait (0.2f);
		Assert.True (b.transform.position.y > 2.6f);
		Scenes.Wait (0.6f);
		Assert.Equal (2.5f, b.transform.position.y);
		P.OnGetMushroomBonus ();
		Scenes.Wait (1.2f);
		Jump ();
		Assert.False (b);
		Assert.True (Sfx ("destroy_block"));
		Assert.NotNull (Object.FindObjectOfType<BrickBreaker> ());
		Assert.Equal (boxes, Object.FindObjectsOfType<BlackBox> ().Length);
		Assert.Equal (t == BrickType.BOMB, Object.FindObjectOfType<Bomb> () != null);
	}

	[Theory]
	[InlineData (3, "300")]
	[InlineData (-1, "100")]
	public void CoinBrickSpinsCoinsUntilMaxCoin (int maxCoin, string score)
	{
		Brick b = Level<Brick> ();
		b.type = BrickType.COIN;
		b.maxCoin = maxCoin;
		// maxCoin 3 lets all three bumps give a 100 coin, for 300. With -1, one coin gives 100.
		// Either way the brick ends on empty_box.
		Assert.Equal (score, Bump3 (2));
		Assert.Equal ("empty_box", Clip (b));
	}

	[Fact]
	public void BoxIsEmptyAfterMaxBonus ()
	{
		BlackBox b = Level<BlackBox> ();
		b.type = BoxBonusType.COIN_BONUS;
		b.maxBonus = 2;
		// With maxBonus 2, the first two bumps give coins, for 200, and the third finds the box
		// empty.
		Assert.Equal ("200", Bump3 (4));
		Assert.Equal ("empty_box", Clip (b));
	}

	[Theory]
	[InlineData (BoxBonusType.MUSHROOM_BONUS, "MushRoom")]
	[InlineData (BoxBonusType.STAR_BONUS, "StarBonus")]
	[InlineData (BoxBonusType.FLOWER_BONUS, "FlowerBonus")]
	public void BoxShowsItsBonus (BoxBonusType t, string bonus)
	{
		BlackBox b = Level<BlackBox> ();
		b.type = t;
		b.starTime = 7;
		At (4);
		Jump ();
		// The bonus is found by its clone name. Only the star is expected to carry starTime 7, and
		// a missing Bonus counts as 0.
		Transform o = Object.FindObjectsOfType<Transform> ().Single (x => x.name == bonus + "(Clone)");
		Assert.Equal (t == BoxBonusType.STAR_BONUS ? 7 : 0, o.GetComponent<Bonus> ()?.starTime ?? 0);
	}

	[Fact]
	public void CoinsAddToScore ()
	{
		Play.Scene ("LevelNew1");
		Scenes.Put<CoinSwing> ("C", 5, 0.5f, 0.5f, 0.5f, Const.COIN_TAG, Const.COIN_LAYER, true);
		Scenes.Send ("OnRightDown");
		Scenes.Wait (1);
		Assert.Equal ("200", Play.Score);
		Assert.Empty (Object.FindObjectsOfType<CoinSwing> ());
	}

	[Fact]
	public void PipeLeadsToBonusAreaAndBack ()
	{
		CameraFollow c = Level<CameraFollow> ();
		GameObject g = Object.FindObjectOfType<MapManager> ().background;
		At (8, 1.336f);
		// Down on the pipe top at x 8 leads to near (102, -19.66), with the camera's lower bound
		// at (100, -19) and the background hidden. PipeBack returns to (20, 1.336), with the upper
		// bound at (24, 4) and the background shown.
		Scenes.Send ("OnDownDown");
		Scenes.Wait (3);
		Near (102, -19.66f);
		Assert.Equal (new Vector2 (100, -19), c.minXAndY);
		Assert.False (g.activeSelf);
		Scenes.Send ("OnDownRelease");
		// Right beside PipeOut: a run from afar keeps its speed and slides off PipeBack.
		At (105.33f, -19.664f);
		Scenes.Send ("OnRightDown");
		Scenes.Wait (0.2f);
		Scenes.Send ("OnRightRelease");
		Scenes.Wait (2);
		Near (20, 1.336f);
		Assert.Equal (new Vector2 (24, 4), c.maxXAndY);
		Assert.True (g.activeSelf);
	}

	[Fact]
	public void PipesAreEnteredOnlyFromTheirEntrySide ()
	{
		// Right of PipeOut, then left of PipeIn; leaving a pipe clears the entry, hence At (0) between.
		Play.Scene ("LevelNew1");
		At (106.67f, -19.664f);
		Scenes.Send ("OnRightDown");
		Scenes.Wait (1);
		Assert.True (P.transform.position.x > 106.7f);
		Scenes.Send ("OnRightRelease");
		At (0);
		At (7.33f);
		Scenes.Send ("OnDownDown");
		Scenes.Wait (1);
		Near (7.33f, 0.336f);
	}

	[Fact]
	public void FirePipeAndSpikeRiseThenSpikeHurts ()
	{
		Play.Scene ("LevelNew1");
		FirePipe f = Scenes.Put<FirePipe> ("F", -2, -1, 0.5f, 1, trigger: true);
		Spike s = Scenes.Put<Spike> ("S", -3, -1, 0.5f, 2, trigger: true);
		f.delay = s.delay = 5;
		// After 1.2 s the fire pipe is expected to have risen from -1 to 0 and the spike from -1
		// to 1.
		Scenes.Wait (1.2f);
		Assert.Equal (0, f.transform.position.y, 0.01);
		Assert.Equal (1, s.transform.position.y, 0.01);
		P.OnGetMushroomBonus ();
		Scenes.Wait (1);
		P.OnGetFlowerBonus ();
		At (-3);
		Assert.False (P.IsFlowerBonus);
		Assert.Equal (LayerMask.NameToLayer ("Player"), s.gameObject.layer);
		Scenes.Wait (1);
		Assert.Equal (BodyState.LARGE, P.bodyState);
	}

	[Theory]
	[InlineData (typeof(FirePipe))]
	[InlineData (typeof(Boundary))]
	public void KillsThePlayer (Type t)
	{
		Play.Scene ("LevelNew1");
		// At x 0.3, overlapping the player, which does not wake it.
		Scenes.Make ("K", 0.3f, 0.3f, 0.5f, 0.5f, "Untagged", "Default", true, null, t);
		Scenes.Wait (0.1f);
		// One hit is expected to leave 2 lives within 0.1 s. The 2.1 s wait lets what the death
		// starts end before the next test.
		Assert.Equal (2, PrefManager.CurrentLife ());
		Scenes.Wait (2.1f);
	}

	[Theory]
	[InlineData (typeof(PipeTrap))]
	[InlineData (typeof(Wheel))]
	[InlineData (typeof(WheelBall))]
	public void HazardHurtsPlayer (Type t)
	{
		Play.Scene ("LevelNew1");
		// The flower takes the hit; the blink it starts ends before the next test.
		P.OnGetFlowerBonus ();
		Scenes.Make ("H", 0.3f, 0.3f, 0.5f, 0.5f, "Untagged", "Default", true, null, typeof(Rigidbody2D), t);
		Scenes.Wait (0.1f);
		Assert.False (P.IsFlowerBonus);
		Scenes.Wait (1);
	}

	[Fact]
	public void MovingPartsMove ()
	{
		Play.Scene ("LevelNew1");
		PipeTrap p = Scenes.Put<PipeTrap> ("P", -3, 1, 0.5f, 0.5f, trigger: true);
		p.fromPos = p.transform.position;
		p.toPos = new Vector3 (-3, 3);
		p.speed = 2;
		Wheel w = Make<Wheel> (-2, 2, typeof(Rigidbody2D));
		WheelBall b = Make<WheelBall> (-1, 1, typeof(Rigidbody2D));
		b.rigidbody2D.gravityScale = 1;
		b.rigidbody2D.isKinematic = true;
		RotatingItem r = Scenes.Put<RotatingItem> ("R", 0, 5, 0, 0);
		r.speed = 2;
		// At speed 2 the item reads 358 degrees after one frame, a 2 degree backward turn shown in
		// the 0 to 360 range.
		Scenes.Wait (Scenes.Frame);
		Assert.Equal (358, r.transform.eulerAngles.z, 0.01);
		Scenes.Wait (1.1f);
		// The trap covers its 2 units at speed 2 in about 1 s: y 3 at 1.1 s, back to 1 by 2.2 s.
		// The ball rolls left and is gone by 4.2 s.
		Assert.Equal (3, p.transform.position.y, 0.05);
		Assert.False (w.rigidbody2D.isKinematic);
		Assert.True (w.transform.eulerAngles.z > 1);
		Assert.True (b.transform.position.x < -1.5f);
		Scenes.Wait (1.1f);
		Assert.Equal (1, p.transform.position.y, 0.05);
		Scenes.Wait (2);
		Assert.False (b);
	}

	[Fact]
	public void PendulumLineJoinsHingeAndBall ()
	{
		Play.Scene ("LevelNew1");
		Pendulum d = Scenes.Put<Pendulum> ("D", 5, 5, 1, 1);
		d.hingleJoint = Scenes.Put<HingeJoint2D> ("H", 5, 6, 0, 0);
		d.ball = new GameObject ("B").transform;
		d.line = d.gameObject.AddComponent<LineRenderer> ();
		Scenes.Wait (Scenes.Frame);
		// The first point is the hinge's position at z -1. The second is the ball's, a new
		// GameObject at the origin, also at z -1.
		Assert.Equal (new Vector3 (5, 6, -1), d.line.positions [0]);
		Assert.Equal (new Vector3 (0, 0, -1), d.line.positions [1]);
	}

	[Fact]
	public void PlatformCarriesPlayer ()
	{
		Play.Scene ("LevelNew1");
		LippingPlatform l = Scenes.Put<LippingPlatform> ("L", -3, 1, 2, 0.5f);
		l.fromPos = l.transform.position;
		l.toPos = new Vector3 (1, 1);
		l.speed = 4;
		l.isHoritiontal = true;
		At (-3, 1.6f);
		// From -3 to 1 at speed 4 takes 1 s. After 0.2 + 0.8 s the platform is at 1, with the
		// player carried past x 0, and it is back at -3 one second later.
		Scenes.Wait (0.8f);
		Assert.Equal (1, l.transform.position.x, 0.1);
		Assert.True (P.transform.position.x > 0);
		Scenes.Wait (1);
		Assert.Equal (-3, l.transform.position.x, 0.1);
	}

	[Fact]
	public void RisingPlatformLiftsThePlayer ()
	{
		Play.Scene ("LevelNew1");
		LippingPlatform l = Scenes.Put<LippingPlatform> ("L", -1.2f, 0.15f, 2, 0.3f);
		l.fromPos = l.transform.position;
		l.toPos = new Vector3 (-1.2f, 2.15f);
		l.speed = 1;
		At (-1.2f, 0.65f);
		// Rising at speed 1 from 0.15, after 0.2 + 1.15 s the platform is at 0.15 + 1.35 = 1.5,
		// and the grounded player sits 0.486 above it.
		Scenes.Wait (1.15f);
		Assert.Equal (1.5, l.transform.position.y, 0.1);
		Near (-1.2f, 1.986f);
		Assert.True (P.GetComponent<CharacterController2D> ().isGrounded);
		Scenes.Send ("OnCtrl1Down");
		Scenes.Wait (0.2f);
		Assert.True (P.transform.position.y > 3);
		Scenes.Wait (1);
		Assert.Equal (-100, P.gravity);
		Near (-1.2f, l.transform.position.y + 0.5f);
	}

	[Fact]
	public void IceBreaksAndUnlockerDropsItsObject ()
	{
		Play.Scene ("LevelNew1");
		Ice i = Scenes.Put<Ice> ("I", -2, 1, 1, 0.5f);
		FreeFallUnlocker u = Scenes.Put<FreeFallUnlocker> ("U", -2, 1.6f, 0.5f, 0.5f, trigger: true);
		u.fallObject = new GameObject ("F").transform;
		// Standing on the ice sets off the unlocker. Within 0.5 s the object drops below -1 while
		// the ice stays, and the ice is gone 0.5 s later.
		At (-2, 1.6f);
		Scenes.Wait (0.5f);
		Assert.True (i.gameObject.activeSelf);
		Assert.True (u.fallObject.position.y < -1);
		Scenes.Wait (0.5f);
		Assert.False (i.gameObject.activeSelf);
	}
}
