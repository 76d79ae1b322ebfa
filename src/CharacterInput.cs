using UnityEngine;

// Control del jugador.
// 1.- Movimientos y ataques hacia derecha e izquierda.
public class CharacterInput : MonoBehaviour {	
	
	ControlController player; // Acceso a las propiedades del jugador.
	
	void Start ()
	{
		player = this.gameObject.GetComponent<ControlController>();
	}
	
	void Update ()
	{
		// A tap on the left half of the screen attacks left, and a tap on the right half attacks
		// right.
		if(Input.GetMouseButtonDown(0)){
			Debug.Log ("TapScreen");
			if(Input.mousePosition.x < Screen.width/2)
				player.Left();
			else
				player.Right();
		}
	}		
}
