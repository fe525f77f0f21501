/*
 * Takes the PlayerControls on the same object in Awake and reads its A press from it.
 */
using UnityEngine;

public class ControlsBase : MonoBehaviour {
	//***** MEMBER VARIABLES
	public PlayerControls player1;

	//***** METHODS
	public virtual void Awake() {
		player1 = GetComponent<PlayerControls>();
	}

	public bool GetA_Select() {
		return player1.GetA();
	}
}
