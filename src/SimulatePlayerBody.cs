/*
 * Holds one body kind, which the level UI keeps as sPlayer.
 */
using UnityEngine;

public class SimulatePlayerBody : MonoBehaviour {
	//***** MEMBER VARIABLES
	public PlayerController.PlayerBody pBody;
}
