/*
 * Survives scene loads and deactivates GO each time a new level loads.
 */
using UnityEngine;

public class HideBannerPls : MonoBehaviour {
	public GameObject GO;
	void Start () {
		DontDestroyOnLoad(this.gameObject);
	}
	
	void Update () {
	}

	void OnLevelWasLoaded (int level) {
		GO.SetActive(false);
	}
}
