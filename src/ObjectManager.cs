using UnityEngine;

public class ObjectManager {
	//***** METHODS
	public static Object LoadResource(string path, string name) {
		return Resources.Load(path + name);
	}

	public static void Set_Active(GameObject gameObject, bool state) {
		gameObject.SetActive(state);
	}

	/// <summary>
	/// A manager's singleton lookup: the scene's "_Name" object, else a copy of the "Prefabs/Name"
	/// prefab renamed "_Name" so later lookups find it.
	/// </summary>
	public static T FindOrCreate<T>(string name) where T : Component {
		GameObject go = GameObject.Find("_" + name);
		if (go == null) {
			go = Object.Instantiate(LoadResource("Prefabs/", name)) as GameObject;
			go.name = "_" + name;
		}
		return go.GetComponent<T>();
	}
}
