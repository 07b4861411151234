/*
 * On start, places this object at the main camera's bottom-left (type 1) or bottom-right (type 2)
 * screen corner, 8 units from the camera.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public partial class bord : MonoBehaviour
{
	public int  type ;
	
	private Camera  cam ;

	public bord()
{
}


public virtual void  Start (){
	cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
	if (type == 1) {
		transform.position = cam.ScreenToWorldPoint(new Vector3(0,0,8));
	}else if (type == 2) {
		transform.position = cam.ScreenToWorldPoint(new Vector3(Screen.width,0,8));
	}
}
}
