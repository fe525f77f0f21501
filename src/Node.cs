using UnityEngine;

public class Node : MonoBehaviour {
	public enum DoorSide {
		North,
		East,
		South,
		West
	}

	//***** MEMBER VARIABLES
	// One door object a side, in DoorSide order; a side without a door is left empty.
	public GameObject[] doors = new GameObject[4];

	//***** METHODS
	void Start() {
		NodeManager.Instance.AddNode(this);
		CameraController.Instance.AddNode(gameObject);
	}
}
