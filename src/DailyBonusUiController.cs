/*
 * Drives the seven-day daily bonus panel: on Awake it looks up the CheckDailyBonuns component,
 * labels each day's button with its amount and marks the days already collected. Each
 * RewardCollected_DayN button handler hands that day's amount to CheckDailyBonuns, marks the day
 * collected, disables its button and plays the coin effect and sound. ActiveRewardImage reuses the
 * same gift status to unlock the next uncollected day's button.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DailyBonusUiController : MonoBehaviour {
    /// <summary>
    /// Found once in Awake; the reward handlers and ActiveRewardImage use it.
    /// </summary>
    CheckDailyBonuns refCheckDailyBonus;
    /// <summary>
    /// Indexed 0 to 6 for days 1 to 7; each button's child 0 is the collected marker and child 1
    /// holds the Text that shows the amount.
    /// </summary>
    public List<Button> RewardImages;
    /// <summary>
    /// Coin amount per day, in the same order as RewardImages.
    /// </summary>
    public List<int> RewardAmount;
    public GameObject CoinsEffect;
    public AudioClip CoinSound;

    void Start() {
    }

    void Awake()
    {
        refCheckDailyBonus = FindObjectOfType<CheckDailyBonuns>();
        if (refCheckDailyBonus != null)
        {
            int currentStatus = refCheckDailyBonus.CurrentGiftStatus();

            // Both RewardImages and RewardAmount must hold at least seven entries. Every button
            // starts disabled, and only ActiveRewardImage enables one again.
            for (int count = 0; count < 7; count++)
            {
                RewardImages[count].interactable = false;
                // With RewardAmount[2] = 50, day 3's label reads "X50".
                RewardImages[count].gameObject.transform.GetChild(1).transform.gameObject.GetComponent<Text>().text = "X" + RewardAmount[count];
                print("name is :" + RewardImages[count].gameObject.transform.GetChild(1).transform.gameObject.name);
            }

            if (currentStatus != 0)
            {

                // The gift status counts how many days are collected, so a status of 3 shows the
                // markers on days 1, 2 and 3 (indices 0 to 2).
                for (int count = 0; count < currentStatus; count++)
                {
                    RewardImages[count].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
                }
            }



        }

    }

    // Update is called once per frame
    void Update() {
        
    }
    public void ClosePress()
    {


        gameObject.SetActive(false);


    }

    /// <summary>
    /// The seven day handlers differ only in their index.
    /// </summary>
    public void RewardCollected_Day1()
    {
        // Indices 0 to 6 match the day numbers 1 to 7.
        refCheckDailyBonus.RewardCollected(RewardAmount[0]);
        RewardImages[0].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[0].interactable = false;

        ShowCoins_Effect_And_Sound(0);
    }


    public void RewardCollected_Day2()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[1]);
        RewardImages[1].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[1].interactable = false;

        ShowCoins_Effect_And_Sound(1);
    }
    public void RewardCollected_Day3()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[2]);
        RewardImages[2].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[2].interactable = false;
        ShowCoins_Effect_And_Sound(2);
    }
    public void RewardCollected_Day4()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[3]);
        RewardImages[3].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[3].interactable = false;
        ShowCoins_Effect_And_Sound(3);
    }
    public void RewardCollected_Day5()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[4]);
        RewardImages[4].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[4].interactable = false;
        ShowCoins_Effect_And_Sound(4);
    }
    public void RewardCollected_Day6()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[5]);
        RewardImages[5].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[5].interactable = false;
        ShowCoins_Effect_And_Sound(5);
    }
    public void RewardCollected_Day7()
    {
        refCheckDailyBonus.RewardCollected(RewardAmount[6]);
        RewardImages[6].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
        RewardImages[6].interactable = false;
        ShowCoins_Effect_And_Sound(6);
    }

    public void ShowCoins_Effect_And_Sound(int id)
    {
        // The effect is spawned at the panel's own position and then moved onto the day's button.
        GameObject _go = Instantiate(CoinsEffect, transform.position, Quaternion.identity) as GameObject;
        // Parenting the effect to the button makes it follow the button.
        _go.transform.parent = RewardImages[id].transform;
        _go.transform.position = RewardImages[id].transform.position;
        _go.transform.eulerAngles = new Vector3(0, -180, 0);
        // The clip plays at the main camera, so the scene must have a camera tagged MainCamera.
        AudioSource.PlayClipAtPoint(CoinSound, Camera.main.transform.position);









        print("particle has been shown");
        // The effect object is removed two seconds after it spawns.
        Destroy(_go, 2);

    }


    public void ActiveRewardImage()
    {
        // The status works as the index of the next day to unlock. A status of 3 (days 1 to 3
        // collected) enables RewardImages[3], which is day 4. A status of 7 would fall outside a
        // seven-entry list.
        int giftcollected = refCheckDailyBonus.CurrentGiftStatus();
        RewardImages[giftcollected].interactable = true;
    }
}
