/*
 * Spawns enemies and bosses at this object's x position. Init, raised through OnInit when a run
 * starts, caches the player and restarts CreateEnemy. After delay, CreateEnemy keeps spawning
 * while the player lives and fewer than GlobalGame.limit enemies are registered. CreateBoss runs
 * on every score change and spawns a boss once the score reaches the current threshold. Spawn
 * height is random within the lane band and is copied to z for draw order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GeneratorIA : MonoBehaviour {
	public float delay;
	public float time;
	public int scoreToSpawnBoss;
	public GameObject[] EnemiesPrefabs;
	public GameObject[] BossPrefabs;
	
	ControlController cc;
	public List<IA> EnemyList;
	
	IEnumerator CreateEnemy ()  {
		yield return new WaitForSeconds(delay);
		// At the limit the loop only waits a frame and checks again; after a spawn it waits time
		// seconds.
		while(!cc.isDead) {
			if(GlobalGame.currentEnemies.Count < GlobalGame.limit) {
				GameObject enemyIns = Instantiate(Roll());
				float y = UnityEngine.Random.Range(GlobalGame.MinHight, GlobalGame.MaxHight);
				enemyIns.transform.position = new Vector3(transform.position.x, y, y);
				yield return new WaitForSeconds(time);
			}
			yield return new WaitForEndOfFrame();
		}
	}

	GameObject Roll () {
		int pos = UnityEngine.Random.Range(0, EnemiesPrefabs.Length);
		bool hasone = false;
		// For these two name checks, if a matching enemy is already alive the pick is shifted by a
		// random -1 or +1, or reset to index 0 when the roll is 0.
		if(EnemiesPrefabs[pos].name.Contains("Mario") || EnemiesPrefabs[pos].name.Contains("MrT")){
			foreach(IA ia in new List<IA>(GlobalGame.currentEnemies)){
				if(ia.gameObject.name.Contains("Mario") || ia.gameObject.name.Contains("MrT")){
					hasone = true;
				}
			}
		}
		if(hasone) {
			int extraPos = UnityEngine.Random.Range(-1, 2);
			if(extraPos == 0){
				pos = 0;
			} else {
				pos	+= extraPos;
			}
		}
		return EnemiesPrefabs[pos];
	}

	void OnEnable () {
		GlobalGame.OnInit += Init;
		GlobalGame.OnChangeScore += CreateBoss;
	}
	
	void OnDisable () {
		GlobalGame.OnInit -= Init;
		GlobalGame.OnChangeScore -= CreateBoss;
	}

	void CreateBoss () {
		if(GlobalGame.Score >= scoreToSpawnBoss) {
			int pos = UnityEngine.Random.Range(0, BossPrefabs.Length);
			GameObject enemyIns = Instantiate(BossPrefabs[pos]);
			float y = UnityEngine.Random.Range(GlobalGame.MinHight, GlobalGame.MaxHight);
			enemyIns.transform.position = new Vector3(transform.position.x, y, y);
			// Threshold grows by multiplication: with 100, the bosses come at 100, 200, 600.
			scoreToSpawnBoss *= GlobalGame.BossCount + 2;
			GlobalGame.BossCount++;
		}
	}
	
	void Start () {
	
	}
	
	void Update () {
		// Assigns the same list object, so the Inspector shows the live shared list.
		EnemyList = GlobalGame.currentEnemies;
	}
	
	void Init () {
		cc = GlobalGame.Player;
		// A replay can come while the last run's loop still waits; it is stopped so one loop spawns.
		StopCoroutine("CreateEnemy");
		StartCoroutine("CreateEnemy");
	}
}
