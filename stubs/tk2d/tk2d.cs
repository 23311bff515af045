// Stand-in for the tk2d renderer and UI kit: sprites, animators, text and the UI camera, plain (nothing is drawn).
// Only what the game's scripts call.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public string spriteName;
	public Vector3 scale = Vector3.one;
	public int SortingOrder;

	public void SetSprite (string name)
	{
		spriteName = name;
	}
}

public class tk2dSpriteAnimationFrame
{
	public int eventInt;
}

public class tk2dSpriteAnimationClip
{
	public string name;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];

	public tk2dSpriteAnimationFrame GetFrame (int frame)
	{
		return frames [frame];
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
	public tk2dSpriteAnimationClip CurrentClip;
	public bool Paused;

	public void Play (string name)
	{
		// Play here makes an empty clip with no frames for any name, unlike tk2d, which looks the
		// name up in the animator's library.
		if (CurrentClip == null || CurrentClip.name != name)
			CurrentClip = new tk2dSpriteAnimationClip { name = name };
		Paused = false;
	}

	public void Pause ()
	{
		Paused = true;
	}

	public void Resume ()
	{
		Paused = false;
	}

	public void Stop ()
	{
		CurrentClip = null;
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class tk2dCamera : MonoBehaviour
{
}

public class tk2dUICamera : MonoBehaviour
{
	LayerMask mask = -1;

	public LayerMask FilteredMask { get { return mask; } }

	public void AssignRaycastLayerMask (LayerMask layerMask)
	{
		mask = layerMask;
	}
}

public class tk2dUIToggleButton : MonoBehaviour
{
	public bool IsOn;
}
