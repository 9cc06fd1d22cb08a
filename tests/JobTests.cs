/*
 * Checks each job of the example level with xUnit, acting the way the example program does:
 * SendMessage for mouse and physics callbacks, Engine.Press and Release for keys, and Run for
 * time. Each test then asserts on the values the stub components store. Before every test the
 * constructor releases all keys, registers the scenes again and loads index 0, so each test starts
 * from freshly built objects. One frame then gives those objects Awake and Start.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's engine is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the example's level, then the rules the jobs rest on.
/// </summary>
public class JobTests
{
    const float DeltaTime = 1 / 64f;

    public JobTests()
    {
        // Keys left held by an earlier test, such as LeftShift in the star test, would otherwise
        // still read as held here. Release only changes the held set; the down set is emptied by
        // the frame below.
        foreach (KeyCode key in Enum.GetValues<KeyCode>())
        {
            Engine.Release(key);
        }

        Level.Register();
        SceneManager.LoadScene(0);
        Engine.Frame(DeltaTime);
    }

    /// <summary>
    /// Same stepping as the example program: 64 frames per simulated second, with a partial frame
    /// rounded up.
    /// </summary>
    static void Run(float seconds)
    {
        for (int i = 0; i < seconds / DeltaTime; i++)
        {
            Engine.Frame(DeltaTime);
        }
    }

    /// <summary>
    /// A click, then one second of frames, so whatever the click starts has run that long before
    /// the test checks it.
    /// </summary>
    static void Select(Creature creature)
    {
        creature.gameObject.SendMessage("OnMouseDown");
        Run(1);
    }

    /// <summary>
    /// Alpha is not compared, and each channel may differ by 0.001 to allow for float steps in the
    /// fades.
    /// </summary>
    static void AssertColor(Color expected, Color actual)
    {
        Assert.Equal(expected.r, actual.r, 0.001f);
        Assert.Equal(expected.g, actual.g, 0.001f);
        Assert.Equal(expected.b, actual.b, 0.001f);
    }

    static bool AnimatorBool(Component obj, string name)
    {
        return obj.GetComponent<Animator>().GetBool(name);
    }

    [Fact]
    public void ClickSelectsCreatureAndDeselectsThePreviousOne()
    {
        // Purple is selected first, so selecting Green must also deselect it.
        Select(Level.Purple);
        Select(Level.Green);

        Assert.Same(Level.Green, Level.GameState.SelectedCreature);
        Assert.True(Level.Green.GetComponentInChildren<CreatureController>().enabled);
        Assert.True(AnimatorBool(Level.Green, "Selected"));
        Assert.False(Level.Purple.GetComponentInChildren<CreatureController>().enabled);
        Assert.False(AnimatorBool(Level.Purple, "Selected"));

        // Clearing the selection directly, without a click, must also switch off Green's
        // controller.
        Level.GameState.SelectedCreature = null;
        Assert.Null(Level.GameState.SelectedCreature);
        Assert.False(Level.Green.GetComponentInChildren<CreatureController>().enabled);
    }

    [Fact]
    public void ClickingTheSelectedCreatureAgainSendsNothing()
    {
        int chimes = 0;
        // The counter runs beside the chime's AudioSource listener. Two clicks on Purple must give
        // one chime, so the second click may not recolour again.
        Level.Chime.Event.AddListener(() => chimes++);

        Select(Level.Purple);
        Select(Level.Purple);

        Assert.Equal(1, chimes);
        Assert.True(AnimatorBool(Level.Purple, "Selected"));
    }

    [Fact]
    public void SelectingPlaysSoundAndFadesColorObjBasicFromGreyToOverlap()
    {
        SpriteRenderer block = Level.Block.GetComponent<SpriteRenderer>();
        // Before any selection the block reads grey, 0.1 on every channel.
        AssertColor(new Color(0.1f, 0.1f, 0.1f, 1), block.color);

        Level.Green.gameObject.SendMessage("OnMouseDown");
        Run(0.5f);
        // 32 frames into the change, the green channel sits near 0.45, the midpoint of 0.1 and
        // 0.8; the 0.01 tolerance accepts 0.45 to 0.47.
        Assert.Equal(0.46f, block.color.g, 0.01f);
        Run(0.5f);

        Assert.True(Level.Colors.ColorChangeSound.isPlaying);
        // After the full second the block is yellow overlapped with green: only the green channel
        // at 0.8.
        AssertColor(new Color(0.1f, 0.8f, 0.1f, 1), block.color);
    }

    [Fact]
    public void CameraBackgroundTakesTheSpectrum()
    {
        Select(Level.Purple);

        // Purple's spectrum is red and blue, so those channels read 0.8 and green reads 0.1.
        AssertColor(new Color(0.8f, 0.1f, 0.8f, 1), Level.Background.GetComponent<Camera>().backgroundColor);
    }

    [Fact]
    public void PhysicsObjectIsLightOnlyWhileVisible()
    {
        Rigidbody2D crate = Level.Crate.GetComponent<Rigidbody2D>();
        // Level never sets a mass, and the stub's Rigidbody2D starts at 1, so this 50 comes from
        // the level's scripts in the constructor's frame. The mass must be 1 while green is
        // visible and 50 again in Purple's spectrum.
        Assert.Equal(50, crate.mass);

        Select(Level.Green);
        Assert.Equal(1, crate.mass);

        Select(Level.Purple);
        Assert.Equal(50, crate.mass);
    }

    [Fact]
    public void ToggleObjectIsActiveWhileVisibleOrTheOtherWayWhenInverted()
    {
        GameObject bridge = Level.BridgeToggle.ToggleObject;
        Assert.False(bridge.activeSelf);

        Select(Level.Purple);
        Assert.True(bridge.activeSelf);

        // SetColors is called with no frames after it, so the inverted toggle must react within
        // the call itself.
        Level.BridgeToggle.InvertToggle = true;
        Level.Colors.SetColors(ColorFlags.RedSpectrum);
        Assert.False(bridge.activeSelf);
    }

    [Fact]
    public void ColorObjEventFiresOnEachVisibleSpectrum()
    {
        int chimes = 0;
        Level.Chime.Event.AddListener(() => chimes++);

        Select(Level.Purple);
        Level.Colors.SetColors(ColorFlags.BlueSpectrum);
        // Three spectra in turn: Purple's and Blue's contain blue, Green's does not, which is
        // where the count of two comes from.
        Level.Colors.SetColors(ColorFlags.GreenSpectrum);

        Assert.Equal(2, chimes);
    }

    [Fact]
    public void DoorColliderIsEnabledOnlyWhileVisible()
    {
        Collider2D door = Level.Door.GetComponent<Collider2D>();
        Assert.False(door.enabled);

        Select(Level.Green);
        Assert.True(door.enabled);
    }

    [Fact]
    public void ColorManagerRecoloursOnlyOnChangeAndDisablesAll()
    {
        int chimes = 0;
        Level.Chime.Event.AddListener(() => chimes++);
        // A separate AudioSource passed to SetColors is the one expected to play.
        AudioSource sound = new GameObject("Sound").AddComponent<AudioSource>();
        ColorFlags blue = ColorFlags.BlueSpectrum;

        Level.Colors.SetColors(blue, sound);
        Assert.True(sound.isPlaying);
        // SetColors above accounts for one chime, so the two equal assignments together may add
        // only one more.
        Level.Colors.ColorsEnabled = blue;
        Level.Colors.ColorsEnabled = blue;
        Assert.Equal(2, chimes);

        Level.Colors.SetColors(ColorFlags.GreenSpectrum);
        Run(1);
        // Disabling all, then a second of frames, must turn the door's collider back off and
        // return the block to its 0.1 grey.
        Level.Colors.DisableAllColors();
        Run(1);
        Assert.False(Level.Door.GetComponent<Collider2D>().enabled);
        AssertColor(new Color(0.1f, 0.1f, 0.1f, 1), Level.Block.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void ColorFlagsBrightenSetAndSharedChannels()
    {
        // With red and green set, each set channel reads 0.8 and the unset one 0.1. Overlapping
        // with the green spectrum keeps only green, and desaturating sets all three channels to
        // 0.1.
        ColorFlags yellow = new ColorFlags(true, true, false);

        AssertColor(new Color(0.8f, 0.8f, 0.1f, 1), yellow.GetColor());
        AssertColor(new Color(0.1f, 0.8f, 0.1f, 1), yellow.GetOverlappingColor(ColorFlags.GreenSpectrum));
        AssertColor(new Color(0.1f, 0.1f, 0.1f, 1), yellow.GetDesaturated());
    }

    [Fact]
    public void SelectedCreatureRunsAndJumpsOnTheGround()
    {
        Select(Level.Green);
        Rigidbody2D body = Level.Green.GetComponent<Rigidbody2D>();
        // Foot contact with Ground goes to the Feet child, where FeetCollider sits.
        Level.Green.GetComponentInChildren<FeetCollider>().gameObject.SendMessage("OnTriggerEnter2D", Level.Ground);

        Engine.Press(KeyCode.D);
        Engine.Press(KeyCode.Space);
        Engine.Frame(DeltaTime);

        // D and Space in the same grounded frame must give x 4 and y 5 together, while Purple, not
        // selected, stays at zero.
        Assert.Equal(new Vector2(4, 5), body.velocity);
        Assert.True(AnimatorBool(Level.Green, "Moving"));
        Assert.Equal(Vector2.zero, Level.Purple.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void CreatureInTheAirMovesSlowlyAndCannotJump()
    {
        Select(Level.Green);
        Rigidbody2D body = Level.Green.GetComponent<Rigidbody2D>();

        Engine.Press(KeyCode.A);
        Engine.Press(KeyCode.Space);
        Engine.Frame(DeltaTime);

        // In the air, A must give only -1 on x, Space must add no upward speed, and Moving must
        // stay false.
        Assert.Equal(new Vector2(-1, 0), body.velocity);
        Assert.False(AnimatorBool(Level.Green, "Moving"));
    }

    [Fact]
    public void HoverSetsMouseOver()
    {
        Level.Purple.gameObject.SendMessage("OnMouseEnter");
        Assert.True(AnimatorBool(Level.Purple, "MouseOver"));

        Level.Purple.gameObject.SendMessage("OnMouseExit");
        Assert.False(AnimatorBool(Level.Purple, "MouseOver"));
    }

    [Fact]
    public void WeightedSwitchStaysPressedUntilTheLastBodyLeaves()
    {
        bool isOn = false;
        Level.Switch.SwitchToggled += (sender, args) => isOn = args.IsOn;

        // Two bodies land and one leaves, so one is still on the switch: it must stay on, and the
        // off sound must not have played.
        Level.Switch.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        Level.Switch.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        Level.Switch.gameObject.SendMessage("OnCollisionExit2D", new Collision2D());
        Assert.True(isOn);
        Assert.True(AnimatorBool(Level.Switch, "Pressed"));
        Assert.True(Level.Switch.OnSound.isPlaying);
        Assert.False(Level.Switch.OffSound.isPlaying);

        // The last body leaves, so the switch must turn off and play OffSound.
        Level.Switch.gameObject.SendMessage("OnCollisionExit2D", new Collision2D());
        Assert.False(isOn);
        Assert.False(AnimatorBool(Level.Switch, "Pressed"));
        Assert.True(Level.Switch.OffSound.isPlaying);
    }

    [Fact]
    public void PlatformCarriesCreatureToItsActivatedPositionAndReturns()
    {
        Collider2D creature = Level.Green.GetComponent<Collider2D>();
        // Green starts at (2, 0), and the platform rises five units from (2, -1) to (2, 4). Green
        // ending five units higher, at (2, 5), shows it was carried along.
        Level.Platform.gameObject.SendMessage("OnTriggerEnter2D", creature);
        Level.Switch.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        Run(2);
        Assert.Equal(new Vector3(2, 4, 0), Level.Platform.transform.position);
        Assert.Equal(new Vector3(2, 5, 0), Level.Green.transform.position);

        // After Green leaves the trigger, the platform must return to (2, -1) without it, while
        // Green stays at (2, 5).
        Level.Platform.gameObject.SendMessage("OnTriggerExit2D", creature);
        Level.Switch.gameObject.SendMessage("OnCollisionExit2D", new Collision2D());
        Run(2);
        Assert.Equal(new Vector3(2, -1, 0), Level.Platform.transform.position);
        Assert.Equal(new Vector3(2, 5, 0), Level.Green.transform.position);
    }

    [Fact]
    public void SpriteSwapFollowsTheSwitch()
    {
        SpriteRenderer light = Level.Light.GetComponent<SpriteRenderer>();

        Level.Switch.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        // Assert.Same checks for the very Sprite objects Level assigned.
        Assert.Same(Level.Light.OnSprite, light.sprite);

        Level.Switch.gameObject.SendMessage("OnCollisionExit2D", new Collision2D());
        Assert.Same(Level.Light.OffSprite, light.sprite);
    }

    [Fact]
    public void SelectedCreatureAtTheOpenDoorFinishesTheLevel()
    {
        int ends = 0;
        // The counter joins the listener Level added, so it counts each time the end event fires.
        Level.GameState.EndSequenceEvent.AddListener(() => ends++);
        Select(Level.Green);
        GameObject marker = Level.Door.XSpriteObj;

        Level.Door.gameObject.SendMessage("OnTriggerEnter2D", Level.Green.GetComponent<Collider2D>());
        Run(0.5f);
        // Half a second after the selected Green reaches the open door, the marker must be
        // destroyed and the door must read white. The background's red channel must be about 0.46,
        // partway up from green's 0.1.
        Assert.False(marker);
        AssertColor(Color.white, Level.Door.GetComponent<SpriteRenderer>().color);
        Assert.Equal(0.46f, Level.Background.GetComponent<Camera>().backgroundColor.r, 0.01f);
        Run(2);
        // The end event must not have fired 2.5 s in, and must have fired once by 3.5 s.
        Assert.Equal(0, ends);
        Run(1);
        Assert.Equal(1, ends);
    }

    [Fact]
    public void CreatureThatIsNotSelectedOnlyRemovesTheMarker()
    {
        Select(Level.Green);
        GameObject marker = Level.Door.XSpriteObj;

        // Purple is not the selected creature. After four seconds the marker must be gone, but
        // scene 0 must stay loaded and the background must keep the green spectrum.
        Level.Door.gameObject.SendMessage("OnTriggerEnter2D", Level.Purple.GetComponent<Collider2D>());
        Run(4);

        Assert.False(marker);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        AssertColor(new Color(0.1f, 0.8f, 0.1f, 1), Level.Background.GetComponent<Camera>().backgroundColor);
    }

    [Fact]
    public void EndSequenceLoadsTheNextSceneThenTheLastOneQuits()
    {
        // Invoking the event directly skips the door. After the first call, Level.GameState is
        // scene 1's manager, whose listener is ExitGame.
        Level.GameState.EndSequenceEvent.Invoke();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        Level.GameState.EndSequenceEvent.Invoke();
        Assert.True(Engine.QuitCalled);
    }

    [Fact]
    public void CtrlRReloadsTheSceneAfresh()
    {
        Select(Level.Green);
        Creature before = Level.Green;

        // R alone is not the restart combination, so Level.Green must stay the same object.
        Engine.Press(KeyCode.R);
        Engine.Frame(DeltaTime);
        Assert.Same(before, Level.Green);

        // R is released and pressed again so that Press marks it newly down; pressing a key that
        // is already held adds nothing to the down set.
        Engine.Release(KeyCode.R);
        Engine.Press(KeyCode.LeftControl);
        Engine.Press(KeyCode.R);
        Engine.Frame(DeltaTime);
        Assert.NotSame(before, Level.Green);
        // The reloaded scene's manager must have no creature selected.
        Assert.Null(Level.GameState.SelectedCreature);
    }

    [Fact]
    public void StarFallsOnlyAfterLeftShiftIsHeldForItsWaitTime()
    {
        Rigidbody2D star = Level.Star.GetComponent<Rigidbody2D>();
        Engine.Press(KeyCode.LeftShift);

        Run(1);
        // The stub's default gravityScale is 1, so a 0 here shows that the star's script holds it
        // up. After 2.5 s of LeftShift it must take GravityPull.
        Assert.Equal(0, star.gravityScale);
        Run(1.5f);
        Assert.Equal(Level.Star.GravityPull, star.gravityScale);
    }

    [Fact]
    public void CursorObjectFollowsTheMouse()
    {
        // Screen (460, 360) maps to world (1, 1) at the stub camera's 1/60 units per pixel around
        // the screen centre (400, 300).
        Engine.MousePosition = new Vector3(460, 360, 0);
        Engine.Frame(DeltaTime);

        Assert.False(Cursor.visible);
        Assert.Equal(new Vector3(1, 1, 0), Level.Pointer.transform.position);
    }

    [Fact]
    public void LineGoesThroughAllItsPoints()
    {
        LineRenderer line = Level.Line.GetComponent<LineRenderer>();

        // Three positions, one for each Point that Level set through reflection, the first at (-4,
        // 3) and the last at (4, 3).
        Assert.Equal(3, line.positionCount);
        Assert.Equal(new Vector3(-4, 3, 0), line.GetPosition(0));
        Assert.Equal(new Vector3(4, 3, 0), line.GetPosition(2));
    }
}
