/*
 * Each click on this object deactivates BG and its children and the next reactivates them; myCheck
 * holds the current visible state.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public partial class VisibleBG : MonoBehaviour
{
	public bool  myCheck  = true;
	public GameObject  BG;

	public VisibleBG()
{
	myCheck = true;
}



public virtual bool  OnMouseDown (){
	if (myCheck == true) {
		BG.SetActiveRecursively(false);
		myCheck = false;
		return myCheck;
	}else if (myCheck == false) {
		BG.SetActiveRecursively(true);
		myCheck = true;
		return myCheck;
	}
	return myCheck;
}
}
