/*
 * Each click on this object stops camAnim's animation and the next plays it again; myCheck tracks
 * which comes next and is returned.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public partial class StopCAM : MonoBehaviour
{
	public bool  myCheck  = true;
	public Animation  camAnim;






public virtual bool  OnMouseDown (){
	if (myCheck == true) {
		camAnim.GetComponent<Animation>().Stop();
		myCheck = false;
		return myCheck;
	}else if (myCheck == false) {
		camAnim.GetComponent<Animation>().Play();
		myCheck = true;
		return myCheck;
	}
	return false;
}
}
