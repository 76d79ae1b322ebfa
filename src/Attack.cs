/*
 * Describes one attack: the animation name, the minimum combo needed to use it, and the distance
 * it must exceed to reach a target, as SelectAtk checks them.
 */
using UnityEngine;

[System.Serializable]
public class Attack {

	public string name;
	public int combo;
	public float reach;

	public Attack(string n, int c, float r){
		name = n;
		combo = c;
		reach = r;
	}
}
