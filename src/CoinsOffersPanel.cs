/*
 * Runs a coin offers panel with a free 50-coin basic pack on a one-hour cooldown and a rewarded
 * video that pays 100 coins. Button clicks go through BtnClicked into a coroutine that plays a
 * click sound and then branches on the button id. The cooldown start is saved in PlayerPrefs under
 * "NowDate" as a DateTime binary string. Every frame, Update reads that value back through
 * checkDay and checkTimeStatus to set the countdown text and the canCall flag. The video path ends
 * in showRewardPOP, which reads btn_Index to pick the payout. Closing the congrats panel after a
 * basic-pack claim restarts the cooldown.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CoinsOffersPanel : MonoBehaviour
{
    public DateTime CurrentTime;
    public DateTime PreviousTime;

    #region New Timer vars

    DateTime OldDate;
    DateTime currentDate;
    /// <summary>
    /// Time elapsed since the saved "NowDate" value; it stays at its zero default until checkDay
    /// runs with that key present.
    /// </summary>
    TimeSpan Difference;

    #endregion

    #region References

    public Text ref_timeRemaining;
    public Image videoBtn;
    public GameObject ref_congratesPanel;
    public GameObject ref_basicPackbtn;
    public GameObject ref_coinsParticles;
    public GameObject ref_MiniPanel;

    #endregion
    public AudioClip CoinSound;

    /// <summary>
    /// Id of the last button pressed; showRewardPOP uses it to pick the coin amount, and
    /// disableCongratsPanel uses it to decide whether to restart the cooldown.
    /// </summary>
    private int btn_Index;

    /// <summary>
    /// True when the basic pack may be claimed; it starts true, so the first claim works before any
    /// "NowDate" exists.
    /// </summary>
    private bool canCall = true;
    private bool canAllow = true;

    /// <summary>
    /// Runs on every enable, so the video button tint shows ad readiness each time the panel opens:
    /// white when a rewarded ad is ready, grey otherwise.
    /// </summary>
    private void OnEnable()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        if (isAdAvailable())
            videoBtn.color = Color.white;
        else
            videoBtn.color = Color.grey;


    }
    void Awake()
    {
        // Registers this panel with the shared GameController singleton so other code can reach
        // it.
        Singleton<GameController>.Instance.ref_coinsOfferPanel = this;
        
    }
    void Start()
    {

        checkDay();
    }

    void Update()
    {
        // Before the first claim there is no saved time, so the cooldown check is skipped and
        // canCall keeps its initial true.
        if (!PlayerPrefs.HasKey("NowDate"))
            return;

        checkTimeStatus();
    }

    public void BtnClicked(int btn_ID)
    {
        StartCoroutine(btnPressed(btn_ID));
    }

    /// <summary>
    /// Stores the id before the wait so that reward code called later in the coroutine sees it; the
    /// 0.1 s wait uses scaled time and does not resume while Time.timeScale is 0.
    /// </summary>
    IEnumerator btnPressed(int id)
    {
        btn_Index = id;

        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.PlayButtonClick();
        }

        yield return new WaitForSeconds(0.1f);

        switch (id)
        {
            case 0:
                // When the pack is on cooldown, the mini panel opens instead; checkTimeStatus
                // fills it with the remaining time.
                if (canCall)
                    showRewardPOP();
                else
                {
                    ref_MiniPanel.SetActive(true);
                }

                if (canCall)
                    canCall = false;
                break;

            case 1:
                WatchVideoo();
                break;

            case 2:
                showTapJOY();
                break;
        }
    }

    public void disableMe()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.PlayButtonClick();
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Grants coins by btn_Index: 0 gives 50 and 1 gives 100. If storeManager is null, no coins are
    /// added, but the particles and congrats panel still show.
    /// </summary>
    public void showRewardPOP()
    {
        AudioSource.PlayClipAtPoint(CoinSound, Camera.main.transform.position);
        if (btn_Index == 0)     // basic Pack
        {
            ref_congratesPanel.GetComponent<CongratsPanel>().ref_message.text = "You have been awarded with 50 coins.";
            if (Singleton<GameController>.Instance.storeManager != null)
            {
                Singleton<GameController>.Instance.storeManager.addCoins(50);

            }
        }
        else if (btn_Index == 1)    // advanced pack
        {
            ref_congratesPanel.GetComponent<CongratsPanel>().ref_message.text = "You have been awarded with 100 coins.";
            if (Singleton<GameController>.Instance.storeManager != null)
            {
                Singleton<GameController>.Instance.storeManager.addCoins(100);

            }
        }
        else if (btn_Index == 2)
        {
        }
        

        ref_coinsParticles.SetActive(true);
        ref_congratesPanel.SetActive(true);
    }

    public void disableCongratsPanel()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.PlayButtonClick();
        }
        // Only the basic pack (id 0) restarts the cooldown; closing the panel after a video reward
        // leaves the saved time unchanged.
        if (btn_Index == 0)
        {
            ref_coinsParticles.SetActive(false);
            ref_congratesPanel.SetActive(false);
            startTimer();
        }
        else
        {
            ref_coinsParticles.SetActive(false);
            ref_congratesPanel.SetActive(false);
        }
        ref_MiniPanel.SetActive(false);
    }

    /// <summary>
    /// Sets canCall to true, but the next Update finds the new "NowDate" and sets it back to false
    /// until an hour has passed.
    /// </summary>
    void startTimer()
    {
        canCall = true;
        updateTime();
    }

    void showPOPUP()
    {
        interactFalse();
    }

    public void updateTime()
    {
        // ToBinary keeps the DateTime kind, so checkDay can rebuild the exact local time with
        // FromBinary.
        PlayerPrefs.SetString("NowDate", DateTime.Now.ToBinary().ToString());
    }

    public void checkTimeStatus()
    {
        checkDay();

        // After one full hour, the pack becomes claimable and the button is made interactable
        // again.
        if (Difference.TotalHours >= 1)
        {
            ref_timeRemaining.text = "50 Coins";
            interactTrue();
        }
        else
        {
            // Under one hour, Minutes and Seconds are each 0–59, so the countdown never goes
            // negative; for example, 10 m 15 s elapsed shows "49m:44s".
            ref_timeRemaining.text = "Collect in \n" + (59 - Difference.Minutes) + "m:" + (59 - Difference.Seconds) + "s";
            if (ref_MiniPanel.GetComponent<MiniPanel>() != null)
            {
                ref_MiniPanel.GetComponent<MiniPanel>().ref_message.text = "Come back in " + (59 - Difference.Minutes) + "m:" + (59 - Difference.Seconds) + "s\nOR Watch Video to earn coins";
            }
            interactFalse();
        }
    }

    void interactTrue()
    {
        canCall = true;
        ref_basicPackbtn.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Only clears canCall and leaves the button interactable, so tapping it during the cooldown
    /// opens the mini panel.
    /// </summary>
    void interactFalse()
    {
        canCall = false;
    }

    public void checkDay()
    {
        if (!PlayerPrefs.HasKey("NowDate"))
            return;

        currentDate = DateTime.Now;
        // Convert.ToInt64 throws if the saved string is not a number; updateTime is what writes
        // the value in the expected format.
        long oldDateTemp = Convert.ToInt64(PlayerPrefs.GetString("NowDate"));
        OldDate = DateTime.FromBinary(oldDateTemp);

        Difference = currentDate.Subtract(OldDate);
    }

    public void showTapJOY()
    {
    }

    private bool isAdAvailable()
    {
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Returns without doing anything when no rewarded ad is ready; btn_Index stays 1, so a
    /// finished ad pays 100 coins.
    /// </summary>
    public void WatchVideoo()
    {
        if (!isAdAvailable())
            return;

        waatchVideo();
    }
    public void videoClickandComplete()
    {
        Time.timeScale = 1;
        showRewardPOP();
    }
    public void videoCompleteCB()
    {
        videoClickandComplete();
    }

    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideoZone", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        // Only Finished grants the reward, through videoCompleteCB; Skipped and Failed only log.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                videoCompleteCB();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    void waatchVideo()
    {
        ShowRewardedAd();
    }

}
