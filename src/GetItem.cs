/*
 * A collectible item with a tappable UI button. Start creates the button under UIroot, wires it to
 * PickItem, sets the skin for itemType, and starts a 5-second timer that destroys both the item
 * and the button. Update keeps the button following the item. PickItem gives the item's effect to
 * GlobalGame.Player.
 */
using UnityEngine;
using System.Collections;

public class GetItem : MonoBehaviour {

	public Enums.Items itemType;
	public Transform UIroot;
	public GameObject itemButtonPrefab;
	UIButton insButton;
	SkeletonAnimation ske;

	public Rect RR;
	public float k = 10f;
	public float t = 0.2f;
	
	void Start () {
		ske = gameObject.GetComponent<SkeletonAnimation>();
		CreateButton();
		SetItem();
		StartCoroutine(WaitToDestroy());
	}

	void OnGUI(){
	}
	
	void Update () {
		TranslatePos();
	}


	void CreateButton(){
		GameObject aux = Instantiate(itemButtonPrefab);
		// Assigning parent keeps the world pose, so the scale is reset to one afterwards.
		aux.transform.parent = UIroot;
		aux.transform.localScale = Vector3.one;
		insButton = aux.GetComponent<UIButton>();
		// The delegate finds PickItem by its string name, so that method must keep this name.
		insButton.onClick.Add(new EventDelegate(this, "PickItem"));
	}

	void TranslatePos(){
		// Translate the world position into a screen position.
		Vector2 p = Camera.main.WorldToScreenPoint(transform.position);
		// Translate the screen position (which has its origin in the bottom left) to the GUI position (which has its origin in the top left).
		Vector2 p2 = new Vector2(p.x, Screen.height - p.y);
		
		RR.x = p2.x - (RR.width * 0.5f);
		RR.y = p2.y - RR.height;
		
		// Converts the flipped GUI point back to world space, then replaces y with the item's own
		// world y.
		Vector3 t2 = Camera.main.ScreenToWorldPoint(new Vector3(p2.x, p2.y, 0));
		t2 = new Vector3(t2.x, transform.position.y, t2.z);
		
		Vector3 v = new Vector3(t2.x * t, t2.y * t, 0);
		
		// For example, with t = 0.2, t2.x = 10 and camera x = 5, the button x is 2 - 1 = 1.
		Vector3 point = new Vector3(Camera.main.transform.position.x * -0.2f + v.x, v.y, v.z);
		
		insButton.transform.position = point;
	}

	/// <summary>
	/// Picking up an item is ignored once the player is dead, and once it is already being picked.
	/// </summary>
	public void PickItem(){
		// The "item_pick" check stops a second tap from granting the item twice.
		if(GlobalGame.Player.isDead || ske.AnimationName == "item_pick")
			return;
		
		ske.AnimationName = "item_pick";
		Analytics.ReportEvent("GameEvent", "Player get item: " + itemType.ToString());
		switch(itemType){
		case Enums.Items.Bullet:
			GlobalGame.Player.currentBullets = 3;
			break;
		case Enums.Items.Heal1:
			// Life is capped at 3. Heal1 adds one life only when below the cap, and Heal2 tops up:
			// life 1 becomes 3 and life 2 becomes 3.
			if(3 - GlobalGame.Player.currentLife >= 1)
				GlobalGame.Player.currentLife += 1;
			break;
		case Enums.Items.Heal2:
			if(3 - GlobalGame.Player.currentLife == 2)
				GlobalGame.Player.currentLife += 2;
			else if(3 - GlobalGame.Player.currentLife == 1)
				GlobalGame.Player.currentLife += 1;
			break;
		case Enums.Items.Heal3:
			// Heal3 arms the one-use revive in ControlController.
			GlobalGame.Player.firstAidsKits = true;
			break;
		}
		// A picked item still stays until the 5-second timer removes it.
		gameObject.GetComponent<AudioSource>().Play();
	}

	void SetItem(){
		switch(itemType){
		case Enums.Items.Bullet:
			// These skin names must exist in the skeleton data.
			ske.skeleton.SetSkin("bullet");
			break;
		case Enums.Items.Heal1:
			ske.skeleton.SetSkin("heal1");
			break;
		case Enums.Items.Heal2:
			ske.skeleton.SetSkin("heal2");
			break;
		case Enums.Items.Heal3:
			ske.skeleton.SetSkin("heal3");
			break;
		}
	}

	public void DestroyItem(){
		// The button lives under UIroot, not under this object, so it is destroyed separately.
		Destroy(insButton.gameObject);
		Destroy(gameObject);
	}

	IEnumerator WaitToDestroy(){
		yield return new WaitForSeconds(5);
		Analytics.ReportEvent("GameEvent", "Disappear item: " + itemType.ToString());
		DestroyItem();
		yield break;
	}
}
