/*
 * Keeps an object upright while its parent turns, and lets the flashing logic hide or show its
 * mesh.
 */
using UnityEngine;

public class localRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


        // Resetting the world rotation every frame cancels the parent's spin.
        transform.rotation= Quaternion.Euler(0,0, 0);

	}
    public void closeflashing(bool isflashing)
    {

        if (this.transform.name == "label")
        {
            if (isflashing)
                this.gameObject.GetComponent<MeshRenderer>().enabled = false;
            else
                this.gameObject.GetComponent<MeshRenderer>().enabled = true;
        }
    }
}
