/*
 * Controls a dog enemy that idles, or patrols the Des waypoints, until the object named Player
 * comes within 6 units; then it chases and bites. Update measures that distance every frame and
 * switches between chasing and a looping bite coroutine at 1.325 units. Hit freezes the dog for
 * 0.75 s through Col_Return, and Dog_Health plays the hurt or death reaction. Sounds are used by
 * index: 0 when it starts running, 1 for a bite, 2 when hurt and 3 at death.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DogBehaviour : MonoBehaviour {
    public enum StartBehviour { Idle, Walking };
    public GameObject Player, BloodEffect;
    private Animation Anim;
    public StartBehviour SB;
    private UnityEngine.NavMeshAgent Nav;
    private bool Walk, Alert_Chk, Run_Chk, Col_Chk, Hit_Chk, Death_Chk;
    private int Des_No;
    private float health;
    public BoxCollider Jaw;
    public GameObject[] Des;
    public AudioClip[] DogSounds;
    private AudioSource AS;

	void Start(){
        Player = GameObject.Find("Player");
		Anim = gameObject.GetComponent<Animation>();
		Nav = gameObject.GetComponent<UnityEngine.NavMeshAgent>();
		Des_No = 0;
		Walk = true;
		Col_Chk = true;
		switch (SB) {
            case StartBehviour.Idle:
                Anim.Play("idleLookAround");
                break;
            case StartBehviour.Walking:
                Anim.Play("walk");
                Nav.SetDestination(Des[Des_No].transform.position);
                break;
        }
		health = 100.0f;
		transform.parent = null;
        AS = gameObject.GetComponent<AudioSource>();
    }

	void Update () {
		float distance = Vector3.Distance(gameObject.transform.position, Player.transform.position);
		if (distance < 6f && !Alert_Chk)
		{
			Alert ();
		}
		// Patrol only: clearing Walk makes Stay_Idle start once per arrival, and Stay_Idle sets
		// Walk again after it picks the next waypoint.
		if (SB == StartBehviour.Walking && Nav.remainingDistance <= 0.1f && Walk && !Alert_Chk)
		{
			StartCoroutine (Stay_Idle ());
			Walk = false;
		}
		if(!Hit_Chk && !Death_Chk)
		{
			if(distance < 1.325f && Alert_Chk) 
			{
				// Run_Chk marks the dog as inside bite range, so the Attack loop starts once when
				// it enters rather than every frame.
				if(!Run_Chk)
				{
					StartCoroutine(Attack ());
                }
				Run_Chk = true;
			}
			else if(Run_Chk && distance > 1.325f)
			{
				// Leaving bite range stops the Attack loop and any other running coroutine before
				// the chase resumes.
				StopAllCoroutines();
				Anim.Play("run");
				Anim["run"].speed = 1.5f;
				Nav.speed = 3f;
				Run_Chk = false;
                AS.PlayOneShot(DogSounds[0]);
			}
			if(Alert_Chk)
			{
				Nav.SetDestination(Player.transform.position);
				gameObject.transform.LookAt(Player.transform.position);
			}
		}
		else
		{
			// While the dog is hit or dead, zero speed holds the agent still.
			Nav.speed = 0.0f;
		}
	}
	IEnumerator Attack()
	{
		Anim.Play ("standBite");
        AS.PlayOneShot(DogSounds[1]);
        Active_Jaw ();
		yield return new WaitForSeconds (0.7f);
		Anim.Play ("idleNormal");
		yield return new WaitForSeconds (1.0f);
		// Each bite cycle lasts 1.7 s, 0.7 s biting and 1.0 s idle, before a new copy starts.
		StartCoroutine(Attack ());
	}
	public void Alert()
	{
		Walk = false;
		Anim.Play ("run");
		Anim["run"].speed = 1.5f;
		Nav.speed = 3f;
		// The stopping distance matches the 1.325 bite range in Update, so the agent halts where
		// attacks begin.
		Nav.stoppingDistance = 1.325f;
		Alert_Chk = true;
        AS.PlayOneShot(DogSounds[0]);
    }
	IEnumerator Stay_Idle()
	{
		Anim.Play ("idleLookAround");
		Nav.speed = 0f;
		yield return new WaitForSeconds(2.5f);
		// Wraps to the first waypoint after the last: with three waypoints the index runs 0, 1, 2,
		// 0.
		if(Des_No != Des.Length - 1)
		{
			Des_No = Des_No + 1;
		}
		else
		{
			Des_No = 0;
		}
		Nav.SetDestination (Des[Des_No].transform.position);
		Anim.Play ("walk");
		Nav.speed = 1f;
		Walk = true;
	}
	void OnCollisionEnter(Collision collision)
	{
		// && binds tighter than ||, so Bullet(Clone) counts whatever the root's tag or Col_Chk;
		// hands and Bar count only from a Player-tagged root while Col_Chk is set.
		if ((collision.gameObject.name == "mixamorig:RightHand" || collision.gameObject.name == "mixamorig:LeftHand" || collision.gameObject.name == "Bar") && collision.gameObject.transform.root.tag == "Player" && Col_Chk || collision.gameObject.name == "Bullet(Clone)")
		{
			switch (collision.gameObject.name)
            {
                case "mixamorig:LeftHand":
                case "mixamorig:RightHand":
                    Dog_Health(25.0f);
                    Hit();
                    break;
				case "Bar":
					Dog_Health(30.0f);
					Hit();
					break;
                case "Bullet(Clone)":
                    Dog_Health(40.0f);
                    StartCoroutine(Return_Collision());
                    break;
            }
			// Turning off the striking collider keeps the same contact from counting again.
			collision.collider.enabled = false;
		}
	}
	IEnumerator Return_Collision()
	{
		yield return new WaitForSeconds (0.5f);
		Col_Chk = true;
	}
	public void Hit()
	{
		Hit_Chk = true;
		BloodEffect.GetComponent<ParticleSystem>().Play ();
		// Stopping the coroutines ends the Attack loop and any patrol wait, so the dog stays
		// frozen until Col_Return clears Hit_Chk and Run_Chk.
		StopAllCoroutines ();
		StartCoroutine (Col_Return ());
	}
	IEnumerator Col_Return()
	{
		yield return new WaitForSeconds (0.75f);
		Hit_Chk = false;
		Run_Chk = false;
	}
	public void Active_Jaw()
	{
		Jaw.enabled = true;
	}
	void Dog_Health(float Damage)
	{
		// Damage comes first, so the hit that takes health to zero or below kills: bullets take
		// health 100, 60, 20, -20, and the third one kills.
		health -= Damage ;
		if (health <= 0.0f)
        {
            // Stops every loop before the death animation; the collider is turned off and the
            // object is destroyed 2.5 s later.
            StopAllCoroutines();
            Anim.Play("death");
            AS.PlayOneShot(DogSounds[3]);
            Death_Chk = true;
            gameObject.GetComponent<BoxCollider>().enabled = false;
            Destroy(gameObject, 2.5f);
        }
        else
		{
			Anim.Play ("getHit");
            AS.PlayOneShot(DogSounds[2]);
        }
	}
}
