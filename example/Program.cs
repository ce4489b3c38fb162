/*
 * Reads player actions from standard input, one a line, and plays each against a single GameScene
 * until input ends. The actions are E, drop with a button name and a slot, run, clear, walk with
 * two axis values, and wait with seconds. After each one a report of the menu, robot, player and
 * cursor is printed, plus every button's position after drop and clear.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

namespace Example
{
    // Plays the player's actions, one a line on standard input, in the engine's place.
    public static class Program
    {
        public static void Main()
        {
            var scene = new GameScene();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Extra spaces are dropped; a blank line gives no words, so FirstOrDefault yields
                // null and it falls to default.
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                switch (words.FirstOrDefault())
                {
                    case "E" when words.Length == 1:
                        GameScene.PressE();
                        break;
                    case "drop" when words.Length == 3 && int.TryParse(words[2], out int slot) && slot >= 1 && slot <= 4:
                        scene.Drop(words[1], slot);
                        break;
                    case "run" when words.Length == 1:
                        scene.menu.RunTheStack();
                        break;
                    case "clear" when words.Length == 1:
                        scene.menu.ClearTheStack();
                        break;
                    // Only holds the axes; the player moves during later frames, as in walk 1 0
                    // then wait 1, until another walk changes them.
                    case "walk" when words.Length == 3 && TryParse(words[1], out float h) && TryParse(words[2], out float v):
                        Engine.Hold("Horizontal", h);
                        Engine.Hold("Vertical", v);
                        break;
                    case "wait" when words.Length == 2 && TryParse(words[1], out float seconds):
                        GameScene.Wait(seconds);
                        break;
                    default:
                        Console.WriteLine($"unknown action: {line}");
                        // Skips the report, so the report never reads words[0] of a blank line.
                        continue;
                }
                Console.WriteLine($"> {line}: menu {(Bot_Ins_Menu.menuActive ? "open" : "closed")}, robot {scene.robot.transform.position}, " +
                    $"player {scene.player.transform.position}, cursor {(Cursor.visible ? "shown" : "hidden")} {Cursor.lockState}");
                if (words[0] == "drop" || words[0] == "clear")
                    Console.WriteLine("  buttons: " + string.Join(", ", scene.buttons.Select(b => $"{b.name} {b.transform.position}")));
            }
        }

        /// <summary>
        /// Invariant culture, so 0.5 parses the same whatever the machine's locale.
        /// </summary>
        static bool TryParse(string text, out float value) =>
            float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }
}
