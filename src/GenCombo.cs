/*
 * Spawns floating UI labels under uiRoot in answer to GlobalGame's OnScore, OnFail and OnCombo
 * events, and skips all of them while a resurrection is in progress. ShowScore also relays the
 * points through OnGetScore to the score display.
 */
using UnityEngine;

public class GenCombo : MonoBehaviour {
	public GameObject[] scorePrefab;
	public GameObject comboPrefab;
	public GameObject missPrefab;
	public Transform uiRoot;
	
	void OnEnable () {
		GlobalGame.OnScore += ShowScore;
		GlobalGame.OnFail += ShowMiss;
		GlobalGame.OnCombo += ShowCombo;
	}

	void OnDisable () {
		GlobalGame.OnScore -= ShowScore;
		GlobalGame.OnFail -= ShowMiss;
		GlobalGame.OnCombo -= ShowCombo;
	}

	void Start () {
	}
	
	void Update () {
	}

	public void ShowCombo (Enums.Dir dir) {
		if(GlobalGame.isResurrecting) return;

		CreateLab(comboPrefab, dir);
	}
	
	public void ShowMiss (Enums.Dir dir) {
		if(GlobalGame.isResurrecting) return;

		// The miss label is placed on the right whatever direction is passed.
		CreateLab(missPrefab, Enums.Dir.Right);
	}

	public void ShowScore (Enums.Dir dir, int score) {
		if(GlobalGame.isResurrecting) return;

		int pos = 0;
		// Index 0 is used for Right and index 1 for any other direction, so scorePrefab needs at
		// least two entries.
		if(dir != Enums.Dir.Right) {
			pos = 1;
		}
		CreateLab(scorePrefab[pos], dir);
		GlobalGame.CastGetScore(score);
	}

	void CreateLab (GameObject prefab, Enums.Dir dir) {
		GameObject C = Instantiate(prefab);
		C.transform.parent = uiRoot;
		
		// Labels sit 250 units left of the root's centre for Left and 250 units right for any
		// other direction.
		int pos = dir == Enums.Dir.Left ? -1 : 1;
		C.transform.localPosition = new Vector3(250*pos, 0, 0);
		C.transform.localScale = Vector3.one;
	}
}
