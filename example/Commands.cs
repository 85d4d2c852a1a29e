// The player's commands, as the host takes them: clicks, settings, driving, the mouse and time.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Commands
{
    // A line that can't be done says why, and the host goes on.
    public static void Do(string line)
    {
        // Splitting with RemoveEmptyEntries lets repeated spaces pass, so a line of only spaces
        // gives no words and is skipped like a line starting with #.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        // Every failure inside Run is caught here, including a missing word (an index past the
        // end) and a bad number. Reflection wraps the invoked method's own exception, so its inner
        // one's message is printed.
        try { Run(words); }
        catch (Exception e) { Console.WriteLine("can't: " + (e.InnerException ?? e).Message); }
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "click":
                Component target = Find(w[1]);
                // GetMethod finds only public methods by name, so an overloaded name fails rather
                // than picking one.
                MethodInfo method = Need(target.GetType().GetMethod(w[2]), "no public method " + w[2]);
                // A fourth word is parsed as an int and passed as the only argument; without one
                // the method is called with no arguments. For example, "click T M 2" calls M(2) on
                // the first active T.
                method.Invoke(target, w.Length > 3 ? new object[] { int.Parse(w[3]) } : null);
                break;
            case "set":
                Set(Find(w[1]), w[2], w[3]);
                break;
            case "drive":
                // Words 1 to 3 become the player body's velocity, set directly rather than as a
                // force.
                Need(GameObject.FindGameObjectWithTag("Player"), "no Player yet").GetComponent<Rigidbody>().velocity = Vector(w, 1);
                break;
            case "move":
                // GameObject.Find sees only active objects; words 2 to 4 give the new world
                // position.
                Need(GameObject.Find(w[1]), "no active object " + w[1]).transform.position = Vector(w, 2);
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
                break;
            case "wait":
                Host.Run(Number(w[1]));
                break;
            case "load":
                SceneManager.LoadScene(int.Parse(w[1]));
                Host.Run(0);
                break;
            case "show":
                Show();
                break;
            default:
                throw new ArgumentException("unknown command " + w[0]);
        }
    }

    /// <summary>
    /// Turns a null into an exception whose message is why, and Do prints it after "can't: ".
    /// </summary>
    static T Need<T>(T value, string why) => value ?? throw new InvalidOperationException(why);

    /// <summary>
    /// The invariant culture makes "1.5" parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Reads three numbers starting at w[at], so Vector(w, 1) takes w[1], w[2] and w[3].
    /// </summary>
    static Vector3 Vector(string[] w, int at) => new Vector3(Number(w[at]), Number(w[at + 1]), Number(w[at + 2]));

    // The first active component of that type, as a UI button wired to it would reach it.
    static Component Find(string typeName)
    {
        // The type is matched by its simple Name across the game's assembly and Unity's, so no
        // namespace is written. The first match that derives from Component wins.
        Type type = Need(new[] { typeof(GameManger).Assembly, typeof(Component).Assembly }.SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => t.Name == typeName && typeof(Component).IsAssignableFrom(t)), "no component type " + typeName);
        return Need((Component)Object.FindObjectOfType(type), "no active " + typeName);
    }

    static void Set(Component target, string member, string text)
    {
        FieldInfo field = target.GetType().GetField(member);
        PropertyInfo property = target.GetType().GetProperty(member);
        Type type = Need(field?.FieldType ?? property?.PropertyType, "no public member " + member);
        // With both a field and a property of that name, the field's type and the field win. Text
        // is converted to that type, so "set T goals 3" stores the int 3.
        object value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        if (field != null) field.SetValue(target, value); else property.SetValue(target, value);
    }

    // The screen as text: the UI's state, then where the ball and the cars are.
    static void Show()
    {
        foreach (var c in Object.FindObjectsOfType<MonoBehaviour>())
        {
            // Only these five UI types give a line; any other MonoBehaviour maps to null and is
            // left out.
            string state = c switch
            {
                Text t => $"Text \"{t.text}\"",
                Image i => $"Image {i.sprite?.name ?? "no sprite"} {i.color}",
                Button b => b.interactable ? "Button interactable" : "Button not interactable",
                Slider s => $"Slider {s.value}",
                InputField f => $"InputField \"{f.text}\"",
                _ => null
            };
            if (state != null) Console.WriteLine($"  {c.gameObject.name}: {state}");
        }
        // Positions come after the UI, one line for each tagged object, in the order Ball, Player,
        // Enemy.
        foreach (string tag in new[] { "Ball", "Player", "Enemy" })
            foreach (var g in GameObject.FindGameObjectsWithTag(tag))
                Console.WriteLine($"  {tag} at {g.transform.position}");
    }
}
