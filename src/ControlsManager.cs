/*
 * Gives ControlsBase a single reachable instance: an existing _ControlsManager object is used,
 * otherwise the prefab is instantiated.
 */
using UnityEngine;

[AddComponentMenu("Input/ControlsManager")]
public class ControlsManager : ControlsBase {
	//***** MEMBER VARIABLES 
	private static ControlsManager mInstance = null;

	//***** PROPERTIES
	public static ControlsManager Instance {
		get {
			if (mInstance == null) {
				GameObject go = GameObject.Find("_ControlsManager");
				if (go == null) {
					GameObject obj = Instantiate(ObjectManager.LoadResource("Prefabs/", "ControlsManager")) as GameObject;
					obj.name = "_ControlsManager";
					mInstance = obj.GetComponent<ControlsManager>();
				} else {
					mInstance = go.GetComponent<ControlsManager>();
				}
			} 
			return mInstance;
		}
	}

	//***** METHODS
	public override void Awake() {
		// Base setup runs first, then this component becomes the stored instance.
		base.Awake();
		mInstance = this;
	}
}
