// The host example: does Unity's part for the game's scripts. It builds the boot scene, then reads
// commands from standard input, one a line, and after each prints the new log lines and the
// active root objects with their texts:
//   click OBJECT METHOD   calls a public method without parameters on the named active object
//   open PATH             instantiates Resources.Load(PATH)
//   add SCRIPT            puts the prefab list's layout of that script, or a blank object with
//                         it, into the scene
//   wait SECONDS          runs frames
//   axis NAME VALUE       moves the touch stick
// PlayerPrefs are kept in the file named by the first argument (player.prefs by default).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

PlayerPrefs.Open(args.Length > 0 ? args[0] : "player.prefs");
Boot.Scene();
Step(0);

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ');
    Console.WriteLine("> " + line.Trim());
    switch (words[0])
    {
        case "click": Boot.Click(string.Join(" ", words, 1, words.Length - 2), words[^1]); Step(0); break;
        case "open": UnityEngine.Object.Instantiate(Resources.Load(string.Join(" ", words, 1, words.Length - 1))); Step(0); break;
        case "add": UnityEngine.Object.Instantiate(Resources.Layout(words[1])); Step(0); break;
        case "wait": Step(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
        case "axis": ControlFreak2.CF2Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); Step(0); break;
        default: Console.WriteLine("commands: click OBJECT METHOD, open PATH, add SCRIPT, wait SECONDS, axis NAME VALUE"); break;
    }
}
PlayerPrefs.Save();

// Runs one frame, or frames for the given seconds, then shows the active root objects and the
// texts shown under each.
static void Step(float seconds)
{
    Scene.Frame(1f / 30);
    Scene.Run(seconds);
    foreach (GameObject root in Scene.Roots())
    {
        if (!root.activeSelf) continue;
        Console.WriteLine("  " + root.name);
        foreach (Text text in root.GetComponentsInChildren<Text>())
            if (text.enabled && text.text.Trim().Length > 0) Console.WriteLine("    " + text.name + ": " + text.text);
    }
}
