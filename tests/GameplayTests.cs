/*
 * Plays levels end to end through host commands and checks what a player can observe: HUD texts,
 * timers, guards, vehicles, pickups, panels, saved prefs and time scale. Each test sets the prefs
 * it needs, enters a level through Play, which relaunches the engine on the menu while keeping
 * prefs, then advances game time with "wait" and reads objects back by name, "#n" picking the n-th
 * of that name. Shoot, Kill and Die bundle command runs that several tests share.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = EnemyCommonBehaviour.Enemy_Behavior;

/// <summary>
/// xUnit makes a new instance per test and calls Dispose after it, so the exception check covers
/// everything logged since the base constructor took over the console.
/// </summary>
public class GameplayTests : GameTest, System.IDisposable
{
    // Enters a level from the menu, as a player does.
    void Play(int level = 1, int mission = 1)
    {
        Start("Menu");
        // Button names come from the arguments, so Play(3) presses Mission1 then Level3, and
        // Play(1, 2) presses Mission2 then Level1.
        Run("press Play", "wait 0.1", "press Mission" + mission, "wait 0.1", "press Level" + level, "press Start", "wait 0.1");
    }

    /// <summary>
    /// Read anew on each use, so after a restart GC is the new controller;
    /// PauseResumeRestartAndMenu relies on this to compare it with the old one.
    /// </summary>
    static Game_Controller GC { get { return Game_Controller.Instance; } }
    static Transform Player { get { return Find("Player").transform; } }
    /// <summary>
    /// As the assertions read them, index 0 is guards killed, 1 the level number, 2 health in
    /// percent and 3 the timer.
    /// </summary>
    static string Hud(int i) { return GC.GameUI_Texts[i].text; }
    static List<GameObject> All(string name) { return Engine.FindAll(name); }
    /// <summary>
    /// The quotes keep the spaced name as one command argument; Guard passes the same name straight
    /// to Find and needs none.
    /// </summary>
    static string E(int n) { return "\"Enemy 1(Clone)#" + n + "\""; }
    static Enemy_Behaviour Guard(int n) { return Get<Enemy_Behaviour>("Enemy 1(Clone)#" + n); }
    static bool On(string name) { return Find(name).activeSelf; }
    /// <summary>
    /// Hits tells whether a named collider is enabled, which the tests use to watch attack boxes
    /// switch on and off.
    /// </summary>
    static bool Hits(string name) { return Get<Collider>(name).enabled; }
    // No test may leave a script exception in the log.
    public void Dispose() { Assert.DoesNotContain("Exception:", Log); }

    // The player owns the pistol ("Weapon" 2), so Attack fires a bullet, and it hits the target.
    void Shoot(string target)
    {
        // Set on every call, so a bullet is fired whatever weapon pref an earlier step left.
        PlayerPrefs.SetInt("Weapon", 2);
        Run("press Attack", "collide \"Bullet(Clone)\" " + target, "wait 0.6");
    }

    // An alerted guard dies at the second bullet: 100, 50, 0.
    void Kill(int n)
    {
        Run($"send {E(n)} Alert", "wait 0.1");
        for (int i = 0; i < 2; i++) Shoot(E(n));
    }

    /// <summary>
    /// Arms guard 1, then collides Hand1 with the player twenty times in one run with no time
    /// passing; the death tests expect health to end at 0%.
    /// </summary>
    void Die() { Run(Enumerable.Repeat("collide Player Hand1", 20).Prepend($"send {E(1)} Weapon_Active").ToArray()); }

    [Fact]
    public void LevelStartPlacesPlayerArmsGuardsShowsHud()
    {
        Play();
        // Level 1 of mission 1 is Levels[0], as the level list is zero-based.
        Assert.True(Player.position == GC.Levels[0].PlayerStartPosition.transform.position);
        var guards = All("Enemy 1(Clone)").Select(g => g.GetComponent<Enemy_Behaviour>()).ToList();
        Assert.Equal("Unarmed Knife_Or_Rod Pistol", string.Join(" ", guards.Select(g => g.EnemyType)));
        Assert.True(guards[1].Knife_Bat.activeSelf && guards[2].Pistol.activeSelf && guards[0].First_Enemy && !guards[1].First_Enemy);
        // Joins four readings: level number 1, timer 149 Secs, T_E text 3 and InGameMusic as the
        // sound clip.
        Assert.Equal("1 149 Secs 3 InGameMusic", string.Join(" ", Hud(1), Hud(3), GC.T_E.text, Get<AudioSource>("SoundController").clip.name));
        Assert.False(GC.WC_Btn.activeSelf);
        // The tip is shown at 7.3 s and gone by 7.5 s.
        Run("wait 7.3");
        Assert.True(GC.Tip.activeSelf);
        Run("wait 0.2");
        Assert.False(GC.Tip.activeSelf);
    }

    [Fact]
    public void MissionTwoUsesSecondHalfOfDesigns()
    {
        // The Tip, WeaponPicked and music prefs of 1 are expected to hide the tip, keep music
        // silent and show WC_Btn.
        PlayerPrefs.SetString("unlockedMissions", "2_1");
        PlayerPrefs.SetInt("Tip", 1); PlayerPrefs.SetInt("WeaponPicked", 1); PlayerPrefs.SetInt("music", 1);
        Play(1, 2);
        // Mission 1 has fifteen levels, so mission 2 level 1 shows as 15 + 1 = 16 and uses
        // Levels[15].
        Assert.True(Hud(1) == "16" && Player.position == GC.Levels[15].PlayerStartPosition.transform.position);
        Assert.False(GC.Tip.activeSelf || Get<AudioSource>("SoundController").isPlaying || !GC.WC_Btn.activeSelf);
    }

    [Fact]
    public void TimerAlarmsUnderTwentyFailsAtZeroAndContinueGivesHundred()
    {
        // A cash continue takes this 600 down to 100, so it costs 500.
        PlayerPrefs.SetInt("Cash", 600);
        Play();
        // At 129.8 s the timer reads 20 and no guard is alerted; by 130 s all guards run, the
        // alarm plays and the Timer animator runs.
        Run("ads off", "wait 129.8");
        Assert.Equal("20 Secs", Hud(3));
        Assert.DoesNotContain(All("Enemy 1(Clone)"), g => g.GetComponent<Enemy_Behaviour>().Alert_Chk);
        Run("wait 0.2");
        Assert.All(All("Enemy 1(Clone)"), g => Assert.Equal(S.Running, g.GetComponent<Enemy_Behaviour>().Enemy_CurrentState));
        Assert.True(Get<AudioSource>("Game_Controller").isPlaying && Get<Animator>("Timer").enabled && GC.GO_Msg.text.StartsWith("There is no"));
        // No failure is logged at 150.8 s, and the failed event is logged by 153 s.
        Assert.DoesNotContain("Failed", Run("wait 20.8"));
        Assert.Contains("event Level 1 Failed", Run("wait 0.2", "wait 2"));
        Assert.True(GC.Lvl_Failed.activeSelf && Time.timeScale == 0);
        Run("press CashContinue", "press Continue", "wait 0.1");
        Assert.True(PlayerPrefs.GetInt("Cash") == 100 && Hud(3) == "99 Secs" && !GC.Lvl_Failed.activeSelf);
        // Continue restores 99 seconds, so 80 s later it reads 99 - 80 = 19, the alarm is back,
        // and 21 s more fail the level again.
        Run("wait 80");
        Assert.True(Hud(3) == "19 Secs" && Get<AudioSource>("Game_Controller").isPlaying && Get<Animator>("Timer").enabled);
        Assert.Contains("event Level 1 Failed", Run("wait 21"));
    }

    [Fact]
    public void GuardsStandOrPatrolWithThreeSecondTurns()
    {
        Play();
        // Guard 2 walks the Move_Pos points of the second E_Pos entry, while guard 1 stands with
        // speed 0.
        var walker = Guard(2).EnemyNav;
        var route = GC.Levels[0].E_Pos[1].Move_Pos.Select(p => p.transform.position).ToArray();
        // It leaves the first point between 2.8 and 3.2 s at speed 2, stops within 2.5 s, and
        // heads for the third point 3 s later.
        Run("wait 2.8");
        Assert.True(walker.transform.position == route[0]);
        Run("wait 0.4");
        Assert.True(walker.destination == route[1] && walker.speed == 2);
        Run("wait 2.5");
        Assert.True(walker.remainingDistance < 0.1f && walker.speed == 0);
        Run("wait 3");
        Assert.True(walker.destination == route[2] && Guard(1).EnemyNav.speed == 0);
    }

    [Fact]
    public void GuardsHearRunningPlayerSeeHimAndAttackFromWeaponDistance()
    {
        Play();
        // Guard 1 ignores a short run three units away; guard 2, three units ahead of the player,
        // ignores him standing but hears 0.04 s of running.
        Player.position = Guard(1).transform.position + new Vector3(-3, 0, 0);
        Run("move 0 1", "wait 0.1", "move 0 0");
        Assert.False(Guard(1).Alert_Chk); // the first E_NotAlert guards do not listen
        Player.position = Guard(2).transform.position + new Vector3(0, 0, -3);
        Run("wait 0.1");
        Assert.False(Guard(2).Alert_Chk);
        Run("move 0 1", "wait 0.04", "move 0 0");
        Assert.True(Guard(2).Alert_Chk);
        var pistol = Guard(3);
        // Entering guard 3's close collider sets it running and removes its Enemy_FrontView
        // children; by 17 s it attacks from 4.4 to 4.5 units.
        Run("trigger CloseCollision#4 Player", "wait 0.1"); // #1 is the camera's, then one a guard
        Assert.True(pistol.Enemy_CurrentState == S.Running && !pistol.GetComponentsInChildren<Enemy_FrontView>().Any());
        Run("wait 17");
        Assert.Equal(S.Attacking, pistol.Enemy_CurrentState);
        Assert.InRange(Vector3.Distance(pistol.transform.position, Player.position), 4.4f, 4.5f);
    }

    // A guard without eyes hears a walking player within 2.5 and, in reach, runs one attack loop.
    [Fact]
    public void EyelessGuardHearsWalkingPlayerAndAttacksInOneLoop()
    {
        Play();
        var pistol = Guard(3);
        // With Enemy_E cleared only hearing can alert it; the player is two units away and moves
        // at 0.3 input.
        pistol.Enemy_E = null;
        Player.position = pistol.transform.position + new Vector3(0, 0, -2);
        Run("move 0 0.3", "wait 0.04", "move 0 0", "wait 1.1");
        Assert.True(pistol.Alert_Chk && pistol.Enemy_CurrentState == S.Alert);
        // Reads the engine's private list of running routines on the guard; exactly one entry
        // means one attack loop.
        var loops = (System.Collections.IList)typeof(MonoBehaviour).GetField("routines", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(pistol);
        Assert.Single(loops);
    }

    [Fact]
    public void PunchBarAndBulletsHurtDeadGuardDropsItsWeapon()
    {
        Play();
        var knife = Guard(2);
        // Contact with mixamorig:RightHand, then Bar, takes guard 2 to 45 health, and each
        // collider is off after its hit.
        Run($"collide {E(2)} mixamorig:RightHand", "wait 0.6", $"collide {E(2)} Bar", "wait 0.6");
        Assert.True(knife.EnemyHealth == 45 && !Hits("mixamorig:RightHand") && !Hits("Bar"));
        // A left punch takes 25, leaving 20, and drops nothing; the next punch kills the guard,
        // dropping one BatPickup and raising the kill count to 1.
        Run("press Attack", $"collide mixamorig:LeftHand {E(2)}", "wait 0.6");
        Assert.True(knife.EnemyHealth == 20 && All("BatPickup(Clone)").Count == 0 && !Hits("Bar"));
        Run("press Attack", $"collide mixamorig:RightHand {E(2)}");
        Assert.True(knife.Enemy_Anim.IsTriggered("Death") && !knife.EnemyNav.enabled && !knife.Knife_Bat.activeSelf);
        Assert.True(All("BatPickup(Clone)").Count == 1 && Hud(0) == "1");
        // The object survives 1.4 s and is destroyed by 1.6 s; the null checks rely on Object's
        // equality treating a destroyed object as null.
        Run("wait 1.4");
        Assert.True(knife != null);
        Run("wait 0.2");
        Assert.True(knife == null);
        // Weapon pref 1 makes Attack enable the Bar with no bullet; pref 2 fires one that sits 1.2
        // up and 2.5 ahead of the player 0.1 s later.
        PlayerPrefs.SetInt("Weapon", 1);
        Run("press Attack");
        Assert.True(Hits("Bar") && All("Bullet(Clone)").Count == 0);
        PlayerPrefs.SetInt("Weapon", 2);
        Run("press Attack", "wait 0.1");
        Assert.True(Find("Bullet(Clone)").transform.position == Player.position + new Vector3(0, 1.2f, 2.5f));
    }

    [Fact]
    public void OwnedWeaponsDropAsCashAndTheLastGuardDropsTheKey()
    {
        Play();
        // The first two deaths leave two CashPickups and no PistolPickup; the KeyPickup appears
        // only with the third and last death.
        Kill(3); Kill(2);
        Assert.True(All("PistolPickup(Clone)").Count == 0 && All("CashPickup(Clone)").Count == 2 && All("KeyPickup(Clone)").Count == 0);
        Kill(1);
        Assert.True(All("KeyPickup(Clone)").Count == 1 && Hud(0) == "3");
    }

    [Fact]
    public void EyesSweepLeftAndRight()
    {
        Play();
        var eyes = Find("Eyes").transform;
        // Samples every 0.02 s for 3 s; y is the quaternion's component, not an angle, and first
        // rises, then reaches about 0.75 either way.
        var ys = Enumerable.Range(0, 150).Select(_ => { Run("wait 0.02"); return eyes.localRotation.y; }).ToList();
        Assert.True(ys[1] > ys[0]);
        Assert.InRange(ys.Max(), 0.74f, 0.76f);
        Assert.InRange(ys.Min(), -0.76f, -0.74f);
    }

    [Fact]
    public void CctvSpotsPlayerSendsOfficerAndResumesFiftySecondsLater()
    {
        Play();
        var cctv = Find("CCTV").transform;
        var marker = Get<MapMarker>("CCTV");
        var sound = Get<AudioSource>("CCTV");
        Quaternion turn = cctv.rotation;
        Sprite icon = marker.markerSprite;
        Run("wait 0.26");
        // Within 0.26 s the camera turns, its map icon changes and its sound plays; the close
        // trigger then shows AlertEye, plays CamAlert once and alerts the PatrolOfficer.
        Assert.True(cctv.rotation != turn && marker.markerSprite != icon && sound.isPlaying);
        Run("trigger CloseCollision Player", "wait 0.3");
        Assert.True(On("AlertEye") && !sound.isPlaying && sound.lastOneShot.name == "CamAlert");
        Assert.True(Get<Enemy_Behaviour>("PatrolOfficer").Alert_Chk);
        turn = cctv.rotation;
        // After the player leaves, the camera holds still with its close collider off until
        // between 49.9 and 50.1 s, then far collider, sound and turning resume.
        Run("leave CloseCollision Player", "wait 49.9");
        Assert.True(cctv.rotation == turn && !Hits("CloseCollision"));
        Run("wait 0.2");
        Assert.True(Hits("FarCollision") && !On("AlertEye") && sound.isPlaying && cctv.rotation != turn);
    }

    [Fact]
    public void PoliceCarChasesNearPlayerDropsTwoOfficersAndGoes()
    {
        Play();
        var car = Find("PoliceCar");
        float x = car.transform.position.x;
        Run("wait 1");
        // The car moves 4 units along x per second; with the player 8 units behind, it leaves its
        // path and shows Alert_Eyes instead of Eyes.
        Assert.Equal(x + 4, car.transform.position.x, 3);
        Player.position = car.transform.position + new Vector3(0, 0, -8);
        Run("wait 0.6");
        Assert.True(!car.GetComponent<hoMove>().enabled && On("Alert_Eyes") && !On("Eyes"));
        Run("wait 2");
        Assert.Equal(2, All("PatrolOfficer").Count(o => o.GetComponent<Enemy_Behaviour>().Alert_Chk));
        Assert.True(Hits("PoliceCar") && Vector3.Distance(car.transform.position, Player.position) <= 4);
        Assert.Equal("Siren", car.GetComponent<AudioSource>().lastOneShot.name);
        // Two shots kill one of the two officers, gone 2.5 s later, and the kill count stays 0.
        for (int i = 0; i < 2; i++) Shoot("PatrolOfficer");
        Run("wait 2.5");
        Assert.True(All("PatrolOfficer").Count == 1 && Hud(0) == "0");
        // Alert_AllCrusiers stops the parked cruiser's path and sends its agent to the player; ten
        // seconds on, no PoliceCar remains.
        Run("send Game_Controller Alert_AllCrusiers", "wait 0.1");
        Assert.True(!Get<hoMove>("ParkedCruiser").enabled && Get<NavMeshAgent>("ParkedCruiser").destination == Player.position);
        Run("wait 10");
        Assert.Empty(All("PoliceCar"));
    }

    [Fact]
    public void HeliSpotsPlayerCallsNearestCruiserAndFliesOnWhenItArrives()
    {
        Play();
        var heli = Get<Heli_Behaviour>("Heli");
        var detector = Get<Heli_detection>("HeliDetector");
        var beam = Get<LineRenderer>("Heli_light");
        Quaternion spin = Find("Rotar").transform.rotation;
        Run("wait 0.1");
        Assert.True(Find("Rotar").transform.rotation != spin && Vector3.Distance(beam.GetPosition(1), Find("EndPoint").transform.position) < 0.1f);
        Run("collide HeliDetector Player", "wait 0.1");
        // Once the detector touches the player, the heli leaves its path, turns the detector off,
        // aims its beam at the player and takes ParkedCruiser as NearCar.
        Assert.True(heli.Alert_Heli && !Get<hoMove>("Heli").enabled && !Hits("HeliDetector") && beam.GetPosition(1) == Player.position);
        Assert.True(detector.NearCar == Find("ParkedCruiser") && All("CC").Count == 1 && detector.GetComponent<AudioSource>().lastOneShot != null);
        Vector3 at = heli.transform.position;
        Run("wait 1");
        // For one second the heli moves while its distance to the player stays within 0.01.
        Assert.True(heli.transform.position != at && Mathf.Abs(Vector3.Distance(at, Player.position) - Vector3.Distance(heli.transform.position, Player.position)) < 0.01f);
        Run("wait 5.5");
        // By 6.5 s the alert is over and the path resumes, the detector still off until 1.5 s
        // later.
        Assert.True(!heli.Alert_Heli && !detector.Alert && Get<hoMove>("Heli").enabled && !Hits("HeliDetector"));
        Run("wait 1.5");
        Assert.True(Hits("HeliDetector"));
    }

    [Fact]
    public void DogWalksRunsAtNearPlayerBitesAndDiesWhenHitsTakeItsHealth()
    {
        Play();
        var anim = Get<Animation>("Dog");
        var nav = Get<NavMeshAgent>("Dog");
        Assert.Equal("idleLookAround", anim.playing);
        Run("wait 2.6");
        // The dog walks at speed 1 toward DogPoint#2 by 2.6 s, and runs at speed 3 once the player
        // is 5 units away.
        Assert.True(anim.playing == "walk" && nav.speed == 1 && nav.destination == Find("DogPoint#2").transform.position);
        Player.position = nav.transform.position + new Vector3(5, 0, 0);
        Run("wait 0.1");
        Assert.True(anim.playing == "run" && nav.speed == 3);
        Run("wait 1.5", "collide Player Jaw");
        Assert.Equal("95%", Hud(2));
        Run("press Attack", "collide mixamorig:LeftHand Dog");    // 100 - 25
        // A hit plays getHit and blood and switches off the punching hand; the dog's own collider
        // stays on until a blow kills it.
        Assert.True(anim.playing == "getHit" && Get<ParticleSystem>("DogBlood").isPlaying && !Hits("mixamorig:LeftHand"));
        Run("wait 0.8");
        Shoot("Dog");    // 75 - 40
        Assert.True(anim.playing == "getHit" && Hits("Dog"));
        Shoot("Dog");    // 35 - 40
        Assert.True(anim.playing == "death" && !Hits("Dog"));
        // The dead dog is destroyed within 2 s.
        Run("wait 2");
        Assert.Empty(All("Dog"));
    }

    [Fact]
    public void GuardBulletsFlyLiveByTypeAndHitOnContact()
    {
        Play(2);
        // On level 2, StartFlash makes guards 3 and 4 each fire an EnemyBullet.
        Run($"send {E(3)} StartFlash", $"send {E(4)} StartFlash");
        var shots = All("EnemyBullet").Select(b => b.GetComponent<Bullet_Move>()).ToList();
        Vector3 from = Guard(3).PistolMuzzle.transform.position;
        Assert.True(shots[0].transform.position == from && Guard(4).Muzzles[0].GetComponent<ParticleSystem>().isPlaying);
        Run("wait 0.1");
        // The first bullet moves 1.5 along z in 0.1 s, 15 a second, and is gone by 0.28 s; the
        // second lasts until between 0.28 and 0.32 s.
        Assert.True(shots[0].transform.position == from + Vector3.forward * 1.5f);
        Run("wait 0.18");
        Assert.True(shots[0] == null && shots[1] != null);
        Run("wait 0.04");
        Assert.True(shots[1] == null);
        Run($"send {E(3)} StartFlash", "collide EnemyBullet Player", "wait 0.02");
        // A bullet touching the player takes health from 100% to 90% and is destroyed.
        Assert.True(Hud(2) == "90%" && All("EnemyBullet").Count == 0);
    }

    [Fact]
    public void IndicatorPointsAtNearestLivingGuard()
    {
        Play();
        var indicator = Get<Indicator>("Indicator");
        Run("wait 0.6");
        Assert.Same(Guard(1).gameObject, indicator.Target);
        Assert.True(indicator.transform.rotation == Quaternion.LookRotation(Guard(1).transform.position - indicator.transform.position));
        // Moved beside guard 3, the player draws the indicator there within 2.1 s, and killing
        // guard 3 sends it back to guard 1.
        Player.position = Guard(3).transform.position + new Vector3(2, 0, 0);
        Run("wait 2.1");
        Assert.Same(Guard(3).gameObject, indicator.Target);
        Kill(3);
        Run("wait 2.1");
        Assert.Same(Guard(1).gameObject, indicator.Target);
    }

    [Fact]
    public void PlayerMovesIsHurtAndDiesIntoFailedPanel()
    {
        Play();
        float x = Player.position.x;
        Run("move 1 0", "wait 0.5");
        // Half a second at input (1, 0) moves the player 2 units along x, a speed of 4.
        Assert.True(Get<Player_Controller>("Player").val == 1 && Mathf.Abs(Player.position.x - x - 2) < 0.001f);
        Run("move 0 0", "send Game_Controller Cash_Picked", "wait 1.4");
        Assert.True(GC.Cash_Msg.activeSelf);
        // Cash_Msg, shown at 1.4 s, is gone by 1.6 s; a hit from guard 2's armed Knife_Bat takes
        // 5%.
        Run("wait 0.2", $"send {E(2)} Weapon_Active", "collide Player Knife_Bat#2");
        Assert.True(!GC.Cash_Msg.activeSelf && Hud(2) == "95%");
        Die();
        Assert.True(Hud(2) == "0%" && !Get<Player_Controller>("Player").enabled && Log.Contains("event Level 1 Failed"));
    }

    [Fact]
    public void LevelCompleteShowsPanelAndUnlocksNextLevel()
    {
        Play();
        Assert.Contains("event Level 1 Completed", Run("send Game_Controller Level_Complete"));
        // At completion gameplay hides, the player stops and camera distance is 1; the panel opens
        // between 1.9 and 2.1 s with time frozen.
        Assert.False(GC.Gameplay_Panel.activeSelf || Get<Player_Controller>("Player").enabled || Get<SmoothFollow>("Main Camera").distance != 1);
        Run("wait 1.9");
        Assert.False(GC.Lvl_Completed.activeSelf);
        Run("wait 0.2");
        Assert.True(GC.Lvl_Completed.activeSelf && Time.timeScale == 0 && GC.T.text == "2 Secs");
        Assert.InRange(int.Parse(GC.Acc.text.TrimEnd('%')), 70, 89);
        // Completing level 1 unlocks level 2 of mission 1.
        Assert.Equal("1_2", PlayerPrefs.GetString("unlockedMissions"));
    }

    [Fact]
    public void ClearingLevelFifteenUnlocksMissionTwo()
    {
        PlayerPrefs.SetString("unlockedMissions", "1_15");
        Play(15);
        Run("send Game_Controller Level_Complete", "wait 2.1");
        // Clearing level 15, the last of mission 1, unlocks level 1 of mission 2.
        Assert.Equal("2_1", PlayerPrefs.GetString("unlockedMissions"));
    }

    [Fact]
    public void LuckyLevelBonusGivesRandomItemAndMovesOn()
    {
        PlayerPrefs.SetString("unlockedMissions", "1_3");
        Play(3);
        Run("send Game_Controller Level_Complete", "wait 2.2");
        Assert.Equal("on Levl:3", Get<Text>("BonusText").text);
        // Level 3's bonus button is active with a pointing hand and no lock image.
        Assert.True(Get<Button>("Bonus").interactable && On("HandPointing") && !Get<Image>("Locker").enabled);
        Run("press Bonus");
        string[] items = { "MediPacks", "Missiles", "AirStrikes" }, named = { "mediKit", "missile", "air strike" };
        for (int i = 0; i < 12; i++)    // the roll is random: each press grants one item, and the message names it
        {
            int[] had = items.Select(k => PlayerPrefs.GetInt(k)).ToArray();
            Run("press Reward");
            // Single fails unless exactly one count rose, so each press must grant one item.
            int got = Enumerable.Range(0, 3).Single(j => PlayerPrefs.GetInt(items[j]) == had[j] + 1);
            Assert.Equal("You have been awarded with 1 " + named[got], Get<Text>("BonusMsg").text);
        }
        Run("press Claim");
        // Claim records luckyLevelStatus0 and moves the bonus text on to level 6.
        Assert.True(PlayerPrefs.GetInt("luckyLevelStatus0") == 1 && Get<Text>("BonusText").text == "Clear Levl:6");
        Assert.False(Get<Button>("Bonus").interactable || On("BonusCongrats"));
    }

    [Fact]
    public void PauseResumeRestartAndMenu()
    {
        Play();
        // The pattern allows pause ad 2 or 3 and, through (.|\n)*, any lines before the paused
        // event.
        Assert.Matches("pause ad [23](.|\n)*event Level 1 Paused", Run("press Pause", "wait 1"));
        // The timer still reads 149 after a paused second, as time scale is 0.
        Assert.True(GC.Lvl_Paused.activeSelf && !GC.Gameplay_Panel.activeSelf && Time.timeScale == 0 && Hud(3) == "149 Secs");
        Run("press Resume");
        Assert.True(!GC.Lvl_Paused.activeSelf && GC.Gameplay_Panel.activeSelf && Time.timeScale == 1);
        var before = GC;
        Assert.Matches("replay ad 1(.|\n)*event Level 1 Restarted", Run("press Pause", "press Restart", "wait 0.1"));
        Assert.True(GC != before && Time.timeScale == 1 && All("Enemy 1(Clone)").Count == 3);
        Assert.Matches("home ad [23]", Run("press Pause", "press Menu", "wait 0.1"));
        // Menu loads scene 0 with MainMenu active.
        Assert.True(Application.loadedLevel == 0 && On("MainMenu"));
    }

    [Fact]
    public void GameOverVideoLeadsToContinueThatRevivesPlayer()
    {
        PlayerPrefs.SetInt("Cash", 700); PlayerPrefs.SetFloat("Xp", 0.4f);
        Play();
        Die();
        // Without "ads off", failing offers VideoContinue, not CashContinue, and shows the saved
        // 700 cash and 0.4 fill.
        Assert.True(On("VideoContinue") && !On("CashContinue") && GC.Cash_Txt.text == "700" && GC.Xp_Img.fillAmount == 0.4f);
        Run("wait 2.1");
        Assert.True(Get<Text>("BonusText#2").text == "on Levl:3" && !Get<Button>("Bonus#2").interactable);
        Assert.Contains("Ad rewardedVideoZone: Finished", Run("press VideoContinue"));
        Assert.Equal("PRESS CONTINUE BUTTON TO RETURN TO GAME", GC.Msg_Txt.text);
        Run("press Continue", "wait 0.1");
        Assert.True(!GC.Lvl_Failed.activeSelf && GC.Gameplay_Panel.activeSelf && Time.timeScale == 1 && Hud(2) == "100%");
        // Continue after the finished video revives the player at 100% and sets camera height to
        // 15.
        Assert.True(Get<Player_Controller>("Player").enabled && Get<SmoothFollow>("Main Camera").height == 15);
    }

    [Fact]
    public void CashContinueRefusesWhenShort()
    {
        PlayerPrefs.SetInt("Cash", 300);
        Play();
        Run("ads off");
        Die();
        Run("wait 2.1", "press CashContinue");
        // 300 is short of the 500 a cash continue costs, so cash stays and both buttons hide.
        Assert.True(GC.Msg_Txt.text == "SORRY,NOT ENOUGH CASH!" && PlayerPrefs.GetInt("Cash") == 300);
        Assert.False(On("CashContinue") || On("Continue"));
    }

    [Fact]
    public void CameraFollowsPlayerWithDampedHeight()
    {
        Play();
        var cam = Find("Main Camera").transform;
        Run("move 1 0", "wait 1", "move 0 0");
        // The camera keeps the player's x, sits 10 behind in z, and its height reaches 5 by 6 s.
        Assert.True(cam.position.x == Player.position.x && cam.position.z == Player.position.z - 10);
        Assert.InRange(cam.position.y, 4f, 4.9f);
        Run("wait 5");
        Assert.Equal(5, cam.position.y, 2);
        Run("send \"Main Camera\" SetGameOver", "wait 1");
        // SetGameOver takes the follow distance to 9.2 within a second.
        Assert.Equal(9.2f, Get<SmoothFollow>("Main Camera").distance, 3);
    }

    [Fact]
    public void MinimapShowsMarkersWithinRadiusAndFitsItsCamera()
    {
        Play();
        Vector3 offset = Guard(1).transform.position - Player.position;
        // Marker x and y are the guard's world x and z offsets from the player; the heli's marker
        // sits exactly 75 from the centre.
        Assert.True((Vector2)Find("Enemy 1(Clone) Marker").transform.localPosition == new Vector2(offset.x, offset.z));
        Assert.Equal(75, Find("Heli Marker").transform.localPosition.magnitude, 3);
        var map = Get<Camera>("MiniMapCamera");
        var fit = new[] { map.rect.x, map.rect.y, map.rect.width, map.rect.height, map.orthographicSize };
        // Rect and orthographic size are rounded to three decimals before comparing.
        Assert.Equal(new[] { 0.1f, 0.6f, 0.2f, 0.3f, 0.3f }, fit.Select(v => Mathf.Round(v * 1000) / 1000));
        Run("move 1 0", "wait 0.1");
        // Moving along +x turns the arrow to 270 degrees about z, moving along -x to 90.
        Assert.Equal(270, Find("MapArrow").transform.eulerAngles.z, 3);
        Run("move -1 0", "wait 0.1");
        Assert.Equal(90, Find("MapArrow").transform.eulerAngles.z, 3);
        Assert.Equal("CarMarker", Get<Image>("ParkedCruiser Marker").sprite.name);
    }

    [Fact]
    public void PrisonersTakeTheirAnimatorStates()
    {
        Play();
        // Each prisoner's State integer follows its name's order: idle 0, sitting 1, laying 2.
        Assert.Equal(new[] { 0, 1, 2 }, new[] { "PrisonerIdle", "PrisonerSitting", "PrisonerLaying" }.Select(n => Get<Animator>(n).GetInteger("State")));
    }
}
