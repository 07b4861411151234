/*
 * Keeps this object facing the nearest enemy. Half a second after Start it collects objects tagged
 * "Enemy" and starts two self-restarting coroutines. Detect re-picks Target every 2 s, and
 * FindTarget turns toward it every 0.025 s.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Indicator : MonoBehaviour {
    GameObject[] Enem;
    public List<GameObject> Enemies;
    public GameObject Target;

    void Start ()
        {
        Invoke("CountEnemies", 0.5F);
             
    }

    void CountEnemies()
    {
        Enem = GameObject.FindGameObjectsWithTag("Enemy");
        Enemies.AddRange(Enem);
        StartCoroutine(FindTarget());
        StartCoroutine(Detect());
    }

    // Update is called once per frame
    void Update () {
		
	}

    IEnumerator FindTarget()
    {
        yield return new WaitForSeconds(0.025f);
        if(Target != null)
        this.gameObject.transform.LookAt(Target.transform.position);
        StartCoroutine(FindTarget());
    }

    IEnumerator Detect()
    {
        // Only enemies closer than 100 count. If none is in range, the previous Target is kept.
        float Dis = 100;

        foreach (GameObject E in Enemies) { 

            if (E != null) {
                if (Vector3.Distance(this.gameObject.transform.position, E.transform.position) < Dis)
                {
                    // Enemies at 120, 40 and 70 give Target the one at 40.
                    Dis = Vector3.Distance(this.gameObject.transform.position, E.transform.position); Target = E;
                }
            }
        }
        yield return new WaitForSeconds(2f);
        StartCoroutine(Detect());
    }
}
