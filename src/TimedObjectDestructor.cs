/*
 * Destroys its game object timeOut seconds after awakening, first detaching its children if
 * detachChildren is set so they survive the destruction.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public partial class TimedObjectDestructor : MonoBehaviour
{
	public float timeOut  = 1.0f;
	
	public bool detachChildren  = false;

	public TimedObjectDestructor()
{
	timeOut = 1.0f;
}


public virtual void  Awake (){
	Invoke("DestroyNow", timeOut);
}





public virtual void  DestroyNow (){
	if (detachChildren) {
		transform.DetachChildren();
	}
	DestroyObject(gameObject);
}
}
