/*
 * Keeps the camera a set distance behind its target along world Z, easing toward the target's
 * height plus an offset, then aiming at it. SetGameOver makes LateUpdate gradually pull height and
 * distance toward maxHeight and minDist; ChangeMode and ReturnMode snap both to fixed presets.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public partial class SmoothFollow : MonoBehaviour
{
	public Transform  target;
	public float  distance  = 10.0f;
	public float  height  = 5.0f;
	public float  heightDamping  = 2.0f;
	public float  rotationDamping  = 3.0f;
	public int  maxHeight  = 4;
	public int  minDist  = 1;
	public bool gameOver ;




public virtual void  SetGameOver (){
	gameOver = true ;
}






public virtual void  LateUpdate (){
	
	if (!target)
		return;

	if(gameOver==true)
	{
		// Moves at most 0.8 units per second, so the default height of 5 reaches maxHeight 4 in
		// 1.25 seconds.
		height = Mathf.MoveTowards(height, maxHeight, 0.8f * Time.deltaTime);
		distance = Mathf.MoveTowards(distance, minDist, 0.8f * Time.deltaTime); 
	}

	float wantedRotationAngle = target.eulerAngles.y;
	float wantedHeight = target.position.y + height;
	
	float currentRotationAngle = transform.eulerAngles.y;
	float currentHeight = transform.position.y;
	
	currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
	
	transform.position = target.position;
	transform.position -= Vector3.forward * distance;
	
	Vector3 position = transform.position;
	position.y = currentHeight;
	transform.position = position;
	
	transform.LookAt (target);
}





public virtual void  ChangeMode (){
	distance = 1.0f;
	height = 5.0f;
	return;
}





public virtual void  ReturnMode (){
	distance=6.0f;
	height=15.0f;
	return;
}
}
