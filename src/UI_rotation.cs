using UnityEngine;

public class UI_rotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.name=="cirle"){
			// Turns -30 degrees per second about Z, independent of frame rate.
			transform.Rotate(Vector3.forward,-30*Time.deltaTime);
		}

	}
}
