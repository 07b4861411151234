// Scene 1, "Gameplay": Game_Controller with 30 generated level designs (mission 2 uses 15..29), the
// guard prefab "Enemy 1" and the pickups; the HUD, the pause and result panels; the player with the
// following camera and the indicator; a CCTV camera, a patrolling police car and a parked cruiser, a
// helicopter, a dog and prisoners; the minimap. Nothing starts within reach of the player (guards 19+
// units away, the car 15, the dog 16), so a level left alone only ends by its timer.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class GameplayScene
{
    /// <summary>
    /// Indexed by k % 4 in Levels, so guards 0, 1, 2 and 3 of a level get Unarmed, Knife, Pistol
    /// and Rifle, and the cycle repeats from guard 4.
    /// </summary>
    static readonly string[] Weapons = { "Unarmed", "Knife", "Pistol", "Rifle" };

    /// <summary>
    /// Order matters here: Guard must run before the player's Bullet is taken from its prefab, and
    /// BuildUI must run before the Attack button is placed on Gameplay_Panel; the CCTV and both
    /// cruisers receive that same guard prefab.
    /// </summary>
    public static void Build()
    {
        Services();

        var player = Obj("Player");
        player.tag = "Player";
        player.Add<Player_Controller>(); player.Add<Animator>(); player.Add<BoxCollider>();
        var pb = player.Add<Player_BehaviourController>();
        // All three parts get enabled box colliders at (0, 1, 0.5) under the player; the first two
        // become Hands and the last becomes Bar.
        var parts = new[] { "mixamorig:RightHand", "mixamorig:LeftHand", "Bar" }.Select(n => Solid(n, player.transform, true, 0, 1, 0.5f).GetComponent<Collider>()).ToArray();
        pb.Hands = parts.Take(2).ToArray();
        pb.Bar = parts[2];
        Obj("PointLight_Pos", player.transform, 0, 0.1f, 0);
        var indicator = Obj("Indicator", player.transform, 0, 2, 0).Add<Indicator>();
        indicator.Enemies = new List<GameObject>();

        var cam = Obj("Main Camera", null, 0, 1, -10);
        cam.tag = "MainCamera";
        cam.Add<Camera>();
        cam.Add<SmoothFollow>().target = player.transform;
        // The corners sit in front of the main camera, so the minimap fills (0.1, 0.6, 0.2, 0.3) of the screen.
        var viewport = Obj("MiniMapCamera", null, 0, 50, 0).Add<UIViewport>();
        viewport.sourceCamera = cam.GetComponent<Camera>();
        viewport.topLeft = Obj("MapTopLeft", cam.transform, -8.2113f, 4.6188f, 10).transform;
        viewport.bottomRight = Obj("MapBottomRight", cam.transform, -4.1056f, 1.1547f, 10).transform;

        var gco = Obj("Game_Controller");
        var gc = gco.Add<Game_Controller>();
        // The alarm source is built with playOnAwake set but is left disabled; the clip is
        // assigned to gc.Alarm inside the same call, so the field and the source share one clip.
        gco.Audio(gc.Alarm = Clip("Alarm"), true).enabled = false;
        gc.GamePlayMusic = Clip("GamePlayMusic");
        gc.Levels = Levels();
        gc.Enemy = Guard();
        // The player shoots the same bullet prefab that the guard prefab holds.
        pb.Bullet = gc.Enemy.GetComponent<Enemy_Behaviour>().Bullet;
        // The pickups are built unparented with enabled colliders and are turned into prefabs in
        // this order.
        gc.Drop_Objs = new[] { "BatPickup", "PistolPickup", "RiflePickup", "KeyPickup", "CashPickup" }
            .Select(n => Engine.Prefab(Solid(n, null, true))).ToArray();
        gc.Cam = cam;
        gc.indicat = indicator.gameObject;
        BuildUI(gc);
        // Wired after BuildUI, because BuildUI is what sets Gameplay_Panel.
        Btn("Attack", gc.Gameplay_Panel.transform, pb.PlayerBehaviour_OnBtnPressed);

        var cctv = Obj("CCTV", null, -15, 4, 12);
        var cctvCam = cctv.Add<CCTV_CAM>();
        cctv.Audio(Clip("CamHum"));
        cctv.Add<MapMarker>();
        cctvCam.C_Icon = new[] { Sprite("CamRed"), Sprite("CamBlue") };
        cctvCam.Cam_AlertSound = Clip("CamAlert");
        cctvCam.Guard = gc.Enemy;
        cctvCam.S_Point = Obj("S_Point", null, -15, 0, 14);
        // The camera's views are tagged Cam and share an inactive AlertEye one unit in front; the
        // guard and cruiser views are Untagged.
        Views(cctv.transform, cctv, "Cam", Obj("AlertEye", cctv.transform, 0, 0, 1, false));

        var car = Cruiser("PoliceCar", -20, 15, gc.Enemy);
        var path = car.GetComponent<hoMove>();
        path.speed = 4;
        // The car starts at x -20, on the second waypoint, and its two waypoints lie at x 20 and x
        // -20 along z 15.
        path.waypoints = new[] { Obj("CarWaypoint", null, 20, 0, 15).transform, Obj("CarWaypoint", null, -20, 0, 15).transform };
        // Each cruiser's Eyes has exactly one child, its CC view, so P_Cruiser holds the
        // patrolling car's view first and the parked car's view second.
        gc.P_Cruiser = new[] { car, Cruiser("ParkedCruiser", 10, 40, gc.Enemy) }.Select(c => c.Eyes.transform.GetChild(0).gameObject).ToArray();

        BuildHeli();
        BuildDog();
        foreach (Prisoner_State.State state in Enum.GetValues(typeof(Prisoner_State.State)))
        {
            // One prisoner for each State value, placed at x = 10 + 2 × the value's number, all on
            // z -20.
            var prisoner = Obj("Prisoner" + state, null, 10 + 2 * (int)state, 0, -20);
            prisoner.Add<Animator>();
            prisoner.Add<Prisoner_State>().Enemy_State = state;
        }
    }

    // Level N of a mission has LevelSelectionUI's Kills[N-1] guards on a ring 25 to 35 units out,
    // their weapons cycling, every third one walking between 2 or 3 points.
    static Game_Controller.Level_Design[] Levels()
    {
        var designs = Obj("LevelDesigns").transform;
        return Many(30, l =>
        {
            // l % 15 is the level's index within its mission, so both missions share guard counts:
            // 3, 5, 7, 9, then 11 from the fifth level on.
            int n = Math.Min(3 + 2 * (l % 15), 11);
            var level = Obj("LevelDesign" + (l + 1), designs).transform;
            // For l = 16 this gives Mission 2 Level 2 with the player starting at (-1, 0, -3): x
            // cycles from -2 to 2, and z steps back one unit every five levels.
            var d = new Game_Controller.Level_Design
            {
                Level_name = "Mission " + (l / 15 + 1) + " Level " + (l % 15 + 1), E_NotAlert = 1, Timer = 150,
                PlayerStartPosition = Obj("PlayerStart", level, l % 5 - 2, 0, -(l / 5)), CCTVS = new GameObject[0],
                EnemyPostions = new GameObject[n], E_Pos = new Game_Controller.Enemy_Move_Points[n]
            };
            for (int k = 0; k < n; k++)
            {
                // Guards are spread evenly around the circle, the whole ring turned 17 degrees
                // further each level, and the radius follows k % 3 as 25, 30 or 35; for n = 3 and
                // l = 0, guard 1 sits at 120 degrees, 30 units out.
                float a = (k * 360f / n + l * 17) * Mathf.Deg2Rad, r = 25 + k % 3 * 5;
                var at = new Vector3(r * Mathf.Cos(a), 0, r * Mathf.Sin(a));
                // turns[0] is unused, since the first move point is the guard's own position;
                // turns[1] is 4 units along the ring and turns[2] is 4 units outward.
                var turns = new[] { Vector3.zero, new Vector3(-Mathf.Sin(a), 0, Mathf.Cos(a)) * 4, at.normalized * 4 };
                var pos = d.EnemyPostions[k] = Obj("EnemyPosition" + (k + 1), level, at.x, 0, at.z);
                // Guards 1, 4, 7 and 10 walk, and k % 2 gives them 3, 2, 3 and 2 points in turn;
                // every other guard has an empty Move_Pos.
                bool walk = k % 3 == 1;
                d.E_Pos[k] = new Game_Controller.Enemy_Move_Points
                {
                    AttackType = Weapons[k % 4], Walk = walk,
                    Move_Pos = walk ? Many(2 + k % 2, j => j == 0 ? pos : Obj("MovePosition", level, at.x + turns[j].x, 0, at.z + turns[j].z)) : new GameObject[0]
                };
            }
            return d;
        });
    }

    static GameObject Guard()
    {
        var e = Obj("Enemy 1");
        e.tag = "Enemy";
        var eb = e.Add<Enemy_Behaviour>();
        e.Add<Animator>(); e.Add<NavMeshAgent>(); e.Audio(); e.Add<BoxCollider>();
        e.Add<MapMarker>().markerSprite = Sprite("GuardMarker");
        eb.Map_Marker = Sprite("OfficerMarker");
        eb.Enemy_CurrentState = EnemyCommonBehaviour.Enemy_Behavior.Idle;
        Transform t = e.transform;
        eb.Enemy_E = Obj("Enemy_E", t, 0, 1.7f, 0);
        eb.Enemy_E.Add<Enemy_Eyes>();
        // The vision colliders sit beside the eyes, not under them: Game_Controller switches a
        // spawned guard's eyes off, and its vision must still see the player.
        Views(t, e, "Untagged", null);
        eb.Enemy_AlertE = Obj("Enemy_AlertE", t, 0, 2.2f, 0, false);
        // The hand colliders start disabled, and the knife or bat, pistol, rifles and alert marker
        // start inactive.
        eb.Hand1 = Solid("Hand1", t, false, -0.4f, 1, 0.3f);
        eb.Hand2 = Solid("Hand2", t, false, 0.4f, 1, 0.3f);
        eb.Knife_Bat = Solid("Knife_Bat", t, false, 0.4f, 1, 0.5f, false);
        eb.Pistol = Obj("Pistol", t, 0.4f, 1.2f, 0.4f, false);
        eb.PistolMuzzle = Effect("PistolMuzzle", eb.Pistol.transform, 0.3f, false);
        // Rifle[i] and Muzzles[i] pair up: each muzzle is a child of the rifle with the same
        // index, 0.8 units forward.
        eb.Rifle = Many(3, i => Obj("Rifle" + (i + 1), t, 0.3f, 1.2f, 0.4f, false));
        eb.Muzzles = Many(3, i => Effect("Muzzle" + (i + 1), eb.Rifle[i].transform, 0.8f, false));
        eb.BloodEffect = Effect("BloodEffect", t, 0, true);
        eb.Canvas = UI("Canvas", t);
        eb.LifeBar = Img("LifeBar", eb.Canvas.transform);
        eb.EnemySounds = Many(10, i => Clip("EnemySound" + i));
        eb.Enemy_Destinations = new GameObject[0];
        // The bullet is a separate root object, not a child of the guard, and it becomes a prefab
        // before the guard does.
        var bullet = Obj("Bullet");
        bullet.Add<Bullet_Move>();
        bullet.Add<BoxCollider>();
        eb.Bullet = Engine.Prefab(bullet);
        return Engine.Prefab(e);
    }

    static void BuildUI(Game_Controller gc)
    {
        Transform canvas = UI("GameCanvas", null).transform;
        Transform h = (gc.Gameplay_Panel = UI("Gameplay_Panel", canvas)).transform;
        // GameUI_Texts is indexed 0 Kills, 1 LevelNo, 2 Health, 3 Timer; the Timer's Animator is
        // added disabled.
        gc.GameUI_Texts = new[] { Txt("Kills", h, "0"), Txt("LevelNo", h), Txt("Health", h, "100%"), Txt("Timer", h) };
        gc.GameUI_Texts[3].gameObject.Add<Animator>().enabled = false;
        gc.T_E = Txt("GuardsTotal", h);
        gc.GO_Msg = Txt("AlarmMsg", h);
        Btn("Pause", h, gc.Level_Paused);
        // WC_Btn starts inactive, and neither it nor Medkit gets a listener here.
        gc.WC_Btn = Btn("WC_Btn", h, null, false).gameObject;
        gc.Medkit = Btn("Medkit", h, null).gameObject;
        gc.Tip = Txt("Tip", h, "Kill every guard and escape before the time runs out").gameObject;
        gc.Cash_Msg = Txt("Cash_Msg", h, "CASH PICKED", false).gameObject;
        gc.Pk_Msg = Txt("Pk_Msg", h, "", false).gameObject;
        var map = UI("MiniMap", h).transform;
        var inner = Img("InnerMap", map).gameObject;
        inner.Add<InnerMap>();
        ((RectTransform)inner.transform).sizeDelta = new Vector2(200, 150);
        Img("MapArrow", map).gameObject.Add<MapArrow>();

        Transform p = (gc.Lvl_Paused = UI("Lvl_Paused", canvas, false)).transform;
        Btn("Resume", p, gc.ResumeBtn);
        Btn("Restart", p, gc.RestartBtn);
        Btn("Menu", p, gc.MenuBtn);

        Transform c = (gc.Lvl_Completed = ResultPanel("Lvl_Completed", canvas, true)).transform;
        gc.T = Txt("Time", c);
        gc.Acc = Txt("Accuracy", c);
        // Next on the cleared panel calls MenuBtn, the same handler as Home on the failed panel.
        Btn("Next", c, gc.MenuBtn);

        Transform f = (gc.Lvl_Failed = ResultPanel("Lvl_Failed", canvas, false)).transform;
        gc.Cash_Txt = Txt("Cash", f);
        gc.Msg_Txt = Txt("Msg", f);
        gc.Xp_Img = Img("XP", f);
        // ContinueBtns holds the video, cash and plain continue buttons in that order, all
        // inactive at start.
        gc.ContinueBtns = new[] { Btn("VideoContinue", f, gc.Vid_Continue_Btn, false).gameObject,
            Btn("CashContinue", f, gc.Cash_Continue_Btn, false).gameObject, Btn("Continue", f, gc.Continue, false).gameObject };
        Btn("Retry", f, gc.RestartBtn);
        Btn("Home", f, gc.MenuBtn);
    }

    // A result panel with the lucky-level bonus: Bonus opens the congrats panel, Reward gives the
    // item, Claim stores it and moves on to the next lucky level.
    static GameObject ResultPanel(string name, Transform canvas, bool cleared)
    {
        var panel = UI(name, canvas, false);
        var s = panel.Add<GameStatePanel>();
        Transform t = panel.transform;
        s.isLevelClearState = cleared;
        // Levels 3, 6, 9, 12 and 15 are lucky; the bonus button starts non-interactable, with the
        // Locker image as its child.
        s.luckyLevels = new[] { 3, 6, 9, 12, 15 };
        s.CoinSound = Clip("CoinSound");
        s.ref_BonusText = Txt("BonusText", t);
        s.ref_Bonus_btn = Btn("Bonus", t, s.bonusClick);
        s.ref_Bonus_btn.interactable = false;
        s.ref_Locker = Img("Locker", s.ref_Bonus_btn.transform);
        s.ref_HandPointing = Img("HandPointing", t, false).gameObject;
        Transform congrats = (s.ref_congratsPanel = UI("BonusCongrats", t, false)).transform;
        s.ref_bonusMsg = Txt("BonusMsg", congrats);
        s.ref_inventory = Img("Inventory", congrats);
        s.ref_inventorySprites = new[] { Sprite("MediKit"), Sprite("Missile"), Sprite("AirStrike") };
        Btn("Reward", congrats, s.showRewardPOP);
        Btn("Claim", congrats, s.disableCongratsPanel);
        return panel;
    }

    static PoliceVehicle_Behaviour Cruiser(string name, float x, float z, GameObject guard)
    {
        var car = Obj(name, null, x, 0, z);
        var pv = car.Add<PoliceVehicle_Behaviour>();
        // The agent and the car's own collider start disabled; the parked cruiser gets no speed or
        // waypoints, unlike PoliceCar.
        car.Add<NavMeshAgent>().enabled = false;
        car.Add<hoMove>();
        car.Audio(Clip("CarEngine"));
        car.Add<BoxCollider>().enabled = false;
        car.Add<MapMarker>().markerSprite = Sprite("CarMarker");
        pv.C_Icon = new[] { Sprite("CarRed"), Sprite("CarBlue") };
        pv.Siren = Clip("Siren");
        pv.Guard = guard;
        Transform t = car.transform;
        // The red and blue lights start inactive, and two G_Pos points flank the car 2 units to
        // each side.
        pv.RB_Lights = new[] { Obj("RedLight", t, -0.5f, 1.5f, 0, false), Obj("BlueLight", t, 0.5f, 1.5f, 0, false) };
        pv.G_Pos = new[] { Obj("G_Pos", t, -2, 0, 0), Obj("G_Pos", t, 2, 0, 0) };
        pv.Alert_Eyes = Obj("Alert_Eyes", t, 0, 1.5f, 0, false);
        pv.Eyes = Obj("Eyes", t, 0, 1.5f, 1);
        pv.Eyes.Add<Enemy_Eyes>();
        // The CC view sits 4 units ahead inside Eyes and names the car as its Parent; it is the
        // Eyes child that Build collects into P_Cruiser.
        View("CC", pv.Eyes.transform, 4, "Untagged").Parent = car;
        return pv;
    }

    static void BuildHeli()
    {
        var heli = Obj("Heli", null, 30, 20, 100);
        var hb = heli.Add<Heli_Behaviour>();
        var path = heli.Add<hoMove>();
        path.speed = 3;
        path.waypoints = new[] { Obj("HeliWaypoint", null, -30, 20, 100).transform, Obj("HeliWaypoint", null, 30, 20, 100).transform };
        heli.Add<MapMarker>();
        Transform t = heli.transform;
        // EndPoint hangs 20 units below and 10 ahead of the heli, PointLight sits one unit above
        // EndPoint, and the detector's sphere collider is 10 units below the heli.
        hb.Rotar = Obj("Rotar", t, 0, 1, 0);
        hb.Heli_light = Obj("Heli_light", t);
        hb.Heli_light.Add<LineRenderer>();
        hb.EndPoint = Obj("EndPoint", t, 0, -20, 10);
        hb.PointLight = Obj("PointLight", t, 0, -19, 10);
        hb.H_Icon = new[] { Sprite("HeliRed"), Sprite("HeliBlue") };
        var detector = Obj("HeliDetector", t, 0, -10, 0);
        var hd = detector.Add<Heli_detection>();
        detector.Add<SphereCollider>();
        detector.Audio();
        hd.Heli = heli;
        hd.Sounds = Many(5, i => Clip("HeliVoice" + (i + 1)));
    }

    static void BuildDog()
    {
        var dog = Obj("Dog", null, -15, 0, -15);
        var db = dog.Add<DogBehaviour>();
        dog.Add<Animation>(); dog.Add<NavMeshAgent>().speed = 1; dog.Audio(); dog.Add<BoxCollider>();
        db.SB = DogBehaviour.StartBehviour.Walking;
        db.Jaw = Solid("Jaw", dog.transform, false, 0, 0.5f, 0.6f).GetComponent<BoxCollider>();
        db.BloodEffect = Effect("DogBlood", dog.transform, 0, true);
        // The jaw collider starts disabled; the first of the three points is the dog's start, and
        // the three points form a right triangle with 6-unit legs.
        db.Des = new[] { Obj("DogPoint", null, -15, 0, -15), Obj("DogPoint", null, -21, 0, -15), Obj("DogPoint", null, -21, 0, -21) };
        db.DogSounds = Many(4, i => Clip("DogSound" + i));
    }

    // The two vision colliders of a guard or camera, each the other's Other_Eye.
    static void Views(Transform parent, GameObject owner, string tag, GameObject alertEye)
    {
        var close = View("CloseCollision", parent, 2, tag);
        var far = View("FarCollision", parent, 6, tag);
        // The close view sits 2 units and the far view 6 units ahead of the parent; both share a
        // tag, an owner and an alert eye, which is null for guards.
        close.Other_Eye = far.gameObject; far.Other_Eye = close.gameObject;
        close.Parent = far.Parent = owner;
        close.AlertEye = far.AlertEye = alertEye;
    }

    static Enemy_FrontView View(string name, Transform parent, float z, string tag)
    {
        var v = Obj(name, parent, 0, 0, z);
        v.tag = tag;
        v.Add<BoxCollider>();
        v.Add<SpriteRenderer>();
        return v.Add<Enemy_FrontView>();
    }

    static GameObject Solid(string name, Transform parent, bool on, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = Obj(name, parent, x, y, z, active);
        // on sets only the collider's enabled flag, independent of the object's active flag.
        go.Add<BoxCollider>().enabled = on;
        return go;
    }

    static GameObject Effect(string name, Transform parent, float z, bool active)
    {
        // Effects always sit one unit up, and z is the only offset the caller picks.
        var go = Obj(name, parent, 0, 1, z, active);
        go.Add<ParticleSystem>();
        return go;
    }
}
