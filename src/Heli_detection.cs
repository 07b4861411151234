/*
 * Starts a chase when the player's collider touches this object. It flags the helicopter, then
 * searches 250 units around for objects named "CC" and takes the nearest one's grandparent as the
 * car to reach. It mutes its trigger and loops alert sounds. Once the player is within 5 units of
 * that car, the helicopter is sent away and the audio stops. The collider comes back 1.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Heli_detection : MonoBehaviour {

    public GameObject Heli;

    public GameObject Near_CarDetector;
    public GameObject NearCar;
    public GameObject Player;
    public Collider[] Cols;
    int i;
    int p;
    float Dis;
    public bool Alert = false;

    public AudioClip[] Sounds;
	void Start ()
    {
        i = 0 ;
        p = 0;
        Player = GameObject.Find("Player");
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(Alert)
        {
            // NearCar is only null here if no "CC" was found, because Alert turns true only after
            // NearCar is assigned.
            if(Vector3.Distance(Player.transform.position , NearCar.transform.position) < 5)
            {
                Alert = false;
                transform.parent.gameObject.GetComponent<Heli_Behaviour>().GoAway();
                NearCar = null;
                // Resetting p makes the next detection take its first "CC" as the new baseline
                // rather than comparing with an old distance.
                p = 0;
                StartCoroutine(DetectAgain());
                this.gameObject.GetComponent<AudioSource>().Stop();
            }
        }
		
	}

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.name == "Player")
        {
            print("I am in");
            Heli.GetComponent<Heli_Behaviour>().Alert_Heli = true;
            Cols = Physics.OverlapSphere(this.gameObject.transform.position, 250f);

            foreach (Collider c in Cols)
            {
                if (c.gameObject.name == "CC")
                {
                    // p counts "CC" colliders. The first sets the baseline distance and later ones
                    // replace it only when closer. For distances 80, 30 and 120, the one at 30 is
                    // kept.
                    if (p == 0) { Near_CarDetector = c.gameObject; Dis = Vector3.Distance(this.gameObject.transform.position, c.transform.position); }
                    else if (Dis > Vector3.Distance(this.gameObject.transform.position,c.transform.position))
                    {
                        Near_CarDetector = c.gameObject;

                        Dis = Vector3.Distance(this.gameObject.transform.position, c.transform.position);

                    }
                    p++;
                }
            }

            // The car object is the grandparent of the "CC" detector.
            NearCar = Near_CarDetector.transform.parent.transform.parent.gameObject;
            Near_CarDetector.GetComponent<Enemy_FrontView>().Kill_Colliders();
            // Turning the sphere collider off stops repeat hits while the alert lasts; DetectAgain
            // turns it back on.
            this.gameObject.GetComponent<SphereCollider>().enabled = false;
            Alert = true;
            Cols = null;
            StartCoroutine(PlaySounds());
            
        }
    }

    IEnumerator DetectAgain()
    {
        yield return new WaitForSeconds(1.5f);

        this.gameObject.GetComponent<SphereCollider>().enabled = true;
        // StopAllCoroutines ends the PlaySounds loop along with this coroutine.
        StopAllCoroutines();
    }

    IEnumerator PlaySounds()
    {
        // Random.Range with ints excludes the maximum, so it picks indices 0 to 4 and Sounds needs
        // five clips.
        this.gameObject.GetComponent<AudioSource>().PlayOneShot(Sounds[Random.Range(0,5)]);

        yield return new WaitForSeconds(5);

        StartCoroutine(PlaySounds());
    }
}
