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
        Assert.Equal(6, gc.getUnlockedLevels());
    }

    [Fact]
    public void StoreManagerAddsToEachBalance()
    {
        PlayerPrefs.SetInt("Cash", 50);
        Start("Menu");
        var store = Singleton<GameController>.Instance.storeManager;
        Assert.Same(Get<StoreManager>("StoreManager"), store);
        store.addCoins(100);
        store.GiveMediPack(1);
        store.GiveMediPack(2);
        store.GiveMissile(1);
        store.GiveAirStrike(4);
        Assert.Equal(150, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(3, PlayerPrefs.GetInt("MediPacks"));
        Assert.Equal(1, PlayerPrefs.GetInt("Missiles"));
        Assert.Equal(4, PlayerPrefs.GetInt("AirStrikes"));
    }

    [Fact]
    public void SoundControllerObeysEachSettingApart()
    {
        Constants.setMusic(1);
        Start("Menu");
        var sound = SoundController.instance;
        var audio = Get<AudioSource>("SoundController");
        Assert.False(audio.isPlaying);
        sound.PlayButtonClick();
        Assert.Equal("ButtonClick", audio.lastOneShot.name);
        Constants.setMusic(0);
        Constants.setSound(1);
        sound.PlayMainMenuMusic();
        Assert.True(audio.isPlaying);
        Assert.True(audio.loop);
    }
}
