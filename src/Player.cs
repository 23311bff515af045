/*
 * Player character driven by key flags set from outside, and moved each frame through a
 * CharacterController2D. Update picks one of three modes: a forced jump from ForceJump, normal
 * control (running, crouching, braking and jumping), or a skid after a direction reversal. It then
 * smooths velocity.x toward the target speed, adds gravity and moves. Enemy contacts from the
 * controller, and OnDangerousCollide calls from enemies and hazards, resolve through bonuses,
 * shrinking or Death. Timed effects such as the star, blinking, growth and fire cooldown end
 * through DOTween sequences or Invoke.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// kich thuoc nhan vat
/// </summary>
public enum BodyState
{
	SMALL, LARGE
};

/// <summary>
/// trang thai nhan vat
/// </summary>
public enum CharacterState
{
	IDLE, RUNNING, JUMPING, SHITDOWN
};

public class Player : MonoBehaviour
{	
	public float gravity = -25f;
	public float runSpeed = 8f;
	public float groundDamping = 20f; 
	public float inAirDamping = 5f;
	public float jumpHeight = 3f;
	public float accelerationUp = 3f;
	public float accelerationDown = 5f;
	public float accelerationSlide = 1.5f;
	public BodyState bodyState;
	
	private bool isStarBonus;
	private bool isFlowerBonus;
	
	public Transform fireBallPosRight;
	public Transform fireBallPosJumpRight;
	
	bool isFireAnimationFinish = true;
	bool isFireDelayFinish = true;
	/// <summary>
	/// Together with currentEntry, set by IsEntrying, this lets running right or crouching move the
	/// player into a pipe.
	/// </summary>
	private bool isEntrying;
	/// <summary>
	/// False while a skid plays; Update then skips normal input until the skid speed crosses zero.
	/// </summary>
	bool slideFinish = true;
	/// <summary>
	/// Signed fraction of runSpeed, clamped to -1..1 while a key is held and negative when moving
	/// left; starting a skid sets it to 0.5 against the new direction.
	/// </summary>
	float normalizedHorizontalSpeed;
	CharacterController2D controller;
	
	public tk2dSpriteAnimator animator;
	RaycastHit2D lastControllerColliderHit;
	Vector3 velocity;
	
	private bool isLeft;
	private CharacterState state;
	
	private Transform myTransform;
	private bool forceJump;
	/// <summary>
	/// While set, force.x is added to the target horizontal speed until ReleaseMoving clears it.
	/// force is shared with ForceJump, so whichever call came last sets the vector.
	/// </summary>
	private bool forceMoving;
	private Vector2 force;
	
	public float speed;
	
	public bool keyRightPress {get; set;}
	public bool keyLeftPress {get; set;}
	public bool keyDownPress {get; set;}
	public bool keyUpPress {get; set;}
	
	public bool keyDownDown {get; set;}
	public bool keyUpDown {get; set;}
	public bool keyRightDown {get; set;}
	public bool keyLeftDown {get; set;}
	
	public bool keyJumpPress {get;set;}
	public bool keyJumpDown {get;set;}
	
	public bool keyFirePress {get;set;}
	public bool keyFireDown {get;set;}
	
	private tk2dSprite sprite;
	private Scaler scaler;
	
	bool isGrowing;
	bool isDeath;
	bool isWin;
	private EntryPipe currentEntry;
	
	private PlayerTween playerTween;
	private static TweenCallback bo;

	void Awake ()
	{
		animator = GetComponent<tk2dSpriteAnimator> ();
		sprite = GetComponent<tk2dSprite> ();
		playerTween = GetComponent<PlayerTween> ();
		
		controller = GetComponent<CharacterController2D> ();
		scaler = GetComponent<Scaler> ();
		animator.AnimationEventTriggered = HandlerAnimationEvent;
		controller.onControllerCollidedEvent += OnControllerCollider;
		myTransform = transform;
	}

	public bool FaceLeft
	{
		get {
			return isLeft;
		}
	}

	void HandlerAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
	}

	public void ReleaseMoving() {
		forceMoving = false;
	}

	bool isBliking;
	
	private void OnControllerCollider (RaycastHit2D hit)
	{
		Collider2D col = hit.collider;
		
		// A star bonus handles any enemy contact first. A side hit while not jumping hurts the
		// player, landing on top bounces with a 0.46 jump and notifies the enemy, and a head hit
		// while jumping notifies it from below.
		if (col.gameObject.layer == LayerMask.NameToLayer ("Enemy")) {
			if (IsStarBonus) {
				Base enemy = col.GetComponent<Base>();
				enemy.CollideWithStarPlayer();
			} else if ((controller.collisionState.right 
			           || controller.collisionState.left) 
			           && !IsJumping) {
				OnDangerousCollide(null);
			} else if (controller.collisionState.below) {
				Base enemy = col.GetComponent<Base> ();
				ForceJump(new Vector2(0f, 0.46f));
				enemy.CollideFromAboveWithPlayer ();
			} else if (controller.collisionState.above && IsJumping) {
				Base enemy = col.GetComponent<Base>();
				enemy.CollideFromBelowWithPlayer();
			}
		}
	}
	
	protected bool hasRight() {
		Vector2 pos = myTransform.position;
		pos.x += 0.31f;
		
		RaycastHit2D hit = Physics2D.Raycast (pos, Vector2.right, 1f);
		// The Collider2D converts to true only when something lies within 1 unit to the right of a
		// point 0.31 right of the player.
		return hit.collider;
	}
	
	public void ForceMoving(Vector2 force) {
		this.force = force;
		forceMoving = true;
	}
	
	public void ForceJump(Vector2 force) {
		forceJump = true;
		this.force = force;
	}
	
	void ReleaseForceJump() {
		forceJump = false;
	}
	
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
		}
		// While growing, dead or after a win, no input is read and the controller is not moved
		// that frame.
		if (isGrowing || isDeath || isWin) {
			return;
		}
		
		if (keyFireDown) {
			Fire();
		}
		
		if (forceJump) {
			// A height becomes a launch speed with v = sqrt(2*h*-g): force.y 0.46 under gravity
			// -25 gives sqrt(23), about 4.8.
			velocity.y = Mathf.Sqrt( 2f * force.y * -gravity );
			velocity.x = Mathf.Sqrt( 2f * force.x * -gravity );
			animator.Play ("jump_right");
			state = CharacterState.JUMPING;
			// forceJump stays set for 0.1 s, so this branch reapplies the launch every frame until
			// the release runs.
			Invoke("ReleaseForceJump", 0.1f);
		} else if (slideFinish) {
			// Starting from the controller's own velocity carries over what the last move actually
			// achieved.
			velocity = controller.velocity;
			
			if (controller.isGrounded) {
				velocity.y = 0;
			}
			
			if (keyRightPress) {
				if (keyRightDown) {
					// A fresh press restarts at 0.1, and holding adds accelerationUp per second up
					// to 1; with accelerationUp 3, full speed comes after 0.3 s.
					normalizedHorizontalSpeed = 0.1f;
				}
				
				normalizedHorizontalSpeed += accelerationUp * Time.deltaTime;
				if (normalizedHorizontalSpeed > 1) {
					normalizedHorizontalSpeed = 1f;
				}
				
				// A negative localScale.x mirrors the sprite; this makes it positive to face
				// right.
				if (myTransform.localScale.x < 0) { //Facing left
					myTransform.localScale = new Vector3(-myTransform.localScale.x, 
					                                     myTransform.localScale.y, 
					                                     myTransform.localScale.z);
				}
				
				// Pressing right while grounded and running left starts a skid: speed is set to
				// -0.5 and slideFinish clears, so the check below and the following frames leave
				// state and isLeft unchanged.
				if (controller.isGrounded && isLeft && state == CharacterState.RUNNING) {
					slideFinish = false;
					normalizedHorizontalSpeed = -0.5f;
					animator.Play ("slide_right");
				}
				
				
				if (controller.isGrounded && slideFinish) {
					state = CharacterState.RUNNING;
					isLeft = false;
					if (isFireAnimationFinish) {
						animator.Play ("run_right");
						if (isEntrying && currentEntry.entry == Entry.Horiziontal) {
							playerTween.MoveIntoPipe(currentEntry);
						}
					}
				}
				
			} else if (keyLeftPress) {
				
				if (keyLeftDown) {
					normalizedHorizontalSpeed = -0.1f;
				}	
				
				normalizedHorizontalSpeed -= accelerationUp * Time.deltaTime;
				if (normalizedHorizontalSpeed < -1) {
					normalizedHorizontalSpeed = -1f;
				}
				
				if (myTransform.localScale.x > 0) {
					myTransform.localScale = new Vector3(-myTransform.localScale.x, 
					                                     myTransform.localScale.y, 
					                                     myTransform.localScale.z);
				}
				
				if (controller.isGrounded && !isLeft && state == CharacterState.RUNNING) {
					slideFinish = false;
					normalizedHorizontalSpeed = 0.5f;
					animator.Play ("slide_left");
				}
				
				
				if (controller.isGrounded && slideFinish) {
					isLeft = true;
					state = CharacterState.RUNNING;
					if (isFireAnimationFinish) {
						animator.Play ("run_right");
					}
				}
			} else if (controller.isGrounded && keyDownPress) {
				normalizedHorizontalSpeed = 0;
				animator.Play ("shitdown_right");
				state = CharacterState.SHITDOWN;
				if (isEntrying && currentEntry.entry == Entry.Vertical) {
					playerTween.MoveIntoPipe(currentEntry);
				}
			} else if (normalizedHorizontalSpeed != 0) {
				
				if (isLeft) {
					normalizedHorizontalSpeed += accelerationDown * Time.deltaTime;
					if (normalizedHorizontalSpeed >= 0) {
						normalizedHorizontalSpeed = 0;
					}
				} else {
					normalizedHorizontalSpeed -= accelerationDown * Time.deltaTime;
					if (normalizedHorizontalSpeed <= 0) {
						normalizedHorizontalSpeed = 0;
					}
				}
			} else if (controller.isGrounded) {
				state = CharacterState.IDLE;
				if (isFireAnimationFinish) {
					animator.Play ("idle_right");
				}
			}
			
			// The jump uses the same formula: jumpHeight 3 with gravity -25 gives sqrt(150), about
			// 12.2 upward.
			if (controller.isGrounded && keyJumpDown) {
				velocity.y = Mathf.Sqrt( 2f * jumpHeight * -gravity );
				if (bodyState == BodyState.LARGE) {
					SoundManager.Instance.playSfx ("jump_big");
				} else {
					SoundManager.Instance.playSfx ("jump_small");
				}
				animator.Play ("jump_right");
				state = CharacterState.JUMPING;
			}
		} else {
			// Skid: speed moves back across zero at accelerationSlide per second, then isLeft
			// flips to the new direction and normal control resumes; from -0.5 at 1.5 per second
			// this takes about 0.33 s.
			if (isLeft) {
				animator.Play ("slide_right");
				normalizedHorizontalSpeed += accelerationSlide * Time.deltaTime;
				if (normalizedHorizontalSpeed > 0) {
					isLeft = !isLeft;
					slideFinish = true;
				}
			} else {
				animator.Play ("slide_left");
				normalizedHorizontalSpeed -= accelerationSlide * Time.deltaTime;
				if (normalizedHorizontalSpeed < 0) {
					isLeft = !isLeft;
					slideFinish = true;
				}
			}

			// Whichever way the skid goes, localScale.x is made negative here.
			if (myTransform.localScale.x > 0) {
				myTransform.localScale = new Vector3(-myTransform.localScale.x, 
				                                     myTransform.localScale.y, 
				                                     myTransform.localScale.z);
			}
		}
		
		// The Lerp factor is deltaTime times damping, so on the ground (20) at 60 fps each frame
		// closes a third of the gap to the target.
		var smoothedMovementFactor = controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		if (forceMoving) {
			// A platform push is added on top of the input speed: with no input and force.x 2, the
			// player drifts toward 2.
			velocity.x = Mathf.Lerp (velocity.x, normalizedHorizontalSpeed * runSpeed + force.x, Time.deltaTime * smoothedMovementFactor);
		} else {
			velocity.x = Mathf.Lerp (velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
		}
		
		
		// apply gravity before moving
		velocity.y += gravity * Time.deltaTime;
		
		controller.move(velocity * Time.deltaTime);
	}
	
	public void Fire() {
		// Firing needs the flower bonus and a finished 0.2 s cooldown; the spawn point depends on
		// whether the state is JUMPING.
		if (isFlowerBonus && isFireDelayFinish) {
			Vector3 pos = Vector3.zero;
			if (state == CharacterState.JUMPING) {
				pos = fireBallPosJumpRight.position;
			} else {
				pos = fireBallPosRight.position;
			}
			PoolUtil.Spawn<FireBall> ("FireBall", pos).Shoot (isLeft);
			// Clearing this holds off the run and idle clips for 0.02 s while player_fire plays.
			isFireAnimationFinish = false;
			isFireDelayFinish = false;
			animator.Play ("player_fire");
			Invoke ("OnFireFinish", 0.02f);
			Invoke ("OnFireDelayFinish", 0.2f);
		}
	}
	
	void OnFireDelayFinish() {
		isFireDelayFinish = true;
	}
	
	public bool IsStarBonus{
		get {
			return isStarBonus;
		}
	}
	
	public bool IsFlowerBonus {
		get {
			return isFlowerBonus;
		}
	}
	
	void OnFireFinish() {
		isFireAnimationFinish = true;
	}
	
	public Vector3 CurrentPosition() {
		return myTransform.position;
	}
	
	public void OnGetStarBonus(float starTime) {
		Debug.Log ("OnGetStarBonus");
		isStarBonus = true;
		scaler.Blink ();
		
		// The star lasts starTime plus 2 seconds: the main music returns after starTime, and the
		// star flag and blinking end 2 seconds after that.
		DOTween.Sequence ().AppendInterval (starTime).AppendCallback (() =>  {
			SoundManager.Instance.playMusic("music_main", 1f);
		}).AppendInterval (2).AppendCallback(() =>  {
			isStarBonus = false;
			scaler.StopBlink();
		});
		SoundManager.Instance.playMusic ("17_hurry_starman", 1f);
	}
	
	public void OnGetFlowerBonus() {
		isFlowerBonus = true;
		Blinking ();
	}
	
	public void OnDangerousCollide(Base target) {
		// Any bonus absorbs the hit and clears both star and flower; without one, a small player
		// dies and a large one blinks and shrinks.
		if (IsBonusing ()) {
			ResetAllBonus ();
			if (target != null) {
				target.ChangeCollideLayer(0.1f);
			}
			Blinking();
		} else {
			if (bodyState == BodyState.SMALL) {
				Death ();
			} else {
				Blinking();
				GrowDown ();
			}
		}
	}

	void Blinking ()
	{
		// A call during an active blink is ignored, so the 1 s blink is not restarted.
		if (isBliking) {
			return;
		}
		
		scaler.Blink ();
		isBliking = true;
		DOTween.Sequence ().AppendInterval (1f).AppendCallback (() =>  {
			scaler.StopBlink ();
			isBliking = false;
		});
	}
	
	public void OnGetMushroomBonus() {
		SoundManager.Instance.playSfx ("item_rise");
		Blinking ();
		// isGrowing halts Update for the 1 s growth, and bodyState turns LARGE only when the
		// sequence ends.
		isGrowing = true;
		scaler.GrowUp (0.5f, 1f);
		animator.Pause ();
		
		DOTween.Sequence ().AppendInterval (1f).AppendCallback (() =>  {
			isGrowing = false;
			bodyState = BodyState.LARGE;
			animator.Resume();
		});
		
	}
	
	public void Death() {
		// While blinking, Death returns early, so for the 1 s blink after a hit the player cannot
		// die.
		if (isBliking || isDeath) {
			return;
		}
		isDeath = true;
		animator.Pause ();
		sprite.SetSprite ("m3_swim_right_3");
		// The rigidbody is launched upward at 10 with gravity scale 3, and with its collider
		// disabled it passes through the level.
		rigidbody2D.gravityScale = 3f;
		rigidbody2D.velocity = new Vector3 (0, 10, 0);
		collider2D.enabled = false;
		// The life count is saved already decremented before the check: with 1 life left, this
		// stores 0 and calls GameOver.
		PrefManager.SaveCurrentLife (PrefManager.CurrentLife () - 1);
		Debug.Log ("Left Left" + PrefManager.CurrentLife ());
		SoundManager.Instance.playSfx ("08-you-re-dead");
		
		if (PrefManager.CurrentLife () <= 0) {
			GameManager.Instance.GameOver ();
		} else {
			GameManager.Instance.GameRestart();
		}
	}
	
	public void GrowDown() {
		isGrowing = true;
		// Shrinks over 1 s with Update halted, and bodyState turns SMALL only when the sequence
		// ends.
		scaler.GrowDown (1f);
		animator.Pause ();
		SoundManager.Instance.playSfx ("item_rise");
		
		DOTween.Sequence ().AppendInterval (1f).AppendCallback (() =>  {
			isGrowing = false;
			bodyState = BodyState.SMALL;
			animator.Resume();
		});
	}
	
	public bool IsBonusing() {
		return isStarBonus || isFlowerBonus;
	}
	
	private void ResetAllBonus() {
		isFlowerBonus = false;
		isStarBonus = false;
	}
	
	public CharacterState State{
		get {
			return state;
		}
	}
	
	/// <summary>
	/// The state flag alone decides whether Update attempts MoveIntoPipe with the stored pipe.
	/// </summary>
	public void IsEntrying(EntryPipe entry, bool state) {
		currentEntry = entry;
		isEntrying = state;
	}
	
	public void SetIdle() {
		animator.Play ("idle_right");
	}
	
	public Scaler Scaler {
		get {
			return scaler;
		}
	}
	
	public bool IsJumping {
		get {
			return state == CharacterState.JUMPING;
		}
	}
	
	public bool IsWin {
		get {
			return isWin;
		}
		set {
			// Setting IsWin also zeroes the input speed and plays idle; with isWin true, Update
			// returns early.
			isWin = value;
			animator.Play ("idle_right");
			normalizedHorizontalSpeed = 0f;
		}
	}
	
	public CharacterController2D Controller{
		get {
			return controller;
		}
	}

}
