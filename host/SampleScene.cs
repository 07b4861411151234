// Scene 2, "Sample": the blood-effect demo (SampleSceneGUI with its 11 effect prefabs), StopCAM and
// VisibleBG, two bord markers, JSUseExample beside the play-service stand-in, and a dynamic list.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class SampleScene
{
    // Each effect's name (its button's tooltip), its TimedObjectDestructor timeOut and its DeadTime
    // deadTime (0: none). Blood_Explosion detaches a child that outlives it.
    static readonly (string name, float timeOut, float deadTime)[] Effects =
    {
        ("Blood_Explosion", 1f, 0), ("Blood_FallDown", 2f, 0), ("Blood_Myst_Cone", 0, 3f), ("Blood_Myst_Sphere", 0, 3f),
        ("Blood_Object", 5f, 0), ("Blood_Splash_Cone", 0, 1.5f), ("Blood_Splash_Sphere", 0, 1.5f),
        ("Blood_Splash01", 2f, 0), ("Blood_Splash02", 2f, 0), ("Blood_Splash03", 0, 2.5f), ("Blood_Splash04", 0, 2.5f),
    };

    public static void Build()
    {
        var cam = Obj("Main Camera", null, 0, 1, -10);
        cam.tag = "MainCamera";
        cam.Add<Camera>();
        var orbit = cam.Add<Animation>();
        // The orbit clip is referenced by name and played at build; StopCAM later receives this
        // same Animation.
        orbit.clip = "CameraOrbit";
        orbit.Play();

        var gui = Obj("SampleSceneGUI").Add<SampleSceneGUI>();
        gui.mySkin = new GUISkin { name = "BloodSkin" };
        // prefabs[i] holds Effects[i], so effect01 is Blood_Explosion and effect11 is
        // Blood_Splash04.
        var prefabs = Many(Effects.Length, i => Effect(Effects[i].name, Effects[i].timeOut, Effects[i].deadTime));
        gui.effect01 = prefabs[0]; gui.effect02 = prefabs[1]; gui.effect03 = prefabs[2]; gui.effect04 = prefabs[3];
        gui.effect05 = prefabs[4]; gui.effect06 = prefabs[5]; gui.effect07 = prefabs[6]; gui.effect08 = prefabs[7];
        gui.effect09 = prefabs[8]; gui.effect10 = prefabs[9]; gui.effect11 = prefabs[10];

        // StopCAM and VisibleBG sit 3 units on either side of the origin, each with a box
        // collider.
        var stop = Obj("StopCAM", null, -3, 0, 0);
        stop.Add<BoxCollider>();
        stop.Add<StopCAM>().camAnim = orbit;
        var bg = Obj("BG", null, 0, 0, 5);
        Obj("BG_Floor", bg.transform);
        Obj("BG_Wall", bg.transform, 0, 2, 0);
        var visible = Obj("VisibleBG", null, 3, 0, 0);
        visible.Add<BoxCollider>();
        // VisibleBG's BG is the parent of both the floor and the wall.
        visible.Add<VisibleBG>().BG = bg;

        // The two markers differ only in type, 1 and 2.
        Obj("BordLeft").Add<bord>().type = 1;
        Obj("BordRight").Add<bord>().type = 2;

        // Its Connect button (10,70,200,70) lies under the GUI's second row, drawn first, which takes those clicks.
        var play = Obj("JSUseExample");
        play.Add<PlayServicePlugin>();
        play.Add<JSUseExample>();

        BuildList();
    }

    static GameObject Effect(string name, float timeOut, float deadTime)
    {
        var fx = Obj(name);
        fx.Add<ParticleSystem>().Play();
        if (deadTime > 0) fx.Add<DeadTime>().deadTime = deadTime;
        else
        {
            var timed = fx.Add<TimedObjectDestructor>();
            timed.timeOut = timeOut;
            // Only Blood_Explosion detaches its children; its Blood_Drops child gets DeadTime 3,
            // longer than the parent's 1-second timeOut.
            timed.detachChildren = name == "Blood_Explosion";
            if (timed.detachChildren) Obj("Blood_Drops", fx.transform).Add<DeadTime>().deadTime = 3f;
        }
        return Engine.Prefab(fx);
    }

    static void BuildList()
    {
        // The list gets a Canvas of its own; no other Canvas is made in this scene.
        var view = UI("ScrollView", UI("Canvas", null).transform);
        var slider = view.Add<DynamicHorizontalSlider>();
        slider.noOfItems = 5;
        slider.scrollRect = view.Add<ScrollRect>();
        var content = UI("Content", view.transform);
        slider.scrollContent = (RectTransform)content.transform;
        slider.scrollContent.sizeDelta = new Vector2(200, 200);
        slider.gridLayout = content.Add<GridLayoutGroup>();
        // cellPos matches the 200 × 200 content size.
        slider.cellPos = new Rect(0, 0, 200, 200);

        // The item template is inactive and sits under the scroll view, not under Content; Btn
        // gets no listener, so OnRemoveMe is added once the ScrollItem exists.
        var item = Btn("Item", view.transform, null, false).gameObject;
        var scrollItem = item.Add<ScrollItem>();
        item.GetComponent<Button>().onClick.AddListener(scrollItem.OnRemoveMe);
        scrollItem.indexText = Txt("Index", item.transform);
        scrollItem.dynamicScrollView = slider;
        // item is assigned last, after its ScrollItem already points back at the slider.
        slider.item = item;
    }
}
