/*
 * On start, this initializes the tween engine and moves the first cube forever along a closed
 * curved path. The path points come from the cube's own path component, and the cube travels at a
 * linear, constant pace of ten seconds per lap.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Path;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;
public class HOPathDemoBrain : MonoBehaviour {

	public Transform CubeTrans1;
	public Transform target1;

	void Start () {
		HOTween.Init(true,true,true);

	
		Vector3[] path = CubeTrans1.GetComponent<HOPath>().Points;
		// This is the closed path tween, cube 1.
		HOTween.To(	
			CubeTrans1,
			10,
			new TweenParms().
			Prop("position",new PlugVector3Path(path, false, PathType.Curved)
				.ClosePath()
				.OrientToPath(Axis.None)).
			Loops(-1,LoopType.Restart).
			Ease(EaseType.Linear)
			);


	}
}
