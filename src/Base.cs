using UnityEngine;

/// <summary>
/// Parent of the level objects: wakes once the player comes within activeRange, and passes trigger contacts on to
/// the hooks of the subclass.
/// </summary>
public class Base : MonoBehaviour
{
	/// <summary>
	/// Distance to the left of this object at which the player wakes it.
	/// </summary>
	public float activeRange;

	protected Transform myTransform;
	protected tk2dSpriteAnimator animator;
	protected Movement moveController;
	protected Player player;
	protected Transform playerTrans;
	protected bool isDeath;
	protected bool isActive;
	protected float heigh;
	private int initLayer;

	void Awake ()
	{
		myTransform = transform;
		animator = GetComponent<tk2dSpriteAnimator> ();
		moveController = GetComponent<Movement> ();
		initLayer = gameObject.layer;
		heigh = collider2D.bounds.size.y;
	}

	void Start ()
	{
		player = GameContext.Instance.Player;
		playerTrans = GameContext.Instance.PlayerTrans;
		DoStart ();
	}

	void Update ()
	{
		// A subclass with its own Start never gets the player, and is never woken.
		if (!isActive && !isDeath && playerTrans != null && playerTrans.position.x >= myTransform.position.x - activeRange) {
			isActive = true;
			DoActiveAction ();
		}
	}

	void OnEnable ()
	{
		ResetAll ();
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		DoTriggerEnter (col);
	}

	void OnTriggerExit2D (Collider2D col)
	{
		Bounds bounds = collider2D.bounds;
		DoTriggerExit (col, HasBackgroundBelow (bounds.min.x, bounds.min.y), HasBackgroundBelow (bounds.max.x, bounds.min.y));
	}

	/// <summary>
	/// Whether a platform lies just below that bottom corner.
	/// </summary>
	bool HasBackgroundBelow (float x, float y)
	{
		RaycastHit2D hit = Physics2D.Raycast (new Vector2 (x, y - 0.01f), -Vector2.up, 0.1f, 1 << LayerMask.NameToLayer (Const.BACKGROUND_LAYER));
		return hit && IsCollidePlatform (hit.collider);
	}

	protected virtual void ResetAll ()
	{
	}

	public virtual void DoStart ()
	{
	}

	public virtual void DoActiveAction ()
	{
	}

	public virtual void DoTriggerEnter (Collider2D col)
	{
	}

	protected virtual void DoTriggerExit (Collider2D col, bool hasLeftBackground, bool hasRightBackground)
	{
	}

	public virtual void CollideWithStarPlayer ()
	{
	}

	public virtual void CollideFromAboveWithPlayer ()
	{
	}

	public virtual void CollideFromBelowWithPlayer ()
	{
	}

	/// <summary>
	/// Offset of col's centre from this one, over the summed half sizes, on each axis.
	/// </summary>
	Vector2 SideOf (Collider2D col)
	{
		Bounds own = collider2D.bounds;
		Bounds other = col.bounds;
		return new Vector2 ((other.center.x - own.center.x) / (other.extents.x + own.extents.x),
		                    (other.center.y - own.center.y) / (other.extents.y + own.extents.y));
	}

	/// <summary>
	/// col lies above this object: the larger of the two offsets decides the axis.
	/// </summary>
	public bool CollideFromAbove (Collider2D col)
	{
		Vector2 side = SideOf (col);
		return Mathf.Abs (side.y) >= Mathf.Abs (side.x) && side.y > 0;
	}

	public bool CollideFromBelow (Collider2D col)
	{
		Vector2 side = SideOf (col);
		return Mathf.Abs (side.y) >= Mathf.Abs (side.x) && side.y < 0;
	}

	public bool CollideFromLeft (Collider2D col)
	{
		Vector2 side = SideOf (col);
		return Mathf.Abs (side.x) > Mathf.Abs (side.y) && side.x < 0;
	}

	public bool CollideFromRight (Collider2D col)
	{
		Vector2 side = SideOf (col);
		return Mathf.Abs (side.x) > Mathf.Abs (side.y) && side.x > 0;
	}

	public bool IsCollidePlatform (Collider2D col)
	{
		return col.CompareTag (Const.BACKGROUND_TAG);
	}

	/// <summary>
	/// Puts this object on that layer, and back on its own layer after time; a later call replaces the pending reset.
	/// </summary>
	public void ChangeCollideLayer (string layer, float time)
	{
		gameObject.layer = LayerMask.NameToLayer (layer);
		CancelInvoke ("ResetCollideLayer");
		Invoke ("ResetCollideLayer", time);
	}

	/// <summary>
	/// The Player layer ignores the Player layer, so for that time the player passes through.
	/// </summary>
	public void ChangeCollideLayer (float time)
	{
		ChangeCollideLayer (Const.PLAYER_LAYER, time);
	}

	void ResetCollideLayer ()
	{
		gameObject.layer = initLayer;
	}

	/// <summary>
	/// The stomp bounce, as the player gives itself.
	/// </summary>
	protected void ForcePlayerJump ()
	{
		player.ForceJump (new Vector2 (0f, 0.46f));
	}

	public float Width {
		get {
			return collider2D.bounds.size.x;
		}
	}

	public float Heigh {
		get {
			return heigh;
		}
	}
}
