// The start: the Unity player's part for the game's scripts. It registers the menu (build index 0)
// and one level (1), loads scene 0, runs the loop and reads one command a line from standard input:
//   wait S                  run S seconds
//   tap OBJECT METHOD [ARG] what a button's On Click does: SendMessage to that active object
//   key KEY                 press a KeyCode for one frame
//   move OBJECT X Y Z       put an object there (the player walking, a car driving)
//   look                    the loaded scene, the time scale and each active object with its Text
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

UnityHost.RegisterScene(0, Scenes.Menu);
UnityHost.RegisterScene(1, Scenes.Level);
UnityHost.LoadScene(0);

string line;
while (!UnityHost.QuitRequested && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    Console.WriteLine("> " + line);
    GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
    switch (words[0])
    {
        case "wait":
            UnityHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            break;
        case "tap" when target != null:
            target.SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
            break;
        case "key":
            UnityHost.PressKey(Enum.Parse<KeyCode>(words[1]));
            UnityHost.Step();
            break;
        case "move" when target != null:
            target.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
            break;
        case "look":
            Console.WriteLine($"scene {Application.loadedLevel}, time scale {Time.timeScale}");
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                Text text = t.GetComponent<Text>();
                Console.WriteLine("  " + t.name + (text != null ? ": " + text.text : ""));
            }
            break;
        default:
            Console.WriteLine(target == null && words.Length > 1 ? "no active object " + words[1] : "unknown command " + words[0]);
            break;
    }
}

static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

static object Argument(string word)
{
    if (int.TryParse(word, out int i)) return i;
    if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
    if (bool.TryParse(word, out bool b)) return b;
    return word;
}
