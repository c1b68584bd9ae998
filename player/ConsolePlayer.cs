// The start: stands in for the phone's screen and touch on the console. After each command it
// prints the active screen and windows, their visible texts and pictures, and what can be tapped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using GameFramework;
using GameFramework.UI;
using TesingTemplate;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class ConsolePlayer
    {
        /// <summary>
        /// Game time let pass after a tap or the back key, so the screen has settled when printed.
        /// </summary>
        public const float SettleTime = 1f;

        public static void Main()
        {
            GameScene.Start();
            Console.WriteLine("Commands: tap NAME, back, wait SECONDS, quit");
            Console.Write(Screen());
            string line;
            while (!Engine.Quitted && (line = Console.ReadLine()) != null)
            {
                var parts = line.Trim().Split(' ', 2);
                var arg = parts.Length > 1 ? parts[1].Trim() : "";
                switch (parts[0])
                {
                    case "tap":
                        if (!Tap(arg))
                        {
                            Console.WriteLine("Nothing to tap named '" + arg + "'");
                        }
                        break;
                    case "back":
                        Back();
                        break;
                    case "wait":
                        float seconds;
                        if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                        {
                            Engine.Run(seconds);
                        }
                        break;
                    case "quit":
                        Application.Quit();
                        break;
                    case "":
                        break;
                    default:
                        Console.WriteLine("Commands: tap NAME, back, wait SECONDS, quit");
                        break;
                }
                if (!Engine.Quitted)
                {
                    Console.Write(Screen());
                }
            }
            if (!Engine.Quitted)
            {
                Application.Quit();
            }
        }

        public static bool Tap(string label)
        {
            var target = Tappables().FirstOrDefault(g => Label(g) == label)
                ?? Tappables().FirstOrDefault(g => Clean(g.name) == label)
                ?? Tappables().FirstOrDefault(g => string.Equals(Caption(g), label, StringComparison.OrdinalIgnoreCase));
            if (target == null)
            {
                return false;
            }
            Engine.Tap(target);
            Engine.Run(SettleTime);
            return true;
        }

        public static void Back()
        {
            Engine.PressBack();
            Engine.Run(SettleTime);
        }

        /// <summary>
        /// What the phone shows: the active screen, then the open windows over it.
        /// </summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (var panel in Panels())
            {
                sb.AppendLine("[" + panel.name + "]");
                var taps = new List<string>();
                Describe(panel.gameObject, sb, taps);
                if (taps.Count > 0)
                {
                    sb.AppendLine("  tap: " + string.Join(" | ", taps));
                }
            }
            return sb.ToString();
        }

        private static IEnumerable<MonoBehaviour> Panels()
        {
            var ui = GameScene.UI;
            var screen = Game.UI.ActiveScreen;
            if (screen != null && screen.gameObject.activeInHierarchy)
            {
                yield return screen;
            }
            if (ui != null)
            {
                foreach (var w in ui.GetComponentsInChildren<WindowBase>())
                {
                    yield return w;
                }
            }
        }

        private static void Describe(GameObject go, StringBuilder sb, List<string> taps)
        {
            if (go.GetComponent<IPointerClickHandler>() != null)
            {
                taps.Add(Label(go));
                return;
            }
            var text = go.GetComponent<Text>();
            if (text != null && text.enabled && !string.IsNullOrWhiteSpace(text.text))
            {
                sb.AppendLine("  " + Clean(go.name) + ": " + text.text);
            }
            var image = go.GetComponent<Image>();
            if (image != null && image.sprite != null)
            {
                sb.AppendLine("  " + Clean(go.name) + ": [" + image.sprite.name + "]");
            }
            for (var i = 0; i < go.transform.childCount; i++)
            {
                var child = go.transform.GetChild(i).gameObject;
                if (child.activeSelf)
                {
                    Describe(child, sb, taps);
                }
            }
        }

        private static IEnumerable<GameObject> Tappables()
        {
            return Panels().Reverse().SelectMany(p => p.GetComponentsInChildren<IPointerClickHandler>())
                .Select(h => ((Component)h).gameObject);
        }

        private static string Label(GameObject go)
        {
            var name = Clean(go.name);
            var toggle = go.GetComponent<Toggle>();
            var button = go.GetComponent<CustomButton>();
            var caption = Caption(go);
            var label = toggle != null ? name + "/" + (toggle.isOn ? "on" : "off")
                : string.IsNullOrEmpty(caption) || caption == name ? name : name + "/" + caption;
            return button != null && !button.interactable ? label + " (disabled)" : label;
        }

        private static string Caption(GameObject go)
        {
            var text = go.GetComponentsInChildren<Text>().FirstOrDefault(t => !string.IsNullOrWhiteSpace(t.text));
            var image = go.GetComponentsInChildren<Image>().FirstOrDefault(i => i.sprite != null);
            return text != null ? text.text.Trim() : image != null ? "[" + image.sprite.name + "]" : "";
        }

        private static string Clean(string name)
        {
            return name.Replace("(Clone)", "");
        }
    }
}
