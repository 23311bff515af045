using UnityEngine;
using DG.Tweening;

/// <summary>
/// loai bonus
/// </summary>
public enum BonusType
{
	FLOWER,STAR
};

public class Bonus : PoolObject {
	/// <summary>
	/// loai bonus
	/// </summary>
	public BonusType type;
	
	/// <summary>
	/// chieu cao
	/// </summary>
	public float height;
	
	/// <summary>
	/// thoi gian su dung ngoi sao
	/// </summary>
	public float starTime {
			get;
			set;
	}
	
	/// <summary>
	/// lich su hoat hinh
	/// </summary>
	private tk2dSpriteAnimator animator;

	public override void Awake ()
	{
			base.Awake ();
			
			animator = GetComponent<tk2dSpriteAnimator> ();
	}

	public Bonus GrowUp ()
	{
			SoundManager.Instance.playSfx ("1up");
	
			// The bonus rises by one and a half times its height; a height of 1 moves it 1.5 units
			// in half a second.
			myTransform.DOMoveY (myTransform.position.y + 3 * height / 2, 0.5f).SetEase (Ease.Linear).OnComplete (() => {
					if (type == BonusType.FLOWER) {
							animator.Play ("flower_blink");
					} else if (type == BonusType.STAR) {
							animator.Play ("star_blink");
					}
			});	
				
				
			return this;
	}
	
	
	/// <summary>
	/// thiet lap thoi gian su dung ngoi sao
	/// </summary>
	public void SetStarTime (float time)
	{
			// The value is only read when the player touches a STAR bonus.
			starTime = time;
	}
	
	
	
	public void OnTriggerEnter2D (Collider2D col)
	{
			if (col.CompareTag ("Player")) {
					// The collider is disabled first so one touch gives the bonus once.
					collider2D.enabled = false;
					
					if (type == BonusType.STAR) {
							GameContext.Instance.Player.OnGetStarBonus (starTime);
					} else {
							GameContext.Instance.Player.OnGetFlowerBonus ();
					}
					
					PoolUtil.Spawn<CoinNumber> ("CoinNumber", myTransform.position).SpinUp (200);
					
					SoundManager.Instance.playSfx ("bigness");
				
					
					// The activeSelf check avoids despawning an object that the pool already
					// holds.
					if (gameObject.activeSelf) {
						PoolUtil.Despawn (myTransform);}

			}
	}
	
	
	/// <summary>
	/// The collider is turned back on because pickup disables it before despawn.
	/// </summary>
	public override void ResetAll ()
	{
			collider2D.enabled = true;
	}
}
