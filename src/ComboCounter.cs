/*
 * Redraws the combo display whenever GlobalGame raises OnChangeCombo, and once in Start for the
 * current value.
 */
using UnityEngine;

public class ComboCounter : MonoBehaviour {

	public UILabel lab;
	public GameObject[] toHide;
	public Animation anim;

	public UILabel[] toChangeColors;
	
	public Color Red;
	public Color Yellow;

	void OnEnable () {
		GlobalGame.OnChangeCombo += ChangeCombo;
	}
	
	void OnDisable () {
		GlobalGame.OnChangeCombo -= ChangeCombo;
	}

	void Start () {
		ChangeCombo();
	}

	void ChangeCombo () {
		// Every multiple of 50, zero included, gets red and a looping animation; other counts get
		// yellow and play once. For example, 49 plays once in yellow and 50 loops in red.
		if(GlobalGame.Combo % 50 != 0) {
			ChangeColor(Yellow);
			anim.wrapMode = WrapMode.Once;
			anim.Play();
		} else {
			ChangeColor(Red);
			anim.wrapMode = WrapMode.Loop;
			anim.Play();
		}
		// A combo of zero blanks the label and hides the toHide objects.
		if(GlobalGame.Combo == 0) {
			lab.text = string.Empty;
			foreach(GameObject go in toHide) {
				go.SetActive(false);
			}
		} else {
			lab.text = GlobalGame.Combo.ToString();
			foreach(GameObject go in toHide) {
				go.SetActive(true);
			}
		}
	}

	void ChangeColor (Color c) {
		foreach(UILabel uilab in toChangeColors){
			uilab.color = c;
		}
	}
}
