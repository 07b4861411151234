using UnityEngine;

/// <summary>
/// Kept across scenes: the menu's shared references, the selected mission and level, and the
/// unlock state. PlayerPrefs "unlockedMissions" holds "MISSION_LEVEL", the furthest unlocked
/// mission and its furthest unlocked level.
/// </summary>
public class GameController : Singleton<GameController>
{
    public CoinsOffersPanel ref_coinsOfferPanel;
    public SoundController soundController;
    public StoreManager storeManager;
    public UIController ref_UIController;

    public int SelectedLevel;
    public int SelectedMission = 1;
    public bool IsLevelSelection;

    string[] unlockedStage()
    {
        return PlayerPrefs.GetString("unlockedMissions", "1_1").Split('_');
    }

    public int getUnlockedMissions()
    {
        return int.Parse(unlockedStage()[0]);
    }

    public int getUnlockedLevels()
    {
        return int.Parse(unlockedStage()[1]);
    }

    // Only clearing the furthest unlocked level of the furthest unlocked mission opens the next one.
    public void UnlockNextStage()
    {
        if (SelectedMission == getUnlockedMissions() && SelectedLevel == getUnlockedLevels())
        {
            PlayerPrefs.SetString("unlockedMissions", SelectedMission + "_" + (SelectedLevel + 1));
        }
    }
}
