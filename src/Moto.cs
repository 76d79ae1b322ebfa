/*
 * Runs a biker enemy that crosses the stage in one direction chosen at Start. It costs the player
 * a life on trigger contact and is destroyed on reaching an EndStage trigger. While enabled it is
 * registered in GlobalGame.currentMotos. ReceiveDamage counts the kill and, through Dead, tells
 * AnimationBiker to drop the rider and awards score.
 */
using UnityEngine;
using Vectrosity;

public class Moto : MonoBehaviour {
	public ControlController target;
	public int score;
	public float speed;
	public Enums.Dir direction = Enums.Dir.Left;
	public bool isBroken = false;

	SkeletonAnimation ske;
	AnimationBiker ab;
	
	void OnEnable () {
		GlobalGame.currentMotos.Add(this);
	}
	
	void OnDisable(){
		GlobalGame.currentMotos.Remove(this);
	}

	void Awake () {
		target = GlobalGame.Player;
		ske = transform.GetComponentInChildren<SkeletonAnimation>();
		ab = transform.GetComponentInChildren<AnimationBiker>();
	}

	/// <summary>
	/// Direction is set once, from the side the bike spawns on, so it keeps going past the player
	/// instead of turning back.
	/// </summary>
	void Start () {
		if(transform.position.x < GlobalGame.Player.transform.position.x && direction != Enums.Dir.Right) {
			direction = Enums.Dir.Right;
		} else if(transform.position.x > GlobalGame.Player.transform.position.x && direction != Enums.Dir.Left) {
			direction = Enums.Dir.Left;
		}
	}
	
	void FixedUpdate () {
		if(isBroken) return;

		if(direction == Enums.Dir.Left && transform.localScale.x > 0 || direction == Enums.Dir.Right && transform.localScale.x < 0) {
			transform.localScale = new Vector3(transform.localScale.x *-1, transform.localScale.y, transform.localScale.z);
		}

		if(!isBroken) {
			int pos = direction == Enums.Dir.Left ? -1 : 1;
			float y = transform.position.y;
			Vector3 momentVector = new Vector3(transform.position.x + speed*pos, y, y);
			transform.position = Vector3.Lerp(transform.position, momentVector, 2f*Time.smoothDeltaTime);
		}
	}

	public void ReceiveDamage () {
		Analytics.ReportEvent("GameEvent", "Kill enemy Biker");
		GlobalGame.MotoCounter++;
		Dead();
	}

	public void Dead () {
		ab.Kill();
		if(!GlobalGame.isResurrecting) {
			GlobalGame.Score += score;
			GlobalGame.CastScore(GlobalGame.Player.direction, score);
		}
		GlobalGame.currentMotos.Remove(this);
	}
	
	void OnTriggerEnter(Collider other) {
		// Contact costs one life unless the player is invulnerable, attacking or dead, so an
		// attacking player passes through unharmed.
		if(other.tag == "Character" && !target.invulnerable && !target.isAttacking && !target.isDead){
			target.currentLife--;
		}

		if(other.tag == "EndStage") {
			Destroy(gameObject);
		}
	}
}
