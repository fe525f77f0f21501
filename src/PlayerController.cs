/*
 * Declares the two body kinds, Normal and Stretch.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	public enum PlayerBody {
		Normal,
		Stretch
	}
}
