// Builds the game's two scenes as the scene sheet lays them out: blank placeholder objects with
// their names, tags and components, and each script's public fields wired by the field's name.
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void MainMenu()
    {
        // Make is called while Load runs the scene builder, when Wake does nothing. Awake and
        // Start run only after Wire, so every script's public fields are already set when they
        // run.
        Make("PlayScreen").With(typeof(PlayScreen));
        Make("LevelUnlock").With(typeof(LevelUnlock));
        Make("playpanel");
        Make("levelpanel", active: false);
        // There is no lockbtn1, so an array field filled by the prefix lockbtn gets lockbtn2 to
        // lockbtn12 and its index 0 is lockbtn2.
        for (int i = 1; i <= 12; i++) Make("levelbtn" + i, parent: "levelpanel");
        for (int i = 2; i <= 12; i++) Make("lockbtn" + i, parent: "levelpanel");
        Make("loadingpanel", active: false);
        Make("soundon");
        Make("soundoff", active: false);
        Make("img", active: false);
        Make("CashText", parent: "playpanel").With(typeof(Text));
        Wire();
    }

    public static void GamePlay()
    {
        Make("PlayUI").With(typeof(PlayUI));
        for (int i = 1; i <= 12; i++)
        {
            Make("level" + i, active: false);
            // A level's win object starts shown when i mod 4 is 1 or 2, that is for levels 1, 2,
            // 5, 6, 9 and 10. For 3, 4, 7, 8, 11 and 12 it starts hidden.
            Make("win" + i, parent: "level" + i, tag: "win", active: i % 4 == 1 || i % 4 == 2);
        }
        Make("playpanel");
        Make("Timetext", parent: "playpanel").With(typeof(Text));
        Make("paint", parent: "playpanel", active: false);
        Make("instructionpanel", active: false);
        Make("message", parent: "instructionpanel").With(typeof(Text));
        foreach (var name in new[] { "instructionpanel1", "levelpause", "levelfail", "levelcomplete", "OnCompleteimg", "OnFailimg" }) Make(name, active: false);
        Make("camera", active: false).With(typeof(Animator));
        Make("rcc_camera");
        Make("ERcc_camera");
        Make("water", tag: "water");
        foreach (var name in new[] { "water_pipe", "water_cube", "cube" }) Make(name, active: false);
        // The truck starts kinematic, so it is held in place until a script clears the flag.
        Make("Truck", tag: "Player", active: false).With(typeof(Rigidbody), typeof(LevelComplete_fail)).GetComponent<Rigidbody>().isKinematic = true;
        Make("trolly", parent: "Truck", tag: "trolly");
        for (int i = 1; i <= 5; i++) Make("s" + i, parent: "trolly", active: false);
        Make("crane", active: false).With(typeof(crane_control));
        foreach (var name in new[] { "crane_base", "lowerarm", "toparm" }) Make(name, parent: "crane");
        Make("hand", parent: "crane").With(typeof(cranehand));
        Make("hand_stone", parent: "hand", active: false);
        // These four are what fields named bar1 to bar4 resolve to through ObjectName.
        for (int i = 1; i <= 4; i++) Make("crane_slider" + i, parent: "crane").With(typeof(Slider));
        Make("trolly_slider", parent: "crane", active: false).With(typeof(Slider));
        Make("rock_bndl", active: false);
        for (int i = 1; i <= 8; i++) Make("stone" + i, parent: "rock_bndl", tag: "crane_rock");
        Make("roller", tag: "Player", active: false).With(typeof(Rigidbody), typeof(LevelComplete_fail), typeof(Roller_script));
        for (int i = 1; i <= 5; i++) Make("rubble" + i, tag: "stone");
        Make("water_tanker", tag: "water_tanker", active: false).With(typeof(Rigidbody), typeof(LevelComplete_fail));
        Make("waterspary", parent: "water_tanker", active: false);
        Make("road_painter", tag: "road_painter", active: false).With(typeof(Rigidbody), typeof(LevelComplete_fail), typeof(road_painter));
        Make("left_painter", parent: "road_painter").With(typeof(Animator));
        Make("right_painter", parent: "road_painter").With(typeof(Animator));
        Make("instruction", tag: "instruction");
        // Sixty road pieces, each with its own rockroad script, give the road contacts that the
        // water and paint levels count.
        for (int i = 1; i <= 60; i++) Make("road" + i).With(typeof(rockroad));
        Wire();
    }

    static GameObject Make(string name, string parent = null, string tag = "Untagged", bool active = true)
    {
        var gameObject = new GameObject(name) { tag = tag };
        // The parent must already have been made, because Find returns null for an unknown name
        // and the next call would then throw. That is why children are made after their parents
        // throughout.
        if (parent != null) gameObject.transform.SetParent(EngineLoop.Find(parent).transform);
        gameObject.SetActive(active);
        return gameObject;
    }

    static GameObject With(this GameObject gameObject, params Type[] parts)
    {
        foreach (var part in parts) gameObject.AddComponent(part);
        return gameObject;
    }

    // Fields whose objects have other names; an array field takes the objects named prefix1, prefix2 …
    static string ObjectName(string field)
    {
        switch (field)
        {
            case "TipsBox": return "instructionpanel";
            case "Player": return "Truck";
            case "Rcc_camera": return "rcc_camera";
            case "lvlcomplete": case "lvlcompletepanel": return "levelcomplete";
            case "lvlfail": case "lvlfailpanel": return "levelfail";
            case "levels": return "level";
        }
        // "bar3" becomes "crane_slider3". Any other field name not listed above is used as the
        // object name unchanged.
        return field.StartsWith("bar") ? "crane_slider" + field.Substring(3) : field;
    }

    static void Wire()
    {
        // objects holds inactive objects too, so scripts on hidden objects are wired as well.
        foreach (var script in EngineLoop.objects.SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            // Only public instance fields are filled. Private and static fields, and fields of
            // other types such as int or string, are left as the script sets them.
            foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                string name = ObjectName(field.Name);
                if (field.FieldType == typeof(GameObject[]))
                {
                    // The name must be followed by digits only. So "level" matches level1 to
                    // level12 but not levelpanel, levelpause or levelcomplete.
                    var pattern = new Regex("^" + name + @"(\d+)$");
                    // Sorting by the number, not the text, puts level2 before level10. A name with
                    // no matching objects gives an empty array, not null.
                    field.SetValue(script, EngineLoop.objects.Where(o => pattern.IsMatch(o.name)).OrderBy(o => int.Parse(pattern.Match(o.name).Groups[1].Value)).ToArray());
                }
                else if (field.FieldType == typeof(GameObject))
                {
                    // A name with no object leaves the field null.
                    field.SetValue(script, EngineLoop.Find(name));
                }
                else if (typeof(Component).IsAssignableFrom(field.FieldType))
                {
                    // Here the object must exist, since GetComponent is called on the Find result;
                    // the field gets that object's first component assignable to the field's type,
                    // or null if it has none.
                    field.SetValue(script, EngineLoop.Find(name).GetComponent(field.FieldType));
                }
            }
        }
    }
}
