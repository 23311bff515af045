/*
 * Positions and draws a pendulum made of a HingeJoint2D and a ball. Because of ExecuteInEditMode,
 * LateUpdate also runs in the editor, where it snaps the ball to the hinge's connected anchor. In
 * play mode LateUpdate only redraws the LineRenderer from hinge to ball. OnDrawGizmos shows the
 * hinge anchors, the hinge-to-ball line and activeRange.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Pendulum : Base {
	
	public HingeJoint2D hingleJoint;
	public Transform ball;
	public LineRenderer line;
	public float ballInitGravity = 1f;
	
	private Transform hingleJointTrans;
	
	/// <summary>
	/// hingleJointTrans is set only in DoStart; LateUpdate reads it.
	/// </summary>
	public override void DoStart() {
		hingleJointTrans = hingleJoint.gameObject.transform;
	}
	
	void OnDrawGizmos() {
		if (myTransform != null) {
			if (hingleJoint != null) {
				Gizmos.color = Color.red;
				// The red line joins the hinge position offset by minus anchor to the same
				// position offset by minus connectedAnchor.
				Vector3 hinglePos = hingleJoint.transform.position;
				
				//Draw around the hingle
				Gizmos.DrawLine(
					new Vector3(hinglePos.x - hingleJoint.anchor.x, -hingleJoint.anchor.y + hinglePos.y, 0),
					new Vector3(-hingleJoint.connectedAnchor.x + hinglePos.x, -hingleJoint.connectedAnchor.y + hinglePos.y, 0)
					);
				
				Gizmos.color = Color.cyan;
				Gizmos.DrawLine(new Vector3(hinglePos.x, hinglePos.y, 0),
								new Vector3(ball.position.x, ball.position.y, 0));
				
			}
			
			Vector3 pos = myTransform.position;
			Gizmos.color = Color.blue;
			// The blue line runs activeRange units to the left, for example from x=10 to x=5 for a
			// range of 5.
			Gizmos.DrawLine(pos, pos + Vector3.left * activeRange);
		}
	}
	
	void LateUpdate() {
		// Both line points use z=-1, while the snapped ball below uses z=0.
		line.SetPosition(0, new Vector3(hingleJointTrans.position.x, hingleJointTrans.position.y, -1));
		line.SetPosition(1, new Vector3(ball.position.x, ball.position.y, -1));
		// The ball is moved only outside play mode, so physics keeps control of it while the game
		// runs.
		if (ball != null && !Application.isPlaying) {
			// The ball goes to the hinge position minus connectedAnchor: a hinge at (4,6) with
			// connectedAnchor (0,3) puts it at (4,3,0).
			ball.position = new Vector3(-hingleJoint.connectedAnchor.x + hingleJointTrans.position.x, -hingleJoint.connectedAnchor.y + hingleJointTrans.position.y, 0);
		}
	}
}
