using UnityEngine;

public class TK2dUtils {
	//==================================================
	//             UI FOR TK2D UTILS
	//==================================================
	/// <summary>
	/// Assinges the layer mark for t k2d dui ccamera Component.
	/// </summary>
	public static void AssignLayerMark(int layerMark){
		// Does nothing when the scene has no tk2dUICamera.
		tk2dUICamera tk2dUI = Object.FindObjectOfType<tk2dUICamera> ();
		if(tk2dUI != null){
			// Turns a layer index into a one-bit mask, so layer 8 gives 256 and only that layer
			// gets UI raycasts.
			tk2dUI.AssignRaycastLayerMask ((1<<layerMark));
		}
	}
	/// <summary>
	/// Assinges the layer mark for t k2d dui ccamera Component.
	/// </summary>
	public static void AssignLayerMark(string layerMark){
		tk2dUICamera tk2dUI = Object.FindObjectOfType<tk2dUICamera> ();
		if(tk2dUI != null){
			tk2dUI.AssignRaycastLayerMask ((1<<LayerMask.NameToLayer(layerMark)));
		}
	}
	
	public static int GetCurrentLayeMark(){
		tk2dUICamera tk2dUI = Object.FindObjectOfType<tk2dUICamera> ();
		if(tk2dUI != null){
			return tk2dUI.FilteredMask;
		}
		// -1 means no tk2dUICamera was found.
		return -1;
	}
}
