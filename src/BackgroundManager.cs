/*
 * Keeps repeating backgrounds tiled around the view. IsVisible components raise and lower the
 * visibles count. Whenever the count is set to exactly one, the visible background stays put and
 * the first two hidden ones are placed one separation to its left and right.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundManager : MonoBehaviour {

	public float separation;
	public Vector3[] positions;
	public IsVisible[] backgrounds;

	public int visiblesR;
	public int visibles
	{
		get{ return visiblesR; }
		// The check fires on every assignment of 1, including a drop from 2 to 1 as a background
		// scrolls out.
		set{ visiblesR = value; if(value == 1) CheckBackgrounds(); }
	}

	// Use this for initialization
	void Start () {
	
	}
	
	public void CheckBackgrounds(){
		if(visibles == 1){
			
			Transform _bgVisible = null;
			List<Transform> _bgNoVIsibles = new List<Transform>();
			
			// If several backgrounds are flagged visible, the last one wins. Hidden backgrounds
			// beyond the first two are not moved.
			for(int i = 0; i < backgrounds.Length; i++){
				if(backgrounds[i].visible)
					_bgVisible = backgrounds[i].transform;
				else
					_bgNoVIsibles.Add(backgrounds[i].transform);
			}
						
			// Example: visible at x = 20 with separation 20 puts the hidden ones at x = 0 and x =
			// 40, keeping the same y and z.
			_bgNoVIsibles[0].transform.position = new  Vector3(_bgVisible.position.x - separation, _bgVisible.position.y, _bgVisible.position.z);
			_bgNoVIsibles[1].transform.position = new  Vector3(_bgVisible.position.x + separation, _bgVisible.position.y, _bgVisible.position.z);
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
