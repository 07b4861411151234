/*
 * Handles the player entering a pair of eye triggers. On an enemy, the eye sends Alert upward and
 * both eyes are destroyed. On a "Cam"-tagged eye, both eye sprites are hidden, AlertEye is shown
 * and the parent CCTV_CAM stops moving. When the player leaves, both colliders turn off, and
 * SwitchOn brings the camera back after 50 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy_FrontView : MonoBehaviour {

	public GameObject Other_Eye;
	public GameObject AlertEye;
	public GameObject Parent;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		print("Yes");
		if(other.GetComponent<Collider>().gameObject.name == "Player")
		{
			// CloseCollision and FarCollision follow the same path, and any other name does
			// nothing.
			switch(this.gameObject.name)
			{
			case "CloseCollision":
				if(this.gameObject.tag == "Cam")
				{
					Cam_Alert();
				}
				else
				{
					//Alert function from a enemy script
					Kill_Colliders();
				}
				break;
			case "FarCollision":
				if(this.gameObject.tag == "Cam")
				{
					Cam_Alert();
				}
				else
				{
					//Alert function from a enemy script
					Kill_Colliders();
				}
				break;
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.GetComponent<Collider>().gameObject.name == "Player")
		{
			// Stopping coroutines first restarts the 50-second wait if the player leaves again
			// before it ends.
			StopAllCoroutines();
			StartCoroutine(SwitchOn());
			this.gameObject.GetComponent<BoxCollider>().enabled = false;
			Other_Eye.GetComponent<BoxCollider>().enabled = false;
		}
	}
	public void Kill_Colliders()
	{
		// DontRequireReceiver means no error is raised if no parent has an Alert method.
		this.SendMessageUpwards("Alert", SendMessageOptions.DontRequireReceiver);
		Destroy(this.gameObject);
		Destroy(Other_Eye);
	}
	public void Cam_Alert()
	{
		this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
		Other_Eye.GetComponent<SpriteRenderer>().enabled = false;
		AlertEye.SetActive(true);
		Parent.GetComponent<CCTV_CAM>().StopMovement();
	}
	IEnumerator SwitchOn()
	{
		yield return new WaitForSeconds(50);
		this.gameObject.GetComponent<SpriteRenderer>().enabled = true;
		Other_Eye.GetComponent<SpriteRenderer>().enabled = true;
		this.gameObject.GetComponent<BoxCollider>().enabled = true;
		Other_Eye.GetComponent<BoxCollider>().enabled = true;
		AlertEye.SetActive(false);
		Parent.GetComponent<CCTV_CAM>().StartMovement();
	}
}
