using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// On the play scene's main camera: draws a line from the centre to each ball on the ring.
/// </summary>
public class GLline : MonoBehaviour {
	public List<GameObject> smallSphere=new List<GameObject>();//连线的小球
	private static GLline _glline;
	void Awake(){
		_glline=this;
	}
	void OnPostRender(){
		GL.Begin(GL.LINES);
		foreach(GameObject sphere in smallSphere){
			if(sphere!=null){
				GL.Vertex(Vector3.zero);
				GL.Vertex(sphere.transform.position);
			}
		}
		GL.End();
	}
	public static GLline getInstance(){
		return _glline;
	}
}
