/*
 * Makes an object named "qiu" fall at half a unit per second until its local y reaches -13. It is
 * then attached to the "cirle"-tagged object with scale and rotation reset, and destroyed once its
 * world x reaches 1.2.
 */
using UnityEngine;

public class UI_bottom : MonoBehaviour {
	public Transform cirle;
	public bool isDown=false;
	// Use this for initialization
	void Start () {
		cirle = GameObject.FindGameObjectWithTag("cirle").transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.name=="qiu" && isDown==false){
			transform.Translate(-Vector3.up*0.5f*Time.deltaTime);
			if(transform.localPosition.y<=-13){
				isDown=true;
				transform.parent = cirle;
				transform.localScale = new Vector3(1f,1f,1f);
				transform.rotation = Quaternion.Euler(0,0,0);
			}
			
			
			
		}else if(isDown==true){
			if(transform.position.x>=1.2f){
				Destroy(gameObject);
			}
		}
	}
}
