/*
 * Reports this renderer's visibility to the BackgroundManager on its parent, raising or lowering
 * the visibles count as any camera starts or stops seeing it.
 */
using UnityEngine;

public class IsVisible : MonoBehaviour {

	BackgroundManager bm;
	public bool visible;

	void Start () {
		bm = transform.parent.GetComponent<BackgroundManager>();
	}

	void Update () {
	}

	void OnBecameVisible(){
		visible = true;
		// The flag is set before the count changes, so CheckBackgrounds sees the current state.
		bm.visibles++;
	}

	void OnBecameInvisible(){
		visible = false;
		bm.visibles--;
	}
}
