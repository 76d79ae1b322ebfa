/*
 * Each frame mirrors the label's x scale to match the parent IA's facing, and deactivates the
 * label once that IA is dead.
 */
using UnityEngine;

public class BossLabel : MonoBehaviour {
	IA ia;

	void Start () {
		ia = transform.parent.GetComponent<IA>();
	}
	
	void Update () {
		if(ia.direction == Enums.Dir.Left && transform.localScale.x > 0 || ia.direction == Enums.Dir.Right && transform.localScale.x < 0)
			transform.localScale = new Vector3(transform.localScale.x *-1, transform.localScale.y, transform.localScale.z);

		if(ia.isDead){
			gameObject.SetActive(false);
		}
	}
}
