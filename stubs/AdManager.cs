// Stand-in for the ad network's manager: no ad is shown; each request is logged and counted.
using UnityEngine;

public class AdManager : MonoBehaviour {
	public int interstitials, videos;

	public void mostrar_interstitial() {
		interstitials++;
		Debug.Log("Ads: interstitial asked, none shown");
	}

	public void mostrar_video(bool rewarded) {
		videos++;
		Debug.Log("Ads: video asked, none shown");
	}
}
