/*
 * Moves this object's camera between registered node objects on the X-Z plane at a fixed height,
 * one unit per frame. MoveToNode picks the target by name. Update adds one to the running X or Z
 * for the current direction, then calls DoMove, which picks the direction, writes the position and
 * snaps to the target once it is passed. When the target differs on both axes, MoveSquareDiagonal
 * switches from the Z axis to the X axis once the target's Z is reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour {
	private static CameraController mInstance = null;
	private Camera cam = null;
	GameObject mCurrentNode = null;
	GameObject mNextNode = null;
	Direction mDirection = Direction.None;
	List<GameObject> mNodes = new List<GameObject>();
	MovingState mMovingState = MovingState.Done;
	float moveX = 0;
	float moveZ = 0;
	float cameraHeight = 0;
	Vector3 startPos = Vector3.zero;
	Vector3 endPos = Vector3.zero;
	float magX = 0;
	float magZ = 0;
	bool checkedMag = false;

	enum MovingState {
		Moving,
		Done
	}

	enum Direction {
		None,
		North,
		East,
		South,
		West
	}

	/// <summary>
	/// Uses an existing object named _CameraController if there is one and instantiates the prefab
	/// only when there is none; each Awake also overwrites the stored instance.
	/// </summary>
	public static CameraController Instance {
		get {
			if (mInstance == null) {
				GameObject go = GameObject.Find("_CameraController");
				if (go == null) {
					GameObject obj = Instantiate(ObjectManager.LoadResource("Prefabs/", "CameraController")) as GameObject;
					obj.name = "_CameraController";
					mInstance = obj.GetComponent<CameraController>();
					} else {
					mInstance = go.GetComponent<CameraController>();
				}
			} 
			return mInstance;
		}
	}

	bool IsNorth() {
		return mDirection == Direction.North;
	}

	bool IsSouth() {
		return mDirection == Direction.South;
	}

	bool IsEast() {
		return mDirection == Direction.East;
	}

	bool IsWest() {
		return mDirection == Direction.West;
	}

	public bool IsDoneMoving() {
		return mMovingState == MovingState.Done;
	}

	public GameObject CurrentNode {
		get { return mCurrentNode; }
		set { mCurrentNode = value;	}
	}

	/// <summary>
	/// The camera's local Y, which Start keeps fixed as the travel height.
	/// </summary>
	public float CamHeight {
		get {
			return cam.transform.localPosition.y;
		}
	}

	public void Awake() {
		mInstance = this;
		cam = gameObject.camera;
	}

	void Start() {
		cameraHeight = CamHeight;
	}

	// Update is called once per frame
	void Update () {
		// The step is one unit per frame, not scaled by frame time, and it runs before DoMove so
		// DoMove writes the stepped value.
		switch(mDirection) {
			case Direction.None:
			break;
			case Direction.North:
				moveZ += 1;
			break;
			case Direction.South:
				moveZ -= 1;
			break;
			case Direction.East:
				moveX += 1;
			break;
			case Direction.West:
				moveX -= 1;
			break;
		}

		switch(mMovingState) {
			case MovingState.Done:
			break;
			case MovingState.Moving:
				DoMove();
			break;
		}

	}

	public void AddNode(GameObject node) {
		mNodes.Add(node);
	}

	/// <summary>
	/// Throws if no current node is set. An unknown name starts no move; with duplicate names the
	/// last match wins.
	/// </summary>
	public void MoveToNode(string node) {
		if(node == mCurrentNode.name) {
			return;
		}

		for(int i = 0; i < mNodes.Count; ++i) {
			if (mNodes[i] != null && mNodes[i].name == node) {
				mNextNode = mNodes[i];
			} 
		}
		// When nothing matches, mNextNode still holds an earlier target, so the name is checked
		// again before a move starts.
		if (mNextNode == null || mNextNode.name != node) return;
		mMovingState = MovingState.Moving;
	}

	// x
	bool GreaterX() {
		return cam.transform.localPosition.x >= endPos.x;
	}

	bool LessX() {
		return cam.transform.localPosition.x <= endPos.x;
	}

	// z
	bool GreaterZ() {
		return cam.transform.localPosition.z >= endPos.z;
	}

	bool LessZ() {
		return cam.transform.localPosition.z <= endPos.z;
	}

	bool StopCamera() {
		return ((IsSouth() && LessZ()) ||
		        (IsNorth() && GreaterZ()) ||
		        (IsEast() && GreaterX()) ||
		        (IsWest() && LessX()));
	}

	void DoMove() {
		// Start, end and offsets are read once per move and cleared in the stop branch, so nodes
		// moving later in the move are not followed.
		if (!checkedMag) {
			startPos = mCurrentNode.transform.position;
			endPos = mNextNode.transform.position;
			moveX = startPos.x;
			moveZ = startPos.z;
			magX = endPos.x - startPos.x;
			magZ = endPos.z - startPos.z;
			checkedMag = true;
		}
		// This reads the position written on the previous frame. Example: start x 0, end x 3,
		// heading East: x 0, 1, 2 and 3 are written on successive frames, and on the next frame 3
		// >= 3 stops the move and snaps to the end.
		if (StopCamera()) {
			moveX = endPos.x;
			moveZ = endPos.z;
			mDirection = Direction.None;
			mMovingState = MovingState.Done;
			mCurrentNode = mNextNode;
			checkedMag = false;
			cam.transform.localPosition = new Vector3(moveX, cameraHeight, moveZ); 
		}
		else {
			if (magX != 0) {
				if (magX > 0) {
					mDirection = Direction.East;
				}
				else {
					mDirection = Direction.West;
				}
			}
			// When both offsets are nonzero, the Z direction overwrites the X one.
			if (magZ != 0) {
				if (magZ > 0) {
					mDirection = Direction.North;
				}
				else {
					mDirection = Direction.South;
				}
			}

			// StartCoroutine runs the coroutine up to its first yield at once, so the direction it
			// sets replaces the one chosen above in the same frame.
			if (magX != 0 && magZ != 0) {
				if (magX > 0 && magZ > 0) {
					StartCoroutine(MoveSquareDiagonal(Direction.North,Direction.East));
				}
				else if (magX < 0 && magZ > 0) {
					StartCoroutine(MoveSquareDiagonal(Direction.North,Direction.West));
				}
				else if (magX > 0 && magZ < 0) {
					StartCoroutine(MoveSquareDiagonal(Direction.South,Direction.East));
				}
				else if (magX < 0 && magZ < 0) {
					StartCoroutine(MoveSquareDiagonal(Direction.South,Direction.West));
				}
			}
			cam.transform.localPosition = new Vector3(moveX, cameraHeight, moveZ); 
		}
	}

	/// <summary>
	/// Holds dir1 until the camera reaches the target's Z, then dir2 until it reaches the target's
	/// X, then waits for the move to finish before clearing the direction.
	/// </summary>
	IEnumerator MoveSquareDiagonal(Direction dir1, Direction dir2) {
		mDirection = dir1;
		if (IsNorth()) {
			while (!GreaterZ()) {
				yield return null;
			}
		}
		else if (IsSouth()) {
			while (!LessZ()) {
				yield return null;
			}
		}
		mDirection = dir2;
		if (IsEast()) {
			while (!GreaterX()) {
				yield return null;
			}
		}
		else if (IsWest()) {
			while (!LessX()) {
				yield return null;
			}
		}
		while (!IsDoneMoving()) {
			yield return null;
		}
		mDirection = Direction.None;
	}

	public void MoveImmediately(Vector3 pos) {
		// Sets the position directly, outside the per-frame stepping, and leaves the moving state
		// and current node unchanged.
		transform.localPosition = new Vector3(pos.x, 26f, pos.z - .5f);
	}
}
