/*
 * Lets a label destroy its own object through Delete.
 */
using UnityEngine;

public class LabelManager : MonoBehaviour {
	void Start () {
	}
	
	void Update () {
	}
	
	public void Delete() {
		Destroy(this.gameObject);
	}
}
