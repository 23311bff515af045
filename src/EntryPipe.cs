using UnityEngine;

/// <summary>
/// huong vao ong cong
/// </summary>
public enum Entry
{
		Vertical, Horiziontal
};

/// <summary>
/// ong cong cho nhan vat chui vao
/// </summary>
public class EntryPipe : Base
{
		public Entry entry;
		
		private int initLayer;
		
		void Start ()
		{
				initLayer = gameObject.layer;
		}
		
		public override void DoTriggerEnter (Collider2D col)
		{
				if (col.CompareTag ("Player")) {
						// Horizontal pipes accept the player from the left side; all other pipes
						// accept only from above.
						if (entry == Entry.Horiziontal) {
								if (CollideFromLeft (col)) {
										GameContext.Instance.Player.IsEntrying (this, true);
								}
						} else if (CollideFromAbove (col)) {
								GameContext.Instance.Player.IsEntrying (this, true);
						}
				}
		}
		
		protected override void DoTriggerExit (Collider2D col, bool hasLeftBackground, bool hasRightBackground)
		{
				// Any exit clears the entry target, whichever collider left.
				GameContext.Instance.Player.IsEntrying (null, false);
		}
		
		/// <summary>
		/// tam thoi khong va cham voi nhan vat
		/// </summary>
		public void DisableCollidePlayer ()
		{
				// Moving the pipe onto the Player layer stops it colliding with the player, given
				// the project's layer matrix.
				gameObject.layer = LayerMask.NameToLayer ("Player");
		}
		
		/// <summary>
		/// tra lai layer ban dau
		/// </summary>
		public void ReenableCollidePlayer ()
		{
				// initLayer is read in Start, so this is valid only after Start has run.
				gameObject.layer = initLayer;
		}
}
