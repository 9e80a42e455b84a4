/*
 * Builds a small scene and then drives it one stdin line at a time. The scene holds a player with
 * its scripts and a head child, four tagged triggers, a platform, a floor, a weapon, an item and a
 * GUI object. Each line gives a frame count, then key names, the "Crouch" button, "pause" and
 * name=value pairs. Run loads these into the Input and GUI statics, sends trigger and collision
 * messages to the player on the first frame, and steps the engine at 1/60 s per frame. It returns
 * a text report of the resulting state. Build must run before Run, which finds objects by name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: does the engine's host part. It builds the example scene, then reads commands from standard
/// input, one a line, runs each and prints what the scripts show.
/// </summary>
public static class Example
{
    /// <summary>
    /// Maps each trigger tag to its collider, so an "enter=" or "exit=" value can be sent as the
    /// message argument; an unknown tag throws KeyNotFoundException, which Main prints as "cannot
    /// run".
    /// </summary>
    static readonly Dictionary<string, Collider> triggers = new Dictionary<string, Collider>();
    /// <summary>
    /// Name of the object touched on the previous line, or null; Run compares it with the new
    /// "touch=" value to send OnCollisionExit when contact ends or changes.
    /// </summary>
    static string touching;

    public static void Main()
    {
        Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            try
            {
                // Errors in the line itself land in the catch below: a bad frame count, an unknown
                // key name or trigger, or a bad number. Errors thrown inside scripts are caught by
                // Engine.Call, and the frame goes on.
                Console.Write(Run(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot run \"" + line + "\": " + e.Message);
            }
        }
    }

    public static void Build()
    {
        // Invariant culture makes float.Parse read "1.5" and the report print dots on any machine
        // locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
        // Stored before the first Engine.Step, which is when the new behaviours wake and start.
        PlayerPrefs.SetFloat("sensitivity", 5);

        GameObject startPoint = new GameObject("Player Start Point");
        startPoint.transform.parent = new GameObject("Events").transform;
        PlayerProperties properties = startPoint.AddComponent<PlayerProperties>();
        properties.walkspeed = "4";
        properties.runspeed = "8";
        properties.jumpheight = "9";

        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<CharacterController>().height = 2;
        player.AddComponent<AudioSource>().clip = new AudioClip();
        Movement movement = player.AddComponent<Movement>();
        player.AddComponent<UpdateMyAnimation>();
        player.AddComponent<CrouchScript>();
        // The player's own MouseLook1 uses MouseX, while the head's copy below uses MouseY, so the
        // two "mouse=" numbers go to different objects.
        player.AddComponent<MouseLook1>().axes = MouseLook1.RotationAxes.MouseX;
        player.AddComponent<movingplatform>();
        movement.animObj = Child("Model", player, Vector3.zero);
        movement.animObj.AddComponent<Animation>();
        movement.mainCam = Child("Head", player, new Vector3(0, 0.8f, 0));
        movement.mainCam.AddComponent<Animation>();
        movement.camRot = movement.mainCam.AddComponent<MouseLook1>();
        movement.camRot.axes = MouseLook1.RotationAxes.MouseY;
        // The weapon is given the head's transform; Report prints the weapon's world position.
        new GameObject("Weapon").AddComponent<movetocamera>().cam = movement.mainCam.transform;

        // Cleared so that a second Build does not keep colliders or a contact from the scene that
        // Engine.Reset emptied.
        triggers.Clear();
        touching = null;
        Trigger("Ledge", new Vector3(0, 2.5f, 3), 0);
        Trigger("Vault", new Vector3(0, 0.5f, 3), 0);
        Trigger("Rail", new Vector3(0, 3, 6), 90);
        Trigger("Zipline", new Vector3(0, 4, 9), 90);
        new GameObject("Platform").tag = "Platform";
        new GameObject("Floor");

        GameObject item = new GameObject("Item");
        item.AddComponent<CustomItemModel>().Objpath = "crate";
        item.AddComponent<ItemMOD>();

        // Blank placeholders for the missing art: the skin, with the one size that the radio list reads,
        // and the textures.
        NightmareScript gui = new GameObject("GUI").AddComponent<NightmareScript>();
        gui.NightmareSkin = new GUISkin { customStyles = new[] { new GUIStyle { name = "radioToggle", fixedWidth = 33, fixedHeight = 29 } } };
        gui.Image1 = new Texture2D(100, 100);
        gui.LoadingAnimation1 = new Texture2D(2300, 100);
    }

    static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// The tag is also the object's name, so the same word serves for "enter=", "exit=" and
    /// "touch=", which finds it with GameObject.Find.
    /// </summary>
    static void Trigger(string tag, Vector3 position, float turn)
    {
        GameObject trigger = new GameObject(tag);
        trigger.tag = tag;
        trigger.transform.position = position;
        trigger.transform.rotation = Quaternion.Euler(0, turn, 0);
        triggers[tag] = trigger.AddComponent<Collider>();
    }

    // Runs one line: N frames of 1/60 s with the keys, buttons, mouse and events that it names.
    public static string Run(string line)
    {
        // Repeated spaces are ignored, and tokens[0] must be the frame count. For example, "30 W
        // LeftShift mouse=2,0" runs 30 frames with W and LeftShift held.
        string[] tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = int.Parse(tokens[0]);
        HashSet<KeyCode> keys = new HashSet<KeyCode>();
        HashSet<string> buttons = new HashSet<string>();
        Dictionary<string, string> values = new Dictionary<string, string>();
        bool pause = false;
        foreach (string token in tokens.Skip(1))
        {
            // Splits at the first '=' only, so a "type=" value may itself contain '='. A token
            // without '=' must be "Crouch", "pause" or a KeyCode name, or Enum.Parse throws.
            string[] pair = token.Split('=', 2);
            if (pair.Length == 2) values[pair[0]] = pair[1];
            else if (token == "Crouch") buttons.Add(token);
            else if (token == "pause") pause = true;
            else keys.Add(Enum.Parse<KeyCode>(token));
        }
        float[] mouse = Numbers(values, "mouse") ?? new float[2];
        // "click=x,y" gives two numbers and "drag=x,y,dx,dy" gives four; if both are given, click
        // wins.
        float[] press = Numbers(values, "click") ?? Numbers(values, "drag");
        GameObject player = GameObject.Find("Player");
        Input.keys = keys;
        Input.buttons = buttons;
        // Opposing keys cancel out, so W and S together give a Vertical value of 0.
        Input.axes = new Dictionary<string, float>
        {
            ["Vertical"] = Axis(keys, KeyCode.W, KeyCode.S),
            ["Horizontal"] = Axis(keys, KeyCode.D, KeyCode.A),
            ["Mouse X"] = mouse[0],
            ["Mouse Y"] = mouse[1]
        };
        // With pause, Engine.Step scales every delta to zero, so time stands still for these
        // frames; the scale is set back to 1 after the loop.
        Time.timeScale = pause ? 0 : 1;
        for (int i = 0; i < frames; i++)
        {
            // The mouse button and the GUI press exist only on frame 0, so a click is a single
            // press rather than a held button.
            Input.mouseButton = i == 0 && press != null;
            if (i == 0)
            {
                if (press != null)
                {
                    GUI.mouse = new Vector2(press[0], press[1]);
                    GUI.pressed = true;
                    if (press.Length == 4) GUI.dragDelta = new Vector2(press[2], press[3]);
                }
                // Set only before frame 0; GUI.EndFrame clears it after that frame.
                GUI.typed = values.GetValueOrDefault("type");
                if (values.TryGetValue("enter", out string enter)) player.SendMessage("OnTriggerEnter", triggers[enter]);
                if (values.TryGetValue("exit", out string exit)) player.SendMessage("OnTriggerExit", triggers[exit]);
                // Sent once, when the previous line's contact differs from this line's, including
                // when this line has none.
                if (touching != null && touching != values.GetValueOrDefault("touch")) player.SendMessage("OnCollisionExit", new Collision(GameObject.Find(touching)));
                touching = values.GetValueOrDefault("touch");
            }
            // Sent before every frame of the line, so a contact lasts exactly as long as its line.
            if (values.TryGetValue("touch", out string touch)) player.SendMessage("OnCollisionStay", new Collision(GameObject.Find(touch)));
            Engine.Step(1 / 60f);
        }
        Time.timeScale = 1;
        return Report(player);
    }

    static float Axis(HashSet<KeyCode> keys, KeyCode plus, KeyCode minus)
    {
        return (keys.Contains(plus) ? 1 : 0) - (keys.Contains(minus) ? 1 : 0);
    }

    static float[] Numbers(Dictionary<string, string> values, string name)
    {
        // A comma list of floats, or null when the name is absent.
        return values.TryGetValue(name, out string text) ? text.Split(',').Select(float.Parse).ToArray() : null;
    }

    static string Report(GameObject player)
    {
        UpdateMyAnimation flags = player.GetComponent<UpdateMyAnimation>();
        AudioSource footsteps = player.GetComponent<AudioSource>();
        Transform parent = player.transform.parent;
        Mesh mesh = GameObject.Find("Item").GetComponent<CustomItemModel>().meshmodel;
        StringBuilder report = new StringBuilder();
        report.AppendLine($"time {Time.time:F2}  player {Format(player.transform.position)} heading {player.transform.rotation.eulerAngles.y:F1}  parent {(parent ? parent.name : "none")}");
        report.AppendLine($"clips Model {Clips("Player/Model")}  Head {Clips("Player/Head")}");
        // Lists, by reflection, each public field of UpdateMyAnimation that is true; the cast
        // needs every public field to be bool, so a field of another type would throw here.
        report.AppendLine("flags " + string.Join(" ", typeof(UpdateMyAnimation).GetFields().Where(f => (bool)f.GetValue(flags)).Select(f => f.Name)));
        report.AppendLine($"footsteps {(footsteps.isPlaying ? "playing" : "stopped")} pitch {footsteps.pitch:F1}  height {player.GetComponent<CharacterController>().height:F2}  head {Format(GameObject.Find("Player/Head").transform.localPosition)}");
        // Each triangle takes three indices, so 36 indices report as 12 triangles.
        report.AppendLine($"weapon {Format(GameObject.Find("Weapon").transform.position)}  item mesh {(mesh ? mesh.vertices.Length + " vertices, " + mesh.triangles.Length / 3 + " triangles" : "none")}");
        // Holds only the last frame's draws, since GUI.BeginFrame clears the list on each Step.
        foreach ((string text, Rect rect, float alpha) in GUI.drawn)
        {
            report.AppendLine($"gui \"{text}\" ({rect.x}, {rect.y}, {rect.width}, {rect.height}) alpha {alpha:F2}");
        }
        return report.ToString();
    }

    static string Clips(string path)
    {
        Animation animation = GameObject.Find(path).GetComponent<Animation>();
        if (animation.clip == null) return "none";
        // Shows the current clip, and the fading clip as well while that one still plays.
        return animation.fading != null && animation.IsPlaying(animation.fading) ? animation.clip + " (" + animation.fading + " fading out)" : animation.clip;
    }

    static string Format(Vector3 v)
    {
        return $"({v.x:F2}, {v.y:F2}, {v.z:F2})";
    }
}
