/*
 * Moves a cursor over the buttons, starting at the first, one step per Down or Up press while
 * canUse is set, and never past either end. Invoking sends the current button's method name to its
 * script.
 */
using UnityEngine;

public class MenuNavigation : MonoBehaviour {
	//***** MEMBER VARIABLES
	public bool canUse;
	public UIButton[] buttons;

	private int mCurrent;

	//***** METHODS
	void Update() {
		if (!canUse) return;

		// One step a press, staying within the list.
		if (ControlsManager.Instance.player1.GetDown() && mCurrent < buttons.Length - 1) {
			++mCurrent;
		} else if (ControlsManager.Instance.player1.GetUp() && mCurrent > 0) {
			--mCurrent;
		}
	}

	public string GetCurrentButtonMethod() {
		return buttons[mCurrent].methodToInvoke;
	}

	public void InvokeCurrentButton() {
		buttons[mCurrent].scriptWithMethodToInvoke.SendMessage(buttons[mCurrent].methodToInvoke);
	}
}
