/*
 * Drives a rider's Spine skeleton. Kill unparents the rider so it no longer follows its bike and
 * plays "Fall". When that animation raises its "End" event, the rider object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationBiker : MonoBehaviour {
	SkeletonAnimation skeAnim;
	Moto moto;

	void Awake () {
		skeAnim = this.gameObject.GetComponent<SkeletonAnimation>();
		moto = this.transform.parent.GetComponent<Moto>();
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
				DestroyRider();
			}
		} 
	}

	/// <summary>
	/// Unparenting first keeps the falling rider from moving with the bike, or being destroyed
	/// along with it.
	/// </summary>
	public void Kill() {
		transform.parent = null;
		skeAnim.AnimationName = "Fall";
	}

	IEnumerator WaitToDestroy () {
		yield return new WaitForSeconds(0.75f);
		DestroyRider();
	}

	void DestroyRider () {
		Destroy(gameObject);
	}

	void Update () {
	}
}
