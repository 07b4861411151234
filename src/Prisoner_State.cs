/*
 * Sets the Animator integer "State" once at start from the chosen Enemy_State: Idle gives 0,
 * Sitting gives 1 and Laying gives 2.
 */
using UnityEngine;

public class Prisoner_State : MonoBehaviour {
	
	public enum State {

	Idle,
	Sitting,
	Laying
	}
	
	public State	Enemy_State;
	
	// Use this for initialization
	void Start () {
		
		Animator anim = gameObject.GetComponent<Animator>();
		
		switch(Enemy_State)
		{
			
		case State.Idle:
			
			anim.SetInteger("State", 0);
			break;
			
		case State.Sitting:
			
			anim.SetInteger("State", 1);
			break;
			
		case State.Laying:
			
			anim.SetInteger("State", 2);
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
