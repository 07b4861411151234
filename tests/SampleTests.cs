/*
 * Drives the Sample scene through the GameTest harness. Clicks at screen points hit GUI buttons
 * that spawn blood effects at fixed heights, and waits let those effects remove themselves. Mouse
 * commands reach scene objects by name to toggle the camera orbit and the background. Other tests
 * check where the Bord objects sit relative to the camera, a numbered list that rebuilds when
 * re-enabled, a connect button answered by a play service, and a Singleton helper that survives a
 * scene reload.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SampleTests : GameTest
{
    // Each GUI button's click point, the effect its tooltip names and the height it spawns at.
    static readonly (int x, int y, string name, float height)[] Buttons =
    {
        (15, 45, "Blood_Explosion", 1.1f), (45, 45, "Blood_FallDown", 2.1f), (75, 45, "Blood_Myst_Cone", 1.5f),
        (105, 45, "Blood_Myst_Sphere", 1.5f), (135, 45, "Blood_Object", 0f), (165, 45, "Blood_Splash_Cone", 1.5f),
        (195, 45, "Blood_Splash_Sphere", 1.5f), (15, 75, "Blood_Splash01", 1.5f), (45, 75, "Blood_Splash02", 1.5f),
        (75, 75, "Blood_Splash03", 1.5f), (105, 75, "Blood_Splash04", 0.5f),
    };

    /// <summary>
    /// True while any live object has this name; used to see whether an effect has destroyed itself
    /// yet.
    /// </summary>
    static bool Alive(string name) { return Engine.FindAll(name).Count > 0; }
    /// <summary>
    /// Names of Content's direct children, in sibling order.
    /// </summary>
    static string[] Items() { return Find("Content").transform.Cast<Transform>().Select(t => t.name).ToArray(); }
    /// <summary>
    /// Width of Content's RectTransform, which the list sets from its item count.
    /// </summary>
    static float Width() { return ((RectTransform)Find("Content").transform).sizeDelta.x; }

    [Fact]
    public void EachGuiButtonSpawnsItsEffectAtItsHeightAndNamesItInTheTooltip()
    {
        Start("Sample");
        foreach (var b in Buttons)
        {
            // Each click must spawn the effect at the origin at its height and put its name after
            // the fixed prefix in the GUI labels.
            Assert.Contains("GUI labels: FT_BloodEffect_Vol01 | " + b.name, Run($"click {b.x} {b.y}", "show SampleSceneGUI"));
            Assert.Equal(new Vector3(0, b.height, 0), Find(b.name + "(Clone)").transform.position);
        }
        // A click away from every button spawns nothing and leaves nothing after the prefix.
        Assert.Contains("GUI labels: FT_BloodEffect_Vol01 | \n", Run("click 600 400", "show SampleSceneGUI"));
        Assert.Equal(11, Engine.Live().Count(g => g.name.EndsWith("(Clone)")));
        Assert.DoesNotContain("Exception:", Log);
    }

    [Fact]
    public void EffectsRemoveThemselvesAtTheirOwnTimes()
    {
        Start("Sample");
        Run("click 45 45", "click 165 45");    // Blood_FallDown: timeOut 2; Blood_Splash_Cone: deadTime 1.5
        // Splash_Cone disappears between 1.4 and 1.6 seconds and FallDown between 1.6 and 2.1
        // seconds, matching lifetimes of 1.5 and 2.
        Run("wait 1.4");
        Assert.True(Alive("Blood_FallDown(Clone)") && Alive("Blood_Splash_Cone(Clone)"));
        Run("wait 0.2");
        Assert.False(Alive("Blood_Splash_Cone(Clone)"));
        Assert.True(Alive("Blood_FallDown(Clone)"));
        Run("wait 0.5");
        Assert.False(Alive("Blood_FallDown(Clone)"));
    }

    [Fact]
    public void DetachedChildOutlivesItsEffect()
    {
        Start("Sample");
        // After 1.1 seconds the explosion is gone, but its Blood_Drops child has been unparented
        // and stays where it spawned, at height 1.1. It is removed within the next two seconds.
        Run("click 15 45", "wait 1.1");
        Assert.False(Alive("Blood_Explosion(Clone)"));
        var drops = Find("Blood_Drops");
        Assert.Null(drops.transform.parent);
        Assert.Equal(new Vector3(0, 1.1f, 0), drops.transform.position);
        Run("wait 2");
        Assert.False(Alive("Blood_Drops"));
    }

    [Fact]
    public void StopCamAlternatesTheCameraAnimationAndVisibleBgTogglesTheBackground()
    {
        Start("Sample");
        var orbit = Get<Animation>("Main Camera");
        // StopCAM toggles: odd presses stop the orbit animation and even presses replay
        // CameraOrbit.
        Run("mouse StopCAM");
        Assert.False(orbit.isPlaying);
        Run("mouse StopCAM");
        Assert.Equal("CameraOrbit", orbit.playing);
        Run("mouse StopCAM");
        Assert.False(orbit.isPlaying);

        string[] bg = { "BG", "BG_Floor", "BG_Wall" };
        // VisibleBG switches all three background objects off together, and a second press
        // switches them back on.
        Run("mouse VisibleBG");
        Assert.All(bg, n => Assert.False(Find(n).activeSelf));
        Run("mouse VisibleBG");
        Assert.All(bg, n => Assert.True(Find(n).activeInHierarchy));
        Assert.DoesNotContain("Exception:", Log);
    }

    [Fact]
    public void BordsSitAtTheBottomCornersEightUnitsFromTheCamera()
    {
        Start("Sample");
        var cam = Get<Camera>("Main Camera");
        // WorldToScreenPoint returns screen x, y and depth. BordLeft maps to the bottom-left
        // corner and BordRight to the bottom-right of a 1280-wide screen, both 8 units in front of
        // the camera.
        Assert.True(Vector3.Distance(new Vector3(0, 0, 8), cam.WorldToScreenPoint(Find("BordLeft").transform.position)) < 0.01f);
        Assert.True(Vector3.Distance(new Vector3(1280, 0, 8), cam.WorldToScreenPoint(Find("BordRight").transform.position)) < 0.01f);
        Assert.DoesNotContain("Exception:", Log);
    }

    [Fact]
    public void ConnectReachesThePlayServiceWhichAnswersPlayerConnected()
    {
        Start("Sample");
        // This point is outside the effect buttons: it must get a player connected reply with no
        // error and spawn no clone.
        string said = Run("click 150 120");
        Assert.Contains("Player Connected Event received", said);
        Assert.DoesNotContain("Error:", said);
        Assert.DoesNotContain("(Clone)", string.Join(" ", Engine.Live().Select(g => g.name)));
        Assert.DoesNotContain("Exception:", Log);
    }

    [Fact]
    public void ListShowsNumberedItemsAndAnItemRemovesItselfAndRewidensTheContent()
    {
        Start("Sample");
        // Five items named 1 to 5, each showing its number, are built from a template named Item
        // that stays hidden.
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Items());
        Assert.Equal("4", Find("4").GetComponentInChildren<Text>().text);
        Assert.Equal(800, Width());    // 200 per item beyond the first
        Assert.False(Find("Item").activeSelf);
        Run("press 3");
        Assert.Equal(new[] { "1", "2", "4", "5" }, Items());
        // Removing one item takes 200 off the width: four items give 600.
        Assert.Equal(600, Width());
        Assert.DoesNotContain("Exception:", Log);
    }

    [Fact]
    public void ReenabledListRebuildsAllItsItems()
    {
        Start("Sample");
        // After item 2 is removed, disabling and re-enabling the view rebuilds the list from
        // scratch. All five items return and the width is 800 again.
        Run("press 2");
        var view = Find("ScrollView");
        view.SetActive(false);
        view.SetActive(true);
        Run("wait 0.02");
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Items());
        Assert.Equal("2", Find("2").GetComponentInChildren<Text>().text);
        Assert.Equal(800, Width());
    }

    /// <summary>
    /// Finishes after one WaitForSeconds; used as the coroutine the singleton waits on.
    /// </summary>
    static IEnumerator Pause(float seconds) { yield return new WaitForSeconds(seconds); }

    [Fact]
    public void SingletonIsMadeOnTheKeptObjectAndRunsActionsAfterCoroutines()
    {
        Start("Sample");
        var gc = Singleton<GameController>.Instance;
        // Instance lives on an object named -SingletonManager, and repeated reads return the same
        // component.
        Assert.Equal("-SingletonManager", gc.gameObject.name);
        Assert.Same(gc, Singleton<GameController>.Instance);
        bool done = false;
        // The action runs only once the one-second coroutine ends: not yet at 0.9 seconds, but by
        // 1.1 seconds.
        gc.ExecuteAfterCoroutine(Pause(1), () => done = true);
        Run("wait 0.9");
        Assert.False(done);
        Run("wait 0.2");
        Assert.True(done);
        // A scene reload keeps the same instance alive. After the component is destroyed, Instance
        // still yields a live component.
        Application.LoadLevel("Sample");
        Run("wait 0.02");
        Assert.True(gc);
        Assert.Same(gc, Singleton<GameController>.Instance);
        UnityEngine.Object.DestroyImmediate(gc);
        Assert.True(Singleton<GameController>.Instance);
        Assert.DoesNotContain("Exception:", Log);
    }
}
