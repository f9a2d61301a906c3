/*
 * Main registers the scene builders before loading the title, because Engine.Load looks the name
 * up in Engine.scenes. Do turns a typed line into input and frames: it picks a command by its
 * first word and its word count, sets Input's fields, and runs the engine through Frames. Frames
 * fills the held and pressed sets around each Engine.Frame call. Show prints each object still in
 * the scene and the stored progress values. Any line that matches no form prints the help.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// The engine's part: loads the title, then plays one typed command a line until the input ends.
/// </summary>
public static class Program
{
    const string Help = "commands: click NAME | press KEY | hold KEY N | mouse X | wait N | show  (KEY: W, A, S, D or Fire1; X: 0 left to 1 right)";

    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Title");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    public static void Do(string line)
    {
        // Empty entries are dropped, so repeated spaces don't add words. A blank line gives no
        // words, and the empty command then falls through to the help.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = word.Length > 0 ? word[0] : "";
        int frames;
        // A name not in the scene fails the Find test and prints the help instead of throwing. One
        // frame then runs, so a scene change the click asks for takes effect.
        if (command == "click" && word.Length == 2 && GameObject.Find(word[1]) != null)
        {
            GameObject.Find(word[1]).SendMessage("OnMouseDown");
            Frames(1, null);
        }
        else if (command == "press" && word.Length == 2) Frames(1, word[1]);
        else if (command == "hold" && word.Length == 3 && int.TryParse(word[2], out frames)) Frames(frames, word[1]);
        else if (command == "mouse" && word.Length == 2 && float.TryParse(word[1], CultureInfo.InvariantCulture, out float x))
        {
            // x is a fraction of the screen width. With a width of 800, "mouse 0.5" puts the mouse
            // at 400.
            Input.mousePosition = new Vector3(x * Screen.width, 0);
            Frames(1, null);
        }
        else if (command == "wait" && word.Length == 2 && int.TryParse(word[1], out frames)) Frames(frames, null);
        else if (command == "show") Show();
        else Console.WriteLine(Help);
    }

    // Runs frames with the key held, down on the first.
    static void Frames(int count, string key)
    {
        // The key is added to down only when i is 0, and down is cleared after every frame. A key
        // read therefore sees one press and count frames of holding, and "press K" is the same as
        // "hold K 1". A count of 0 runs no frame.
        for (int i = 0; i < count; i++)
        {
            if (key != null)
            {
                Input.held.Add(key);
                if (i == 0) Input.down.Add(key);
            }
            Engine.Frame();
            Input.down.Clear();
        }
        Input.held.Clear();
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.scene);
        foreach (GameObject shown in Engine.objects)
        {
            Transform t = shown.transform;
            SpriteRenderer look = shown.GetComponent<SpriteRenderer>();
            // Invariant formatting keeps the decimal point the same on any machine's culture. An
            // object with no live SpriteRenderer prints only its transform.
            Console.WriteLine(FormattableString.Invariant($"  {shown.name} at {t.position.x:0.00} {t.position.y:0.00} turned {t.eulerAngles.z:0} scale {t.localScale.x:0.00} {t.localScale.y:0.00}")
                + (look ? FormattableString.Invariant($" sprite {look.sprite?.name} alpha {look.color.a:0.00}") : ""));
        }
        // A key that was never set reads as 0.
        Console.WriteLine(string.Join(" ", new[] { "Level", "Health", "Fuel", "HasHead", "HasArm", "HasPack", "NumLegs", "Dying" }.Select(k => k + " " + PlayerPrefs.GetInt(k))));
    }
}
