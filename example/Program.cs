// The start: it does the host's part that Unity plays for the game. It builds the scenes, loads
// scene 0 and reads one command a line from standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Register has to run before LoadScene(0), since it fills SceneManager.scenes with the
    /// builders the load chooses from. The one Step after it runs a first 1/60 s frame before any
    /// command is read.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Step(1 / 60f);
        Console.WriteLine("commands: frames N, tap NAME, swipe NAME DX DY, click NAME, show");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    public static void Do(string line)
    {
        // Runs of spaces are dropped, so "frames  5" still gives two words. A blank line gives no
        // words, reaches no branch and prints nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float dx = 0, dy = 0;
        // A count that does not parse falls through to the unknown-command message. Zero or a
        // negative count steps no frame.
        if (words.Length == 2 && words[0] == "frames" && int.TryParse(words[1], out int frames))
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.Step(1 / 60f);
            }
        }
        else if (words.Length == 2 && words[0] == "tap" || words.Length == 4 && words[0] == "swipe" && Number(words[2], out dx) && Number(words[3], out dy))
        {
            Pointer(words[1], words[0] == "swipe", new Vector2(dx, dy));
        }
        else if (words.Length == 2 && words[0] == "click")
        {
            Click(words[1]);
        }
        else if (words.Length == 1 && words[0] == "show")
        {
            // Starts from each object without a parent and prints the tree below it. Prefabs are
            // not in Engine.objects, so they are never listed.
            foreach (GameObject root in Engine.objects.FindAll(g => g.transform.parent == null))
            {
                Show(root, "");
            }
        }
        else if (words.Length > 0)
        {
            Console.WriteLine("unknown command: " + line);
        }
    }

    static bool Number(string word, out float value)
    {
        // The invariant culture makes "0.5" parse whatever the machine's decimal separator is.
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>Down at the screen's centre, for a swipe one drag of delta, and up where it ended.</summary>
    static void Pointer(string name, bool swipe, Vector2 delta)
    {
        // Find matches active objects only, so a hidden object is refused like an absent one. The
        // target must take a press or a drag.
        GameObject target = GameObject.Find(name);
        if (target == null || target.GetComponent<IPointerDownHandler>() == null && target.GetComponent<IDragHandler>() == null)
        {
            Console.WriteLine("nothing on screen takes touches as " + name);
            return;
        }
        // For "swipe pad 3 0" the down event sits at the screen centre and the drag at centre plus
        // (3, 0) with delta (3, 0). The up reuses the drag's event, so it reports where the finger
        // ended. A tap sends down and up with one event.
        PointerEventData pointer = new PointerEventData { position = new Vector2(Screen.width / 2f, Screen.height / 2f) };
        target.GetComponent<IPointerDownHandler>()?.OnPointerDown(pointer);
        if (swipe)
        {
            pointer = new PointerEventData { position = pointer.position + delta, delta = delta };
            target.GetComponent<IDragHandler>()?.OnDrag(pointer);
        }
        target.GetComponent<IPointerUpHandler>()?.OnPointerUp(pointer);
    }

    static void Click(string name)
    {
        // Only the loaded scene's buttons are listed. A button whose object or any parent is
        // inactive is refused, since it would not be on screen.
        if (!Scenes.buttons.TryGetValue(name, out var button))
        {
            Console.WriteLine("no button named " + name);
        }
        else if (!button.button.activeInHierarchy)
        {
            Console.WriteLine(name + " is not on screen");
        }
        else
        {
            button.click();
        }
    }

    /// <summary>An active object's name and position, its text, sprite and sound, then its children.</summary>
    static void Show(GameObject shown, string indent)
    {
        // An inactive object is skipped with its whole subtree, even children that are themselves
        // active.
        if (!shown.activeSelf)
        {
            return;
        }
        Vector3 p = shown.transform.position;
        string text = shown.GetComponent<UnityEngine.UI.Text>()?.text ?? shown.GetComponent<TextMesh>()?.text;
        Sprite sprite = shown.GetComponent<UnityEngine.UI.Image>()?.sprite ?? shown.GetComponent<SpriteRenderer>()?.sprite;
        AudioSource sound = shown.GetComponent<AudioSource>();
        // Invariant formatting with at most two decimals, so the stack point prints as (0, -7.4).
        Console.WriteLine(FormattableString.Invariant($"{indent}{shown.name} ({p.x:0.##}, {p.y:0.##})")
            + (text == null ? "" : " \"" + text + "\"")
            + (sprite == null ? "" : " [" + sprite.name + "]")
            + (sound == null ? "" : FormattableString.Invariant($" <{sound.clip?.name} volume {sound.volume}>")));
        for (int i = 0; i < shown.transform.childCount; i++)
        {
            Show(shown.transform.GetChild(i).gameObject, indent + "  ");
        }
    }
}
