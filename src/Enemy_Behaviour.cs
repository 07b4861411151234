using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_Behaviour : EnemyCommonBehaviour {

	public enum Enemy_StartState {Idle, Walk2D}
	public Enemy_StartState StartState;

	public bool Back;
	public bool Col_Check;

	public Sprite Map_Marker;
	bool Hit_Chk;

	// Use this for initialization
	void Start () {

		//Find all necessary object components as soon as the game starts.
		Enemy_Anim = this.gameObject.GetComponent<Animator>();
		Player = GameObject.Find("Player");
		EnemyNav = this.gameObject.GetComponent<NavMeshAgent>();

		//If the enemy is PatrolOfficer, he have a destination spheres to go in sequence. So the enemy can not be set Idle Behaviour.
		if(StartState == Enemy_StartState.Walk2D)
		{
			//PatrolOfficer Start Behaviour
			Des_No = 0;
			Enemy_CurrentState = Enemy_Behavior.Idle_Walk;
		}
		else 	EnemyNav.speed = 0;
		
		EnemyHealth = 100;
		Col_Check = true;

		//When the enemy type is setted, enemy begin to set attack time, enemy attack animation name and blend value.
		switch(EnemyType)
		{
		case State.Unarmed:

			Attack_Time = 1.25f;
			Enemy_Attack = "Punch";
			//If blend value is 0.0f, the enemy is Unarmed.
			Enemy_Anim.SetFloat("Blend", 0.0f);
			break;

		case State.Knife_Or_Rod:
			//Knife active from the game object.
			Knife_Bat.SetActive(true);

			Attack_Time = 1.0f;
			Enemy_Attack = "BatAttack";
			//If blend value is 0.25f, the enemy is Knife_Or_Rod
			Enemy_Anim.SetFloat("Blend", 0.25f);
			break;
		case State.Pistol:
			//Pistol active from the game object.
			Pistol.SetActive(true);

			Attack_Time = 1.75f;
			Enemy_Attack = "PistolFire";
			//If blend value is 0.50f, the enemy is Pistol.
			Enemy_Anim.SetFloat("Blend", 0.5f);
			break;

		case State.Rifle:
			//Rifle active from the game object.
			Rifle[Weapon_No].SetActive(true);

			Attack_Time = 1.75f;
			Enemy_Attack = "RifleFire";
			//If blend value is 0.75f, the enemy is Rifle.
			Enemy_Anim.SetFloat("Blend", 0.75f);
			break;

		}

		//Set enemy marker for map
		if(this.gameObject.name == "PatrolOfficer")
		{
			//The patrol officer gets its own marker sprite on the map.
			this.gameObject.GetComponent<MapMarker>().markerSprite = Map_Marker;
		}
	}
	//Custom function. Enemy react from the sound that be made player.
	IEnumerator Alert_Me()
	{
		yield return new WaitForSeconds(0.25f);
		Alert();
	}
	// Update is called once per frame
	void Update () {
					
		//Only the player in the scene, all below conditions will be run. If is the player is not in the scene, these condition option will be lock and enemy will still to act.
		if(Player != null)
		{
			if(!First_Enemy)
			{
				//If the enemy get close to the player or get shoot by the player, in either of the situation be react to player warn to him and would to be damage to the player.
				if(Enemy_CurrentState != Enemy_Behavior.Alert && Enemy_CurrentState != Enemy_Behavior.Running && Enemy_CurrentState != Enemy_Behavior.Dead)
				{
					if(Vector3.Distance(this.gameObject.transform.position, Player.transform.position) < 3.5f && Player.GetComponent<Player_Controller>().val > 0.5f)
					{
						//Enemy alert the always mechanics of the different types enemy alert behaviour.
						Alert();
						StopAllCoroutines();
						//Enemy react against to the player.
						EnemyAttack();
						//Current Enemy Behaviour is now Alert.
						EnemyCurrentState_Var = 0;
						Enemy_CurrentState = Enemy_Behavior.Alert;
					}
					if(Enemy_E == null)
					{
						if(Vector3.Distance(this.gameObject.transform.position, Player.transform.position) < 2.5f && Player.GetComponent<Player_Controller>().val > 0.15f)
						{
							//Enemy alert the always mechanics of the different types enemy alert behaviour.
							Alert();
							StopAllCoroutines();
							//Enemy react against to the player.
							EnemyAttack();
							EnemyCurrentState_Var = 0;
							Enemy_CurrentState = Enemy_Behavior.Alert;
						}
					}
					if(StartState == Enemy_StartState.Walk2D)
					{
						if(EnemyNav.isActiveAndEnabled && EnemyNav.remainingDistance > 0.1f)
						{
							EnemyNav.speed = 2;
							EnemyCurrentState_Var = 0.5f;
						}
						else if(Enemy_CurrentState == Enemy_Behavior.Idle_Walk)
						{
							StartCoroutine(StayIdle_Turn());
							Walk_Chk = false;
							Enemy_CurrentState = Enemy_Behavior.Idle;
						}
					}
				}
			}
			if(EnemyNav.isActiveAndEnabled)
			{
				if(Enemy_CurrentState == Enemy_Behavior.Alert ||Enemy_CurrentState == Enemy_Behavior.Running ||Enemy_CurrentState == Enemy_Behavior.Dead)
				{
					//Current destination is the player transform position.
					EnemyNav.SetDestination(Player.transform.position);
					this.gameObject.transform.LookAt(Player.transform.position);

					//If the enemy is close to Enemy_Distance value, the enemy is attacked to Player.
					if(EnemyNav.remainingDistance < Enemys_Distance)
					{
						if(Distance_Chk)
						{
							EnemyAttack();
							Distance_Chk = false;
						}
						
					}else if(!Distance_Chk)
					{
						//Enemy is run to the the behind player.
						Enemy_Run();
						EndFlash();
						Distance_Chk = true;
					}
				}
			}
			if(Enemy_CurrentState == Enemy_Behavior.Running)
			{
				EnemyNav.speed = 3.0f;
			}
			if(Back)
			{
				//If the enemy attack,the enemy is move some unit to back.
				this.gameObject.transform.Translate(Vector3.back * 1.0f * Time.deltaTime);
			}
		}
	}

	void EnemyAttack()
	{
		Diactive_AllAnimationBools();
		Enemy_CurrentState = Enemy_Behavior.Attacking;
		StartCoroutine(Attack());
	}

	void Enemy_Run()
	{
		if(!Back)
		{
			StopAllCoroutines();
			Run_Behind_Player();
			Enemy_CurrentState = Enemy_Behavior.Running;
		}
	}
	
	//This method is used by a animation event.
	public void Weapon_Active()
	{
		switch(EnemyType)
		{
		case State.Unarmed:
			//Enemy's hand is hurt to player, because both hand of enemy in unarmed enemy type are weapon.
			Hand1.GetComponent<BoxCollider>().enabled = true;
			Hand2.GetComponent<BoxCollider>().enabled = true;
			Play_Sound(EnemySounds[3]);
			break;
		case State.Knife_Or_Rod:
			//Only bat for the knife_or_rod enemy.
			Knife_Bat.GetComponent<BoxCollider>().enabled = true;
			Play_Sound(EnemySounds[4]);
			break;
		}
	}

	//This method is used by a animation event.
	public void Weapon_Disactive()
	{
		switch(EnemyType)
		{
		case State.Unarmed:
			Hand1.GetComponent<BoxCollider>().enabled = false;
			Hand2.GetComponent<BoxCollider>().enabled = false;
			break;
		case State.Knife_Or_Rod:
			Knife_Bat.GetComponent<BoxCollider>().enabled = false;
			break;
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if((collision.gameObject.name == "mixamorig:RightHand" ||  collision.gameObject.name == "mixamorig:LeftHand" || collision.gameObject.name == "Bar") 
		   && (collision.gameObject.transform.root.tag == "Player" ) && Col_Check && (this.gameObject.name == "Enemy 1(Clone)" || this.gameObject.name == "PatrolOfficer") || collision.gameObject.name == "Bullet(Clone)")
		{
			if(!Hit_Chk)
			{
				Hit_Chk = true;
				switch(collision.gameObject.name)
				{
				case "mixamorig:LeftHand":
				case "mixamorig:RightHand":
					Enemy_Health(25);
					break;
				case "Bar":
					Enemy_Health(30);
					break;
				case "Bullet(Clone)":
					Enemy_Health(50);
					EnemyNav.speed = 0;
					break;
				}
				if(collision.gameObject.name == "mixamorig:RightHand" || collision.gameObject.name == "Bar")
				{
					collision.gameObject.GetComponent<BoxCollider>().enabled = false;
				}
				Col_Check = false;
				StartCoroutine(Return_Collision());
			}
		}
	}

	void OnCollisionExit(Collision collision){

		if(collision.gameObject.name == "mixamorig:RightHand" ||  collision.gameObject.name == "mixamorig:LeftHand" || collision.gameObject.name == "Bar")
		{
			Col_Check = true;
			Hit_Chk = false;
		}
	}

	IEnumerator Return_Collision()
	{
		yield return new WaitForSeconds(0.5f);
		EnemyNav.speed = 3;
		Hit_Chk = false;
		Col_Check = true;
	}


	IEnumerator MoveBack()
	{
		yield return new WaitForSeconds(0.5f);
		Back = false;
	}

	IEnumerator StayIdle_Turn()
	{
		EnemyNav.speed = 0.0f;
		EnemyCurrentState_Var = 0.0f;
		yield return new WaitForSeconds(3);
		if(Des_No != Enemy_Destinations.Length - 1)
		{
			Des_No ++;
			EnemyNav.SetDestination(Enemy_Destinations[Des_No].transform.position);
		}
		else
		{
			Des_No = 0;
			EnemyNav.SetDestination(Enemy_Destinations[0].transform.position);
		}
		Enemy_CurrentState = Enemy_Behavior.Idle_Walk;
	}
}
