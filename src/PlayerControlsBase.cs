using UnityEngine;

/// <summary>
/// The pad: trigger axes LT and RT from 0 to 1, and buttons that are true in the frame they go down.
/// </summary>
public class PlayerControlsBase : MonoBehaviour {
	//***** METHODS
	public float LT() { return Input.GetAxis("LT"); }
	public float RT() { return Input.GetAxis("RT"); }

	public bool GetA() { return Input.GetButtonDown("A"); }
	public bool GetB() { return Input.GetButtonDown("B"); }
	public bool GetX() { return Input.GetButtonDown("X"); }
	public bool GetY() { return Input.GetButtonDown("Y"); }
	public bool GetLB() { return Input.GetButtonDown("LB"); }
	public bool GetRB() { return Input.GetButtonDown("RB"); }
	public bool GetBack() { return Input.GetButtonDown("Back"); }
	public bool GetUp() { return Input.GetButtonDown("Up"); }
	public bool GetDown() { return Input.GetButtonDown("Down"); }
}
