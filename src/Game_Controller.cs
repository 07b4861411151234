/*
 * Runs one level: it picks the level index from PlayerPrefs, places the player, spawns enemies
 * from the Level_Design data, and counts down the level timer. Enemy deaths come in through
 * Enemy_Count, which updates the kill count and spawns a drop item. The timer, kill count and
 * alarm state live in fields that Update, the end panels and Continue share. The complete, failed
 * and pause panels set Time.timeScale to 0, and Resume, Restart, Menu and Continue set it back to
 * 1. A failed level can be continued by watching a rewarded video or by paying 500 cash.
 */
using GUIAnimator;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Game_Controller : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start only while it is still null, so the first controller to start keeps the
    /// slot.
    /// </summary>
    public static Game_Controller Instance;

    public int LevelNo;

    [HideInInspector]
    public GameObject Player;

    public Level_Design[] Levels;

    /// <summary>
    /// Per-enemy spawn settings, matched by index to EnemyPostions. AttackType is compared as an
    /// exact string in Start.
    /// </summary>
    [System.Serializable]
    public class Enemy_Move_Points
    {
        public GameObject[] Move_Pos;
        public bool Walk;
        public enum AT { Unarmed, Knife, Pistol, Rifle }
        public string AttackType;
    }

    [System.Serializable]
    public class Level_Design
    {
        public string Level_name;
        /// <summary>
        /// The first E_NotAlert spawned enemies get First_Enemy set; for example, 2 marks indices 0
        /// and 1.
        /// </summary>
        public int E_NotAlert;
        public GameObject PlayerStartPosition;
        public GameObject[] EnemyPostions;
        public GameObject[] CCTVS;
        public Enemy_Move_Points[] E_Pos;

        /// <summary>
        /// Level time in seconds; it seeds TotalTime and is also used to work out the time taken on
        /// completion.
        /// </summary>
        public float Timer;
    }

    public GameObject[] Drop_Objs;

    public GameObject[] P_Cruiser;

    public GameObject[] ContinueBtns;


    /// <summary>
    /// Indexed by role: 0 is the kill count, 1 the level number, 2 health and 3 the countdown.
    /// </summary>
    public Text[] GameUI_Texts;
    public Text Acc, T, GO_Msg, T_E;
    public Text Cash_Txt, Msg_Txt;

    /// <summary>
    /// Seconds left, reduced by Time.deltaTime in Update; Continue can raise it.
    /// </summary>
    private float TotalTime;

    /// <summary>
    /// Latches so Level_GameOver runs once per timeout; Continue clears it.
    /// </summary>
    private bool Time_Chk;
    /// <summary>
    /// Latches so the under-20-seconds alarm fires only once; Continue clears it.
    /// </summary>
    private bool Alarm_Chk;

    public GameObject Enemy;
    public GameObject Lvl_Completed, Lvl_Failed, Lvl_Paused;
    public GameObject Gameplay_Panel;
    public GameObject Cam, Pk_Msg;
    public GameObject Medkit, indicat;

    public GameObject WC_Btn, Cash_Msg, Tip;

    private int EnemyKilled;

    public GameObject[] All_Enemies;

    public Image Xp_Img;

    public AudioClip GamePlayMusic, Alarm;

    #region Init

    void Start()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        AllAds.instance.HideBanner();

        if (Instance == null)
        {
            Instance = this;
        }


        Player = GameObject.Find("Player");
        // Mission 2 levels sit 15 entries after mission 1 in Levels; for example, mission 2 with
        // saved Level 3 gives LevelNo 17.
        if (MissionSelectionUI.instance.Mission_No == 2)
        {
            LevelNo = PlayerPrefs.GetInt("Level") - 1 + 15;
        }
        else
        {
            LevelNo = PlayerPrefs.GetInt("Level") - 1;
        }

        GameUI_Texts[1].text = (LevelNo + 1).ToString();

        Player.transform.position = Levels[LevelNo].PlayerStartPosition.transform.position;
        TotalTime = Levels[LevelNo].Timer;

        T_E.text = Levels[LevelNo].EnemyPostions.Length.ToString();

        // Spawns one enemy per start position. E_Pos must have at least as many entries, because
        // it is read with the same index.
        for (int i = 0; i <= Levels[LevelNo].EnemyPostions.Length - 1; i++)
        {
            GameObject E = Instantiate(Enemy, Levels[LevelNo].EnemyPostions[i].transform.position, Quaternion.identity) as GameObject;
            E.GetComponent<Enemy_Behaviour>().Enemy_E.SetActive(false);
            // An AttackType matching none of the four strings leaves the prefab's default
            // EnemyType.
            switch (Levels[LevelNo].E_Pos[i].AttackType)
            {
                case "Unarmed":
                    E.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Unarmed;
                    break;

                case "Knife":
                    E.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Knife_Or_Rod;
                    break;

                case "Pistol":
                    E.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Pistol;
                    break;

                case "Rifle":
                    E.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Rifle;
                    break;
            }

            // Walking enemies get a new array holding the same waypoint objects, so patrol routes
            // come from the level data.
            if (Levels[LevelNo].E_Pos[i].Walk == false)
            {
                E.GetComponent<Enemy_Behaviour>().StartState = Enemy_Behaviour.Enemy_StartState.Idle;
            }
            else if (Levels[LevelNo].E_Pos[i].Walk == true)
            {
                E.GetComponent<Enemy_Behaviour>().StartState = Enemy_Behaviour.Enemy_StartState.Walk2D;
                E.GetComponent<Enemy_Behaviour>().Enemy_Destinations = new GameObject[Levels[LevelNo].E_Pos[i].Move_Pos.Length];
                for (int j = 0; j <= Levels[LevelNo].E_Pos[i].Move_Pos.Length - 1; j++)
                {
                    E.GetComponent<Enemy_Behaviour>().Enemy_Destinations[j] = Levels[LevelNo].E_Pos[i].Move_Pos[j];
                }
            }

            if (i < Levels[LevelNo].E_NotAlert)
            {
                E.GetComponent<Enemy_Behaviour>().First_Enemy = true;
            }

        }
        if (Constants.isMusicOn())
        {
            SoundController.instance.PlayInGameMusic();
        }

        // The weapon-change button only appears once at least one weapon has been picked up.
        if (PlayerPrefs.GetInt("WeaponPicked") >= 1)
        {
            WC_Btn.SetActive(true);
        }

        // The tip shows only on the first play; the flag is saved at once and the tip hides after
        // 7.5 seconds of scaled time.
        if (PlayerPrefs.GetInt("Tip") == 1)
        {
            Tip.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("Tip", 1);
            StartCoroutine(Stop_Tip());
        }

    }

    private IEnumerator Stop_Tip()
    {
        yield return new WaitForSeconds(7.5f);
        Tip.SetActive(false);
    }

    #endregion Init

    #region Crusieer Control

    /// <summary>
    /// Calls Kill_Colliders on the Enemy_FrontView component of each cruiser.
    /// </summary>
    public void Alert_AllCrusiers()
    {
        for (int i = 0; i <= P_Cruiser.Length - 1; i++)
        {
            P_Cruiser[i].GetComponent<Enemy_FrontView>().Kill_Colliders();
        }
    }

    #endregion Crusieer Control

    #region Enemy Kill

    public void Enemy_Count(GameObject E)
    {
        Enemy_Behaviour E_B = E.GetComponent<Enemy_Behaviour>();
        // True for every kill except the last. With 5 enemies, kills happen while EnemyKilled is
        // 0–3; on the fifth call EnemyKilled is 4, so the else branch spawns Drop_Objs[3].
        if (Levels[LevelNo].EnemyPostions.Length - 1 > EnemyKilled)
        {
            EnemyKilled++;
            indicat.GetComponent<Indicator>().Enemies.Remove(E);
            StartCoroutine(Destroy_E(E));
            GameObject D_o;
            // Picks the drop by attack. Punch always gives Drop_Objs[4]. Bat, pistol and rifle
            // give Drop_Objs[4] when the saved Weapon value is already at least 1, 2 or 3;
            // otherwise they give Drop_Objs[0], [1] or [2]. An unmatched attack string gives no
            // drop. Each drop is raised one unit.
            switch (E_B.Enemy_Attack)
            {
                case "Punch":
                    D_o = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity) as GameObject;
                    D_o.transform.position += new Vector3(0, 1, 0);
                    break;

                case "BatAttack":
                    if (PlayerPrefs.GetInt("Weapon") >= 1)
                    {
                        D_o = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity) as GameObject;
                    }
                    else
                    {
                        D_o = Instantiate(Drop_Objs[0], E.transform.position, Quaternion.identity) as GameObject;
                    }
                    D_o.transform.position += new Vector3(0, 1, 0);
                    break;

                case "PistolFire":
                    if (PlayerPrefs.GetInt("Weapon") >= 2)
                    {
                        D_o = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity) as GameObject;
                    }
                    else
                    {
                        D_o = Instantiate(Drop_Objs[1], E.transform.position, Quaternion.Euler(0, 0, 90)) as GameObject;
                    }
                    D_o.transform.position += new Vector3(0, 1, 0);
                    break;

                case "RifleFire":
                    if (PlayerPrefs.GetInt("Weapon") >= 3)
                    {
                        D_o = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity) as GameObject;
                    }
                    else
                    {
                        D_o = Instantiate(Drop_Objs[2], E.transform.position, Quaternion.identity) as GameObject;
                    }
                    D_o.transform.position += new Vector3(0, 1, 0);
                    break;
            }
        }
        else
        {
            // The last enemy always drops Drop_Objs[3]. As in the other branch, it is removed from
            // the indicator list and destroyed 1.5 seconds later.
            GameObject D_o = Instantiate(Drop_Objs[3], E.transform.position, Quaternion.identity) as GameObject;
            D_o.transform.position += new Vector3(0, 1, 0);
            EnemyKilled++;
            StartCoroutine(Destroy_E(E));
            indicat.GetComponent<Indicator>().Enemies.Remove(E);
        }
        Count_EnemyKilled();
    }

    private IEnumerator Destroy_E(GameObject En)
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(En);
    }

    #endregion Enemy Kill

    #region GamePlay UI Controll

    void Update()
    {
        TotalTime -= Time.deltaTime;
        // The int cast truncates toward zero, so the display holds at 0 until TotalTime reaches
        // -1; game over fires about one second after "0 Secs" appears.
        if ((int)TotalTime >= 0)
        {
            GameUI_Texts[3].text = ((int)(TotalTime)).ToString() + " Secs";
            // Once the timer drops below 20 seconds, every object tagged Enemy gets an Alert
            // message, the timer animation starts, and the alarm audio plays if sound is on.
            if ((int)TotalTime < 20 && Alarm_Chk == false)
            {
                if (GameObject.FindGameObjectWithTag("Enemy") != null)
                {
                    All_Enemies = GameObject.FindGameObjectsWithTag("Enemy");

                    for (int j = 0; j <= All_Enemies.Length - 1; j++)
                    {
                        All_Enemies[j].SendMessage("Alert");
                    }
                }

                GameUI_Texts[3].GetComponent<Animator>().enabled = true;
                GO_Msg.text = "There is no place to Run!,All Guards are Alert,now";
                if (Constants.isSoundOn())
                {
                    gameObject.GetComponent<AudioSource>().enabled = true;
                }
                Alarm_Chk = true;
            }
        }
        else if (Time_Chk == false)
        {
            Level_GameOver();
            Time_Chk = true;
        }
    }

    public void Count_EnemyKilled()
    {
        GameUI_Texts[0].text = EnemyKilled.ToString();
    }

    public void Count_Health(float Life)
    {
        GameUI_Texts[2].text = Life.ToString() + "%";
    }

    #endregion GamePlay UI Controll

    #region Level Completed,Paused,Game Over

    public void Level_Complete()
    {
        Cam.SendMessage("ChangeMode");
        Gameplay_Panel.SetActive(false);
        Player.GetComponent<Player_BehaviourController>().PlayerBehaviour_OnBtnReleased();
        StartCoroutine(Call_Lvl_Cpanel());
        gameObject.GetComponent<AudioSource>().enabled = false;
        IntegrationManager.Instance.LogEvent("Level " + (LevelNo + 1) + " Completed");


        // Index 14 is the last level before mission 2's offset of 15; the "Once" flag makes
        // Level_Complete write the unlock only the first time.
        if (LevelNo == 14)
        {
            if (PlayerPrefs.GetInt("Once", 0) == 0)
            {
                PlayerPrefs.SetString("unlockedMissions", "2_1");

                PlayerPrefs.SetInt("Once", 1);
            }
        }

        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
        }
    }

    private IEnumerator Call_Lvl_Cpanel()
    {
        yield return new WaitForSeconds(2);
        // Time taken is Timer minus time left, truncated; for example, a Timer of 180 with 45.7
        // left shows "134 Secs".
        T.text = ((int)(Levels[LevelNo].Timer - TotalTime)).ToString() + " Secs";
        // The integer Random.Range excludes its upper bound, so accuracy is 70–89%.
        Acc.text = Random.Range(70, 90).ToString() + "%";
        Lvl_Completed.SetActive(true);

        Singleton<GameController>.Instance.UnlockNextStage();

        if (LevelNo == 14)
        {
            PlayerPrefs.SetString("unlockedMissions", "2_1");
        }

        Time.timeScale = 0;
    }

    public void Level_Paused()
    {
        Gameplay_Panel.SetActive(false);
        Lvl_Paused.SetActive(true);
        Time.timeScale = 0;

        // Random.Range(2, 4) on ints passes 2 or 3.
        IntegrationManager.Instance.OnPauseAds(Random.Range(2, 4));
        IntegrationManager.Instance.LogEvent("Level " + (LevelNo + 1) + " Paused");
    }

    public void Level_GameOver()
    {
        Cam.SendMessage("ChangeMode");
        Gameplay_Panel.SetActive(false);
        Player.GetComponent<Player_BehaviourController>().PlayerBehaviour_OnBtnReleased();
        StartCoroutine(Call_Lvl_Gpanel());
        IntegrationManager.Instance.LogEvent("Level " + (LevelNo + 1) + " Failed");
        Msg_Txt.text = string.Empty;
        Cash_Txt.text = PlayerPrefs.GetInt("Cash").ToString();
        Xp_Img.fillAmount = PlayerPrefs.GetFloat("Xp");



        // Offers the video continue when a rewarded ad is ready and the cash continue otherwise,
        // never both.
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            ContinueBtns[0].SetActive(true);
        }
        else
        {
            ContinueBtns[1].SetActive(true);
        }

        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
        }
    }

    private IEnumerator Call_Lvl_Gpanel()
    {
        yield return new WaitForSeconds(2f);
        Gameplay_Panel.SetActive(false);
        Lvl_Failed.SetActive(true);
        Time.timeScale = 0;
    }

    public void ResumeBtn()
    {
        Gameplay_Panel.SetActive(true);
        Lvl_Paused.SetActive(false);
        Time.timeScale = 1f;
    }

    public void RestartBtn()
    {
        // Time scale is restored before reloading so the reloaded level does not start paused.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
        IntegrationManager.Instance.OnReplayAds(1);
        IntegrationManager.Instance.LogEvent("Level " + (LevelNo + 1) + " Restarted");
    }

    public void MenuBtn()
    {
        Time.timeScale = 1;
        Application.LoadLevel(0);
        IntegrationManager.Instance.OnHomeAds(Random.Range(2, 4));
    }

    #endregion Level Completed,Paused,Game Over

    #region Continue System

    public void Vid_Continue_Btn()
    {
        ContinueBtns[0].SetActive(false);
       AllAds.instance.showUnityAdRewarded();
    }

    public void Cash_Continue_Btn()
    {
        ContinueBtns[1].SetActive(false);
        // Costs 500 cash; for example, 740 becomes 240. The cash button is hidden even when the
        // player cannot pay.
        if (PlayerPrefs.GetInt("Cash") >= 500)
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 500);
            Cash_Txt.text = PlayerPrefs.GetInt("Cash").ToString();
            Active_Continue_btn();
        }
        else
        {
            Msg_Txt.text = "SORRY,NOT ENOUGH CASH!";
        }
    }

    public void Active_Continue_btn()
    {
        ContinueBtns[2].SetActive(true);
        Msg_Txt.text = "PRESS CONTINUE BUTTON TO RETURN TO GAME";
    }

    public void Continue()
    {
        ContinueBtns[2].SetActive(false);
        Player.GetComponent<Player_BehaviourController>().Return_Back_toLife();
        Cam.SendMessage("ReturnMode");
        Gameplay_Panel.SetActive(true);
        Lvl_Failed.SetActive(false);
        GameUI_Texts[3].GetComponent<Animator>().enabled = false;
        Time.timeScale = 1;

        // A continue with 100 seconds or less left resets the timer to 100 and clears both
        // latches, so the alarm and timeout can fire again; more time than that is kept as it is.
        if (TotalTime <= 100)
        {
            TotalTime = 100;
            Time_Chk = false;
            Alarm_Chk = false;
        }
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
        }
    }

    #endregion Continue System

    public void Cash_Picked()
    {
        Cash_Msg.SetActive(true);
        StartCoroutine(Stop_CashMsg());
    }

    private IEnumerator Stop_CashMsg()
    {
        yield return new WaitForSeconds(1.5f);
        Cash_Msg.SetActive(false);
    }


}
