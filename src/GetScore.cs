/*
 * Writes the score passed through OnGetScore into scoreLab; it listens only while the component is
 * enabled.
 */
using UnityEngine;

public class GetScore : MonoBehaviour {
	public UILabel scoreLab;

	void OnEnable () {
		GlobalGame.OnGetScore += GetNum;
	}
	
	void OnDisable () {
		GlobalGame.OnGetScore -= GetNum;
	}

	void Start () {
	}
	
	void Update () {
	}

	void GetNum (int Score) {
		scoreLab.text = Score.ToString();
	}
}
