using UnityEngine;
using DG.Tweening;

/// <summary>
/// kieu vien gach
/// </summary>
public enum BrickType
{
		NORMAL, COIN, BLACK_BOX, BOMB
};

/// <summary>
/// Vien gach
/// </summary>
public class Brick : Base
{
		public BrickType type;
		/// <summary>
		/// kieu hop den xuat hien khi vo gach
		/// </summary>
		public BoxBonusType blackBoxType;
		/// <summary>
		/// so tien da xuat hien
		/// </summary>
		private int spinnedCoin;
		/// <summary>
		/// co dang rung lac hay khong
		/// </summary>
		private bool moving;
		/// <summary>
		/// so tien toi da co the
		/// </summary>
		public int maxCoin = -1;
		
		public float starTime = 20; //chi co y nghia khi hop den la star
		
		private BoxState state = BoxState.CLOSED;

		public override void DoTriggerEnter (Collider2D col)
		{
				if (col.CompareTag ("Player") && !moving && state == BoxState.CLOSED &&
						CollideFromBelow (col)) {
						// A large player breaks a normal brick at once; any other brick shakes
						// first and its type decides what follows.
						if (GameContext.Instance.Player.bodyState == BodyState.LARGE && type == BrickType.NORMAL) {
								Breaking ();
						} else {
								PingpongUpDown ();
						}
				}
		}
		
		private void EmptyBrick ()
		{
				animator.Play ("empty_box");
		}
		
		/// <summary>
		/// nhay qua nhay lai vien gach
		/// </summary>
		public void PingpongUpDown ()
		{
				// moving is set before the tween so overlapping hits are rejected during the
				// 0.2-second shake.
				moving = true;
				float yDownValue = myTransform.position.y;
				myTransform.DOMoveY (yDownValue + 0.2f, 0.1f).SetEase (Ease.Linear).OnComplete (() => {
						myTransform.DOMoveY (yDownValue, 0.1f).SetEase (Ease.Linear).OnComplete (() => {
								
								moving = false;
								
								if (type == BrickType.COIN && state == BoxState.CLOSED) {
										spinnedCoin++;
										
										/// kiem tra dieu kien het tien
										if (spinnedCoin == maxCoin || maxCoin == -1) {
												state = BoxState.OPENED;
												EmptyBrick ();
												SpinUpCoin ();
										} else {
												SpinUpCoin ();
										}
								} else if (type == BrickType.BLACK_BOX) {
										// A small player only shakes black-box and bomb bricks;
										// only a large player breaks them.
										if (GameContext.Instance.Player.bodyState == BodyState.LARGE) {
												Breaking ();
												ShowBox ();
										}
								} else if (type == BrickType.BOMB && GameContext.Instance.Player.bodyState == BodyState.LARGE) {
										Breaking ();
										ExplosionBomb ();
								}
						});
				});
		}
		
		/// <summary>
		/// no bom tai vi tri vien gach
		/// </summary>
		public void ExplosionBomb ()
		{
				PoolUtil.Spawn<Bomb> ("Bomb", myTransform.position).Explosion ();
		}
		
		/// <summary>
		/// hien hop den tai vi tri vien gach
		/// </summary>
		public void ShowBox ()
		{
				string boxName = string.Empty;
				
				// If the type matches no case, boxName stays empty and is passed to the spawn as
				// is.
				switch (blackBoxType) {
				case BoxBonusType.COIN_BONUS:
						boxName = "CoinBox";
						break;
				case BoxBonusType.FLOWER_BONUS:
						boxName = "FlowerBox";
						break;
				case BoxBonusType.MUSHROOM_BONUS:
						boxName = "MushRoomBox";
						break;
				case BoxBonusType.STAR_BONUS:
						boxName = "StarBox";
						break;
				}
				
				BlackBox box = PoolUtil.Spawn<BlackBox> (boxName, myTransform.position);
				
				// Only star boxes carry the brick's star time on to the box.
				if (boxName == "StarBox") {
						box.starTime = starTime;
				}
		}
		
		public void SpinUpCoin ()
		{
				if (type == BrickType.COIN) {
						PoolUtil.Spawn<Coin> ("Coin", myTransform.position).SpinUp ();
				}
		}
		
		/// <summary>
		/// vo vien gach
		/// </summary>
		public void Breaking ()
		{
				SoundManager.Instance.playSfx ("destroy_block");
				
				PoolUtil.Spawn<BrickBreaker> ("BrickBreaker", myTransform.position).Break ();
				
				// The brick is destroyed rather than despawned, so it never returns to a pool.
				Destroy (gameObject);
		}

		public bool IsMoving {
				get {
						return moving;
				}
		}
}
