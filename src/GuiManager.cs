/*
 * Button handlers for menu navigation. Play loads "Battle", Exit returns to "MainMenu", and OnOff
 * swaps two panels. Each reports to Analytics, and OnOff and Exit also request an interstitial ad.
 */
using UnityEngine;

public class GuiManager : MonoBehaviour {
	public void Play () {
		Application.LoadLevel("Battle");
		Analytics.ReportEvent("Button", "Play");
		Debug.Log("Play");
	}

	public void OnOff (GameObject toOn, GameObject toOff) {
		toOff.SetActive(false);
		toOn.SetActive(true);
		if(toOn.name.Contains("Main")) {
			Analytics.ChangePanel("Default");
		} else {
			Analytics.ChangePanel("Settings");
		}
		Singletone<AdManager>.instance.mostrar_interstitial();
		Debug.Log("OnOff");
	}

	public void Exit () {
		Application.LoadLevel("MainMenu");
		Singletone<AdManager>.instance.mostrar_interstitial();
		Debug.Log("Back to MainMenu");
		Analytics.ReportEvent("Button", "Back MainMenu");
	}

	void Start () {
	}

	void Update () {
	}
}
