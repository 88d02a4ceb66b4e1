/*
 * Plays the game from the console. Main loads a scene through Scenes.Start and prints a status
 * line, then reads commands until input ends or the engine is quitting. Command turns each line
 * into a click or value change on a named UI object, a `show` listing, a wait, a mouse move or
 * held keys; input commands pass through Hold, which runs whole frames and then releases
 * everything. Status and Show read the live scene through FindObjectOfType, Camera.main and the
 * Scenes.Panels and Scenes.Built lists that the scene builders fill.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game at scene 0, or at the index given first, with the seed given second, and plays it
/// from typed commands, one a line, printing a short status after each.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Start(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 1 ? int.Parse(args[1]) : Scenes.DefaultSeed);
        // One frame before the first status runs each Start, so the status shows the scene as its
        // scripts set it up.
        Engine.Frame();
        Status();
        string line;
        while (!Engine.Quitting && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Console.WriteLine("> " + line.Trim());
                Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                Status();
            }
        }
    }

    static void Command(string[] words)
    {
        float number = 0;
        // numbers is true when every word after the verb reads as an invariant-culture float, and
        // also for a lone verb; number keeps the last value read, so `wait 2` gives 2 and `mouse 3
        // -1 0.5` gives 0.5.
        bool numbers = words.Skip(1).All(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out number));
        // For `set` the last word is the value and the words between form the name, so `set Master
        // Volume 0.5` names Master Volume; other verbs join every word after the first.
        string name = string.Join(" ", words.Skip(1).Take(words[0] == "set" ? words.Length - 2 : words.Length));
        GameObject target = name.Length > 0 ? GameObject.Find(name) : null;
        if (words[0] == "show" && name.Length > 0)
        {
            Show(name);
            return;
        }
        if (words[0] == "click" || words[0] == "set")
        {
            Button button = target?.GetComponent<Button>();
            Slider slider = target?.GetComponent<Slider>();
            TMP_Dropdown dropdown = target?.GetComponent<TMP_Dropdown>();
            if (target == null)
            {
                Console.WriteLine("no active object " + name + " in the scene");
            }
            else if (words[0] == "click" && button != null)
            {
                button.onClick.Invoke();
                // The extra frame lets a scene load or other work queued by the handler take
                // effect before the status line.
                Engine.Frame();
            }
            else if (words[0] == "set" && slider != null && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            {
                slider.value = value;
            }
            else if (words[0] == "set" && dropdown != null && int.TryParse(words[^1], out int option))
            {
                dropdown.value = option;
            }
            else
            {
                Console.WriteLine("cannot " + string.Join(" ", words));
            }
            return;
        }
        // Each +-separated part must be a defined KeyCode name. A part starting with a digit
        // becomes -1 because Enum.TryParse also accepts numbers, so `LeftShift+W` gives two keys
        // and `5` fails the k >= 0 test below.
        KeyCode[] keys = words[0].Split('+').Select(k => Enum.TryParse(k, out KeyCode key) && Enum.IsDefined(key) && !char.IsDigit(k[0]) ? key : (KeyCode)(-1)).ToArray();
        if (words[0] == "wait" && words.Length == 2 && numbers)
        {
            Engine.RunSeconds(number);
        }
        else if (words[0] == "mouse" && (words.Length == 3 || words.Length == 4) && numbers)
        {
            Engine.Mouse(Number(words[1]), Number(words[2]));
            // The hold time is the fourth word; with only x and y, number would be y, so 0 is
            // passed and Hold runs one frame.
            Hold(words.Length == 4 ? number : 0);
        }
        else if (words.Length <= 2 && numbers && keys.All(k => k >= 0))
        {
            Engine.Hold(keys);
            Hold(words.Length == 2 ? number : 0);
        }
        else
        {
            Console.WriteLine("cannot read: " + string.Join(" ", words));
        }
    }

    /// <summary>Runs for the seconds given, or one frame, then lets go of keys and mouse.</summary>
    static void Hold(float seconds)
    {
        // At 1/30 s a frame, 0.5 s gives 15 frames; Math.Max turns zero or very short times into
        // one frame, so the input is seen at least once.
        Engine.Run(Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime)));
        Engine.Release();
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>One line for each object of that name, built with the scene or made since, active or not.</summary>
    static void Show(string name)
    {
        // Built covers the objects the scene builder made, inactive ones included; the found
        // components cover objects created since, such as clones; Distinct drops an object that
        // both lists give.
        GameObject[] found = Scenes.Built.Concat(UnityEngine.Object.FindObjectsOfType<Component>(true).Select(c => c.gameObject))
            .Distinct().Where(go => go != null && go.name == name).ToArray();
        foreach (GameObject go in found)
        {
            Console.WriteLine(go.name + (go.activeInHierarchy ? " active " : " inactive ") + go.transform.position + " heading " + Heading(go.transform));
        }
        if (found.Length == 0)
        {
            Console.WriteLine("no object " + name + " in the scene");
        }
    }

    static double Heading(Transform t)
    {
        Vector3 f = t.forward;
        // Atan2(x, z) is 0 for forward +z and 90 for +x; (-1, 0, 0) gives -90, which + 360 and %
        // 360 turn into 270, and a rounded 360 becomes 0.
        return (Math.Round(Math.Atan2(f.x, f.z) * 180 / Math.PI) + 360) % 360;
    }

    static void Status()
    {
        // Invariant formatting keeps decimal points as dots whatever the machine's culture.
        string status = FormattableString.Invariant($"[scene {Engine.Scene} | timeScale {Time.timeScale} | cursor {Cursor.lockState}");
        PlayerLocomotion player = UnityEngine.Object.FindObjectOfType<PlayerLocomotion>();
        Transform eyes = Camera.main?.transform;
        if (player != null)
        {
            status += FormattableString.Invariant($" | player {player.transform.position} heading {Heading(player.transform)}");
        }
        else if (eyes != null)
        {
            status += FormattableString.Invariant($" | camera heading {Heading(eyes)}");
        }
        if (eyes != null)
        {
            // Asin of forward.y is the pitch, positive when looking up; adding 0 turns a rounded
            // -0 into 0 so no minus sign is printed.
            status += FormattableString.Invariant($" pitch {Math.Round(Math.Asin(eyes.forward.y) * 180 / Math.PI) + 0}");
        }
        Radio radio = UnityEngine.Object.FindObjectOfType<Radio>();
        if (radio != null)
        {
            Color c = radio.GetComponentInChildren<Light>().color;
            status += FormattableString.Invariant($" | radio light rgb({c.r}, {c.g}, {c.b})");
        }
        Zippo zippo = UnityEngine.Object.FindObjectOfType<Zippo>();
        if (zippo != null)
        {
            status += " | zippo flame " + (zippo.GetComponentInChildren<Light>().enabled ? "on" : "off");
        }
        foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
        {
            status += FormattableString.Invariant($" | {slider.name} {Math.Round(slider.value, 2)}");
        }
        foreach (Yurei ghost in UnityEngine.Object.FindObjectsOfType<Yurei>())
        {
            status += " | " + ghost.name + " " + ghost.transform.position + " " + ghost.current;
        }
        foreach (EndGameGhost ghost in UnityEngine.Object.FindObjectsOfType<EndGameGhost>())
        {
            status += " | " + ghost.name + " " + ghost.transform.position + " " + ghost.current;
        }
        foreach (TextMeshProUGUI text in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>())
        {
            status += " | " + text.name + " \"" + text.text + "\"";
        }
        foreach (GameObject panel in Scenes.Panels.Where(p => p != null && p.activeInHierarchy))
        {
            status += " | panel " + panel.name;
        }
        Console.WriteLine(status + "]");
    }
}
