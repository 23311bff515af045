// The engine's part that the scenes and prefabs played: builds HomeScene and one small LevelNew<n> for every n
// (scenes are not written), registers the prefabs, runs frames and passes button presses on.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Build is private and is reached only through Engine.SceneBuilder, which Setup assigns, so Setup
/// comes before the first Load, as Program does.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Every Engine.Step made here advances by this fixed step, so one second of Wait is 60 frames.
	/// </summary>
	public const float Frame = 1f / 60f;
	/// <summary>
	/// This is the inactive holder kept across loads for every template. Once set, it also marks
	/// Setup as done.
	/// </summary>
	static Transform assets;
	/// <summary>
	/// Built once in Setup, the same array is handed to each level's PrefabManager in Build.
	/// </summary>
	static Transform[] prefabs;

	// Once per process: the layer matrix, the prefabs kept across loads, and the scene builder.
	public static void Setup ()
	{
		// A second call returns here, so the templates, the layer rule and the Resources entries
		// are made only once per process.
		if (assets != null)
			return;
		// Objects on the Player layer pass through each other. This covers the player's fireball
		// and Base.ChangeCollideLayer(time), which moves an object onto that layer for a while.
		Physics2D.IgnoreLayerCollision (LayerMask.NameToLayer ("Player"), LayerMask.NameToLayer ("Player"));
		GameObject holder = new GameObject ("[Assets]");
		// The holder is inactive, so in Unity terms the templates parented under it are inactive
		// in the hierarchy, as prefab assets are, rather than live scene objects.
		holder.SetActive (false);
		// Kept across scene loads, because the Resources entries and the prefab array keep
		// pointing at these objects.
		Object.DontDestroyOnLoad (holder);
		assets = holder.transform;
		foreach (Type popup in new[] { typeof(TkWinPopup), typeof(TkLosePopup), typeof(TkMissionPopup), typeof(TkPausePopup), typeof(TkRatePopup), typeof(TkSavemePopup), typeof(TkTransparent) }) {
			// Width 0 gives no collider. Each popup template is named after its type and placed on
			// the Popup layer under the inactive holder.
			GameObject go = Make (popup.Name, 0, 0, 0, 0, "Untagged", "Popup", false, assets, popup);
			// The check allows for a type in the list that has no TkPopupbase. Depth 10 puts the
			// backdrop at 9, one below.
			if (go.GetComponent<TkPopupbase> () != null)
				go.GetComponent<TkPopupbase> ().PopupDepth = 10;
			// The key is the type's name, for example "TkWinPopup".
			Resources.Register (popup.Name, go);
		}
		prefabs = BuildPrefabs ();
		Engine.SceneBuilder = Build;
	}

	// An object at (x, y) with a w by h box collider (none if w is 0), a sprite, an animator, then the given scripts.
	public static GameObject Make (string name, float x, float y, float w, float h, string tag, string layer, bool trigger, Transform parent, params Type[] scripts)
	{
		GameObject go = new GameObject (name) { tag = tag, layer = LayerMask.NameToLayer (layer) };
		go.transform.parent = parent;
		go.transform.position = new Vector3 (x, y);
		// A width of 0 means no collider at all, and h is then ignored.
		if (w > 0) {
			BoxCollider2D box = go.AddComponent<BoxCollider2D> ();
			box.size = new Vector2 (w, h);
			box.isTrigger = trigger;
		}
		// Every object made here gets a sprite and an animator, even cameras and empty points, so
		// scripts that look these up in Awake always find them.
		go.AddComponent<tk2dSprite> ();
		go.AddComponent<tk2dSpriteAnimator> ();
		// Scripts are added in the order given, so a later script's Awake can find the components
		// added before it. Any Rigidbody2D starts with no gravity, and a caller wanting gravity
		// sets it back afterwards.
		foreach (Type script in scripts)
			if (go.AddComponent (script) is Rigidbody2D body)
				body.gravityScale = 0;
		return go;
	}

	/// <summary>
	/// One script is added, with defaults of the Untagged tag, the Default layer, a solid collider
	/// and no parent.
	/// </summary>
	public static T Put<T> (string name, float x, float y, float w, float h, string tag = "Untagged", string layer = "Default", bool trigger = false, Transform parent = null) where T : Component
	{
		return Make (name, x, y, w, h, tag, layer, trigger, parent, typeof(T)).GetComponent<T> ();
	}

	// Enemies and bonuses move by Movement on a body that gravity does not pull.
	public static T Mover<T> (string name, float x, float y, float w, float h, string tag, string layer, bool trigger = false, Transform parent = null) where T : Component
	{
		// The body and Movement are added before T, so T's Awake finds Movement when it looks it
		// up, as Base.Awake does.
		return Make (name, x, y, w, h, tag, layer, trigger, parent, typeof(Rigidbody2D), typeof(Movement), typeof(T)).GetComponent<T> ();
	}

	// The fifteen prefabs that GameContext.Init warms up, and the Shot that ShooterAI fires.
	static Transform[] BuildPrefabs ()
	{
		// The player's own fireball is on the Player layer, which the player ignores.
		FireBall fireBall = Make ("FireBall", 0, 0, 0.25f, 0.25f, "FireBall", Const.PLAYER_LAYER, true, assets, typeof(Rigidbody2D), typeof(FireBall)).GetComponent<FireBall> ();
		// Make zeroed the gravity, and the fireball needs it back so that it falls.
		fireBall.rigidbody2D.gravityScale = 1;
		// The four forces mirror each other in x (±6); the down throws get y -3 and the up throws
		// y 4.
		fireBall.forceDownRight = new Vector2 (6, -3);
		fireBall.forceUpRight = new Vector2 (6, 4);
		fireBall.forceDownLeft = new Vector2 (-6, -3);
		fireBall.forceUpLeft = new Vector2 (-6, 4);
		BrickBreaker breaker = Make ("BrickBreaker", 0, 0, 0, 0, "Untagged", "Default", false, assets, typeof(BrickBreaker)).GetComponent<BrickBreaker> ();
		// The four shards are children of the breaker, so every copy of the breaker carries its
		// own four.
		Rigidbody2D[] shards = Enumerable.Range (0, 4).Select (i => Make ("Shard", 0, 0, 0, 0, "Untagged", "Default", false, breaker.transform, typeof(Rigidbody2D)).GetComponent<Rigidbody2D> ()).ToArray ();
		foreach (Rigidbody2D shard in shards)
			shard.gravityScale = 1;
		// Shards 0 to 3 go in order to top left, top right, bottom left and bottom right.
		breaker.topLeftBody = shards [0];
		breaker.topRightBody = shards [1];
		breaker.bottomLeftBody = shards [2];
		breaker.bottomRightBody = shards [3];
		// The top pieces are thrown higher (y 6) than the bottom ones (y 3), and left and right
		// are mirrored in x.
		breaker.topLeftForce = new Vector3 (-2, 6);
		breaker.topRightForce = new Vector3 (2, 6);
		breaker.bottomLeftForce = new Vector3 (-2, 3);
		breaker.bottomRightForce = new Vector3 (2, 3);
		Bonus flower = Put<Bonus> ("FlowerBonus", 0, 0, 0.5f, 0.5f, Const.FLOWER_TAG, "Bonus", true, assets);
		Bonus star = Put<Bonus> ("StarBonus", 0, 0, 0.5f, 0.5f, Const.STAR_TAG, "Bonus", true, assets);
		// The chained assignment gives both bonuses a height of 0.5.
		flower.height = star.height = 0.5f;
		// Only the star is given a type; the flower keeps the field's default.
		star.type = BonusType.STAR;
		BlackBox[] boxes = new[] { "CoinBox", "MushRoomBox", "StarBox", "FlowerBox" }.Select (n => Put<BlackBox> (n, 0, 0, 1, 1, Const.BLACKBOX_TAG, "Default", false, assets)).ToArray ();
		// Box i gets the enum value i, so CoinBox is 0, MushRoomBox 1, StarBox 2 and FlowerBox 3,
		// following the name order.
		for (int i = 0; i < boxes.Length; i++)
			boxes [i].type = (BoxBonusType)i;
		Transform[] list = {
			Make ("CoinNumber", 0, 0, 0, 0, "Untagged", "Default", false, assets, typeof(tk2dTextMesh), typeof(CoinNumber)).transform,
			Mover<MushRoom> ("MushRoom", 0, 0, 0.5f, 0.5f, Const.MUSHROOM_TAG, "Bonus", true, assets).transform,
			fireBall.transform, flower.transform, star.transform, breaker.transform,
			Mover<KoopaRoot> ("KoopaRoot", 0, 0, 0.5f, 0.3f, Const.KOOPA_ROOT_TAG, "KoopaRoot", false, assets).transform,
			Mover<KoopaNormal> ("KoopaNormal", 0, 0, 0.5f, 0.8f, Const.KOOPA_NORMAL_TAG, "Enemy", false, assets).transform,
			Put<Coin> ("Coin", 0, 0, 0, 0, parent: assets).transform,
			Put<Bomb> ("Bomb", 0, 0, 0, 0, parent: assets).transform,
			Make ("ShotItem", 0, 0, 0.3f, 0.3f, Const.SHOT_TAG, "Shot", true, assets, typeof(Rigidbody2D), typeof(ShotItem)).transform,
			Make ("Shot", 0, 0, 0.3f, 0.3f, Const.SHOT_TAG, "Shot", true, assets, typeof(Rigidbody2D), typeof(ShotItem)).transform,
		};
		// Both ShotItem and Shot carry ShotItem, so both get a speed of 3.
		foreach (ShotItem shot in list.Select (t => t.GetComponent<ShotItem> ()).Where (s => s != null))
			shot.speed = 3;
		// Inserting an entry before KoopaRoot would move this index to another prefab.
		list [6].GetComponent<Movement> ().speed = 4;
		// The four boxes go after the twelve, giving 16 entries.
		return list.Concat (boxes.Select (b => b.transform)).ToArray ();
	}

	static void Build (string scene)
	{
		// HomeScene gets only its managers and UI objects, with no player, camera or level
		// geometry.
		if (scene == Const.HOME_SCENE_NAME) {
			HomeManager home = new GameObject ("HomeManager").AddComponent<HomeManager> ();
			home.musicToggle = new GameObject ("MusicToggle").AddComponent<tk2dUIToggleButton> ();
			home.soundToggle = new GameObject ("SoundToggle").AddComponent<tk2dUIToggleButton> ();
			// The quit panel is built and then hidden straight away.
			home.QuitPanel = Make ("QuitPanel", 0, 0, 0, 0, "Untagged", "Popup", false, null, typeof(TkQuitPopup));
			home.QuitPanel.SetActive (false);
			new GameObject ("LevelManager").AddComponent<LevelManager> ();
			new GameObject ("UICamera").AddComponent<tk2dUICamera> ();
			return;
		}
		GameObject cam = Make ("Main Camera", 0, 0, 0, 0, "Untagged", "Default", false, null, typeof(Camera), typeof(tk2dCamera), typeof(tk2dUICamera));
		CameraFollow follow = cam.AddComponent<CameraFollow> ();
		follow.maxXAndY = new Vector2 (24, 4);
		// The collider is 0.672 high and centred at y 0.336, so its bottom sits at y 0. That is
		// exactly the top of Ground, whose centre is at -0.5 and whose height is 1.
		GameObject player = Make ("Player", 0, 0.336f, 0.34f, 0.672f, Const.PLAYER_TAG, Const.PLAYER_LAYER, false, null,
			typeof(Rigidbody2D), typeof(MeshRenderer), typeof(CharacterController2D), typeof(Scaler), typeof(PlayerTween), typeof(Player));
		// The Scaler gets the same height as the collider.
		player.GetComponent<Scaler> ().heigh = 0.672f;
		player.GetComponent<tk2dSprite> ().scale = new Vector3 (0.7f, 0.7f, 0.7f);
		// Position is set in world space after parenting, so with the player at (0, 0.336) the
		// fire point sits 0.45 ahead at body height. The jump point on the next line sits 0.2
		// higher.
		player.GetComponent<Player> ().fireBallPosRight = Make ("FirePoint", 0.45f, 0.336f, 0, 0, "Untagged", "Player", false, player.transform).transform;
		player.GetComponent<Player> ().fireBallPosJumpRight = Make ("FirePointJump", 0.45f, 0.536f, 0, 0, "Untagged", "Player", false, player.transform).transform;
		new GameObject ("GameContext").AddComponent<GameContext> ();
		new GameObject ("GameManager").AddComponent<GameManager> ().score = new GameObject ("Score").AddComponent<tk2dTextMesh> ();
		new GameObject ("Command").AddComponent<Command> ();
		new GameObject ("SoundManager").AddComponent<SoundManager> ();
		new GameObject ("MyPool").AddComponent<SpawnPool> ();
		new GameObject ("PrefabManager").AddComponent<PrefabManager> ().prefabReferences = prefabs;
		// The ground spans x -5 to 35, with its top at y 0.
		Make ("Ground", 15, -0.5f, 40, 1, Const.BACKGROUND_TAG, Const.BACKGROUND_LAYER, false, null);
		// This trigger strip at y -6 covers x -85 to 115, below the main level.
		Make ("Boundary", 15, -6, 200, 1, Const.BOUNDARY_TAG, "Default", true, null, typeof(Boundary));
		// The brick's bottom is at y 2, 2 above the ground.
		Put<Brick> ("Brick", 2, 2.5f, 1, 1, Const.BRICK_TAG);
		Put<BlackBox> ("MushRoomBox", 4, 2.5f, 1, 1, Const.BLACKBOX_TAG).type = BoxBonusType.MUSHROOM_BONUS;
		Put<CoinSwing> ("CoinSwing", 3, 0.5f, 0.5f, 0.5f, Const.COIN_TAG, Const.COIN_LAYER, true);
		EntryPipe pipeIn = Put<EntryPipe> ("PipeIn", 8, 0.5f, 1, 1, Const.ENTRYPIPE_TAG, Const.BACKGROUND_LAYER);
		// The Goomba stands at x 14 with activeRange 6, so under Base.Update's rule it wakes once
		// the player's x reaches 14 - 6 = 8.
		Mover<Goomba> ("Goomba", 14, 0.6f, 0.5f, 0.5f, Const.GOOMBA_TAG, Const.ENEMY_LAYER).activeRange = 6;
		EntryPipe pipeBack = Put<EntryPipe> ("PipeBack", 20, 0.5f, 1, 1, Const.ENTRYPIPE_TAG, Const.BACKGROUND_LAYER);
		Make ("WinFlag", 26, 1.5f, 0.2f, 3, "Untagged", Const.FLAG_LAYER, true, null, typeof(WinFlag));
		// The bonus area, out of sight: a pipe drops the player in, a side pipe takes it back to PipeBack.
		Make ("BonusFloor", 105, -20.5f, 12, 1, Const.BACKGROUND_TAG, Const.BACKGROUND_LAYER, false, null);
		// The bonus area has its own boundary, at y -26 under BonusFloor, whose top is at -20.
		Make ("Boundary", 105, -26, 40, 1, Const.BOUNDARY_TAG, "Default", true, null, typeof(Boundary));
		EntryPipe pipeDrop = Put<EntryPipe> ("PipeDrop", 102, -16.5f, 1, 1, Const.ENTRYPIPE_TAG, Const.BACKGROUND_LAYER);
		// PipeOut is not kept in a variable; only its entry direction is set.
		Put<EntryPipe> ("PipeOut", 106, -19.5f, 1, 1, Const.ENTRYPIPE_TAG, Const.BACKGROUND_LAYER).entry = Entry.Horiziontal;
		MapManager map = new GameObject ("MapManager").AddComponent<MapManager> ();
		map.background = new GameObject ("Background");
		// The map is linked to the drop pipe as the way into the bonus area, and to PipeBack in
		// the main level as the way out.
		map.startInEntry = pipeDrop;
		map.returnOutEntry = pipeBack;
		// These camera limits box the view to the bonus area: x 100 to 110 and y -19 to -17.
		map.cameraMinXAndY = new Vector2 (100, -19);
		map.cameraMaxXAndY = new Vector2 (110, -17);
	}

	public static void Load (string scene)
	{
		Application.LoadLevel (scene);
		// One frame is stepped straight after the load, so a single call both changes the scene
		// and advances time by Frame.
		Engine.Step (Frame);
	}

	public static void Wait (float seconds)
	{
		// The small tolerance keeps float drift from adding a frame. Wait(1) steps 60 times,
		// Wait(0) none, and Wait(0.02) steps twice, at t 0 and 0.0167, because a partial frame
		// rounds up.
		for (float t = 0; t < seconds - 0.0001f; t += Frame)
			Engine.Step (Frame);
	}

	// As a tk2d button does: the handler is called on every active object that has it; returns how many had it.
	public static int Send (string handler, params object[] args)
	{
		int count = 0;
		foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour> ()) {
			// Only public instance methods are looked up, and the parameter types must match the
			// argument types exactly. An int typed on the command line is a boxed Int32, so it
			// matches OnItemClick(int). With no arguments, only a parameterless method matches.
			MethodInfo m = b.GetType ().GetMethod (handler, BindingFlags.Public | BindingFlags.Instance, null, args.Select (a => a.GetType ()).ToArray (), null);
			if (m != null) {
				// A handler's exception reaches the caller wrapped in a TargetInvocationException
				// and ends the loop, so later objects are not called. Program prints the inner
				// message.
				m.Invoke (b, args);
				// Each component with the method counts separately, so one object with two such
				// scripts adds 2.
				count++;
			}
		}
		return count;
	}

	public static string Status ()
	{
		string status = string.Format ("scene={0} level={1} lives={2}", Application.loadedLevelName, PrefManager.GetCurrentLevel (), PrefManager.CurrentLife ());
		SoundManager sound = Object.FindObjectOfType<SoundManager> ();
		if (sound != null)
			status += " music=" + (sound.music.isPlaying ? sound.music.clip.name : "off") + " sound=" + (SoundManager.IsSoundMute ? "off" : "on");
		// One "popup=" entry is added per popup object that is found.
		foreach (TkPopupbase popup in Object.FindObjectsOfType<TkPopupbase> ())
			status += " popup=" + popup.name;
		Player player = Object.FindObjectOfType<Player> ();
		if (player != null)
			status += string.Format (" player={0} state={1} body={2} score={3}", player.CurrentPosition (), player.State, player.bodyState, GameManager.Instance.score.text);
		return status;
	}
}
