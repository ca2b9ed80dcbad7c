/*
 * Reads a scene name from the first argument and builds that scene through Scenes. Lobby and game
 * are started with SceneContext.Run, and demo and test with Host.Wake. It then treats each
 * non-blank line of standard input as one command, echoes it and carries it out through Host,
 * ETCInput or the scene's objects. Every command except wait and show is followed by exactly one
 * frame. A failing command prints a short message and the loop goes on to the next line.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

// Does Unity's part: builds a scene, runs it, then plays the frames and input typed on standard input.
public static class Program
{
    public static int Main(string[] args)
    {
        // Show formats numbers with the current culture ("{x:0.##}"), so this keeps its output
        // using '.' on any machine, matching F.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        SceneContext context = null;
        switch (args.FirstOrDefault())
        {
            case "lobby": context = Scenes.Lobby(); break;
            case "game": context = Scenes.Game(); break;
            case "demo": Scenes.Demo(); break;
            case "test": Scenes.Test(); break;
            default:
                Console.WriteLine("usage: dotnet run --project example -- lobby|game|demo|test < commands");
                return 1;
        }
        // Only lobby and game give a context; demo and test leave it null.
        if (context != null)
            context.Run();
        else
            Host.Wake();
        // Unity shows the first frame before a person can act, and each action below takes a frame.
        Host.Frame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0)
                continue;
            Console.WriteLine("> " + line);
            try
            {
                // At most three parts are kept, so the last one keeps its inner spaces: "type
                // Canvas/Panel_Lobby/input_Name Ann Lee" gives p[2] = "Ann Lee". An object path
                // therefore cannot contain a space.
                Do(line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // A command with too few words fails on p[1] or p[2] with
                // IndexOutOfRangeException. Parse failures and the "no active object" errors print
                // their own message instead.
                Console.WriteLine("  ? " + (e is IndexOutOfRangeException ? "missing argument" : e.Message));
            }
        }
        return 0;
    }

    static void Do(string[] p)
    {
        switch (p[0])
        {
            // Runs round(seconds × 30) frames: "wait 1.5" gives 45 frames and no extra frame
            // afterwards.
            case "wait": Host.Run(F(p[1])); break;
            // Enum.Parse is case-sensitive here, so the name must match a KeyCode member exactly,
            // such as "Space".
            case "key": Host.PressKey(Enum.Parse<KeyCode>(p[1])); break;
            case "button": ETCInput.PressButton(p[1]); break;
            case "stick":
                ETCInput.SetAxis("Horizontal", F(p[1]));
                ETCInput.SetAxis("Vertical", F(p[2]));
                break;
            case "click": Host.Click(Find(p[1])); break;
            // Sets the text and then raises onEndEdit by hand, as if editing had just finished.
            // With no third word the field is cleared and "" is passed.
            case "type":
                var field = Find(p[1]).GetComponent<InputField>();
                var text = p.Length > 2 ? p[2] : "";
                field.text = text;
                field.onEndEdit.Invoke(text);
                break;
            case "touch": Host.Touch(Collider(p[1]), Collider(p[2])); break;
            case "leave": Host.Leave(Collider(p[1]), Collider(p[2])); break;
            case "show": Show(); break;
            default: Console.WriteLine("  ? unknown command: " + p[0]); return;
        }
        // wait has already run its frames and show only reads state, so neither of them adds the
        // trailing frame.
        if (p[0] != "wait" && p[0] != "show")
            Host.Frame();
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// GameObject.Find only returns active objects. The exception ends just this command, because
    /// Main catches it.
    /// </summary>
    static GameObject Find(string path) => GameObject.Find(path) ?? throw new Exception("no active object at " + path);

    static Collider2D Collider(string path) => Find(path).GetComponent<Collider2D>() ?? throw new Exception("no Collider2D on " + path);

    static void Show()
    {
        // Host.Objects is a copy of the scene list, so objects created while printing do not
        // change this loop. Prefabs are not in the list.
        foreach (var go in Host.Objects.Where(go => go.activeInHierarchy))
        {
            var s = "";
            var text = go.GetComponent<Text>();
            // Colour is printed only when it is not white, to keep common lines short.
            if (text)
                s += $" text \"{text.text}\"" + (text.color != Color.white ? $" color ({text.color.r:0.##}, {text.color.g:0.##}, {text.color.b:0.##})" : "");
            var image = go.GetComponent<Image>();
            if (image)
                s += " image " + Name(image.sprite) + (image.fillAmount != 1f ? $" fill {image.fillAmount:0.##}" : "") + (image.enabled ? "" : " (disabled)");
            var grey = go.GetComponent<_2dxFX_GrayScale>();
            if (grey && grey.enabled)
                s += " grey";
            var button = go.GetComponent<Button>();
            if (button)
                s += button.interactable ? " button" : " button (not interactable)";
            var animated = go.GetComponent<AnimatedButton>();
            if (animated)
                s += animated.interactable ? " button" : " button (not interactable)";
            var animator = go.GetComponent<Animator>();
            if (animator)
                s += " animator " + (animator.enabled ? "on" : "off") + (animator.lastTrigger != null ? " last trigger " + animator.lastTrigger : "");
            var input = go.GetComponent<InputField>();
            if (input)
                s += $" input \"{input.text}\"";
            var renderer = go.GetComponent<SpriteRenderer>();
            if (renderer)
            {
                var t = go.transform;
                s += " sprite " + Name(renderer.sprite) + " at " + V(t.position);
                if (renderer.flipX)
                    s += " flipX";
                // Direction is printed only when the object is rotated away from world up.
                if (t.up != Vector3.up)
                    s += " up " + V(t.up);
                if (t.localScale.x != 1f)
                    s += $" scale {t.localScale.x:0.##}";
                if (renderer.color.a != 1f)
                    s += $" alpha {renderer.color.a:0.##}";
            }
            var body = go.GetComponent<Rigidbody2D>();
            if (body)
                s += $" body at {V(go.transform.position)} velocity {V(body.velocity)} {body.bodyType}";
            var camera = go.GetComponent<Camera>();
            if (camera)
                s += " camera at " + V(go.transform.position);
            var audio = go.GetComponent<AudioSource>();
            if (audio)
                s += " audio " + Name(audio.clip) + (audio.isPlaying ? " playing" : " stopped");
            var player = go.GetComponent<AudioPlayer>();
            if (player && player.isMute)
                s += " (muted)";
            // Only the names listed in Scenes.Controls get a visibility report, which ETCInput
            // provides.
            if (Scenes.Controls.Contains(go.name))
                s += ETCInput.IsControlVisible(go.name) ? " control shown" : " control hidden";
            // An object with none of the components checked above prints nothing.
            if (s.Length > 0)
                Console.WriteLine("  " + Host.PathOf(go) + ":" + s);
        }
    }

    static string Name(UnityEngine.Object o) => o ? o.name : "none";

    /// <summary>
    /// Only x and y are printed; z is dropped.
    /// </summary>
    static string V(Vector3 v) => $"({v.x:0.##}, {v.y:0.##})";
}
