/*
 * Each frame, in the editor too, applies the chosen sorting layer and order to the MeshRenderer
 * and ParticleRenderer on this object.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetLayerDraw : MonoBehaviour {
	
	public int id;
	public int sortId;
	
	private MeshRenderer renderer;
	private ParticleRenderer renderPart;

	void Awake () {
		renderer=GetComponent<MeshRenderer> ();
		renderPart=GetComponent<ParticleRenderer>();
	}
		
	void Update () {
		
		// A missing renderer is looked up again, and the values are applied from the next frame.
		if (renderer==null){
			renderer=GetComponent<MeshRenderer> ();
		} else{
			renderer.sortingLayerID=id;
			renderer.sortingOrder=sortId;
		}
		if (renderPart==null){
			renderPart=GetComponent<ParticleRenderer> ();
		} else{
			renderPart.sortingLayerID=id;
			renderPart.sortingOrder=sortId;
		}
	}
}
