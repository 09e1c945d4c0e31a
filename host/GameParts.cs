using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Build;

// Pieces that the Game and MapTester scenes and their prefabs are made of: sprites with colliders, UI labels and
// buttons, and the mode switch (GameModeDepentantDestroy).
public static class GameParts
{
    // A nested enum value of a script, as the editor's drop-down sets it (the enums are private).
    public static object EnumOf<T>(string type, string value) =>
        Enum.Parse(typeof(T).GetNestedType(type, BindingFlags.Public | BindingFlags.NonPublic), value);

    // Taken away in a single-player run (it belongs to the race) or in a race (it belongs to the single-player run).
    public static GameObject RaceOnly(GameObject go) => Mode(go, "Singleplayer");
    public static GameObject SingleOnly(GameObject go) => Mode(go, "Multiplayer");

    static GameObject Mode(GameObject go, string destroyIn)
    {
        Add<GameModeDepentantDestroy>(go, ("destroyRequirement", EnumOf<GameModeDepentantDestroy>("DestroyRequirement", destroyIn)));
        return go;
    }

    // A sprite of w × h world units (a unit sprite scaled), coloured from the scheme.
    public static GameObject Sprite(GameObject parent, string name, float x, float y, float w, float h,
        ColorCategory color = ColorCategory.MAIN, bool worldColor = true)
    {
        var go = Obj(name, parent, x, y);
        go.transform.localScale = new Vector3(w, h, 1);
        Add<SpriteRenderer>(go, ("sprite", Art.Sprite(name)));
        Add<ApplyColorSettingToSprite>(go, ("colorToTake", color), ("takeWorldColor", worldColor));
        return go;
    }

    // A solid block: a sprite with a box collider of its size.
    public static GameObject Block(GameObject parent, string name, float x, float y, float w, float h, bool worldColor = true)
    {
        var go = Sprite(parent, name, x, y, w, h, ColorCategory.MAIN, worldColor);
        Add<BoxCollider2D>(go);
        return go;
    }

    // A trigger zone with no picture.
    public static GameObject Zone(GameObject parent, string name, float x, float y, float w, float h)
    {
        var go = Obj(name, parent, x, y);
        Add<BoxCollider2D>(go, ("size", new Vector2(w, h)), ("isTrigger", true));
        return go;
    }

    public static AudioSource Sound(GameObject go, string clip, float seconds, bool loop = false, bool playOnAwake = false) =>
        Add<AudioSource>(go, ("clip", Art.Clip(clip, seconds)), ("loop", loop), ("playOnAwake", playOnAwake));

    public static VariableSound VariableSound(string name, float seconds)
    {
        var s = ScriptableObject.CreateInstance<VariableSound>();
        s.name = name;
        Set(s, "sourceClips", new[] { Art.Clip(name, seconds) });
        return s;
    }

    public static Text Label(Component parent, string name, string text, float x = 0, float y = 0) =>
        Label(parent.gameObject, name, text, x, y);

    public static Text Label(GameObject parent, string name, string text, float x = 0, float y = 0)
    {
        var t = Add<Text>(Obj(name, parent, x, y));
        t.text = text;
        Add<ApplyColorSettingToText>(t.gameObject, ("colorToTake", ColorCategory.Themed_Interface_Text));
        return t;
    }

    // A button with its label (a child Text named after it), calling onClick when pressed.
    public static Button Btn(Component parent, string name, string label, Action onClick = null, float x = 0, float y = 0)
    {
        var go = Obj(name, parent.gameObject, x, y);
        Add<Image>(go);
        Add<ApplyColorSettingToUiImage>(go, ("colorToTake", ColorCategory.Themed_Interface_Background));
        var b = Add<Button>(go);
        if (onClick != null) b.onClick.AddListener(() => onClick());
        if (label != null) Label(go, name + "Label", label);
        return b;
    }

    // The keys (Rewired actions UISubmit, UICancel or menu) that press the button while its screen is open.
    public static void Keys(Button b, AbstractGUIScreen screen, params string[] actions)
    {
        foreach (var a in actions)
            Add<KeyActivatedButton>(b.gameObject, ("buttonActivator", EnumOf<KeyActivatedButton>("ButtonType", a)),
                ("screenNeedsToBeOpen", screen));
        Add<Animator>(b.gameObject);
        Add<ButtonTransition>(b.gameObject);
    }

    // The colour scheme switcher with the shared schemes; forceBestColor shows the best colour reached (the menu).
    public static void Switcher(bool forceBestColor) =>
        Add<ColorSchemeSwitcher>(Obj("ColorSchemeSwitcher"),
            ("forceBestColor", forceBestColor),
            ("progression", Assets.Progression),
            ("multiplayerSchemes", Assets.Schemes),
            ("worldMaterial", Assets.WorldMaterial),
            ("worldLineMaterial", Assets.WorldLineMaterial),
            ("otherWorldMaterial", Assets.OtherWorldMaterial));

    // The pro upgrade popup's contents (the popup hides itself at start).
    public static void ProPopup(ProUpgradeOverlay pro)
    {
        Label(pro, "Title", "PRO UPGRADE");
        var benefits = Label(pro, "Benefits", "");
        var upgrade = Btn(pro, "Upgrade", "", pro.HandleUpgradeButton);
        var price = Label(pro, "Price", "");
        var close = Btn(pro, "Close", "CLOSE", pro.HandleCloseButton);
        Keys(close, pro, "UICancel");
        Set(pro, "benefitsText", benefits);
        Set(pro, "upgradeButtonText", upgrade.GetComponentInChildren<Text>());
        Set(pro, "priceText", price);
        pro.closeButton = close;
        pro.upgradeButton = upgrade;
        pro.closeButtonDelay = 0;
        Set(pro, "selectOnOpen", upgrade);
    }

    // A screen one level inside the canvas; hidden ones are scaled to nothing, as saved.
    public static T Screen<T>(GameObject canvas, string name, bool visible = false) where T : AbstractGUIScreen
    {
        var go = Obj(name, canvas);
        if (!visible) go.transform.localScale = Vector3.zero;
        return Add<T>(go);
    }
}
