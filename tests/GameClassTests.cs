/*
 * Checks that UnlockNextStage advances the "unlockedMissions" pref, stored as mission_level, only
 * when the selected mission and level are the furthest ones unlocked.
 */
using UnityEngine;
using Xunit;

// The rules held by the game classes that the first commit lacked.
public class GameClassTests : GameTest
{
    [Fact]
    public void OnlyTheFurthestStageUnlocksTheNext()
    {
        Start("Menu");
        var gc = Singleton<GameController>.Instance;
        Assert.Equal(1, gc.getUnlockedMissions());
        Assert.Equal(1, gc.getUnlockedLevels());
        gc.SelectedLevel = 1;
        gc.UnlockNextStage();
        Assert.Equal("1_2", PlayerPrefs.GetString("unlockedMissions"));
        gc.UnlockNextStage();
        Assert.Equal("1_2", PlayerPrefs.GetString("unlockedMissions"));
        PlayerPrefs.SetString("unlockedMissions", "2_5");
        gc.SelectedLevel = 5;
        gc.UnlockNextStage();
        Assert.Equal("2_5", PlayerPrefs.GetString("unlockedMissions"));
        gc.SelectedMission = 2;
        gc.UnlockNextStage();
        // Level 5 of mission 2 is the furthest stage here, so unlocking raises the unlocked levels
        // from 5 to 6.
        Assert.Equal(6, gc.getUnlockedLevels());
    }
}
