// The console host: it does the engine's part. It builds the scenes, loads MainMenu, and turns the
// commands read from standard input into button presses, slider moves, contacts and frames.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        // Input ends at end of stream or at a line that is "quit" once spaces around it are
        // trimmed; every other line is one command.
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";) Run(line);
    }

    public static void Start()
    {
        Application.identifier = "com.example.roadwork";
        EngineLoop.scenes["MainMenu"] = Scenes.MainMenu;
        EngineLoop.scenes["GamePlay"] = Scenes.GamePlay;
        EngineLoop.Load("MainMenu");
    }

    public static void Run(string line)
    {
        // A null separator array splits on any whitespace, and RemoveEmptyEntries lets words be
        // separated by several spaces; a blank line gives no words and is ignored.
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "press":
                    // Every word after the method name must be an integer: "press levelselection
                    // 5" calls levelselection(5). A word that is not an integer throws
                    // FormatException, which the catch below prints.
                    Press(words[1], words.Skip(2).Select(w => (object)int.Parse(w)).ToArray());
                    break;
                case "slide":
                    Need(words[1]).GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
                    break;
                case "touch":
                    if (!EngineLoop.Touch(Need(words[1]), Need(words[2]))) Console.WriteLine("no contact: both objects must be active");
                    break;
                case "wait":
                    // The number of frames is seconds divided by FrameLength (1/32), rounded:
                    // "wait 3" runs 96 frames and "wait 0.01" (0.32) runs none. Game time moves
                    // FrameLength times timeScale per frame, so under a small timeScale the same
                    // wait covers far less game time.
                    for (long n = (long)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / EngineLoop.FrameLength); n > 0; n--) EngineLoop.Frame();
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
            // A press, slide or touch runs outside any frame, so a LoadScene it requests is
            // applied here; a wait has already settled inside Frame.
            EngineLoop.Settle();
        }
        catch (Exception e)
        {
            // Methods reached through reflection wrap the script's exception in
            // TargetInvocationException, so the inner message is the one printed. A missing word
            // gives an index error and is printed the same way.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    static GameObject Need(string name)
    {
        var gameObject = EngineLoop.Find(name);
        if (gameObject == null) throw new ArgumentException("unknown object: " + name);
        return gameObject;
    }

    // A button calls the public method of that name on the active script that has it.
    static void Press(string method, object[] args)
    {
        foreach (var script in EngineLoop.Scripts())
        {
            // DeclaredOnly keeps to methods declared on the script's own class. The first active
            // script, in scene order, with a method of that name and argument count gets the call.
            var target = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (target == null || target.GetParameters().Length != args.Length) continue;
            target.Invoke(script, args);
            return;
        }
        Console.WriteLine("no active script has the button " + method);
    }

    static void Show()
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "scene {0}, timeScale {1}, volume {2}", EngineLoop.sceneName, Time.timeScale, AudioListener.volume));
        Console.WriteLine("prefs " + string.Join(" ", PlayerPrefs.ints.Select(p => p.Key + "=" + p.Value)));
        foreach (var o in EngineLoop.objects.Where(o => o.activeInHierarchy))
        {
            string line = o.name;
            var text = o.GetComponent<Text>();
            if (text != null) line += " text=\"" + text.text + "\"";
            var slider = o.GetComponent<Slider>();
            if (slider != null) line += " value=" + slider.value.ToString(CultureInfo.InvariantCulture);
            // Position and rotation are printed only when they differ from zero and identity, so a
            // line stays short for objects that never moved.
            if (!o.transform.position.Equals(new Vector3())) line += " position=" + o.transform.position;
            if (!o.transform.localRotation.Equals(Quaternion.identity)) line += " rotation=" + o.transform.localRotation;
            var animator = o.GetComponent<Animator>();
            if (animator != null) line += string.Concat(animator.bools.Select(b => " " + b.Key + "=" + b.Value));
            var body = o.GetComponent<Rigidbody>();
            if (body != null) line += " isKinematic=" + body.isKinematic;
            Console.WriteLine(line);
        }
    }
}
