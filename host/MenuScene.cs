// Scene 0, "Menu": the main menu, missions, levels, store, rate-us, more games and daily bonus,
// every button wired to the handler that its name says.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class MenuScene
{
    public static void Build()
    {
        var cam = Obj("Main Camera", null, 0, 1, -10);
        cam.tag = "MainCamera";
        cam.Add<Camera>();
        Services();

        var canvas = UI("Canvas", null);
        canvas.Add<UIController>();
        var ui = canvas.Add<UIScreensHandler>();
        Transform c = canvas.transform;
        var top = UI("TopBar", c);
        // TopBar is the Objs_toShow of both UIScreensHandler and LevelSelectionUI.
        ui.Objs_toShow = top;
        ui.Score_Txt = Txt("Cash", top.transform);
        ui.XP_IMG = Img("XP", top.transform);

        var main = UI("MainMenu", c);
        var missions = UI("Missions", c, false);
        var levels = UI("Levels", c, false);
        var rate = UI("RateUs", c, false);
        var exit = UI("Exit", c, false);
        var loading = UI("Loading", c, false);
        var store = UI("Store", c, false);
        var more = UI("MoreGames", c, false);
        // The list order fixes the setScreen indices: 0 MainMenu, 1 Missions, 2 Levels, 3 RateUs,
        // 4 Exit, 5 Loading, 6 Store, 7 MoreGames; the buttons below pass these numbers.
        ui.allScreens = new List<GameObject> { main, missions, levels, rate, exit, loading, store, more };
        Btn("Play", main.transform, () => ui.setScreen(1));
        Btn("Rate", main.transform, () => ui.setScreen(3));
        Btn("OpenStore", main.transform, () => ui.setScreen(6));
        Btn("OpenMoreGames", main.transform, () => ui.setScreen(7));
        Btn("ExitGame", main.transform, () => ui.setScreen(4));
        Btn("ExitNo", exit.transform, () => ui.setScreen(0));

        var ms = missions.Add<MissionSelectionUI>();
        Btn("Mission1", missions.transform, () => ms.MissionClicked(1));
        Btn("Mission2", missions.transform, () => ms.MissionClicked(2));
        // The mission and level screens each open the store through their own OpenStore, not
        // through setScreen.
        Btn("MissionStore", missions.transform, ms.OpenStore);
        Btn("MissionBack", missions.transform, () => ui.setScreen(0));

        var ls = levels.Add<LevelSelectionUI>();
        // Each closure captures its own n = i + 1, so Level3 calls LevelClicked(3); stagesArray
        // keeps the Lock images rather than the buttons, and each Selected image starts inactive.
        ls.stagesArray = Many(15, i =>
        {
            int n = i + 1;
            var level = Btn("Level" + n, levels.transform, () => ls.LevelClicked(n)).transform;
            Img("Selected", level, false);
            return Img("Lock", level).gameObject;
        });
        ls.RewardPanel = UI("RewardPanel", levels.transform, false);
        ls.RewardText = Txt("Reward", ls.RewardPanel.transform);
        ls.ShipsText = Txt("GuardsToKill", ls.RewardPanel.transform);
        ls.HeliText = Txt("Helis", ls.RewardPanel.transform);
        ls.coins = Txt("Coins", levels.transform);
        // Level n rewards n × 100, from 100 for level 1 up to 1500 for level 15.
        ls.LevelsReward = Enumerable.Range(1, 15).Select(n => n * 100).ToList();
        ls.Objs_toShow = top;
        ls.LevelUp = UI("LevelUp", levels.transform, false);
        ls.LevelFail = UI("LevelFail", levels.transform, false);
        Btn("Start", levels.transform, ls.startClicked);
        Btn("Back", levels.transform, ls.BackClicked);
        Btn("LevelStore", levels.transform, ls.OpenStore);

        var rateUs = rate.Add<RateUsUiController>();
        Btn("RateNow", rate.transform, rateUs.RatePress);
        Btn("RateClose", rate.transform, rateUs.ClosePress);

        Txt("LoadingText", loading.transform, "Loading...");

        BuildStore(store, ui);
        BuildMoreGames(more);
        BuildDailyBonus(c);
    }

    static void BuildStore(GameObject store, UIScreensHandler ui)
    {
        store.Add<StoreUIController>();
        Transform s = store.transform;
        var offers = UI("CoinsOffers", s).Add<CoinsOffersPanel>();
        Transform o = offers.transform;
        offers.CoinSound = Clip("CoinSound");
        offers.ref_timeRemaining = Txt("TimeRemaining", o, "50 Coins");
        // BtnClicked takes 0 for the basic pack and 1 for the video button; videoBtn keeps the
        // button's Image rather than the Button.
        offers.ref_basicPackbtn = Btn("BasicPack", o, () => offers.BtnClicked(0)).gameObject;
        offers.videoBtn = Btn("VideoBtn", o, () => offers.BtnClicked(1)).GetComponent<Image>();
        Btn("CloseOffers", o, offers.disableMe);
        var congrats = UI("Congrats", o, false).Add<CongratsPanel>();
        congrats.ref_Title = Txt("CongratsTitle", congrats.transform, "Congratulations");
        congrats.ref_message = Txt("CongratsMessage", congrats.transform);
        // The congrats OK button is wired to the offers panel, which holds the congrats panel in
        // ref_congratesPanel.
        Btn("CongratsOk", congrats.transform, offers.disableCongratsPanel);
        offers.ref_congratesPanel = congrats.gameObject;
        offers.ref_coinsParticles = UI("CoinsParticles", o, false);
        // The coin particles start playing while their object is still inactive.
        offers.ref_coinsParticles.Add<ParticleSystem>().Play();
        var mini = UI("MiniPanel", o, false).Add<MiniPanel>();
        mini.ref_Title = Txt("MiniTitle", mini.transform, "Wait");
        mini.ref_message = Txt("MiniMessage", mini.transform);
        Btn("MiniPanelClose", mini.transform, mini.DisableMe);
        offers.ref_MiniPanel = mini.gameObject;

        var inApp = UI("InAppScreen", s, false);
        ui.InAppScreen = inApp;
        Txt("InAppTitle", inApp.transform, "Offers");
        for (int i = 1; i <= 2; i++)
        {
            // Two InAppInfo panels, each starting inactive with its own Close button.
            var info = UI("InAppInfo" + i, inApp.transform, false).Add<InAppInfo>();
            Btn("InAppInfo" + i + "Close", info.transform, info.Close);
        }
        // RemoveAdsInfo passes true and UnlockLevelsInfo passes false to ActiveInAppScreen.
        Btn("RemoveAdsInfo", s, () => ui.ActiveInAppScreen(true));
        Btn("UnlockLevelsInfo", s, () => ui.ActiveInAppScreen(false));
        Btn("BuyRemoveAds", s, ui.Call_Inapp_RA);
        Btn("BuyUnlockLevels", s, ui.Call_Inapp_UL);
        var noVideo = UI("NoVideo", s, false).Add<NoVideoPanel>();
        Btn("NoVideoClose", noVideo.transform, noVideo.ClosePanel);
        Btn("StoreBack", s, ui.Check_Status);
    }

    static void BuildMoreGames(GameObject more)
    {
        var la = more.Add<LoadAssets>();
        // Three URL slots, all null.
        la.URL = new string[3];
        la.Panel = (RectTransform)UI("GamesPanel", more.transform).transform;
        la.Panel.sizeDelta = new Vector2(600, 300);
        la.Cell = (RectTransform)UI("Cell", more.transform).transform;
        la.Cell.sizeDelta = new Vector2(200, 200);
        la.Feature = Btn("Featured", more.transform, la.OnFeatureClick).GetComponent<Image>();
        // The item template is built with no parent before it becomes a prefab, so it does not
        // start out inside the games panel.
        la.ItemPrefeb = Engine.Prefab(Btn("GameItem", null, null).gameObject);
    }

    static void BuildDailyBonus(Transform c)
    {
        // The DailyBonus panel is created inactive under the canvas and handed to the checker in
        // one step.
        Obj("DailyBonusChecker").Add<CheckDailyBonuns>().DailyBonus = UI("DailyBonus", c, false);
        // Fetched back by name, which relies on the first object named DailyBonus being the panel
        // just made.
        var daily = Engine.FindAll("DailyBonus")[0].Add<DailyBonusUiController>();
        // RewardAmount[i] is the reward for day i + 1, from 50 on day 1 up to 500 on day 7.
        daily.RewardAmount = new List<int> { 50, 100, 150, 200, 250, 300, 500 };
        daily.CoinSound = Clip("CoinSound");
        var effect = Obj("CoinsEffect");
        effect.Add<ParticleSystem>().Play();
        daily.CoinsEffect = Engine.Prefab(effect);
        System.Action[] collect = { daily.RewardCollected_Day1, daily.RewardCollected_Day2, daily.RewardCollected_Day3,
            daily.RewardCollected_Day4, daily.RewardCollected_Day5, daily.RewardCollected_Day6, daily.RewardCollected_Day7 };
        // RewardImages keeps the seven day buttons in day order; each has an inactive Collected
        // image and an Amount text.
        daily.RewardImages = Many(7, i =>
        {
            // collect[i] handles the button for day i + 1; each System.Action is wrapped in a new
            // UnityAction because C# does not convert one delegate type to another.
            var day = Btn("Day" + (i + 1), daily.transform, new UnityEngine.Events.UnityAction(collect[i]));
            Img("Collected", day.transform, false);
            Txt("Amount", day.transform);
            return day;
        }).ToList();
        Btn("DailyBonusClose", daily.transform, daily.ClosePress);
    }
}
