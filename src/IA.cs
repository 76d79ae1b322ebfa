/*
 * Runs one enemy fighter: it faces and walks toward the player, attacks while its trigger touches
 * the player, is knocked back when hit, and scores and despawns on death. While enabled it sits in
 * GlobalGame.currentEnemies. It drives its Spine skeleton both directly and through AnimationIA,
 * which calls DoDamage and clears isAttacking when an attack animation ends. The reach flag set by
 * trigger callbacks chooses between walking and attacking in FixedUpdate.
 */
using UnityEngine;
using System.Collections;

public class IA : MonoBehaviour {
	public ControlController target;
	public Enums.Dir direction;
	
	SkeletonAnimation ske;
	AnimationIA ai;

	public bool isAttacking = false;

	/// <summary>
	/// Assigning lifes decides the outcome: at zero or below the enemy dies; otherwise it plays Hit
	/// and cancels any pending attack. For example, with lifesR at 2, one ReceiveDamage leaves 1
	/// and plays Hit, and a second reaches 0 and calls Dead.
	/// </summary>
	public int lifes {get{ return lifesR;} 
	                      set { 
		lifesR = value;
		if(lifesR <= 0){
			Dead();
		} else {
			ai.Hit();
			// Stopping by name works because attack is always started by its name string.
			StopCoroutine("attack");
			isWaitingAtk = false;
			atkIsWorking = false;
		}
	}}
	
	public int lifesR = 1;
	public float speed;
	public float time;
	public int score;
	
	bool isWaitingAtk = false;
	public bool reach = false;
	bool atkIsWorking = false;

	/// <summary>
	/// Setting true reports the achievement and analytics event that match the object's name,
	/// unregisters the enemy and destroys it 1.75 seconds later; setting false only clears the
	/// flag.
	/// </summary>
	public bool isDead {
		get {return isDeadR;}
		set {isDeadR = value;
			if(isDeadR) {
				if(gameObject.name.Contains("BossBitch")) {
					GlobalServices.CastReportAchievement(GlobalServices.AchievementsIDs[6]);
					Analytics.ReportEvent("GameEvent", "Kill enemy BossBitch");
				}
				if(gameObject.name.Contains("BossCalvo")) {
					GlobalServices.CastReportAchievement(GlobalServices.AchievementsIDs[8]);
					Analytics.ReportEvent("GameEvent", "Kill enemy BossCalvo");
				}
				if(gameObject.name.Contains("BossGorilla")) {
					GlobalServices.CastReportAchievement(GlobalServices.AchievementsIDs[10]);
					Analytics.ReportEvent("GameEvent", "Kill enemy BossGorilla");
				}
				if(gameObject.name.Contains("BossMario")) {
					GlobalServices.CastReportAchievement(GlobalServices.AchievementsIDs[11]);
					Analytics.ReportEvent("GameEvent", "Kill enemy BossMario");
				}
				if(gameObject.name.Contains("BossMrT")) {
					GlobalServices.CastReportAchievement(GlobalServices.AchievementsIDs[9]);
					Analytics.ReportEvent("GameEvent", "Kill enemy BossMrT");
				}
				if(gameObject.name.Contains("BossPunky")) {
					GlobalServices.CastReportAchievement(GlobalServices.AchievementsIDs[7]);
					Analytics.ReportEvent("GameEvent", "Kill enemy BossPunky");
				}
				// Regular kill events require the name to lack "Boss", so a boss kill is not also
				// counted as a regular enemy.
				if(gameObject.name.Contains("Bitch") && !gameObject.name.Contains("Boss"))
					Analytics.ReportEvent("GameEvent", "Kill enemy Bitch");
				if(gameObject.name.Contains("Calvo") && !gameObject.name.Contains("Boss"))
					Analytics.ReportEvent("GameEvent", "Kill enemy Calvo");
				if(gameObject.name.Contains("Gorilla") && !gameObject.name.Contains("Boss"))
					Analytics.ReportEvent("GameEvent", "Kill enemy Gorilla");
				if(gameObject.name.Contains("Mario") && !gameObject.name.Contains("Boss"))
					Analytics.ReportEvent("GameEvent", "Kill enemy Mario");
				if(gameObject.name.Contains("MrT") && !gameObject.name.Contains("Boss"))
					Analytics.ReportEvent("GameEvent", "Kill enemy MrT");
				if(gameObject.name.Contains("Punky") && !gameObject.name.Contains("Boss"))
					Analytics.ReportEvent("GameEvent", "Kill enemy Punky");
				GlobalGame.currentEnemies.Remove(this);
				StartCoroutine(die());
			}
		}
	}

	public bool isDeadR = false;

	IEnumerator die () {
		yield return new WaitForSeconds(1.75f);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Runs only when no attack is pending and the player is alive and not attacking. After half a
	/// second it picks one of two punch animations at random, plays the sound and then waits time
	/// seconds. atkIsWorking is cleared at the end either way, so FixedUpdate can start another
	/// attempt.
	/// </summary>
	IEnumerator attack () {
		if(!isWaitingAtk && !target.isDead && !target.isAttacking) {
			yield return new WaitForSeconds(.5f);
			if(UnityEngine.Random.Range(0, 2) == 0){
				ske.AnimationName = "Punch1";
			} else {
				ske.AnimationName = "Punch2";
			}
			gameObject.GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds(time);
			isWaitingAtk = false;
		}
		atkIsWorking = false;
	}
	
	/// <summary>
	/// Called by AnimationIA when a punch animation ends. Damage lands only if the trigger still
	/// reports contact, so a player who has moved away is missed. The player is first turned to
	/// face this enemy.
	/// </summary>
	public void DoDamage () {
		if(reach){
			if(transform.position.x < target.transform.position.x) {
				target.direction = Enums.Dir.Left;
			}else {
				target.direction = Enums.Dir.Right;
			}
			if(!target.invulnerable) {
				target.currentLife--;
				// Logs the killer only when this hit empties the player's life and firstAidsKits
				// is false.
				if(GlobalGame.Player.currentLife <= 0 && !GlobalGame.Player.firstAidsKits) {
					Analytics.ReportEvent("GameEvent", "Player killed by enemy: " + gameObject.name.Replace("(Clone)", string.Empty));
				}
			}
		}
	}
	
	/// <summary>
	/// A lethal hit skips the life count and kills outright.
	/// </summary>
	public void ReceiveDamage (bool lethal = false) {
		if(!lethal) {
			lifes--;
		} else {
			Dead();
		}
	}

	public void Dead () {
		StopCoroutine("attack");
		ai.Kill();
		if(!GlobalGame.isResurrecting) {
			GlobalGame.Score += score;
			GlobalGame.CastScore(GlobalGame.Player.direction, score);
		}
		isDead = true;
	}

	/// <summary>
	/// List.Remove has no effect on an item already removed, so the removal on death and the one on
	/// disable do not conflict.
	/// </summary>
	void OnEnable () {
		GlobalGame.currentEnemies.Add(this);
	}

	void OnDisable(){
		GlobalGame.currentEnemies.Remove(this);
	}

	void Start () {
		target = GlobalGame.Player;
		ske = this.GetComponent<SkeletonAnimation>();
		ai = this.GetComponent<AnimationIA>();
		isWaitingAtk = false;
	}
	
	void FixedUpdate () {
		if (direction == Enums.Dir.Left && transform.localScale.x > 0 || direction == Enums.Dir.Right && transform.localScale.x < 0) {
				transform.localScale = new Vector3 (transform.localScale.x*-1, transform.localScale.y, transform.localScale.z);
		}

		// A dead enemy keeps forcing Kill until its animation is Fall or Dead.
		if (isDead) {
			if(ske.AnimationName != "Fall" && ske.AnimationName != "Dead")
				ai.Kill();
		} else {
			if(transform.position.x < target.transform.position.x && direction != Enums.Dir.Right){
				direction = Enums.Dir.Right;
			}else if(transform.position.x > target.transform.position.x && direction != Enums.Dir.Left){
				direction = Enums.Dir.Left;
			}
			
			if(GlobalGame.Player.isDead){
				if(ske.AnimationName != "Wait"){
					ske.AnimationName = "Wait";
				}
			} else  {
				if(ske.AnimationName != "Hit" && !pushing && !isDead){
					if(!reach) {
						ske.AnimationName = "Walk";
						int pos = direction == Enums.Dir.Left ? -1 : 1;
						// Within 2.25 units of the player the enemy takes the player's hight as
						// its y, lining up on the same lane; farther away it keeps its own y, and
						// z follows y for draw order.
						float y = (Vector3.Distance(transform.position, target.transform.position) < 2.25f)? target.hight : transform.position.y;
						Vector3 momentVector = new Vector3(transform.position.x + speed*pos, y, y);
						// Lerping toward a point speed units ahead by 2*smoothDeltaTime moves
						// about 2*speed units per second; with speed 1 and a 0.02 s step, that is
						// 0.04 units per step.
						transform.position = Vector3.Lerp(transform.position, momentVector, 2f*Time.smoothDeltaTime);
					} else {
						if(reach && ske.AnimationName == "Walk" && !isDead){
							ske.AnimationName = "Wait";
						}
						
						// The two flags keep a single attack coroutine running at a time.
						if(!atkIsWorking && !isWaitingAtk){
							atkIsWorking = true;
							StartCoroutine("attack");
						}
					}
				}else {
					// While in Hit, the enemy is shoved 2.5 units in the direction the player
					// faces, and only one shove runs at a time.
					int pos = target.direction == Enums.Dir.Left ? -1 : 1;

					float y = (Vector3.Distance(transform.position, target.transform.position) < 2.25f)? target.hight : transform.position.y;

					Vector3 momentVector = new Vector3(transform.position.x + 2.5f*pos, y, y);
					if(!pushing) {
						pushing = true;
						StartCoroutine(DoPush(transform.position, momentVector));
					}

				}
			}
		}

	}

	bool pushing = false;
	/// <summary>
	/// The target parameter here shadows the target field. The body passes through ten positions,
	/// 0.05, 0.15, up to 0.95, each followed by a wait for the next physics step, then lands
	/// exactly on target. pushing stays true until the end, which blocks walking and new pushes.
	/// </summary>
	IEnumerator DoPush (Vector3 from, Vector3 target) {
		float step = 0.05f;
		while (step < 1) {
			transform.position = Vector3.Lerp(from, target, step);
			yield return new WaitForFixedUpdate();
			if(step + 0.1f > 1) {
				step = 1;
			} else {
				step += 0.1f;
			}
		}
		transform.position = target;
		yield return new WaitForEndOfFrame();
		pushing = false;
	}

	/// <summary>
	/// reach follows contact with any collider tagged Character: set while touching and cleared on
	/// exit.
	/// </summary>
	void OnTriggerStay(Collider other) {
		if(other.tag == "Character"){
			reach = true;
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.tag == "Character"){
			reach = false;
		}
	}
}
