/*
 * Drives the Menu scene through the shared GameTest harness. Each test seeds PlayerPrefs,
 * Constants or the environment, then calls Start to load the scene. It then feeds Run commands
 * such as press, key, wait, send and ads, and checks active objects, UI components, PlayerPrefs
 * and the text Run returns. PlayerPrefs written during one Start are still there after a later
 * Start in the same test, so several tests restart the menu to check what was saved.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Uses activeInHierarchy rather than activeSelf, so an object counts as hidden when it or any
    /// of its parents is inactive.
    /// </summary>
    static bool Active(string name) { return Find(name).activeInHierarchy; }

    [Fact]
    public void MenuStartShowsCashXpMusicAndBannerLater()
    {
        // Both prefs are set before Start so the menu reads them on load; 750 and 0.4 must appear
        // unchanged in the Cash text and the XP fill.
        PlayerPrefs.SetInt("Cash", 750);
        PlayerPrefs.SetFloat("Xp", 0.4f);
        Start("Menu");
        Assert.Equal("750", Get<Text>("Cash").text);
        Assert.Equal(0.4f, Get<Image>("XP").fillAmount);
        var music = Get<AudioSource>("SoundController");
        Assert.True(music.isPlaying);
        Assert.Equal("MainMenuMusic", music.clip.name);
        // Waits add up, so the banner must appear after 1.4 seconds but no later than 1.6 seconds
        // after start.
        Assert.DoesNotContain("Banner shown", Run("wait 1.4"));
        Assert.Contains("Banner shown", Run("wait 0.2"));
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void EscapeGoesBackOneScreen()
    {
        Start("Menu");
        Run("press Play");
        Assert.True(Active("Missions"));
        Assert.False(Active("MainMenu"));
        Run("key Escape");
        Assert.True(Active("MainMenu"));
        // From MainMenu, Escape opens the Exit panel and hides the TopBar instead of leaving the
        // menu.
        Run("key Escape");
        Assert.True(Active("Exit"));
        Assert.False(Active("TopBar"));
        // Escape closes Exit; then, from the levels of Mission1, Escape goes back to Missions and
        // brings the TopBar back.
        Run("key Escape", "press Play", "press Mission1", "key Escape");
        Assert.True(Active("Missions"));
        Assert.True(Active("TopBar"));
        // Screens are set straight on the Canvas. After setScreen 5, Escape leaves Loading
        // showing. After setScreen 7, Escape returns to MainMenu and hides MoreGames.
        Run("send Canvas setScreen 5", "key Escape");
        Assert.True(Active("Loading"));
        Run("send Canvas setScreen 7", "key Escape");
        Assert.True(Active("MainMenu"));
        Assert.False(Active("MoreGames"));
    }

    [Fact]
    public void OnlyAnUnlockedMissionOpensTheLevels()
    {
        Start("Menu");
        // With no unlockedMissions pref only mission 1 opens, so pressing Mission2 leaves Levels
        // hidden.
        Run("press Play", "press Mission2");
        Assert.False(Active("Levels"));
        Run("press Mission1");
        Assert.True(Active("Levels"));
        Assert.Equal(1, Singleton<GameController>.Instance.SelectedMission);

        // The pref holds mission and level joined by an underscore. 2_1 opens mission 2, which
        // then sets both SelectedMission and Mission_No to 2.
        PlayerPrefs.SetString("unlockedMissions", "2_1");
        Start("Menu");
        Run("press Play", "press Mission2");
        Assert.True(Active("Levels"));
        Assert.Equal(2, Singleton<GameController>.Instance.SelectedMission);
        Assert.Equal(2, MissionSelectionUI.instance.Mission_No);
    }

    [Fact]
    public void LevelsFollowTheUnlockedLevelAndStartLoadsGameplay()
    {
        PlayerPrefs.SetString("unlockedMissions", "1_3");
        Start("Menu");
        Run("press Play", "press Mission1", "wait 0.1");
        // 1_3 makes level 3 of mission 1 the highest open level: Lock#3 is hidden and Lock#4 is
        // still shown.
        Assert.False(Active("Lock#3"));
        Assert.True(Active("Lock#4"));
        // Level5 is past the unlocked level, so pressing it neither shows the reward panel nor
        // marks the level selected.
        Run("press Level5");
        Assert.False(Active("RewardPanel"));
        Assert.False(Active("Selected#5"));
        // Picking an open level marks it, shows its reward and guard count, and stores the level
        // number in the Level pref.
        Run("press Level3");
        Assert.True(Active("Selected#3"));
        Assert.Equal("300", Get<Text>("Reward").text);
        Assert.Equal("GUARDS TO KILL : 7", Get<Text>("GuardsToKill").text);
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Run("press Back");
        Assert.False(Active("Selected#3"));
        Assert.False(Active("RewardPanel"));
        Assert.True(Active("Missions"));
        // Start hides the banner, logs the screen and ad events and shows Loading. The scene at
        // build index 1 is loaded only after a further wait.
        string log = Run("press Mission1", "press Level2", "press Start");
        Assert.True(Active("Loading"));
        Assert.Contains("Banner hidden", log);
        Assert.Contains("screen GamePlay_Started", log);
        Assert.Contains("play ad 1", log);
        Run("wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void AnEarlierMissionHasEveryLevelOpenAndMissionTwoAsksElevenGuards()
    {
        PlayerPrefs.SetString("unlockedMissions", "2_4");
        Start("Menu");
        // Because mission 2 is unlocked, every level of mission 1 is open, up to Lock#15.
        Run("press Play", "press Mission1", "wait 0.1");
        Assert.False(Active("Lock#15"));
        Run("press Back", "press Mission2", "press Level1");
        // The mission 2 guard text has two spaces after the colon, unlike mission 1, and the
        // assertion matches it exactly.
        Assert.Equal("GUARDS TO KILL :  11", Get<Text>("GuardsToKill").text);
    }

    [Fact]
    public void StoreReturnsWhereItCameFromAndBillingRefuses()
    {
        Start("Menu");
        Run("press Play", "press MissionStore");
        Assert.True(Active("Store"));
        // Opening the store plays the ButtonClick sound as a one-shot.
        Assert.Equal("ButtonClick", Get<AudioSource>("SoundController").lastOneShot.name);
        Run("press StoreBack");
        Assert.True(Active("Missions"));
        // Back from the store returns to the screen that opened it: Missions in the first case,
        // Levels here.
        Run("press Mission1", "press LevelStore", "press StoreBack");
        Assert.True(Active("Levels"));
        // The two info panels replace each other, so only one is active at a time.
        Run("press LevelStore", "press RemoveAdsInfo");
        Assert.True(Active("InAppInfo1"));
        Assert.False(Active("InAppInfo2"));
        Run("press UnlockLevelsInfo");
        Assert.True(Active("InAppInfo2"));
        // Both purchases are refused as unpaid. unlockedMissions stays at 1_1 or is absent, since
        // 1_1 is also the read default, and All_Levels is never written.
        string log = Run("press BuyRemoveAds", "press BuyUnlockLevels");
        Assert.Contains("purchase remove_ads refused: unpaid", log);
        Assert.Contains("purchase unlock_levels refused: unpaid", log);
        Assert.Equal("1_1", PlayerPrefs.GetString("unlockedMissions", "1_1"));
        Assert.False(PlayerPrefs.HasKey("All_Levels"));
    }

    [Fact]
    public void DailyBonusPaysOneDayADayAndWrapsAfterSeven()
    {
        Start("Menu");
        // The daily bonus panel opens between 0.9 and 1.1 seconds after start.
        Run("wait 0.9");
        Assert.False(Active("DailyBonus"));
        Run("wait 0.2");
        Assert.True(Active("DailyBonus"));
        Assert.Equal("X50", Get<Text>("Amount#1").text);
        // On a first login only day 1 can be claimed. It pays 50, marks day 1 collected and
        // disables the button.
        Assert.True(Get<Button>("Day1").interactable);
        Assert.False(Get<Button>("Day2").interactable);
        Run("press Day1");
        Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
        Assert.True(Active("Collected#1"));
        Assert.False(Get<Button>("Day1").interactable);

        // A restart on the same day shows no bonus panel, and the Cash text comes from the saved
        // 50.
        Start("Menu");
        Run("wait 2");
        Assert.False(Active("DailyBonus"));
        Assert.Equal("50", Get<Text>("Cash").text);

        // LoginDayTime moved back 25 hours makes day 2 claimable while day 1 keeps its collected
        // mark. Day 2 pays 100, so cash goes from 50 to 150.
        PlayerPrefs.SetString("LoginDayTime", DateTime.Now.AddHours(-25).ToString());
        Start("Menu");
        Run("wait 1.1");
        Assert.True(Get<Button>("Day2").interactable);
        Assert.True(Find("Collected#1").activeSelf);
        Run("press Day2");
        Assert.Equal(150, PlayerPrefs.GetInt("Cash"));

        // With six gifts collected and the last login two days back, day 7 can be claimed. It pays
        // 500 (650 minus 150) and resets CurrentGiftCollected to 0 so the cycle restarts.
        PlayerPrefs.SetInt("CurrentGiftCollected", 6);
        PlayerPrefs.SetString("LoginDayTime", DateTime.Now.AddDays(-2).ToString());
        Start("Menu");
        Run("wait 1.1", "press Day7");
        Assert.Equal(650, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentGiftCollected"));
    }

    [Fact]
    public void CoinOffersPayOnceThenCountDownAndTheVideoPays()
    {
        Start("Menu");
        // The basic pack pays 50 coins once and reports the amount in the congrats message.
        Run("press OpenStore", "press BasicPack", "wait 0.2");
        Assert.Equal("You have been awarded with 50 coins.", Get<Text>("CongratsMessage").text);
        Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
        Run("press CongratsOk", "wait 0.1");
        Assert.False(Active("Congrats"));
        Assert.StartsWith("Collect in", Get<Text>("TimeRemaining").text);
        // While the countdown runs, pressing the pack opens MiniPanel and pays nothing.
        Run("press BasicPack", "wait 0.2");
        Assert.True(Active("MiniPanel"));
        Assert.StartsWith("Come back in", Get<Text>("MiniMessage").text);
        Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
        // A watched video pays 100, raising cash from 50 to 150.
        Run("press VideoBtn", "wait 0.2");
        Assert.Equal(150, PlayerPrefs.GetInt("Cash"));
        Run("press CloseOffers");
        Assert.False(Active("CoinsOffers"));

        Start("Menu");
        // With ads off the video button is grey and pressing it pays nothing; cash stays at the
        // 150 saved before the restart.
        Run("ads off", "press OpenStore");
        Assert.Equal(Color.grey, Get<Image>("VideoBtn").color);
        Run("press VideoBtn", "wait 0.2");
        Assert.Equal(150, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void BasicPackComesBackAfterAnHour()
    {
        // NowDate holds DateTime.ToBinary as text. 61 minutes back is past the one-hour wait, so
        // the pack shows its label again and pays.
        PlayerPrefs.SetString("NowDate", DateTime.Now.AddMinutes(-61).ToBinary().ToString());
        Start("Menu");
        Run("press OpenStore", "wait 0.1");
        Assert.Equal("50 Coins", Get<Text>("TimeRemaining").text);
        Run("press BasicPack", "wait 0.2");
        Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void MoreGamesListsTheWebListAndOpensTheStoreLink()
    {
        Start("Menu");
        // The list is loaded from WWW_ROOT. Each entry gets its own image, and pressing an entry
        // logs OpenURL with that entry's store link.
        Run("press OpenMoreGames", "wait 0.1");
        Assert.Equal("game3.png", Get<Image>("3").sprite.name);
        Assert.Equal("featured.png", Get<Image>("Featured").sprite.name);
        Assert.Contains("OpenURL: https://store.example/apps/details?id=com.example.game2", Run("press 2"));
        Assert.Contains("id=com.example.featured", Run("press Featured"));

        // Without WWW_ROOT the load logs an ERROR line and no entry objects are created.
        Environment.SetEnvironmentVariable("WWW_ROOT", null);
        Start("Menu");
        string log = Run("press OpenMoreGames", "wait 0.1");
        Assert.Contains("ERROR: ", log);
        Assert.Empty(Engine.FindAll("1"));
    }

    [Fact]
    public void RateOpensTheStorePageAndCloseHides()
    {
        Start("Menu");
        Run("press Rate");
        // Rating opens the store page, records HasRate and closes the panel; RateClose closes it
        // without rating.
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.game", Run("press RateNow"));
        Assert.True(PlayerPrefs.HasKey("HasRate"));
        Assert.False(Active("RateUs"));
        Run("press Rate", "press RateClose");
        Assert.False(Active("RateUs"));
    }

    [Fact]
    public void SmallPanelsClose()
    {
        Start("Menu");
        Run("press OpenStore", "press RemoveAdsInfo", "press InAppInfo1Close");
        Assert.False(Active("InAppInfo1"));
        // NoVideo and MiniPanel are switched on directly, so only their close buttons are
        // exercised.
        Find("NoVideo").SetActive(true);
        Run("press NoVideoClose");
        Assert.False(Active("NoVideo"));
        Find("MiniPanel").SetActive(true);
        Run("press MiniPanelClose");
        Assert.False(Active("MiniPanel"));
    }

    [Fact]
    public void SoundAndMusicSettingsSilenceTheGame()
    {
        // A value of 1 turns sound and music off: Escape plays no click and the menu music does
        // not start.
        Constants.setSound(1);
        Constants.setMusic(1);
        Start("Menu");
        var audio = Get<AudioSource>("SoundController");
        Run("key Escape");
        Assert.False(audio.isPlaying);
        Assert.Null(audio.lastOneShot);
        // Turning sound back on takes effect without a restart; music is checked after a restart,
        // where the track loops.
        Constants.setSound(0);
        Run("key Escape");
        Assert.Equal("ButtonClick", audio.lastOneShot.name);
        Constants.setMusic(0);
        Start("Menu");
        Assert.True(Get<AudioSource>("SoundController").loop);
    }
}
