using UnityEngine;

public class Visible : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Hidden only while R is held; releasing it shows it again.
		if(Input.GetKeyDown(KeyCode.R))
			this.renderer.enabled = false;
		if(Input.GetKeyUp(KeyCode.R))
			this.renderer.enabled = true;
	}
}
