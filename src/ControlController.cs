/*
 * Holds the player's state and combat. Left and Right set a direction; DoAttack then finds the
 * nearest target on that side, picks an attack and passes it to AnimationController.SetAnimation.
 * When that animation ends, AnimationController calls DoDamage, which hurts the target and raises
 * the combo. Life, bullets, invulnerability and death are properties whose setters raise
 * GlobalGame events and start side effects. Init, run on GlobalGame.OnInit, resets them for a new
 * run or a resurrection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ControlController : MonoBehaviour {

	AnimationController ac;
	SkeletonAnimation ske;
	MeshRenderer mr;

	/// <summary>
	/// A one-use revive. When life reaches zero while this is set, it is spent and life is
	/// restored.
	/// </summary>
	public bool firstAidsKits = false;

	public int currentLifeR = 3;
	public int currentLife
	{
		get{ return currentLifeR; }
		set{
			// Every decrease plays the hit pose, including a killing blow. This relies on ac,
			// which is only assigned in Start.
			if(currentLifeR > value)
				ac.Beaten();
			currentLifeR = value;
			GlobalGame.CastChangeLife();
			// The !isDead guard keeps the death branch from running again if life is lowered after
			// dying.
			if(currentLifeR <= 0 && !isDead){
				if(firstAidsKits){
					firstAidsKits = false;
					// Re-enters this setter with 3. Since 3 is above 0 and above the old value,
					// there is no second revive and no hit pose.
					currentLife = 3;
					invulnerable = true;
					Debug.Log("Utilizando primeros auxilios");
					Analytics.ReportEvent("GameEvent", "Player use FirstAidsKit");
				}else{
					ac.Dead();
					isDead = true;
					// The score goes to the first leaderboard id once per death.
					GlobalServices.CastSubmitScore(GlobalServices.LeaderboardsIDs[0], GlobalGame.Score);
					GlobalGame.DeadsCount++;
				}
			}
		}
	}

	public int currentBulletsR = 3;
	public int currentBullets
	{
		get{ return currentBulletsR; }
		set{ currentBulletsR = value; GlobalGame.CastChangeBullet(); }
	}

	bool invulnerableR;
	public bool invulnerable
	{
		get{ return invulnerableR; }
		set{ invulnerableR = value;
			// Each true assignment starts blinking and a 2.5 s timer. When the timer sets this
			// false, the blink loop ends.
			if(invulnerableR){ StartCoroutine(ShowParpading()); StartCoroutine(WaitToInvulnerable()); }
		}
	}

	public Enums.Dir direction;
	public bool isAttacking;

	public float speed;
	public float hightR;
	public float hight
	{
		get{ return hightR; }
		// Clamps height into MinHight..MaxHight. For example, if the range is -2..0, assigning 1
		// stores 0.
		set{	if(value < GlobalGame.MinHight) hightR = GlobalGame.MinHight;
				else if(value > GlobalGame.MaxHight) hightR = GlobalGame.MaxHight;
				else hightR = value; }
	}

	public bool isDeadR;
	public bool isDead
	{
		get{ return isDeadR; }
		set{ isDeadR = value;
			// Death ends the attack, flags game over and zeroes Garbages. A score equal to Best
			// also updates it, because the test is >=.
			if(isDeadR){ 
				isAttacking = false;
				GlobalGame.isGameOver = true;
				GlobalGame.Garbages = 0;
				if(GlobalGame.Score >= GlobalGame.Best){
					GlobalGame.Best = GlobalGame.Score;
				}
			}
		}
	}

	public Transform currentEnemy;
	
	/// <summary>
	/// Hides and shows the renderer every 0.15 s. The loop tests invulnerable only after
	/// re-enabling it, so the player always ends up visible.
	/// </summary>
	IEnumerator ShowParpading (){
		while(invulnerable){
			yield return new WaitForSeconds(.15f);
			mr.enabled = false;
			yield return new WaitForSeconds(.15f);
			mr.enabled = true;
		}

		yield return new WaitForEndOfFrame();
	}

	IEnumerator WaitToInvulnerable (){
		yield return new WaitForSeconds(2.5f);
		invulnerable = false;
	}
	
	void OnEnable(){
		GlobalGame.OnInit += Init;
		GlobalGame.OnGameOver += ShowAdOver;
	}
	
	void OnDisable(){
		GlobalGame.OnInit -= Init;
		GlobalGame.OnGameOver -= ShowAdOver;
	}

	void ShowAdOver(){
		// An ad is shown only when one is pending, and the flag is cleared so it shows once, 0.75
		// s later.
		if(!GlobalGame.PendingAd)
			return;

		GlobalGame.PendingAd = false;
		Invoke("ShowAd", .75f);
	}

	void ShowAd(){
		Singletone<AdManager>.instance.mostrar_video(false);
	}

	void Init(){
		firstAidsKits = false;
		// These assignments run their setters: raising life fires CastChangeLife, and invulnerable
		// starts the blinking.
		currentLife = 3;
		currentBullets = 3;
		GlobalGame.Score = 0;
		GlobalGame.Combo = 0;
		GlobalGame.isGameOver = false;
		invulnerable = true;
		if(isDead){ 
			// "Stand" is chained by AnimationController into "Punch6", which ends the
			// resurrection.
			isDead = false; ske.AnimationName = "Stand";
			GlobalGame.CastStartResurrection();
		}
	}

	void Awake () {
		ske = gameObject.GetComponent<SkeletonAnimation>();
		mr = gameObject.GetComponent<MeshRenderer>();
		// Other components, such as GetItem, reach the player through GlobalGame.Player.
		GlobalGame.Player = this;
	}

	void Start () {
		ac = gameObject.GetComponent<AnimationController>();
	}
	
	void FixedUpdate () {

		// Flips the sprite by negating x scale whenever the facing disagrees with the sign of the
		// scale.
		if(direction == Enums.Dir.Left && transform.localScale.x > 0 || direction == Enums.Dir.Right && transform.localScale.x < 0)
			transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);

		if(isDead){
			// While dead, the fall is forced each step unless the player is already falling or
			// lying.
			if(ske.AnimationName != "Fall" && ske.AnimationName != "Lie"){
				ac.Dead();
			}
			return;
		}

		// The player advances during attacks except "Shot" and "Punch6", which play in place.
		if(isAttacking && !isDead && (ske.AnimationName != "Shot" && ske.AnimationName != "Punch6")){ // Si esta corriendo
			int _d;
			
			if(direction == Enums.Dir.Left) 
				_d = -1;
			else 
				_d = 1;
			
			// The target point is speed units ahead in the facing direction, with both y and z set
			// to hight, so depth follows the lane height.
			Vector3 _objetivo = new Vector3(transform.position.x + (speed * _d), hight, hight);
			transform.position = Vector3.Lerp(transform.position, _objetivo, 2 * Time.smoothDeltaTime);

		}
	}

	public void Left(){
		// The first tap of a run only starts the game.
		if(!GlobalGame.isStarted){
			GlobalGame.isStarted = true;
			return;
		}

		// This reduces to isAttacking || isDead.
		if(isAttacking && !isDead || isDead) // Si ya esta atacando ignora las pulsaciones.
			return;

		direction = Enums.Dir.Left;
		DoAttack();
	}
	
	public void Right(){
		if(!GlobalGame.isStarted){
			GlobalGame.isStarted = true;
			return;
		}

		if(isAttacking && !isDead|| isDead){
			return;
		}

		direction = Enums.Dir.Right;
		DoAttack();
	}
	
	void DoAttack(){

		string atk = string.Empty;
		// Every multiple of 50 triggers the "Punch6" sweep instead of a targeted attack. Zero is
		// excluded because 0 % 50 == 0: combo 49 attacks normally, while combo 50 sweeps.
		if(GlobalGame.Combo % 50 != 0 || GlobalGame.Combo == 0){
			currentEnemy = GetNearEnemy(direction);
			if(currentEnemy != null){ // Existe algun enemigo cercano.
				atk = SelectAtk(currentEnemy);
			}else{
				atk = "Fail";
			}
		
			if(atk == "Shot"){ // si lo elegido fue pistola, chequear municiones.
				// Each shot spends a bullet. With no bullets left it becomes "Fail", which resets
				// the combo.
				if(currentBullets > 0){
					currentBullets--;
				}else{
					atk = "Fail";
				}
			}
			// Moves the player onto the target's lane; FixedUpdate eases toward it.
			if(currentEnemy != null)
				hight = currentEnemy.position.y;

		}else{
			atk = "Punch6";
		}	

		ac.SetAnimation(atk);
	}

	public void DoDamage(){
		// For a single target, components are checked in the order IA, Pickups, Moto; if neither
		// of the first two is present, Moto is assumed.
		if(currentEnemy != null && ske.AnimationName != "Punch6"){
			// The combo does not grow while resurrecting.
			if(!GlobalGame.isResurrecting)
				GlobalGame.Combo++;
			IA _eIA = currentEnemy.GetComponent<IA>();
			Pickups _p = currentEnemy.GetComponent<Pickups>();
			Moto _eMoto = currentEnemy.GetComponent<Moto>();

			if(_eIA != null)
				_eIA.ReceiveDamage(false);
			else if(_p != null)
				_p.ReceiveDamage();
			else
				_eMoto.ReceiveDamage();
		}else if (ske.AnimationName == "Punch6"){ // Ataque a todos los enemigos al mismo tiempo.
			// Iterates over a copy, so ReceiveDamage can change GlobalGame.currentEnemies without
			// disturbing the loop. Each enemy hit adds one combo.
			List<IA> _eIA = new List<IA>(); _eIA.AddRange(GlobalGame.currentEnemies);         
			foreach(IA ia in _eIA)
			{  
				GlobalGame.Combo ++;
				ia.ReceiveDamage(true); 
			}
		}
		
		// Runs on every path, including when there was no target.
		GlobalGame.CastCombo(direction);
		currentEnemy = null;
	}
		
	Transform GetNearEnemy(Enums.Dir dir){

		Enums.Dir dirEnemy;
		// Enemies are matched by their own direction field being opposite to the tap, not by their
		// position.
		if(dir == Enums.Dir.Right){
			dirEnemy = Enums.Dir.Left;
		}else{
			dirEnemy = Enums.Dir.Right;
		}
		
		float _distanciaEnemmy = 0;
		IA _closeEnemmy = null;
		
		// >>>>>>>>>> ENEMIGOS.
		foreach(IA _enemyIA in GlobalGame.currentEnemies){
			// The first matching enemy seeds the minimum. Starting at distance 0 keeps the next
			// test from choosing anything before that.
			if(_closeEnemmy == null && _enemyIA.direction == dirEnemy){
				_distanciaEnemmy = Vector3.Distance(transform.position, _enemyIA.transform.position);
				_closeEnemmy = _enemyIA;
			}
			if(_distanciaEnemmy > Vector3.Distance(transform.position, _enemyIA.transform.position) && _enemyIA.direction == dirEnemy){
				_distanciaEnemmy = Vector3.Distance(transform.position, _enemyIA.transform.position);
				_closeEnemmy = _enemyIA;
			}
		}
		// <<<<<<<<<< ENEMIGOS.
		
		// >>>>>>>>>> PICKUPS.
		float _distanciaPickup = 0;
		Pickups _closePickup = null;
		
		foreach(Pickups _pickup in GlobalGame.currentPickups){
			if(_closePickup == null){
				// Pickups and motos are matched by position instead. For a right tap, that means
				// those whose x is greater than the player's.
				if((dirEnemy == Enums.Dir.Left && _pickup.transform.position.x > transform.position.x) ||
				   (dirEnemy == Enums.Dir.Right && _pickup.transform.position.x < transform.position.x)	){
					
					_distanciaPickup = Vector3.Distance(transform.position, _pickup.transform.position);
					_closePickup = _pickup;
				}
			}

			if(_distanciaPickup > Vector3.Distance(transform.position, _pickup.transform.position)){
				if((dirEnemy == Enums.Dir.Left && _pickup.transform.position.x > transform.position.x) ||
				   (dirEnemy == Enums.Dir.Right && _pickup.transform.position.x < transform.position.x)	){

					_distanciaPickup = Vector3.Distance(transform.position, _pickup.transform.position);
					_closePickup = _pickup;
				}
			}
		}
		// <<<<<<<<<< PICKUPS.
		
		// >>>>>>>>>> MOTOS.
		float _distanciaMoto = 0;
		Moto _closeMoto = null;
		foreach(Moto _moto in GlobalGame.currentMotos){
			if(_closeMoto == null){
				if((dirEnemy == Enums.Dir.Left && _moto.transform.position.x > transform.position.x) ||
				   (dirEnemy == Enums.Dir.Right && _moto.transform.position.x < transform.position.x)	){
					
					_distanciaMoto = Vector3.Distance(transform.position, _moto.transform.position);
					_closeMoto = _moto;
				}
			}
			
			if(_distanciaMoto > Vector3.Distance(transform.position, _moto.transform.position)){
				if((dirEnemy == Enums.Dir.Left && _moto.transform.position.x > transform.position.x) ||
				   (dirEnemy == Enums.Dir.Right && _moto.transform.position.x < transform.position.x)	){
					
					_distanciaMoto = Vector3.Distance(transform.position, _moto.transform.position);
					_closeMoto = _moto;
				}
			}
		}
		
		// <<<<<<<<<< MOTOS.
		
		string _encuentraEnemigo = "Near Enemy: ";
		if(_closeEnemmy != null)
			_encuentraEnemigo += _closeEnemmy.name + " D: " + _distanciaEnemmy;
		if(_closePickup != null)
			_encuentraEnemigo += _closePickup.name + " D: " + _distanciaPickup;
		if(_closeMoto != null)
			_encuentraEnemigo += _closeMoto.name + " D: " + _distanciaMoto;
		
		Debug.Log (_encuentraEnemigo);
		
		// Selección del enemigo mas cercano.   
		if(_closePickup == null && _closeMoto == null && _closeEnemmy != null){
			return _closeEnemmy.transform;
		}
		if(_closeEnemmy == null && _closeMoto == null && _closePickup != null){
			return _closePickup.transform;
		}
		if(_closeEnemmy == null && _closePickup == null && _closeMoto != null){
			return _closeMoto.transform;
		}
		if(_closeEnemmy != null && _closePickup != null && _closeMoto == null){
			if(_distanciaEnemmy > _distanciaPickup)
				return _closePickup.transform;
			else
				return _closeEnemmy.transform;
		}
		if(_closeEnemmy != null && _closeMoto != null && _closePickup == null){
			if(_distanciaEnemmy > _distanciaMoto)
				return _closeMoto.transform;
			else
				return _closeEnemmy.transform;
		}
		if(_closePickup != null && _closeMoto != null && _closeEnemmy == null){
			if(_distanciaPickup > _distanciaMoto)
				return _closeMoto.transform;
			else
				return _closePickup.transform;
		}
		if(_closeEnemmy != null && _closePickup != null && _closeMoto != null){
			if(_distanciaEnemmy <= _distanciaPickup && _distanciaEnemmy <= _distanciaMoto)
				return _closeEnemmy.transform;
			else if(_distanciaPickup <= _distanciaMoto)
				return _closePickup.transform;
			else
				return _closeMoto.transform;
		}
		return null;
	}
    
	string SelectAtk(Transform target){    
		string _atk = "Fail";
		if(target == null) return _atk;              

		// Keeps each attack whose reach exceeds the distance and whose combo threshold is met,
		// then picks one at random; an empty list gives "Fail". At distance 1.5 with combo 3, an
		// attack with reach 2 and combo 0 qualifies, but one with reach 1 does not.
		float _distanciaAObjetivo = Vector3.Distance(transform.position, target.position);                
		List<string> _posiblesAtk = new List<string>();                 

		foreach(Attack atk in GlobalGame.Attacks){            
			if(_distanciaAObjetivo < atk.reach && GlobalGame.Combo >= atk.combo){
				_posiblesAtk.Add(atk.name);                    
			}                             
		}                 

		if(_posiblesAtk.Count > 1){                   
			// The integer form of Random.Range excludes its maximum, so the index runs from 0 to
			// Count - 1.
			int _rango = Random.Range(0, _posiblesAtk.Count);                    
			_atk = _posiblesAtk[_rango];                
		}else if(_posiblesAtk.Count == 1){                   
			_atk = _posiblesAtk[0];                
		}                 

		return _atk;             
	}
}
