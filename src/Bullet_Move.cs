/*
 * Moves a bullet forward along its own z-axis at 15 units per second. It removes itself after a
 * lifetime set by its type, or at once when it collides with something. On a collision it sends
 * Hit and then Alert to the struck object, which may ignore either message.
 */
using UnityEngine;
using System.Collections;

public class Bullet_Move : MonoBehaviour {
    public enum BulletType { PistolBullet, RifleBullet, SMGBullet, MachineGunBullet };
    public BulletType BT;
    private float B_Life;
    // Use this for initialization
    void Start () {
        switch (BT)
        {
            case BulletType.PistolBullet:
                // Lifetime times speed gives the range: 0.25 s at 15 units per second covers 3.75
                // units, and 0.3 s covers 4.5 units.
                B_Life = 0.25f;
                break;
            case BulletType.RifleBullet:
                B_Life = 0.3f;
                break;
            case BulletType.SMGBullet:
                B_Life = 0.25f;
                break;
            case BulletType.MachineGunBullet:
                B_Life = 0.3f;
                break;
        }
        // The coroutine starts after the switch, so its wait uses the lifetime just chosen.
        StartCoroutine(Destroy_Bullet());
    }
	
	// Update is called once per frame
	void Update () {
        gameObject.transform.Translate(Vector3.forward * Time.deltaTime * 15);
	}
    IEnumerator Destroy_Bullet()
    {
        yield return new WaitForSeconds(B_Life);
        Destroy(gameObject);
    }
    void OnCollisionEnter(Collision Col_Obj) 
    {
        Col_Obj.gameObject.SendMessage("Hit", SendMessageOptions.DontRequireReceiver);
        Col_Obj.gameObject.SendMessage("Alert", SendMessageOptions.DontRequireReceiver);
        Destroy(gameObject);
    }
}
