/*
 * Runs a level-selection screen. It works out how many levels can be picked from GameController's
 * mission and level progress, then shows or hides each stagesArray object by index. A level click
 * records the choice, highlights the slot and fills the reward panel. startClicked then loads the
 * Gameplay scene, BackClicked clears every highlight, and OnDisable tells UIScreensHandler that
 * the screen closed. Start always computes the unlocked count, but OnEnable recomputes it only
 * when the All_Levels preference equals "Open".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelSelectionUI : MonoBehaviour
{
	/// <summary>
	/// Set only by the first Start that finds it null and never cleared here.
	/// </summary>
	public static LevelSelectionUI Instance ;

	public GameObject[] stagesArray;
	public Text coins;
	public Text RewardText;
    public Text ShipsText;
    public Text HeliText;
	private int currentCoins;
    public List<int> LevelsReward;
    public GameObject RewardPanel;
    public GameObject Objs_toShow;
    public GameObject LevelUp;
    public GameObject LevelFail;
   
    /// <summary>
    /// Starts at 1, so only level 1 is selectable until Start or OnEnable overwrite it.
    /// </summary>
    private int unlockedLevels = 1;
    /// <summary>
    /// Guard kill target per level, read at level number minus one, and used only when the mission
    /// number is 1.
    /// </summary>
    public int[] Kills = new int[] { 3, 5, 7, 9, 11, 11, 11, 11, 11, 11, 11, 11, 11, 11, 11 };

    public List<int> ShipsInLevel;
    public List<int> HeliInLevel;


	private void Start ()
	{
		

		if (Instance == null) {

			Instance = this;
				
		}

        Time.timeScale = 1;

        // A mission below the unlocked mission count gets 100, which opens every level; otherwise
        // the saved level progress applies.
        if (Singleton<GameController>.Instance.SelectedMission < Singleton<GameController>.Instance.getUnlockedMissions())
        {
            unlockedLevels = 100;
        }
        else
        {
            unlockedLevels = Singleton<GameController>.Instance.getUnlockedLevels();
        }


        Debug.Log(unlockedLevels);

		StartCoroutine (InstantiateStages ());
       
	}

	private void OnEnable ()
	{ 

		// Without this flag, OnEnable keeps the earlier count and the current stage states.
		if (PlayerPrefs.GetString ("All_Levels") == "Open") {
            if (Singleton<GameController>.Instance.SelectedMission < Singleton<GameController>.Instance.getUnlockedMissions())
            {
                unlockedLevels = 100;
            }
            else
            {
                unlockedLevels = Singleton<GameController>.Instance.getUnlockedLevels();
            }
            StartCoroutine (InstantiateStages ());;
		}
	
	}

    private void OnDisable()
    {
        UIScreensHandler UIscreens = FindObjectOfType<UIScreensHandler>();
        if (UIscreens != null)
        {
            UIscreens.LevelDisabled();
        }
     }

    public IEnumerator InstantiateStages ()
	{
		

		Debug.Log ("unlocked stages " + unlockedLevels);
		// With unlockedLevels 3 and five stages, indices 0 to 2 are deactivated and indices 3 and
		// 4 are activated.
		for (int i = 0; i < stagesArray.Length; i++) {
            
            if (i < unlockedLevels) {
				stagesArray [i].SetActive (false);	
			} else {
                
				stagesArray [i].SetActive (true);
			}	
			
		}
		
		// The wait runs after all toggling, so nothing happens later in the coroutine.
		yield return new WaitForSeconds (0.2f);
	

	}


	public void LevelClicked (int lvlNumb)
	{
       
            // Saved before the unlock check, so a locked level number is still stored even though
            // the click is ignored.
            PlayerPrefs.SetInt("Level", lvlNumb);

            
        

        Debug.Log (lvlNumb);
		
		
		Debug.Log ("unlockedStages " + unlockedLevels);

		
		// Level numbers start at 1, so clicking level 4 with 3 unlocked returns here.
		if (lvlNumb > unlockedLevels) {
			return;
		}
		
	
		
		

		Singleton<GameController>.Instance.SelectedLevel = lvlNumb;
		
		// Child 0 of each stage's parent is hidden first, so after the next line only the chosen
		// level's child 0 is active.
		for (int i = 0; i < stagesArray.Length; i++) {
			
			stagesArray [i].gameObject.transform.parent.transform.GetChild (0).transform.gameObject.SetActive (false);
			
		}

		
		stagesArray [lvlNumb - 1].gameObject.transform.parent.transform.GetChild (0).transform.gameObject.SetActive (true);
        RewardPanel.SetActive(true);

        // LevelsReward is read at lvlNumb minus 1, so it needs an entry for every selectable
        // level.
        RewardText.text = "" + LevelsReward[lvlNumb-1];


        // MissionSelectionUI.instance must already exist when a level is clicked.
        if (MissionSelectionUI.instance.Mission_No > 1)
        {
            ShipsText.text = "GUARDS TO KILL :  11";
        }
        else
        {
            ShipsText.text = "GUARDS TO KILL : " + Kills[lvlNumb - 1];
        }
    }


    public void startClicked()
    {
        Singleton<GameController>.Instance.soundController.PlayButtonClick();


        FindObjectOfType<UIScreensHandler>().setScreen(5);
        Application.LoadLevel("Gameplay");
        Resources.UnloadUnusedAssets();
        IntegrationManager.Instance.LogScreen("GamePlay_Started");
        Objs_toShow.SetActive(false);
        IntegrationManager.Instance.OnPlayAd(1);
        AllAds.instance.HideBanner();
    }
    public void BackClicked()
    {
        Singleton<GameController>.Instance.soundController.PlayButtonClick();

        FindObjectOfType<UIScreensHandler>().setScreen(1);
        int SelectedLevel_Tem = Singleton<GameController>.Instance.SelectedLevel;
        
        RewardPanel.SetActive(false);
        // A SelectedLevel of 0 means no level was picked, and indexing with it would give minus 1.
        if (SelectedLevel_Tem != 0)
        {
            stagesArray[Singleton<GameController>.Instance.SelectedLevel - 1].gameObject.transform.parent.transform.GetChild(0).transform.gameObject.SetActive(false);

            for (int i = 0; i < stagesArray.Length; i++)
            {

                stagesArray[i].gameObject.transform.parent.transform.GetChild(0).transform.gameObject.SetActive(false);

            }
        }



    }
    public void OpenStore()
    {

        UIScreensHandler UIscreens = FindObjectOfType<UIScreensHandler>();
        if (UIscreens != null)
        {
          
            UIscreens.setScreen(6);
            // Switches to screen 6 first, and does nothing when no UIScreensHandler is found.
            UIscreens.OpenCashPanel("Level");
        }
    }
    public void OpenLevelCompletepanel()
    {
        LevelUp.SetActive(true);
        
    }
}
