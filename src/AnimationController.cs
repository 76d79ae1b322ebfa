/*
 * Drives this character's Spine animation and attack sounds, and reacts when an animation
 * finishes. SetAnimation starts a clip, plays its sound and sets ControlController.isAttacking.
 * When the skeleton raises an "End" event, HandleEvent either chains into the next pose or closes
 * a finished attack: it applies damage through ControlController.DoDamage, clears isAttacking and
 * returns to "Wait". Beaten and Dead force the hit and fall poses.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

	SkeletonAnimation skeAnim;
	ControlController cc;
	public AudioClip[] audioClips;

	void Awake () {
		skeAnim = GetComponent<SkeletonAnimation>();
		cc = GetComponent<ControlController>();
	}

	void Start () {
		// Start runs only once, so after OnDisable removes the handler, re-enabling the component
		// does not subscribe it again.
		skeAnim.state.Event += HandleEvent;
	}

	void OnDisable(){
		skeAnim.state.Event -= HandleEvent;
	}

	void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e) {
		switch(e.Data.Name){
		// Only "End" events are handled. Ending "Lie" changes nothing, so that pose is held.
		case "End":			
			if(skeAnim.AnimationName == "Fall"){
				skeAnim.AnimationName = "Lie";
			}else if(skeAnim.AnimationName == "Stand"){
				// After a resurrection, "Stand" chains into "Punch6", and the end of that "Punch6"
				// then calls CastEndResurrection below.
				SetAnimation("Punch6");
			}else if(skeAnim.AnimationName != "Lie"){

				if(skeAnim.AnimationName == "Punch6" && GlobalGame.isResurrecting){
					GlobalGame.CastEndResurrection();
				}

				if(skeAnim.AnimationName != "Fail" && skeAnim.AnimationName != "Hit"){
					// DoDamage reads the current animation name to choose between a single target
					// and the "Punch6" sweep, so it must run before the name is reset to "Wait".
					cc.DoDamage();
				}
				cc.isAttacking = false;
				skeAnim.AnimationName = "Wait";
			}
			break;
		}
	}

	public void Shake(){
		Camera.main.transform.GetComponent<ShakeGO>().ShakeIt();
	}

	public void SetAnimation(string anim){
		skeAnim.AnimationName = anim;

		if(anim == "Punch6")
			Invoke("Shake", .25f);

		if(anim == "Fail"){
			GlobalGame.Combo = 0;
			GlobalGame.CastFail(cc.direction);
		}

		AudioSource aud = gameObject.GetComponent<AudioSource>();
		// audioClips needs at least eight entries. A name with no case here, such as "Stand",
		// replays whatever clip the source last held.
		switch(anim){
		case "Fail": aud.clip = audioClips[0]; break;
		case "Punch1": aud.clip = audioClips[4]; break;
		case "Punch2": aud.clip = audioClips[4]; break;
		case "Punch3": aud.clip = audioClips[5]; break;
		case "Punch4": aud.clip = audioClips[5]; break;
		case "Punch5": aud.clip = audioClips[7]; break;
		case "Punch6": aud.clip = audioClips[7]; break;
		case "Kick1": aud.clip = audioClips[4]; break;
		case "Kick2": aud.clip = audioClips[4]; break;
		case "Kick3": aud.clip = audioClips[5]; break;
		case "Kick4": aud.clip = audioClips[5]; break;
		case "Kick5": aud.clip = audioClips[7]; break;
		case "Katana1": aud.clip = audioClips[2]; break;
		case "Katana2": aud.clip = audioClips[3]; break;
		case "Shot": aud.clip = audioClips[1]; break;
		}
		aud.Play();
		// Set last. Left and Right ignore taps until the "End" event clears this flag.
		cc.isAttacking = true;
	}

	public void Beaten(){
		GlobalGame.Combo = 0;
		// When "Hit" ends, HandleEvent skips DoDamage and only returns to "Wait".
		skeAnim.AnimationName = "Hit";
	}

	public void Dead(){
		skeAnim.AnimationName = "Fall";
	}

	void Update(){
		// Animaciones de prueba para calcar animaciones de una merc real.
		if(Input.GetKeyDown(KeyCode.Q)){
			// Q forces idle and accepts taps again.
			skeAnim.AnimationName = "Wait";
			cc.isAttacking = false;
		}
		if(Input.GetKeyDown(KeyCode.W)){
			SetAnimation("Shot");
		}
		if(Input.GetKeyDown(KeyCode.E)){
			SetAnimation("Katana2");
		}
		if(Input.GetKeyDown(KeyCode.R)){
			SetAnimation("Kick3");
		}
		if(Input.GetKeyDown(KeyCode.T)){
			SetAnimation("Kick4");
		}
		if(Input.GetKeyDown(KeyCode.Y)){
			SetAnimation("Kick5");
		}
		if(Input.GetKeyDown(KeyCode.I)){
			SetAnimation("Punch6");
		}
		if(Input.GetKeyDown(KeyCode.U)){
			// U sets "Punch6" without sound or shake and leaves isAttacking false, so taps are
			// still accepted while it plays.
			skeAnim.AnimationName = "Punch6";
			cc.isAttacking = false;
		}
	}
}
