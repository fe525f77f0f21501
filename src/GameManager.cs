using UnityEngine;

public class GameManager : GMBase {
	public enum PlayerMood {
		Angry,
		Happy,
		Sad,
		Scared
	}

	//***** MEMBER VARIABLES
	private static GameManager mInstance = null;

	public PlayerMood playerMood;
	public bool canQuit;
	public bool skipMenuIntro;
	public MenuController controller;

	//***** PROPERTIES
	public static GameManager Instance {
		get {
			if (mInstance == null) {
				mInstance = ObjectManager.FindOrCreate<GameManager>("GameManager");
			}
			return mInstance;
		}
	}

	public string CurrentScene {
		get { return Application.loadedLevelName; }
	}

	//***** METHODS
	public void Awake() {
		mInstance = this;
	}

	void Update() {
		PlayerControls pad = ControlsManager.Instance.player1;

		// B leaves the Controls or Credits panel: only then is the B button shown and enabled.
		if (controller != null && controller.bButton.gameObject.activeSelf && controller.bButton.controlIsEnabled && pad.GetB()) {
			controller.TransitionToMainMenu();
		}

		// Back leaves a level that was reached by Play.
		if (canQuit && pad.GetBack()) {
			LoadAndDelete(MENU, CurrentScene);
		}
	}

	/// <summary>
	/// Loads a scene beside the current ones, then destroys the root object of the scene to leave.
	/// </summary>
	public void LoadAndDelete(string load, string delete) {
		GameObject old = GameObject.Find(delete);
		Application.LoadLevelAdditive(load);
		Destroy(old);
	}

	public Color GetMoodColour(PlayerMood mood) {
		switch (mood) {
			case PlayerMood.Scared:
				return Color.black;
			case PlayerMood.Happy:
				return Color.green;
			case PlayerMood.Sad:
				return Color.blue;
			default:
				return Color.red;
		}
	}

	public void SetMenuButtonState(UIButton button, bool state) {
		button.controlIsEnabled = state;
	}

	public void SetButtonMethod(UIButton button, MonoBehaviour script, string method) {
		button.scriptWithMethodToInvoke = script;
		button.methodToInvoke = method;
	}
}
