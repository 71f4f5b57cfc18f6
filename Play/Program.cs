// The start: does the host's part for the game's scripts. It loads the scene named on the command line
// (Launch by default) and turns typed lines into frames, clicks, keys and triggers (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

Scenes.Register();
Host.Load(args.Length > 0 ? args[0] : "Launch");
for (string line; !Host.quit && (line = Console.ReadLine()) != null;)
{
    Console.WriteLine("> " + line);
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                for (var frame = 0; frame < float.Parse(words[1], CultureInfo.InvariantCulture) * 30 && !Host.quit; frame++)
                    Host.Frame(1 / 30f);
                break;
            case "click":
                Scenes.Click(words[1], words[2], words.ElementAtOrDefault(3));
                break;
            case "key":
                Host.Hold(Enum.Parse<KeyCode>(words[1]));
                break;
            case "touch":
                Host.Touch(words[1], words[2]);
                break;
            case "show":
                Show(Host.Find(words[1]) ?? throw new ArgumentException("no object named " + words[1]));
                break;
            case "quit":
                return;
            default:
                Console.WriteLine("commands: wait S | click OBJECT METHOD [ARG] | key K | touch TRIGGER OBJECT | show OBJECT | quit");
                break;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }
}

// The screen stand-in: the object's state and its components' simple public values.
static void Show(GameObject shown)
{
    Console.WriteLine($"{shown.name}: active {shown.activeSelf}, position {shown.transform.position}, scale {shown.transform.localScale}");
    foreach (var component in shown.GetComponents<Component>())
        foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var value = field.GetValue(component);
            if (value is Sprite || value is Material) value = ((UnityEngine.Object)value).name;
            else if (!(value is string || value is ValueType)) continue;
            Console.WriteLine($"  {component.GetType().Name}.{field.Name} = {value}");
        }
}
