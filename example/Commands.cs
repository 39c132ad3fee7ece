/*
 * Turns each text command into simulated input on the host: mouse presses found by object name or
 * by world point, two-finger touches, one-frame key taps, timed waits, and printouts of scene
 * text. Every input helper sets the host's input state and then advances exactly one frame with
 * Host.Step, so a tap is a press frame followed by a release frame. The static fingers array
 * carries touch positions from one command to the next, which gives later touches their deltas and
 * lets untouch lift the same fingers. Execute returns false on quit, or once the host has asked to
 * quit.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The example's command interpreter (stdin, one command a line; the tests call it too).
public class Commands
{
    // Runs one command; false when the program should end.
    public bool Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        // Everything after the command word, with inner spaces kept, so names with spaces work:
        // "tap Button Play" gives "Button Play".
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "tap":
                if (Press(rest))
                {
                    Release();
                }
                break;
            case "press":
                // "press 1.5 -2" presses at world point (1.5, -2) through the world camera; any
                // other form treats the rest as an object name.
                if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
                {
                    Mouse(WorldCamera(), new Vector3(x, Number(words[2])));
                }
                else
                {
                    Press(rest);
                }
                break;
            case "move":
                Mouse(WorldCamera(), new Vector3(Number(words[1]), Number(words[2])));
                break;
            case "release":
                Release();
                break;
            case "touch":
                // Needs four numbers, which are two world points for two fingers.
                Fingers(TouchPhase.Moved, new Vector3(Number(words[1]), Number(words[2])), new Vector3(Number(words[3]), Number(words[4])));
                break;
            case "untouch":
                Fingers(TouchPhase.Ended);
                break;
            case "key":
                // Parsed ignoring case; the key is down for exactly one frame.
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), rest, true);
                Input.HostSetKey(key, true);
                Host.Step();
                Input.HostSetKey(key, false);
                break;
            case "wait":
                Host.Run(Number(words[1]));
                break;
            case "show":
                Show();
                break;
            case "prefs":
                Host.Out.WriteLine(PlayerPrefs.HostDump());
                break;
            case "quit":
                return false;
            default:
                Host.Out.WriteLine("unknown command: " + words[0]);
                break;
        }
        // Any command that ran frames can still end the session if the game asked to quit during
        // them.
        return !Host.QuitRequested;
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // Mouse down over the active object of that name, through the camera that sees it.
    static bool Press(string name)
    {
        // Active objects with a 3D or 2D collider sort first, so a clickable object beats a
        // same-named one without a collider.
        GameObject target = Host.AllObjects.Where(o => o.name == name && o.activeInHierarchy)
            .OrderByDescending(o => o.GetComponent<Collider>() != null || o.GetComponent<Collider2D>() != null).FirstOrDefault();
        if (target == null)
        {
            Host.Out.WriteLine("no active object " + name);
            return false;
        }
        // Of the cameras that see its layer, one that has it in view first (the video prompt's camera sees UI too).
        Camera camera = Camera.allCameras.Where(c => c.enabled && c.gameObject.activeInHierarchy && (c.cullingMask & (1 << target.layer)) != 0)
            .OrderByDescending(c => InView(c, Center(target))).ThenByDescending(c => c.depth).FirstOrDefault() ?? Camera.main;
        Mouse(camera, Center(target));
        return true;
    }

    static bool InView(Camera camera, Vector3 world)
    {
        Vector3 screen = camera.WorldToScreenPoint(world);
        // The screen bounds are inclusive, so a point on the edge counts as in view.
        return screen.x >= 0 && screen.x <= Screen.width && screen.y >= 0 && screen.y <= Screen.height;
    }

    /// <summary>
    /// Uses a BoxCollider's center first, then a Collider2D's offset, both converted to world
    /// space; any other object falls back to its pivot.
    /// </summary>
    static Vector3 Center(GameObject target)
    {
        Transform t = target.transform;
        BoxCollider box = target.GetComponent<BoxCollider>();
        if (box != null)
        {
            return t.TransformPoint(box.center);
        }
        Collider2D collider2D = target.GetComponent<Collider2D>();
        if (collider2D != null)
        {
            return t.TransformPoint(collider2D.offset);
        }
        return t.position;
    }

    // GamePlay's world is seen through CameraZoomMove, the other scenes' through the main camera.
    static Camera WorldCamera()
    {
        GameObject zoom = SceneManager.GetActiveScene().name == "GamePlay" ? GameObject.Find("CameraZoomMove") : null;
        return zoom != null ? zoom.GetComponent<Camera>() : Camera.main;
    }

    static void Mouse(Camera camera, Vector3 world)
    {
        // Z is zeroed before projecting, and the screen depth is dropped after.
        Vector3 screen = camera.WorldToScreenPoint(new Vector3(world.x, world.y, 0));
        Input.HostSetMouse(new Vector3(screen.x, screen.y, 0));
        // The button stays down after this frame, so a later move drags until Release clears it.
        Input.HostSetButton(0, true);
        Host.Step();
    }

    static void Release()
    {
        Input.HostSetButton(0, false);
        Host.Step();
    }

    static Vector2[] fingers = new Vector2[0];

    // Fingers on the screen at world points for one frame (put down, or moved from where they were; none: lifted),
    // then held still; the mouse position follows the first finger, its buttons stay up.
    static void Fingers(TouchPhase phase, params Vector3[] world)
    {
        // With no points given (untouch), the previous positions are reused, so fingers lift where
        // they were.
        Vector2[] now = world.Length > 0 ? world.Select(w => (Vector2)WorldCamera().WorldToScreenPoint(w)).ToArray() : fingers;
        // A change in finger count means Began with a zero delta, as when going from 0 to 2
        // fingers; otherwise each finger reports phase with delta p minus its old position.
        bool began = fingers.Length != now.Length;
        if (now.Length > 0)
        {
            Input.HostSetMouse(now[0]);
        }
        Input.HostSetTouches(now.Select((p, i) => new Touch(i, p, began ? Vector2.zero : p - fingers[i], began ? TouchPhase.Began : phase)).ToArray());
        Host.Step();
        // Ended empties the array so the next touch begins anew; otherwise the fingers stay as
        // Stationary touches on later frames.
        fingers = phase == TouchPhase.Ended ? new Vector2[0] : now;
        Input.HostSetTouches(fingers.Select((p, i) => new Touch(i, p, Vector2.zero, TouchPhase.Stationary)).ToArray());
    }

    // Prints the scene and every active text.
    static void Show()
    {
        Host.Out.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject obj in Host.AllObjects.Where(o => o.activeInHierarchy))
        {
            TextMesh mesh = obj.GetComponent<TextMesh>();
            if (mesh != null)
            {
                Host.Out.WriteLine(obj.name + ": " + mesh.text);
            }
            // A UILabel prints only while enabled, but a TextMesh prints whenever its object is
            // active.
            UILabel label = obj.GetComponent<UILabel>();
            if (label != null && label.enabled)
            {
                Host.Out.WriteLine(obj.name + ": " + label.text);
            }
        }
    }
}
