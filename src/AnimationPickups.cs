/*
 * Removes a pickup once its "Hit" animation finishes, by listening for Spine "End" events and
 * calling Pickups.DestroyPick. The handler is added in Start and removed in OnDisable.
 */
using UnityEngine;

public class AnimationPickups : MonoBehaviour {

	SkeletonAnimation skeAnim;
	Pickups pu;

	void Awake () {
		skeAnim = GetComponent<SkeletonAnimation>();
		pu = GetComponent<Pickups>();
	}

	void Start () {
		skeAnim.state.Event += HandleEvent;
	}

	void OnDisable(){
		skeAnim.state.Event -= HandleEvent;
	}

	void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e) {
		switch(e.Data.Name){
		case "End":			
			// End events of other animations are ignored, so the pickup stays until it is hit.
			if(skeAnim.AnimationName == "Hit"){
				pu.DestroyPick();
			}
			break;
		}
	}
		
	void Update(){
	}
}
