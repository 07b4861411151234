using UnityEngine;

/// <summary>
/// The player's life. Bullets send Hit; a guard's hands or bat and a dog's jaw hurt on contact.
/// At zero the level is lost.
/// </summary>
public class Player_BehaviourController : MonoBehaviour
{
    public float Life = 100;
    public float BulletDamage = 10, MeleeDamage = 5;
    public Collider[] Hands;
    public Collider Bar;
    public GameObject Bullet;
    private bool Dead;

    // Strikes with the owned weapon ("Weapon": 0 the hands, 1 the bar, 2 and up a gun): arms the
    // striking colliders that a guard's or the dog's hit switched off, or fires one bullet ahead.
    public void PlayerBehaviour_OnBtnPressed()
    {
        int weapon = PlayerPrefs.GetInt("Weapon");
        if (weapon == 0)
        {
            foreach (Collider hand in Hands)
                hand.enabled = true;
        }
        else if (weapon == 1)
        {
            Bar.enabled = true;
        }
        else
        {
            Instantiate(Bullet, transform.position + transform.forward + Vector3.up * 1.2f, transform.rotation);
        }
    }

    // The player stops and takes no movement until brought back.
    public void PlayerBehaviour_OnBtnReleased()
    {
        GetComponent<Player_Controller>().val = 0;
        GetComponent<Player_Controller>().enabled = false;
    }

    public void Hit()
    {
        Hurt(BulletDamage);
    }

    void OnCollisionEnter(Collision collision)
    {
        GameObject other = collision.gameObject;
        EnemyCommonBehaviour enemy = other.transform.root.GetComponent<EnemyCommonBehaviour>();
        DogBehaviour dog = other.transform.root.GetComponent<DogBehaviour>();
        if ((enemy != null && (other == enemy.Hand1 || other == enemy.Hand2 || other == enemy.Knife_Bat))
            || (dog != null && dog.Jaw != null && other == dog.Jaw.gameObject))
        {
            Hurt(MeleeDamage);
        }
    }

    void Hurt(float damage)
    {
        if (Dead)
            return;
        Life = Mathf.Max(0, Life - damage);
        Game_Controller.Instance.Count_Health(Life);
        if (Life <= 0)
        {
            Dead = true;
            Game_Controller.Instance.Level_GameOver();
        }
    }

    public void Return_Back_toLife()
    {
        Life = 100;
        Dead = false;
        GetComponent<Player_Controller>().enabled = true;
        Game_Controller.Instance.Count_Health(Life);
    }
}
