/*
 * Registers two scene builders with the engine's build list and creates every object of the loaded
 * level in code. It wires the components to each other and keeps each one in a static field, so
 * the program and tests can reach it. Both scenes come from the same Build method and differ only
 * in the flag passed to it. Build runs from the lambdas that SceneManager.LoadScene calls after it
 * has removed the old objects. The new components get no Awake or Start until the next
 * Engine.Frame.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Builds the level's objects in code, as its scene would, with the values the scene sets. Build
/// index 0 goes on to the next scene when finished; index 1, the last, exits the game.
/// </summary>
public static class Level
{
    /// <summary>
    /// Every Build overwrites these fields, so after a load or reload they point at the new scene's
    /// objects. A reference kept from before points at a removed object, which converts to false.
    /// </summary>
    public static GameStateManager GameState;
    public static ColorManager Colors;
    public static Creature Purple;
    public static Creature Green;
    public static Collider2D Ground;
    public static ColorObjBasic Block;
    public static CameraColorObj Background;
    public static ColorPhysicsObj Crate;
    public static ColorObjToggle BridgeToggle;
    public static ColorObjEvent Chime;
    public static ColorDoor Door;
    public static WeightedSwitch Switch;
    public static ActivatedPlatform Platform;
    public static ActivatedSpriteSwap Light;
    public static StarFall Star;
    public static FollowCursor Pointer;
    public static LineDrawer Line;

    public static void Register()
    {
        // Clearing first keeps index 0 and 1 as the only scenes when Register runs again, as the
        // tests' constructor does before every test.
        Engine.Scenes.Clear();
        Engine.Scenes.Add(() => Build(false));
        Engine.Scenes.Add(() => Build(true));
    }

    /// <summary>
    /// The position is set on the new object's Transform before the component is looked up, so the
    /// returned component already sits at (x, y), with z 0 from the Vector2 conversion.
    /// </summary>
    static T Add<T>(string name, float x = 0, float y = 0) where T : Component, new()
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector2(x, y);
        // A Transform comes with every object; any other component is added.
        return obj.GetComponent<T>() ?? obj.AddComponent<T>();
    }

    /// <summary>
    /// The SpriteRenderer goes on first and the colour component after it, on the same object.
    /// Colors is assigned at once, before the next frame runs the component's Awake and Start.
    /// </summary>
    static T AddColored<T>(string name, ColorFlags colors) where T : ColorObject, new()
    {
        T obj = Add<SpriteRenderer>(name).gameObject.AddComponent<T>();
        obj.Colors = colors;
        return obj;
    }

    /// <summary>
    /// Body, collider and animator sit on the creature's own object, while its controller lives on
    /// a child Feet object with its own collider and FeetCollider. That is why callers reach the
    /// controller through GetComponentInChildren and send foot contacts to the child.
    /// </summary>
    static Creature AddCreature(string name, ColorFlags colors, float x)
    {
        Creature creature = Add<Creature>(name, x);
        creature.VisibleColors = colors;
        creature.gameObject.AddComponent<Rigidbody2D>();
        creature.gameObject.AddComponent<BoxCollider2D>();
        creature.gameObject.AddComponent<Animator>();

        GameObject feet = new GameObject(name + " Feet");
        feet.transform.parent = creature.transform;
        feet.AddComponent<BoxCollider2D>();
        // The FeetCollider added to the same child is handed to the controller in the same
        // expression.
        feet.AddComponent<CreatureController>().Feet = feet.AddComponent<FeetCollider>();
        return creature;
    }

    static void Build(bool last)
    {
        // This is the level's only Camera, so Camera.main finds it.
        Background = Add<Camera>("Main Camera").gameObject.AddComponent<CameraColorObj>();
        Background.Colors = new ColorFlags(true, true, true);

        Colors = Add<ColorManager>("Color Manager");
        Colors.ColorChangeSound = Colors.gameObject.AddComponent<AudioSource>();

        GameState = Add<GameStateManager>("Game State Manager");
        GameState.EndColorSequence = new List<ColorFlags> { ColorFlags.RedSpectrum, ColorFlags.GreenSpectrum, ColorFlags.BlueSpectrum };
        GameState.EndSequenceEvent = new UnityEvent();
        // The listener is fixed here, at build time, from the flag each registered lambda passes.
        GameState.EndSequenceEvent.AddListener(last ? GameState.ExitGame : GameState.LoadNextScene);
        Add<Restart>("Restart");

        Purple = AddCreature("Purple Creature", new ColorFlags(true, false, true), -3);
        Green = AddCreature("Green Creature", ColorFlags.GreenSpectrum, 2);
        // Ground is only a collider at (0, -2). The program and tests pass it as the other side of
        // foot contacts.
        Ground = Add<BoxCollider2D>("Ground", 0, -2);

        Block = AddColored<ColorObjBasic>("Yellow Block", new ColorFlags(true, true, false));
        Crate = AddColored<ColorPhysicsObj>("Green Crate", ColorFlags.GreenSpectrum);
        Crate.gameObject.AddComponent<Rigidbody2D>();

        BridgeToggle = AddColored<ColorObjToggle>("Red Bridge Toggle", ColorFlags.RedSpectrum);
        // The bridge is a separate, unparented object that the toggle component is given to
        // switch.
        BridgeToggle.ToggleObject = Add<SpriteRenderer>("Red Bridge").gameObject;

        Chime = AddColored<ColorObjEvent>("Blue Chime", ColorFlags.BlueSpectrum);
        Chime.Event = new UnityEvent();
        // Only the chime's own AudioSource.Play is wired to the event, so that source's isPlaying
        // tells whether the event has fired.
        Chime.Event.AddListener(Chime.gameObject.AddComponent<AudioSource>().Play);

        Door = AddColored<ColorDoor>("Green Door", ColorFlags.GreenSpectrum);
        Door.gameObject.AddComponent<BoxCollider2D>();
        Door.LerpDuration = 0.5f;
        Door.XSpriteObj = Add<SpriteRenderer>("Door X").gameObject;
        // Parenting keeps the marker at the door's position, and removing the door removes its
        // children along with it.
        Door.XSpriteObj.transform.parent = Door.transform;

        Switch = Add<WeightedSwitch>("Weighted Switch");
        Switch.gameObject.AddComponent<BoxCollider2D>();
        Switch.gameObject.AddComponent<Animator>();
        // Both sounds are AudioSources on one object, so GetComponent<AudioSource> on the switch
        // returns OnSound, the first one added. The two fields are the way to tell them apart.
        Switch.OnSound = Switch.gameObject.AddComponent<AudioSource>();
        Switch.OffSound = Switch.gameObject.AddComponent<AudioSource>();

        Platform = Add<ActivatedPlatform>("Platform", 2, -1);
        Platform.gameObject.AddComponent<BoxCollider2D>();
        // The target is a bare Transform at (2, 4), five units above the platform's start at (2,
        // -1). The platform and the light are given the same Switch.
        Platform.ActivatedPosition = Add<Transform>("Platform Top", 2, 4);
        Platform.Switch = Switch;

        Light = Add<SpriteRenderer>("Switch Light").gameObject.AddComponent<ActivatedSpriteSwap>();
        Light.OnSprite = new Sprite { name = "Light On" };
        Light.OffSprite = new Sprite { name = "Light Off" };
        Light.Switch = Switch;

        Star = Add<Rigidbody2D>("Star", 0, 5).gameObject.AddComponent<StarFall>();
        Pointer = Add<TrailRenderer>("Cursor").gameObject.AddComponent<FollowCursor>();

        Line = Add<LineRenderer>("Line").gameObject.AddComponent<LineDrawer>();
        Transform[] points = { Add<Transform>("Point 1", -4, 3), Add<Transform>("Point 2", 0, 4), Add<Transform>("Point 3", 4, 3) };
        // Points is a non-public instance field, so it is set through reflection after the
        // component exists and before the next frame runs its Start. If the field is renamed,
        // GetField returns null and the SetValue call throws.
        typeof(LineDrawer).GetField("Points", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Line, points);
    }
}
