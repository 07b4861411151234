/*
 * Drives a police car that keeps flashing two light objects and, when the object is named
 * "PoliceCar", also swaps its map marker sprite and checks the player's distance every half
 * second. Within 10 units it calls Alert, which stops the hoMove component and hands movement to
 * the NavMeshAgent. IsAlert turns true 0.55 seconds later, and from then on Update steers the car
 * toward the player every frame. When 4 or less of the path remains, the agent is disabled, a
 * guard is spawned at each G_Pos point, and the car destroys itself 15 seconds later.
 */
using UnityEngine;
using System.Collections;

public class PoliceVehicle_Behaviour : MonoBehaviour {
	
	NavMeshAgent CarNav;
	public GameObject Player;
	bool IsAlert;
	
	public GameObject Alert_Eyes, Guard, Eyes;
	public GameObject[] RB_Lights;
	public GameObject[] G_Pos;
	public Sprite[] C_Icon;
	public AudioClip Siren;
	/// <summary>
	/// Holds the guards spawned on arrival, one slot per G_Pos entry.
	/// </summary>
	GameObject[] Guards = new GameObject[2];
	bool Reached;
	// Use this for initialization
	void Start () {
		
		Player = GameObject.Find("Player");
		StartCoroutine(RedBlue_Lights());
		if(gameObject.name == "PoliceCar"){
			
			StartCoroutine(RedBlue_Icon());
			StartCoroutine(DetectPlayer());
		}
		
		CarNav = gameObject.GetComponent<NavMeshAgent>();
		
		if(Constants.isSoundOn()){
			
			gameObject.GetComponent<AudioSource>().Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(IsAlert && !Reached && gameObject.name == "PoliceCar"){
			
			CarNav.SetDestination(Player.transform.position);
			// A remaining distance of zero or less skips the arrival check, so only a positive
			// distance up to 4 counts as arrival.
			if(CarNav.remainingDistance <= 0)
				return;
			
			if(CarNav.remainingDistance <= 4){
				
				CarNav.enabled = false;
				gameObject.GetComponent<BoxCollider>().enabled = true;
				
				// Reached stops all further Update work and ends the RedBlue_Icon loop at its next
				// check.
				Reached = true;
				Alert_Eyes.SetActive(false);
				
				if(Constants.isSoundOn()){
					
					gameObject.GetComponent<AudioSource>().spatialBlend = 0;
					gameObject.GetComponent<AudioSource>().loop = false;
					gameObject.GetComponent<AudioSource>().minDistance = 2;
					gameObject.GetComponent<AudioSource>().PlayOneShot(Siren);
				}
				
				for(int i =0; i <= G_Pos.Length-1; i++){
					
				 Guards[i] = Instantiate(Guard, G_Pos[i].transform.position, Quaternion.identity) as GameObject;	
					
				 Guards[i].GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Knife_Or_Rod;
				 Guards[i].GetComponent<Enemy_Behaviour>().StartCoroutine("Alert_Me");
				 Guards[i].gameObject.name = "PatrolOfficer";
				}
				StopCoroutine(RedBlue_Icon());
				Destroy(gameObject, 15);
			 }
		}
	}
	
	public void Alert(){
		
		gameObject.GetComponent<hoMove>().Stop();
		gameObject.GetComponent<hoMove>().enabled = false;
		CarNav.enabled = true;
		CarNav.SetDestination(Player.transform.position);
		CarNav.speed = 6;
		CarNav.stoppingDistance = 3;
		
		Alert_Eyes.SetActive(true);
		if(Eyes != null){
			
			Eyes.SetActive(false);
		}
		StartCoroutine(AlertNow());
	}
	
	IEnumerator DetectPlayer(){
		
		yield return new WaitForSeconds(0.5f);
		
		 if(Vector3.Distance(gameObject.transform.position, Player.transform.position) < 10){
			
			Alert();
		 }
		 // The poll reschedules itself every 0.5 seconds until IsAlert is true.
		 if(!IsAlert){
			StartCoroutine(DetectPlayer());
		 }
		
	}
	
	IEnumerator AlertNow(){
		
		yield return new WaitForSeconds(0.55f);
		
		IsAlert = true;
	}

	IEnumerator RedBlue_Lights(){
		
		RB_Lights[0].SetActive(true);
		yield return new WaitForSeconds(0.25f);
		RB_Lights[0].SetActive(false);
		
		RB_Lights[1].SetActive(true);
		yield return new WaitForSeconds(0.25f);
		RB_Lights[1].SetActive(false);
		
		// The lights loop without end, each of the two objects lit for 0.25 seconds in turn.
		StartCoroutine(RedBlue_Lights());
	}
	
	IEnumerator RedBlue_Icon(){
		
		gameObject.GetComponent<MapMarker>().markerSprite = C_Icon[0];
		yield return new WaitForSeconds(0.25f);
		
		gameObject.GetComponent<MapMarker>().markerSprite = C_Icon[1];
		yield return new WaitForSeconds(0.25f);
		
		if(!Reached)
			StartCoroutine(RedBlue_Icon());
		
	}
}
