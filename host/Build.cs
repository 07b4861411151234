// Helpers that build a scene's objects in code, the way a scene file would lay them out.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build
{
    /// <summary>
    /// Parents with worldPositionStays false before setting localPosition, so x, y and z are
    /// offsets from the parent, or world coordinates when parent is null; the active flag is
    /// applied last.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Same parenting as Obj, but the object is created with a RectTransform and no position is
    /// set, which leaves layout to the caller.
    /// </summary>
    public static GameObject UI(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Written as an extension so a build call can chain, as in UI(...).Add&lt;Text&gt;(), and hand
    /// back the new component.
    /// </summary>
    public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

    public static Text Txt(string name, Transform parent, string text = "", bool active = true)
    {
        var t = UI(name, parent, active).Add<Text>();
        t.text = text;
        return t;
    }

    public static Image Img(string name, Transform parent, bool active = true)
    {
        var i = UI(name, parent, active).Add<Image>();
        i.sprite = Sprite(name);
        return i;
    }

    /// <summary>
    /// Built on Img, so every button carries an Image whose sprite shares its name; a null onClick
    /// leaves the button with no listener.
    /// </summary>
    public static Button Btn(string name, Transform parent, UnityAction onClick, bool active = true)
    {
        var b = Img(name, parent, active).gameObject.Add<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    // The SoundController, StoreManager and AllAds objects that both game scenes hold.
    public static void Services()
    {
        var sound = Obj("SoundController");
        sound.Audio();
        var sc = sound.Add<SoundController>();
        sc.ButtonClick = Clip("ButtonClick"); sc.MainMenuMusic = Clip("MainMenuMusic"); sc.InGameMusic = Clip("InGameMusic");
        Obj("StoreManager").Add<StoreManager>();
        Obj("AllAds").Add<AllAds>();
    }

    // Placeholder art: a named object and nothing more.
    public static Sprite Sprite(string name) { return new Sprite { name = name }; }
    public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    public static AudioSource Audio(this GameObject go, AudioClip clip = null, bool playOnAwake = false)
    {
        var a = go.Add<AudioSource>();
        a.clip = clip;
        a.playOnAwake = playOnAwake;
        return a;
    }

    /// <summary>
    /// Calls make with the indices 0 to n-1 in order and stores each result at its index; n of 0
    /// gives an empty array and a negative n throws OverflowException.
    /// </summary>
    public static T[] Many<T>(int n, Func<int, T> make)
    {
        var all = new T[n];
        for (int i = 0; i < n; i++) all[i] = make(i);
        return all;
    }
}
