/*
 * Turns Spine "End" events into enemy state changes. A finished "Fall" becomes the "Dead" pose.
 * Any other finished animation except "Dead" clears the IA's attacking flag and returns to "Wait",
 * applying damage first when it was a punch.
 */
using UnityEngine;

public class AnimationIA : MonoBehaviour {
	SkeletonAnimation skeAnim;
	IA ia;

	void Awake () {
		skeAnim = this.GetComponent<SkeletonAnimation>();
		ia = this.GetComponent<IA>();
	}

	void Start () {
		skeAnim.state.Event += HandleEvent;
	}

	void OnDisable(){
		skeAnim.state.Event -= HandleEvent;
	}

	void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e) {
		if(string.Equals(e.Data.Name, "End")){
			if(skeAnim.AnimationName == "Fall"){
				skeAnim.AnimationName = "Dead";
			} else if (skeAnim.AnimationName != "Dead"){
				if(skeAnim.AnimationName == "Punch1" || skeAnim.AnimationName == "Punch2")
					ia.DoDamage();
				ia.isAttacking = false;
				skeAnim.AnimationName = "Wait";
			}
		} 
	}

	public void Hit () {
		skeAnim.AnimationName = "Hit";
	}

	public void Kill() {
		skeAnim.AnimationName = "Fall";
	}

	void SetAnimation(string anim) {
		skeAnim.AnimationName = anim;
		ia.isAttacking = true;
		Debug.Log(anim);
	}

	void Update () {
	}
}
