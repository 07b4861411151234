/*
 * Drives one enemy's animation, navigation, attack loop, damage, weapon effects and sounds.
 * FixedUpdate eases a blend value toward a target that Run_Behind_Player and Stop_Attack set, and
 * feeds it to the animator. Alert sets an approach distance by weapon class, heads for the player
 * and, after a one-second delay, starts a loop in which Attack and Stop_Attack keep restarting
 * each other. Only StopAllCoroutines ends that loop, either on death in Enemy_Health or in Hit,
 * which then starts it again. StartFlash and EndFlash spawn bullets and toggle muzzle particles,
 * and each sound passes through Play_Sound.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyCommonBehaviour : MonoBehaviour
{
    public enum State
    {
        Unarmed, Knife_Or_Rod, Pistol, Rifle

    }
    public enum Enemy_Behavior
    {
        Attacking, Running, Idle_Walk, Alert, Idle, Dead

    }
    public State EnemyType;
    public Enemy_Behavior Enemy_CurrentState;
    [HideInInspector]
    public Animator Enemy_Anim;
    [HideInInspector]
    public bool Walk_Chk, Distance_Chk, Alert_Chk;

    public GameObject Player, Enemy_E, Enemy_AlertE, Hand1, Hand2, Knife_Bat, Pistol, PistolMuzzle,
        Bullet, BloodEffect, Canvas;
    public GameObject[] Rifle, Muzzles, Enemy_Destinations;
    public Image LifeBar;
    GameObject B;
    [HideInInspector]
    public string Enemy_Attack;
    [HideInInspector]
    public float Distance, Enemys_Distance, Attack_Time, EnemyHealth;
    [HideInInspector]
    public NavMeshAgent EnemyNav;
    [HideInInspector]
    public float BlendValue, EnemyCurrentState_Var, EnemyLastState_Var;
    public bool First_Enemy;
    public AudioClip[] EnemySounds;

    public int Weapon_No;
    public int WalkTime = 0;
    public int Des_No;//Next Enemy's Destination Number

    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()

    {
        // Updates run only while the eased value is below 1. With a fixedDeltaTime of 0.02 the
        // lerp factor is 0.15, so easing from 0 toward 1 gives 0.15, then 0.2775, and so on.
        if (EnemyLastState_Var < 1)
        {
            EnemyLastState_Var = Mathf.Lerp(EnemyLastState_Var, EnemyCurrentState_Var, 7.5f * Time.fixedDeltaTime);
            AllBlendTrees_ValueChanger(EnemyLastState_Var);
        }
    }
 
    //----------Charcater Movement Control By Script----------

    public IEnumerator Attack()
    {
        // Enemy_Attack holds the name of the animator bool parameter, so it must be set before any
        // attack starts.
        Enemy_Anim.SetBool(Enemy_Attack, true);
        // For rifles, the weapon index sets the playback speed. Any index other than 0, 1 or 2
        // leaves the speed unchanged, and Stop_Attack restores it to 1.
        if (EnemyType == State.Rifle)
        {
            switch (Weapon_No)
            {
                case 0:
                    Enemy_Anim.speed = 2.0f;
                    break;
                case 1:
                    Enemy_Anim.speed = 6.0f;
                    break;
                case 2:
                    Enemy_Anim.speed = 7.0f;
                    break;
            }
       
        }
        // The attack pose is held for Attack_Time seconds before Stop_Attack ends it.
        yield return new WaitForSeconds(Attack_Time);
        StartCoroutine(Stop_Attack());
    }

    public IEnumerator Stop_Attack()
    {
        Enemy_Anim.SetBool(Enemy_Attack, false);
        // A target of 0 sends the blend value back toward 0.
        EnemyCurrentState_Var = 0;
        Enemy_Anim.speed = 1;
        // A 2.5 second pause comes before Attack is restarted, which closes the loop.
        yield return new WaitForSeconds(2.5f);
        StartCoroutine(Attack());
    }

    public void Alert()
    {
        Diactive_AllAnimationBools();
        // The stopping distance is also copied into Enemys_Distance. Ranged types stop farther
        // away: 4.5 for a pistol and 7.5 for a rifle.
        switch (EnemyType)
        {
            case State.Unarmed:
                EnemyNav.stoppingDistance = 1.3f;
                Enemys_Distance = 1.3f;
                break;
            case State.Knife_Or_Rod:
                EnemyNav.stoppingDistance = 1.45f;
                Enemys_Distance = 1.45f;
                break;
            case State.Pistol:
                EnemyNav.stoppingDistance = 4.5f;
                Enemys_Distance = 4.5f;
                break;
            case State.Rifle:
                EnemyNav.stoppingDistance = 7.5f;
                Enemys_Distance = 7.5f;
                break;

        }
        Enemy_Anim.SetTrigger("Alert");
        if (EnemyNav.isActiveAndEnabled)
        {
            EnemyNav.SetDestination(Player.transform.position);
        }

        Enemy_CurrentState = Enemy_Behavior.Alert;
        if (Enemy_E != null)
        {
            // The Enemy_Eyes component is disabled before its object is deactivated.
            Enemy_E.GetComponent<Enemy_Eyes>().enabled = false;
            Enemy_E.SetActive(false);
        }
        // Alert_Chk is never cleared, so the alert sound plays only on the first alert.
        if (Alert_Chk == false)
        {		
			Play_Sound(EnemySounds [7]);
            Alert_Chk = true;
        }
        StartCoroutine(AttackNow());
    }

    public IEnumerator AttackNow()
    {
        yield return new WaitForSeconds(1.0f);
        StartCoroutine(Attack());
    }
    //Enemy_Run Behaviour
    public void Run_Behind_Player()
    {

        Enemy_Anim.speed = 1;
        Diactive_AllAnimationBools();
		// This sets a run target of 1, and FixedUpdate eases the blend value toward it.
		EnemyCurrentState_Var = 1;
    }

    public void Diactive_AllAnimationBools()
    {
        Enemy_Anim.SetBool(Enemy_Attack, false);
    }

    public void Enemy_Health(float D)
    {
        // For example, health 30 and damage 40 leave -10, which takes the death branch. Zero
        // health also counts as death.
        EnemyHealth -= D;
        if (EnemyHealth <= 0)
        {
            // Stopping all coroutines ends the attack loop, so no further attacks run after death.
            StopAllCoroutines();
            Enemy_Anim.SetTrigger("Death");
            EnemyNav.enabled = false;
            Canvas.SetActive(false);
            gameObject.GetComponent<BoxCollider>().enabled = false;
            // The integer Random.Range excludes its upper bound, so this picks index 8 or 9.
            Play_Sound(EnemySounds[Random.Range(8, 10)]);
            Destroy_This();
        }
        else
        {
            Enemy_Anim.SetTrigger("Hit");
        }
    }

    void Destroy_This()
    {
        // Only the weapon being held is hidden. Unarmed enemies have nothing to hide.
        switch (EnemyType)
        {
            case State.Knife_Or_Rod:
                Knife_Bat.SetActive(false);
                break;
            case State.Pistol:
                Pistol.SetActive(false);
                break;
            case State.Rifle:
                Rifle[Weapon_No].SetActive(false);
                break;

        }
        // Enemies other than the one named PatrolOfficer are reported to Game_Controller. That one
        // destroys itself after 2.5 seconds.
        if (gameObject.name != "PatrolOfficer")
        {
            Game_Controller.Instance.Enemy_Count(gameObject);

        }
        else
        {
            Destroy(gameObject, 2.5f);

        }
    }

    /// <summary>
    /// The same value goes to all four blend parameters, so whichever blend tree is active gets it.
    /// </summary>
    void AllBlendTrees_ValueChanger(float Val)
    {
        Enemy_Anim.SetFloat("Unarmed", Val);
        Enemy_Anim.SetFloat("Knife", Val);
        Enemy_Anim.SetFloat("Pistol", Val);
        Enemy_Anim.SetFloat("Rifle", Val);
    }

    public void StartFlash()
    {
        switch (EnemyType)
        {
            case State.Pistol:

                PistolMuzzle.SetActive(true);
                PistolMuzzle.GetComponent<ParticleSystem>().Play();
                // The bullet spawns at the muzzle and takes the enemy's rotation, not the
                // muzzle's.
                B = Instantiate(Bullet, PistolMuzzle.transform.position, gameObject.transform.rotation) as GameObject;
                B.GetComponent<Bullet_Move>().BT = Bullet_Move.BulletType.PistolBullet;
                B.gameObject.name = "EnemyBullet";
                break;
            case State.Rifle:
                Muzzles[Weapon_No].SetActive(true);
                Muzzles[Weapon_No].GetComponent<ParticleSystem>().Play();
                B = Instantiate(Bullet, Muzzles[Weapon_No].transform.position, gameObject.transform.rotation) as GameObject;
                B.gameObject.name = "EnemyBullet";
                // The rifle index picks the bullet type. Other indices leave the prefab's own
                // type.
                switch (Weapon_No)
                {
                    case 0:
                        B.GetComponent<Bullet_Move>().BT = Bullet_Move.BulletType.RifleBullet;
                        break;
                    case 1:
                        B.GetComponent<Bullet_Move>().BT = Bullet_Move.BulletType.SMGBullet;
                        break;
                    case 2:
                        B.GetComponent<Bullet_Move>().BT = Bullet_Move.BulletType.MachineGunBullet;
                        break;
                }

                break;

        }
		// This sound plays for every enemy type, including unarmed and melee ones that spawn no
		// bullet.
		Play_Sound(EnemySounds[5]);

    }

    public void EndFlash()
    {
        // This mirrors StartFlash: it stops the particles and hides the same muzzle.
        switch (EnemyType)
        {
            case State.Pistol:
                PistolMuzzle.GetComponent<ParticleSystem>().Stop();
                PistolMuzzle.SetActive(false);
                break;
            case State.Rifle:
                Muzzles[Weapon_No].GetComponent<ParticleSystem>().Stop();
                Muzzles[Weapon_No].SetActive(false);
                break;
        }		
    }

    public void Hit()
    {     
        // Random.Range picks index 0, 1 or 2.
        Play_Sound(EnemySounds[Random.Range(0, 3)]);
        BloodEffect.GetComponent<ParticleSystem>().Play();
        // Restarting from Attack cancels any pending wait, so a hit sends the enemy straight back
        // into its attack.
        StopAllCoroutines();
        StartCoroutine(Attack());
    }

    public void Play_Sound(AudioClip S)
    {
        // This needs an AudioSource on the same object. PlayOneShot lets sounds overlap instead of
        // cutting each other off.
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(S);
        }
    }
}
