/*
 * Destroys its own game object deadTime seconds after the component awakens.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public partial class DeadTime : MonoBehaviour
{
	public float  deadTime ;

	public DeadTime()
{
}

public virtual void  Awake (){
	Destroy(gameObject , deadTime);
}
}
