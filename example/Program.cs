/*
 * Runs the jobs in one fixed order on one shared level, so earlier steps set up later ones.
 * Selecting Green makes the green spectrum that the colour lines print. The door visit ends scene
 * 0 and builds scene 1. Level's fields are read again after every load because each build replaces
 * them.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part for the level, sending the frames, keys, mouse, clicks and
/// contacts, and prints one line a job with what the scripts did.
/// </summary>
static class Program
{
    /// <summary>
    /// 1/64 is exact in binary, so Run(1) is exactly 64 frames and Run(0.5f) exactly 32.
    /// </summary>
    const float DeltaTime = 1 / 64f;

    static void Run(float seconds)
    {
        // The loop runs while i is below seconds / DeltaTime, so a span that is not a whole number
        // of frames rounds up; Run(1.5f) is 96 frames.
        for (int i = 0; i < seconds / DeltaTime; i++)
        {
            Engine.Frame(DeltaTime);
        }
    }

    static void Show(string job, string result)
    {
        // The job name is left-aligned in 24 characters so the results line up in one column.
        Console.WriteLine($"{job,-24} {result}");
    }

    static Color ColorOf(Component obj)
    {
        // The object must carry a SpriteRenderer; otherwise GetComponent gives null and reading
        // color throws.
        return obj.GetComponent<SpriteRenderer>().color;
    }

    static bool AnimatorBool(Component obj, string name)
    {
        return obj.GetComponent<Animator>().GetBool(name);
    }

    static void Main()
    {
        Level.Register();
        SceneManager.LoadScene(0);
        // This first frame gives every built behaviour its Awake and Start, so the first line
        // shows the level's starting state before any selection.
        Engine.Frame(DeltaTime);
        Show("before any spectrum", $"block {ColorOf(Level.Block)}, door collider enabled {Level.Door.GetComponent<Collider2D>().enabled}");

        // SendMessage stands in for the engine's click on the creature; Run then lets whatever the
        // click started play for a second.
        Level.Purple.gameObject.SendMessage("OnMouseDown");
        Run(1);
        // Purple's spectrum has the red and blue channels, which is why the blue chime is the
        // object read here.
        Show("ColorObjEvent", $"Purple sees blue: chime played {Level.Chime.GetComponent<AudioSource>().isPlaying}");
        Level.Green.gameObject.SendMessage("OnMouseDown");
        Run(1);
        // The controllers live on each creature's Feet child, hence GetComponentInChildren.
        CreatureController purpleController = Level.Purple.GetComponentInChildren<CreatureController>();
        CreatureController controller = Level.Green.GetComponentInChildren<CreatureController>();
        Show("select", $"selected {Level.GameState.SelectedCreature.name} (Selected {AnimatorBool(Level.Green, "Selected")}, controller {controller.enabled}); "
            + $"Purple Selected {AnimatorBool(Level.Purple, "Selected")}, controller {purpleController.enabled}");
        Show("recolour to green", $"sound played {Level.Colors.ColorChangeSound.isPlaying}");
        Show("ColorObjBasic", $"yellow block {ColorOf(Level.Block)}");
        Show("CameraColorObj", $"background {Level.Background.GetComponent<Camera>().backgroundColor}");
        Show("ColorPhysicsObj", $"green crate mass {Level.Crate.GetComponent<Rigidbody2D>().mass}");
        Show("ColorObjToggle", $"red bridge active {Level.BridgeToggle.ToggleObject.activeSelf}");
        Show("ColorDoor", $"green door collider enabled {Level.Door.GetComponent<Collider2D>().enabled}");

        Rigidbody2D body = Level.Green.GetComponent<Rigidbody2D>();
        // controller.gameObject is the Feet child, so this tells the feet they touched Ground.
        controller.gameObject.SendMessage("OnTriggerEnter2D", Level.Ground);
        Engine.Press(KeyCode.D);
        // Press marks D as newly down for this one frame only, since every Frame empties the down
        // set. GetKey still sees it held until Release.
        Engine.Frame(DeltaTime);
        string onGround = $"D on the ground {body.velocity} Moving {AnimatorBool(Level.Green, "Moving")}";
        Engine.Press(KeyCode.Space);
        Engine.Frame(DeltaTime);
        string jump = $"Space {body.velocity}";
        // The feet leave the ground before A is pressed, so the A frame below runs with the
        // creature in the air.
        controller.gameObject.SendMessage("OnTriggerExit2D", Level.Ground);
        Engine.Release(KeyCode.D);
        Engine.Release(KeyCode.Space);
        Engine.Press(KeyCode.A);
        Engine.Frame(DeltaTime);
        Engine.Release(KeyCode.A);
        // Purple's velocity shows whether the deselected creature reacted to any of these keys.
        Show("move", $"{onGround}, {jump}, A in the air {body.velocity}; Purple (deselected) {Level.Purple.GetComponent<Rigidbody2D>().velocity}");

        Level.Purple.gameObject.SendMessage("OnMouseEnter");
        // MouseOver is read between enter and exit, since the exit call sets it again.
        bool over = AnimatorBool(Level.Purple, "MouseOver");
        Level.Purple.gameObject.SendMessage("OnMouseExit");
        Show("hover", $"enter MouseOver {over}, exit MouseOver {AnimatorBool(Level.Purple, "MouseOver")}");

        bool isOn = false;
        // The handler stores the last IsOn it was given in a captured local.
        Level.Switch.SwitchToggled += (sender, args) => isOn = args.IsOn;
        SpriteRenderer light = Level.Light.GetComponent<SpriteRenderer>();
        Vector3 placed = Level.Platform.transform.position;
        // Green enters the platform's trigger before the switch is pressed, so it is on the
        // platform when the platform starts to move.
        Level.Platform.gameObject.SendMessage("OnTriggerEnter2D", Level.Green.GetComponent<Collider2D>());
        Level.Switch.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        string pressed = $"crate lands: IsOn {isOn}, Pressed {AnimatorBool(Level.Switch, "Pressed")}, OnSound {Level.Switch.OnSound.isPlaying}";
        // The light's sprite is read straight after the press, before any frame runs.
        string lightOn = light.sprite.name;
        Run(2);
        // Compares the start (2, -1) with where the platform is after two seconds; its target is
        // Platform Top at (2, 4).
        string raised = $"{placed} -> {Level.Platform.transform.position}, Green rides to {Level.Green.transform.position}";
        Level.Platform.gameObject.SendMessage("OnTriggerExit2D", Level.Green.GetComponent<Collider2D>());
        // The ?. and ?? print none for a missing parent instead of throwing on .name.
        string left = $"Green leaves: parent {Level.Green.transform.parent?.name ?? "none"}";
        Level.Switch.gameObject.SendMessage("OnCollisionExit2D", new Collision2D());
        Show("weighted switch", $"{pressed}; crate leaves: IsOn {isOn}, Pressed {AnimatorBool(Level.Switch, "Pressed")}, OffSound {Level.Switch.OffSound.isPlaying}");
        Run(2);
        Show("activated platform", $"on {raised}; {left}; off back to {Level.Platform.transform.position}");
        Show("activated sprite swap", $"on {lightOn}, off {light.sprite.name}");

        // LeftShift stays held for 2.5 s in all, and gravityScale is sampled at 1 s and again at
        // the end.
        Engine.Press(KeyCode.LeftShift);
        Run(1);
        float early = Level.Star.GetComponent<Rigidbody2D>().gravityScale;
        Run(1.5f);
        Engine.Release(KeyCode.LeftShift);
        Show("falling stars", $"LeftShift held 1 s: gravityScale {early}, 2.5 s: {Level.Star.GetComponent<Rigidbody2D>().gravityScale}");

        // The stub's screen is 800 by 600 with orthographic size 5, so a pixel is 10 / 600 = 1/60
        // units. (460, 360) lies 60 pixels right of and above the centre (400, 300), so it maps to
        // world (1, 1) around the camera at the origin.
        Engine.MousePosition = new Vector3(460, 360, 0);
        Engine.Frame(DeltaTime);
        Show("cursor", $"mouse (460, 360): cursor at {Level.Pointer.transform.position}, system cursor visible {Cursor.visible}");

        LineRenderer line = Level.Line.GetComponent<LineRenderer>();
        Show("line", $"{line.positionCount} points: {line.GetPosition(0)} {line.GetPosition(1)} {line.GetPosition(2)}");

        // The marker is kept in a local so that (bool)marker can show false once it is destroyed.
        GameObject marker = Level.Door.XSpriteObj;
        Level.Door.gameObject.SendMessage("OnTriggerEnter2D", Level.Green.GetComponent<Collider2D>());
        Run(0.5f);
        Show("finish the level", $"Green at the door: marker left {(bool)marker}, door {ColorOf(Level.Door)}");
        // Half a second plus 3.5 more gives the end sequence four seconds in all; the build index
        // afterwards shows whether scene 1 was loaded.
        Run(3.5f);
        Show("next scene", $"after the end sequence: build index {SceneManager.GetActiveScene().buildIndex}");

        // One frame first, so that scene 1's new objects get Awake and Start before Green is
        // clicked.
        Engine.Frame(DeltaTime);
        Level.Green.gameObject.SendMessage("OnMouseDown");
        Creature before = Level.Green;
        Engine.Press(KeyCode.LeftControl);
        // Both keys are held in the same frame. before keeps the old Green to compare against the
        // one the reload builds.
        Engine.Press(KeyCode.R);
        Engine.Frame(DeltaTime);
        Engine.Release(KeyCode.LeftControl);
        Engine.Release(KeyCode.R);
        Show("restart", $"Ctrl+R: build index {SceneManager.GetActiveScene().buildIndex}, new objects {Level.Green != before}, selected {Level.GameState.SelectedCreature?.name ?? "none"}");

        // In the reloaded last scene the end sequence's listener is ExitGame, so finishing the
        // level again sets QuitCalled instead of loading a scene.
        Engine.Frame(DeltaTime);
        Level.Green.gameObject.SendMessage("OnMouseDown");
        Run(1);
        Level.Door.gameObject.SendMessage("OnTriggerEnter2D", Level.Green.GetComponent<Collider2D>());
        Run(3.5f);
        Show("exit", $"the last scene's end sequence quit the game: {Engine.QuitCalled}");
    }
}
