/*
 * Eases the camera toward the target's x, holding height 1 and depth -10.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour {

	public Transform target;

	void Start () 
	{
	}
	
	void Update () 
	{
		// At 60 fps the factor is about 0.033, so each frame closes roughly 3% of the gap.
		transform.position = Vector3.Lerp(transform.position, new Vector3(target.transform.position.x, 1,-10), 2f * Time.smoothDeltaTime);
	}
}
