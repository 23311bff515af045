/*
 * Bursts a brick into four fragment bodies. Break gives each fragment rigidbody its configured
 * velocity and schedules a despawn after two seconds. ResetAll puts every fragment back at the
 * parent's origin so the breaker starts whole again.
 */
using UnityEngine;

/// <summary>
/// cac manh vo cua vien gach
/// </summary>
public class BrickBreaker : PoolObject
{
		public Vector3 topLeftForce;
		public Vector3 topRightForce;
		public Vector3 bottomLeftForce;
		public Vector3 bottomRightForce;
		
		public Rigidbody2D topLeftBody;
		public Rigidbody2D topRightBody;
		public Rigidbody2D bottomLeftBody;
		public Rigidbody2D bottomRightBody;
		
		public void Break ()
		{
				topLeftBody.velocity = topLeftForce;
				topRightBody.velocity = topRightForce;
				bottomLeftBody.velocity = bottomLeftForce;
				bottomRightBody.velocity = bottomRightForce;
				
				Invoke ("OnAutoRelease", 2f);
		}
		
		public override void ResetAll ()
		{
				topLeftBody.transform.localPosition = Vector3.zero;
				topRightBody.transform.localPosition = Vector3.zero;
				bottomLeftBody.transform.localPosition = Vector3.zero;
				bottomRightBody.transform.localPosition = Vector3.zero;
		}
		
		private void OnAutoRelease ()
		{
				// The activeSelf check skips despawning an object that is already inactive.
				if (gameObject.activeSelf) {
						PoolUtil.Despawn (myTransform);
				}
		}
}
