// The start: a short host program that does Unity's part. It gives the engine stand-in the game's
// two levels (Levels.cs), loads level 0, and runs frames for the player's typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            Levels.Register();
            Engine.LoadLevel(0);
            // One frame runs before the first command is read, so enabled, active scripts have had
            // Start and a first Update by the time input arrives.
            Engine.Step();
            string line;
            // The loop ends at the end of input (ReadLine gives null), when a script has set
            // quitRequested, or on the quit command.
            while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines that begin with # are skipped, so a file of commands piped
                // in can hold notes.
                if (line == "" || line.StartsWith("#")) continue;
                string reply = Command(line);
                // Command gives the text quit only for the quit command, so that reply ends the
                // loop instead of being printed.
                if (reply == "quit") break;
                if (reply != null) Console.WriteLine(reply);
            }
        }

        /// <summary>Follows one command; the answer is what to print, or null.</summary>
        public static string Command(string line)
        {
            int space = line.IndexOf(' ');
            // The command word is everything before the first space, and rest is the trimmed
            // remainder; with no space, as in look, rest is empty.
            string word = space < 0 ? line : line.Substring(0, space), rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (word)
            {
                case "click": return Click(rest);
                case "hover": return Hover(rest, out _);
                case "drag":
                    var names = Names(rest);
                    return names.Count == 2 ? Drag(names[0], names[1]) : "drag needs two names: drag \"NAME\" \"TARGET\"";
                case "turn":
                    var d = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (d.Length != 2 || !float.TryParse(d[0], out float dx) || !float.TryParse(d[1], out float dy)) return "turn needs two numbers: turn DX DY";
                    Turn(dx, dy);
                    return null;
                case "wait":
                    // Engine.Run steps frames of Engine.frameTime until the time has passed: wait
                    // 1 at 0.05 seconds a frame runs 20 frames.
                    if (!float.TryParse(rest, out float seconds)) return "wait needs a number of seconds";
                    Engine.Run(seconds);
                    return null;
                case "look": return Look();
                case "quit": return "quit";
            }
            return "unknown command: " + word;
        }

        static List<string> Names(string rest)
        {
            // Without a quote mark, the names are the space-separated words.
            if (!rest.Contains('"')) return rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            // With quotes, splitting on the quote mark leaves quoted text at odd positions: "Red
            // Key" "Door" splits into empty, Red Key, space, Door and empty, giving Red Key and
            // Door. A name left outside quotes lands at an even position and is dropped, so once
            // one name is quoted both must be.
            return rest.Split('"').Where((part, i) => i % 2 == 1).ToList();
        }

        /// <summary>Shown: active with its renderer on, and not inside a GUI element that is off screen.</summary>
        public static bool Shown(GameObject go)
        {
            // && binds tighter than ||, so an object without a renderer passes this test; only one
            // whose renderer exists and is disabled fails.
            if (!go || !go.activeInHierarchy || go.renderer && !go.renderer.enabled) return false;
            // Any ancestor carrying a GUIObject whose renderer is disabled hides everything under
            // it.
            for (var t = go.transform.parent; t; t = t.parent)
                if (t.GetComponent<GUIObject>() && !t.renderer.enabled) return false;
            return true;
        }

        /// <summary>Every text on screen, one a line: its object's name and the text.</summary>
        public static string Look()
        {
            // A text counts only if it is non-blank, its object is shown, and its transform's
            // position lies in some enabled camera's view; line breaks become spaces so each text
            // keeps to one line.
            var lines = UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)).Cast<TextMesh>()
                .Where(t => t.text.Trim() != "" && Shown(t.gameObject) && Engine.OnScreen(t.transform.position))
                .Select(t => "> " + t.name + ": " + t.text.Replace('\n', ' ').Trim());
            // With no matching text, DefaultIfEmpty supplies the single placeholder line.
            return string.Join(Environment.NewLine, lines.DefaultIfEmpty("> (no text on screen)"));
        }

        static bool Matches(GameObject go, string path)
        {
            var parts = path.Split('/');
            var t = go.transform;
            // The path's pieces are checked from the last one up the parent chain, so a path need
            // only name the object and as many ancestors as wanted: Menu/Start matches any Start
            // whose parent is Menu.
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                if (!t || t.name != parts[i]) return false;
            return true;
        }

        /// <summary>A screen point where the named object is the first thing the mouse finds.</summary>
        public static bool ScreenPoint(string name, out Vector3 point, out GameObject target)
        {
            // FindObjectsOfType on GameObject yields the active objects; each one that matches the
            // path, is shown and has a collider is tried until one can be reached.
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
            {
                if (!Matches(go, name) || !Shown(go) || !go.collider) continue;
                var bounds = go.collider.bounds;
                // Cameras go from highest depth down, the order ObjectUnderMouse uses, and for
                // each one the bounds center and four diagonal points at 30% of the extents are
                // tried, so a partly covered object can still be found.
                foreach (var cam in Camera.allCameras.OrderByDescending(c => c.depth))
                    foreach (var offset in new[] { Vector3.zero, new Vector3(0.3f, 0.3f, 0), new Vector3(-0.3f, -0.3f, 0), new Vector3(0.3f, -0.3f, 0), new Vector3(-0.3f, 0.3f, 0) })
                    {
                        var p = cam.WorldToScreenPoint(bounds.center + Vector3.Scale(bounds.extents, offset));
                        // Points behind the camera (z not positive) or outside the screen
                        // rectangle are skipped.
                        if (p.z <= 0 || p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) continue;
                        // A point counts only if the engine's own pick at that spot returns this
                        // object, so a click there reaches it and not something in front.
                        if (Engine.ObjectUnderMouse(p) == go) { point = p; target = go; return true; }
                    }
            }
            point = default;
            target = null;
            return false;
        }

        static string Hover(string name, out Vector3 point)
        {
            if (!ScreenPoint(name, out point, out _)) return name + " is not on screen";
            Engine.SetMouse(point);
            // The frame after moving the mouse lets MouseEvents send the enter and over messages
            // before any button is pressed.
            Engine.Step();
            return null;
        }

        static string Click(string name)
        {
            string missing = Hover(name, out _);
            if (missing != null) return missing;
            // Pressing and releasing in two separate frames lets MouseEvents see the button go
            // down in one frame and up in the next, sending OnMouseDown and then OnMouseUp.
            Engine.SetKey(KeyCode.Mouse0, true);
            Engine.Step();
            Engine.SetKey(KeyCode.Mouse0, false);
            Engine.Step();
            return null;
        }

        static string Drag(string name, string targetName)
        {
            // The target is looked up first, so a missing target fails before any button is
            // pressed.
            if (!ScreenPoint(targetName, out var to, out _)) return targetName + " is not on screen";
            string missing = Hover(name, out var from);
            if (missing != null) return missing;
            Engine.SetKey(KeyCode.Mouse0, true);
            Engine.Step();
            // Five steps at i/5 each move the pointer a fifth of the way, ending exactly on the
            // target: from x 100 to 200 it passes 120, 140, 160, 180 and 200, one frame each while
            // the button is held.
            for (int i = 1; i <= 5; i++)
            {
                Engine.SetMouse(Vector3.Lerp(from, to, i / 5f));
                Engine.Step();
            }
            Engine.SetKey(KeyCode.Mouse0, false);
            Engine.Step();
            return null;
        }

        static void Turn(float dx, float dy)
        {
            // The turn is measured from wherever the mouse already is, and the pointer is left at
            // the end point afterwards.
            var start = Input.mousePosition;
            Engine.SetKey(KeyCode.Mouse1, true);
            // The right button is held over ten frames, each adding a tenth of the move: turn 50 0
            // shifts x by 5 a frame.
            for (int i = 1; i <= 10; i++)
            {
                Engine.SetMouse(start + new Vector3(dx, dy, 0) * (i / 10f));
                Engine.Step();
            }
            Engine.SetKey(KeyCode.Mouse1, false);
            Engine.Step();
        }
    }
}
