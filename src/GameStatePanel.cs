/*
 * Runs the lucky-level bonus on the game state panel. On Start it finds the first lucky level at
 * or above the selected level whose PlayerPrefs flag is still unset, and labels the bonus with it.
 * In the level-clear state it unlocks the bonus button when the selected level is that lucky
 * level. The reward popup grants one random item through StoreManager. Closing the popup stores
 * the claim and moves on to the next lucky level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameStatePanel : BaseUI {
    public GameObject ref_HandPointing;
    public AudioClip CoinSound;
    /// <summary>
    /// Expected in ascending order, because the search takes the first level that is at or above
    /// the selected level.
    /// </summary>
    public int[] luckyLevels;
    int selectedLevel;
    int levelStatus;
    int currentLuckyLevel;
    public Text ref_BonusText;
    public Text ref_bonusMsg;
    public Button ref_Bonus_btn;
    public GameObject ref_congratsPanel;
    public Image ref_Locker;
    public Image ref_inventory;
    public Sprite[] ref_inventorySprites;
    [HideInInspector]
    public StoreManager refStoreManager;

    private int luckyNo;
    private int luckyIndex;
    public bool isLevelClearState;

    void Awake()
    {

    }
    /// <summary>
    /// With luckyLevels {5, 10, 15} and level 7 selected, index 0 is skipped because 5 &lt; 7.
    /// Index 1 matches if "luckyLevelStatus1" is still 0. If nothing matches, luckyIndex stays 0
    /// and the label is left unchanged.
    /// </summary>
    void setLuckyLevelStatus()
    {
        selectedLevel = Singleton<GameController>.Instance.SelectedLevel;
        for (int count = 0; count < luckyLevels.Length; count++)
        {

            levelStatus = PlayerPrefs.GetInt("luckyLevelStatus" + count, 0);
            if (selectedLevel <= luckyLevels[count] && levelStatus == 0)
            {
                luckyIndex = count;
                currentLuckyLevel = luckyLevels[count];
                ref_BonusText.text = "on Levl:" + currentLuckyLevel;
                updateBonusStatus();
                return;
            }
        }
    }

    void updateBonusStatus()
    {
        // Outside the level-clear state the button and its hints are left as they are.
        if (!isLevelClearState) return;
        if (selectedLevel == luckyLevels[luckyIndex])
        {
            ref_Bonus_btn.interactable = true;
            if (ref_HandPointing != null)
            {
                ref_HandPointing.SetActive(true);
            }

            if (ref_Locker != null)
            {
                ref_Locker.enabled = false;
            }
        }
    }

    void Start()
    {
        // refStoreManager is looked up only after this call; showRewardPOP needs it.
        setLuckyLevelStatus();
        refStoreManager = FindObjectOfType<StoreManager>();

    }
    public void openStore()
    {
    }

    public void showRewardPOP()
    {
        AudioSource.PlayClipAtPoint(CoinSound, Camera.main.transform.position);

        // The integer overload excludes the upper bound, so luckyNo is 1, 2 or 3 and picks sprite
        // index 0, 1 or 2.
        luckyNo = Random.Range(1, 4);
        Debug.Log("HELLO " + luckyNo);
        ref_inventory.GetComponent<Image>().sprite = ref_inventorySprites[luckyNo - 1];
        if (luckyNo == 1)
        {
            ref_bonusMsg.text = "You have been awarded with 1 mediKit";
            refStoreManager.GiveMediPack(1);
        }
        else if (luckyNo == 2)
        {
            ref_bonusMsg.text = "You have been awarded with 1 missile";
            refStoreManager.GiveMissile(1);
        }
        else if (luckyNo == 3)
        {
            ref_bonusMsg.text = "You have been awarded with 1 air strike";
            refStoreManager.GiveAirStrike(1);
        }
        ref_congratsPanel.SetActive(true);
    }
    public void disableCongratsPanel()
    {
        // The claim is saved per lucky-level index, and setLuckyLevelStatus skips claimed indices
        // on the next load.
        PlayerPrefs.SetInt("luckyLevelStatus" + luckyIndex, 1);
        luckyIndex++;
        if (luckyIndex >= luckyLevels.Length)
        {
            // After the last lucky level is claimed, the index stays on the last entry instead of
            // running past the array.
            luckyIndex = luckyLevels.Length - 1;
        }
        currentLuckyLevel = luckyLevels[luckyIndex];
        ref_BonusText.text = "Clear Levl:" + currentLuckyLevel;
        ref_Bonus_btn.interactable = false;
        ref_congratsPanel.SetActive(false);

        if (ref_HandPointing != null)
        {
            ref_HandPointing.SetActive(false);
        }

        if (ref_Locker != null)
        {
            ref_Locker.enabled = true;
        }
    }
    void Update() {
    }




   
    public void bonusClick()
    {
        

        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.PlayButtonClick();
        }
        // Only shows the panel; the item is granted by showRewardPOP.
        ref_congratsPanel.SetActive(true);
    }
}
