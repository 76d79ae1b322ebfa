/*
 * Copies another transform's position to this object every frame, leaving rotation and scale
 * alone.
 */
using UnityEngine;

public class CopyBone : MonoBehaviour {

	public Transform ToCopy;

	void Start () {
		
	}
	
	void Update () {
		transform.position = ToCopy.position;
	}
}
