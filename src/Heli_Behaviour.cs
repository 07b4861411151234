/*
 * Drives a helicopter's rotor, searchlight beam and minimap icon. Each frame the LineRenderer beam
 * runs from the helicopter to EndPoint, or, while Alert_Heli is set, to the player while the
 * helicopter circles them. On the first alerted frame it pauses and disables hoMove once. GoAway
 * undoes that and clears both flags. A coroutine swaps the map marker between two sprites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Heli_Behaviour : MonoBehaviour {

    public GameObject Heli_light;

    public GameObject Rotar;

    public GameObject EndPoint;

    public GameObject PointLight;

    public GameObject Player;
    public GameObject PointL_Pos;
    LineRenderer LR;

    [HideInInspector]
    public bool Alert_Heli;

    public Sprite[] H_Icon;
    [HideInInspector]
    public bool Call_Once = false;
    void Start()
    {
        LR = Heli_light.GetComponent<LineRenderer>();
        // Both lookups by object name replace any inspector value; Update reads them only while
        // alerted.
        Player = GameObject.Find("Player");
        PointL_Pos = GameObject.Find("PointLight_Pos");
        StartCoroutine(RedBlue_Icon());
    }

    void Update()
    {
        // Spins the rotor a fixed 0.5 degrees each frame.
        Rotar.transform.RotateAround(new Vector3(0, 1 * Time.deltaTime * 500, 0), 0.5f);
        LR.SetPosition(0, this.gameObject.transform.position);
        if (!Alert_Heli) {
            LR.SetPosition(1, EndPoint.transform.position);
        }
        else if (Alert_Heli)
        {
                LR.SetPosition(1, Player.transform.position);
            PointLight.transform.position = PointL_Pos.transform.position;
            // Orbits the player around the vertical axis at 15 degrees per second.
            this.gameObject.transform.RotateAround(Player.transform.position, Vector3.up, 15 * Time.deltaTime);
          // Call_Once makes SearchPlayer run once per alert; GoAway resets it so the next alert
          // stops movement again.
          if(!Call_Once)
            {
                SearchPlayer();
                Call_Once = true;
            }
        }

    }
    void SearchPlayer()
    {
        // Disabling hoMove also stops Unity calling its Update, so it cannot move the helicopter
        // during the orbit.
        this.gameObject.GetComponent<hoMove>().Pause();
        this.gameObject.GetComponent<hoMove>().enabled = false;
    }
    public void GoAway()
    {
        this.gameObject.GetComponent<hoMove>().speed = 1;
        this.gameObject.GetComponent<hoMove>().enabled = true;
        this.gameObject.GetComponent<hoMove>().Resume();
        this.gameObject.GetComponent<hoMove>().moveToPath = true;
        // With Alert_Heli cleared, the next Update sends the beam back to EndPoint and stops the
        // orbit.
        Alert_Heli = false;
        Call_Once = false;
    }

    /// <summary>
    /// H_Icon needs at least two sprites. The coroutine restarts itself, so it alternates every
    /// 0.25 s until it is stopped.
    /// </summary>
    IEnumerator RedBlue_Icon()
    {
        this.gameObject.GetComponent<MapMarker>().markerSprite = H_Icon[0];

        yield return new WaitForSeconds(0.25f);

        this.gameObject.GetComponent<MapMarker>().markerSprite = H_Icon[1];

        yield return new WaitForSeconds(0.25f);

        StartCoroutine(RedBlue_Icon());
    }
}
