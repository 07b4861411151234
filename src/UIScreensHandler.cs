/*
 * Switches the active menu screen by index in allScreens, tracking the shown one in screenId.
 * Start plays menu music, shows a banner after 1.5 s, and fills the cash text and XP bar from
 * PlayerPrefs. Escape steps back along a fixed map of screens. Opening the cash store records
 * whether it came from Mission or Level, so Check_Status can return there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIScreensHandler : MonoBehaviour
{
    public List<GameObject> allScreens;

    /// <summary>
    /// This must match the screen that is active at the start, since setScreen hides
    /// allScreens[screenId] before switching.
    /// </summary>
    public int screenId;
    public int Score;
    float XP;
    bool IsLevel = false;
    bool IsMission = false;

    public GameObject InAppScreen,Objs_toShow;
        
    public Text Score_Txt;
    public Image XP_IMG;

    void Start()
    {
        Singleton<GameController>.Instance.soundController.PlayMainMenuMusic();
        Invoke("Show_Banner", 1.5f);
        Score_Txt.text = PlayerPrefs.GetInt("Cash").ToString();
        // fillAmount uses 0 to 1, so the stored Xp is read as a fraction.
        XP_IMG.fillAmount = PlayerPrefs.GetFloat("Xp");
    }
    private void OnEnable()
    {
        if(Singleton<GameController>.Instance.IsLevelSelection)
        {
            setScreen(2);
        }
    }
    void Show_Banner()
    {
        AllAds.instance.ShowBanner();
    }
    //Here screen ID is index of the canvas which is needed to be active 
    public void setScreen(int id)
    {
        //Old Screen to disable
        allScreens[screenId].SetActive(false);
        // Changing screenId between the two SetActive calls hides the old screen and shows the new
        // one.
        screenId = id;
        //New screen to show
        allScreens[screenId].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Singleton<GameController>.Instance.soundController.PlayButtonClick();
            // Objs_toShow is shown for every back press, and only screen 0 hides it again. Ids
            // such as 5 reach no case and keep the current screen.
            Objs_toShow.SetActive(true);
            switch (screenId)
            {
                case 0:
                    // Going back from screen 0 opens screen 4.
                    setScreen(4);
                    Objs_toShow.SetActive(false);
                    break;
                case 1:
                    setScreen(0);
                    break;
                case 2:
                    setScreen(1);
                    break;
                case 3:
                    setScreen(0);
                    break;
                case 4:
                    setScreen(0);
                    break;
                case 6:
                    setScreen(0);
                    break;
                case 7:
                    setScreen(0);
                    break;
            }
        }
    }
    //Mission/Level
    public void OpenCashPanel(string type)
    {
        // Screen 6 must carry a StoreUIController.
        allScreens[6].transform.gameObject.GetComponent<StoreUIController>().StoreClicked();
        print("name is : "+allScreens[6].transform.gameObject.name);
        // Any other string leaves both flags unchanged.
        if (type == "Mission")
        {
            IsMission = true;
            IsLevel = false;
        }
        else if(type == "Level")
        {
            IsLevel = true; IsMission = false;
        }
    }

    public void MissionDisabled()
    {
        IsMission = false;
    }
    public void LevelDisabled()
    {
        IsLevel = false;
    }
    public void Check_Status()
    {
        // Mission wins if both are set. With neither set, the screen stays as it is.
        if(IsMission)
        {
            setScreen(1);
        }
        else if(IsLevel)
        {
            setScreen(2);
        }
    }

    public void ActiveInAppScreen(bool isinapp)
    {
        // Child 1 is shown for in-app and child 2 otherwise. Neither is hidden here, so the panel
        // needs at least three children.
        InAppScreen.SetActive(true);
        if (isinapp)
            InAppScreen.transform.GetChild(1).transform.gameObject.SetActive(true);
        else
            InAppScreen.transform.GetChild(2).transform.gameObject.SetActive(true);

    }
    public void Call_Inapp_RA()
    {
        IntegrationManager.Instance.PurchaseNonConsumable("remove_ads");
    }
    public void Call_Inapp_UL()
    {
        IntegrationManager.Instance.PurchaseConsumable("unlock_levels");
    }
}
