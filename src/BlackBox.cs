using UnityEngine;
using DG.Tweening;

/// <summary>
/// kieu bonus cua hop den
/// </summary>
public enum BoxBonusType
{
		COIN_BONUS,
		MUSHROOM_BONUS,
		STAR_BONUS,
		FLOWER_BONUS}
;

/// <summary>
/// trang thai hop den
/// </summary>
public enum BoxState
{
		CLOSED, OPENED
};

/// <summary>
/// Hop den
/// </summary>
public class BlackBox : Base
{
		public BoxBonusType type;
		/// <summary>
		/// so tien da xuat hien
		/// </summary>
		private int spinnedCoin;
		/// <summary>
		/// so tien toi da co the
		/// </summary>
		public int maxBonus = 1;
		/// <summary>
		/// trạng tháii
		/// </summary>
		private BoxState state = BoxState.CLOSED;
		
		/// <summary>
		/// This is only passed on when type is STAR_BONUS.
		/// </summary>
		public float starTime = 20; //chi co y nghia khi type la star
		
		/// <summary>
		/// co dang rung lac hay khong
		/// </summary>
		private bool moving = false;
		

		public override void DoTriggerEnter (Collider2D col)
		{
				// A hit counts only from below, while the box is still closed and not already
				// shaking, so one bump yields one bonus.
				if (col.CompareTag ("Player") && state == BoxState.CLOSED &&
						CollideFromBelow (col) && !moving) {
						moving = true;
						PingpongUpDown ();
				}
		}
		
		protected override void ResetAll ()
		{
				spinnedCoin = 0;
				state = BoxState.CLOSED;
		}
		
		/// <summary>
		/// nhay qua nhay lai box
		/// </summary>
		public void PingpongUpDown ()
		{
				// The starting height is captured before the tween so the box returns exactly to
				// its rest position.
				float yDownValue = myTransform.position.y;
				myTransform.DOMoveY (myTransform.position.y + 0.2f, 0.1f).SetEase (Ease.InCirc).OnComplete (() => {
						
						/// boi do la sequence hinh V nen khong the dung sequence
						myTransform.DOMoveY (yDownValue, 0.1f).SetEase (Ease.InOutBounce).OnComplete (() => {
								
								moving = false;
								
								/// neu o trang thai dong thi tien xuat hien
								if (state == BoxState.CLOSED) {
										
										// The count rises only after the box settles back down, so
										// a bump that lands mid-shake is ignored.
										spinnedCoin++;
										
										/// kiem tra dieu kien mo hop
										if (spinnedCoin == maxBonus) {
												state = BoxState.OPENED;
												
												animator.Play ("empty_box");
										}
										
										/// show cho nhan vat an 
										ShowAward ();
								}
						});
				});
		}
		
		public void ShowAward ()
		{
				//tu dong release trong class pooled object 
				/// 4 trường hợp xuất hiện bonus này
				if (type == BoxBonusType.MUSHROOM_BONUS) {
						// Each spawned bonus releases itself through its pooled class.
						PoolUtil.Spawn<MushRoom> ("MushRoom", myTransform.position).GrowUp ();
				} else if (type == BoxBonusType.COIN_BONUS) {
						PoolUtil.Spawn<Coin> ("Coin", myTransform.position).SpinUp ();
				} else if (type == BoxBonusType.STAR_BONUS) {
						PoolUtil.Spawn<Bonus> ("StarBonus", myTransform.position).GrowUp ().SetStarTime (starTime);
				} else if (type == BoxBonusType.FLOWER_BONUS) {
						PoolUtil.Spawn<Bonus> ("FlowerBonus", myTransform.position).GrowUp ();
				}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="BlackBox"/> is moving.
		/// </summary>
		/// <value><c>true</c> if moving; otherwise, <c>false</c>.</value>
		public bool IsMoving {
				get {
						return moving;
				}
		}
}
