using UnityEngine;

/// <summary>
/// mot manh vo cua vien gach
/// </summary>
public class BrickPartical : MonoBehaviour
{
		public Vector3 forceDirection;
		
		void Start ()
		{
				Break ();
		}
		
		void Break ()
		{
				// The velocity is set once when the object starts; after that only physics moves
				// the shard.
				rigidbody2D.velocity = forceDirection;
		}
}
