/*
 * Drives a camera that sweeps back and forth and blinks its map marker between two sprites every
 * 0.25 s. It also loops its sound while Constants.isSoundOn() is true. StopMovement halts the
 * coroutines, spawns a guard at S_Point set to Knife_Or_Rod and started on Alert_Me, and plays the
 * alert clip. StartMovement restarts the sweep, the blinking and the looped sound. Both the sweep
 * and the blink keep running because each coroutine starts a fresh copy of itself.
 */
using UnityEngine;
using System.Collections;

public class CCTV_CAM : MonoBehaviour {
	private bool RL;
    private int N;
    public GameObject Guard, S_Point;
    public Sprite[] C_Icon;
    public AudioClip Cam_AlertSound;
    private AudioSource AS;
	// Use this for initialization
	void Start () {
		RL = true;
		StartCoroutine (Rotate_CAM());
        StartCoroutine(RedBlue_Icon());
        N = 0;
        AS = gameObject.GetComponent<AudioSource>();
        if (Constants.isSoundOn())
        {
            AS.loop = true;
            AS.Play();
        }
    }
	
	// Update is called once per frame
	void Update () {
    }
	IEnumerator Rotate_CAM()
	{
		// localRotation.y is the quaternion component, not an angle. While RL is true the camera
		// turns about down until y passes -0.6; then RL flips and it turns the other way until y
		// passes 0.6.
		if (gameObject.transform.localRotation.y > -0.6f && RL) 	
		{  
			gameObject.transform.Rotate(Vector3.down*Time.deltaTime*5, Space.Self);
		}
		else if(RL)
		{
			RL = false;
		}
		if(gameObject.transform.localRotation.y <0.6f && !RL)
		{
			gameObject.transform.Rotate(Vector3.down*Time.deltaTime*-5, Space.Self);
		}
		else if(!RL)
		{
			RL = true;
		}
		// Each step turns 5 degrees per second times the frame time, then waits about 0.01 s
		// before the next copy runs.
		yield return new WaitForSeconds(0.01f);
		StartCoroutine(Rotate_CAM());
	}
    public void StopMovement()
    {
        // This also ends the sweep and blink loops, so the marker keeps whichever sprite it last
        // showed.
        StopAllCoroutines();
        StartCoroutine(Generate_Enemy());
        if (Constants.isSoundOn())
        {
            AS.Stop();
            AS.PlayOneShot(Cam_AlertSound);
        }
    }
    public void StartMovement()
    {
        StartCoroutine(Rotate_CAM());
        StartCoroutine(RedBlue_Icon());
        if (Constants.isSoundOn())
        {
            AS.Play();
        }
    }
    IEnumerator Generate_Enemy()
    {
        GameObject Guard1 = Instantiate(Guard, S_Point.transform.position, Quaternion.identity) as GameObject;
        Guard1.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Knife_Or_Rod;
        Guard1.GetComponent<Enemy_Behaviour>().StartCoroutine("Alert_Me");
        Guard1.gameObject.name = "PatrolOfficer";
        N++;
        yield return new WaitForSeconds(2.0f);
    }
    IEnumerator RedBlue_Icon()
    {
        gameObject.GetComponent<MapMarker>().markerSprite = C_Icon[0];
        yield return new WaitForSeconds(0.25f);
        gameObject.GetComponent<MapMarker>().markerSprite = C_Icon[1];
        yield return new WaitForSeconds(0.25f);
        StartCoroutine(RedBlue_Icon());
    }
}
