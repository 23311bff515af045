/*
 * Floating score popup. SpinUp adds the score through GameManager and shows it as text. Over two
 * seconds it fades the text alpha to zero while rising one unit, then despawns itself if it is
 * still active.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// so diem bay len
/// </summary>
public class CoinNumber : PoolObject
{
		private tk2dTextMesh text;
		
		private Color initColor;
		
		public override void Awake ()
		{
				base.Awake ();
				
				text = GetComponent<tk2dTextMesh> ();
				initColor = text.color;
		}
		
		public override void ResetAll ()
		{
				// SpinUp leaves the alpha at zero, so the colour saved in Awake is put back here.
				text.color = initColor;
		}
		
		/// <summary>
		/// cong diem va hien so diem bay len, mo dan
		/// </summary>
		public void SpinUp (int score)
		{
				GameManager.Instance.AddScore (score);
				text.text = score.ToString ();
				
				Sequence sequence = DOTween.Sequence ();
				float duration = 2;
				
				Color fadeColor = text.color;
				fadeColor.a = 0;
				
				DOTween.To (() => text.color, (Color color) => text.color = color, fadeColor, duration);
				
				sequence.Append (myTransform.DOLocalMoveY (myTransform.localPosition.y + 1, duration)).AppendCallback (() => {
						if (gameObject.activeSelf) {
								PoolUtil.Despawn (myTransform);
						}
				});
		}
}
