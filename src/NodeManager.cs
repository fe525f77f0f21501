/*
 * Keeps the nodes that register in their Start and finds one by name, skipping destroyed ones; an
 * unknown name gives null. Opening a door deactivates that side's object, if there is one.
 * Instance gives the manager that last ran Awake, else the scene's _NodeManager or a prefab copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class NodeManager : MonoBehaviour {
	//***** MEMBER VARIABLES
	private static NodeManager mInstance = null;
	private List<Node> mNodes = new List<Node>();

	//***** PROPERTIES
	public static NodeManager Instance {
		get {
			if (mInstance == null) {
				mInstance = ObjectManager.FindOrCreate<NodeManager>("NodeManager");
			}
			return mInstance;
		}
	}

	//***** METHODS
	public void Awake() {
		mInstance = this;
	}

	public void AddNode(Node node) {
		mNodes.Add(node);
	}

	public Node GetNode(string name) {
		for (int i = 0; i < mNodes.Count; ++i) {
			if (mNodes[i] != null && mNodes[i].name == name) {
				return mNodes[i];
			}
		}
		return null;
	}

	public void OpenDoor(Node node, Node.DoorSide side) {
		GameObject door = node.doors[(int)side];
		if (door != null) {
			ObjectManager.Set_Active(door, false);
		}
	}
}
