/*
 * Runs the mission selection screen. Clicking an unlocked mission stores it in the shared
 * GameController and then opens the level screen, and the store button opens the cash panel. Awake
 * stores the latest instance in the static field.
 */
using UnityEngine;

public class MissionSelectionUI : MonoBehaviour
{
    public static MissionSelectionUI instance;

    public int Mission_No = 1;

    void Awake()
    {
        instance = this;
    }

    // A locked mission does nothing; an unlocked one is selected and the level screen opens.
    public void MissionClicked(int missionNo)
    {
        Singleton<GameController>.Instance.soundController.PlayButtonClick();
        // With "3_2" saved, 3 is the furthest unlocked mission, so a click on mission 4 is ignored
        // after its click sound has already played.
        if (missionNo > Singleton<GameController>.Instance.getUnlockedMissions())
        {
            return;
        }
        Mission_No = missionNo;
        Singleton<GameController>.Instance.SelectedMission = missionNo;
        FindObjectOfType<UIScreensHandler>().setScreen(2);
    }

    private void OnDisable()
    {
        UIScreensHandler UIscreens = FindObjectOfType<UIScreensHandler>();
        if (UIscreens != null)
        {
            UIscreens.MissionDisabled();
        }
    }

    public void OpenStore()
    {
        UIScreensHandler UIscreens = FindObjectOfType<UIScreensHandler>();
        if (UIscreens != null)
        {
            UIscreens.setScreen(6);
            UIscreens.OpenCashPanel("Mission");
        }
    }
}
