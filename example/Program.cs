// The host's part: builds the level in code (there is no scene) and runs the engine's frame loop,
// one frame per line of standard input, printing what each frame changed.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Builds the level in code, then runs one frame per line read from standard input and prints each
// changed value after the frame number. It stops at end of input, or after a frame that set
// Application.quitRequested. A line holds space-separated words. A plain word is a key held for
// that frame. +a:b or -a:b adds or removes a contact pair, with a defaulting to Square. !name
// sends name to PauseMenu while it is active. level keeps the contacts across frames, turns them
// into trigger messages, calls Update, rebuilds on a scene load and diffs two snapshots to report
// the changes.
level.build();
// n counts frames from 1; the loop ends when ReadLine returns null, because the is-pattern then
// fails.
for (var n = 1; Console.ReadLine() is string line; n++)
{
    foreach (var change in level.frame(line))
        Console.WriteLine($"{n} {change}");
    // Checked after printing, so the changes of the quitting frame still appear before quit.
    if (Application.quitRequested)
    {
        Console.WriteLine("quit");
        break;
    }
}

public static class level
{
    /// <summary>
    /// contacts holds what the input declared, and touching holds the pairs that were solid last
    /// frame; comparing the two yields enter and exit messages. Pairs are ordered tuples, so a:b
    /// and b:a are separate entries.
    /// </summary>
    static HashSet<(GameObject, GameObject)> contacts = new(), touching = new();

    /// <summary>
    /// Places the object at (x, 0), parents it when a parent is given and can add a collider; the
    /// name is what Find and the input words later match.
    /// </summary>
    static GameObject add(string name, float x = 0f, GameObject parent = null, bool collider = false)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, 0f);
        g.transform.parent = parent?.transform;
        if (collider)
            g.AddComponent<Collider2D>();
        return g;
    }

    /// <summary>
    /// Adds the collider before the script, so every scripted object made this way can be one end
    /// of a contact.
    /// </summary>
    public static T add<T>(string name, float x = 0f, GameObject parent = null) where T : Component, new() =>
        add(name, x, parent, true).AddComponent<T>();

    // The scene, as the inspector would wire it; then Start on every script.
    public static void build()
    {
        // Clearing the static sets first lets build run again on a scene load without old objects
        // or contacts surviving.
        GameObject.all.Clear();
        contacts.Clear();
        touching.Clear();
        var square = add("Square", collider: true);
        var rb = square.AddComponent<Rigidbody2D>();
        rb.freezeRotation = true;
        var anim = square.AddComponent<Animator>();
        var player = square.AddComponent<movement>();
        player.rb = rb;
        player.anim = anim;
        player.whiteCheck = add<check>("whiteCheck", 0f, square).gameObject;
        player.blackCheck = add<check>("blackCheck", 0f, square).gameObject;
        player.whiteCheck.GetComponent<check>().movement = player;
        player.blackCheck.GetComponent<check>().movement = player;
        var grid = add("Grid");
        player.whiteTiles = add("white", 0f, grid, true).GetComponent<Collider2D>();
        player.blackTiles = add("black", 0f, grid, true).GetComponent<Collider2D>();
        // Only the white tile collider starts enabled, so a contact with black is not solid until
        // that collider is enabled.
        player.blackTiles.enabled = false;
        add("floor", 0f, add("rooms"), true);
        add("grey", collider: true);
        add<pnapple>("pnapple1");
        add<pnapple>("pnapple2");

        player.text = add("fruitText").AddComponent<Text>();
        var needText = add("needText").AddComponent<Text>();
        player.PauseMenu = add("PauseMenu");
        player.PauseMenu.AddComponent<buttons>();
        var doorUI = add("doorUI");
        var pnappleUI = add("pnappleUI");
        var credits = add("Credits");
        // PauseMenu starting inactive also means ! words are ignored and its Update is skipped
        // until it is shown.
        foreach (var ui in new[] { player.PauseMenu, doorUI, pnappleUI, credits })
            ui.SetActive(false);

        // The doors name each other as brotherDoor; keyDoor takes keyCode 1, which matches key1
        // below.
        var keyDoor = add<DOOR>("keyDoor", 10f);
        var fruitDoor = add<DOOR>("fruitDoor", 20f);
        keyDoor.keyCode = 1;
        keyDoor.brotherDoor = fruitDoor.gameObject;
        fruitDoor.brotherDoor = keyDoor.gameObject;
        foreach (var door in new[] { keyDoor, fruitDoor })
        {
            door.square = square;
            door.doorUI = doorUI;
            door.gameObject.AddComponent<handle_it>().anim = door.gameObject.AddComponent<Animator>();
        }
        var fruitLock = fruitDoor.gameObject.AddComponent<pnappleDoor>();
        fruitLock.pnapplesNeeded = 2;
        fruitLock.pnappleUI = pnappleUI;
        fruitLock.text = needText;
        var key1 = add<key>("key1", 5f);
        key1.keyCode = 1;
        key1.door = keyDoor.gameObject;
        key1.square = square;
        key1.movement = player;

        var reciever = add("reciever");
        var blocks = add("blocks");
        // Both levers share reciever and blocks, and each gets a child circle coloured green.
        foreach (var (name, circle) in new[] { ("switch", "circle"), ("bigSwitch", "bigCircle") })
        {
            var lever = add<switch1>(name);
            lever.reciever = reciever;
            lever.blocks = blocks;
            lever.circle = add(circle, 0f, lever.gameObject);
            lever.circle.AddComponent<SpriteRenderer>().color = Color.green;
        }
        // Find returns the first object with the name, so this relies on bigSwitch being unique.
        player.bigSwitch = GameObject.Find("bigSwitch").GetComponent<switch1>();
        player.bigSwitch.bigSwitch = true;
        player.bigSwitch.Credits = credits;

        add<camerallider>("roomCam").gameObject.AddComponent<Camera>().enabled = false;
        player.creditsCam = add("creditsCam");
        player.creditsCam.AddComponent<Camera>().enabled = false;
        add<pnappletrophy>("trophy").movement = player;
        var riser = add("riser");
        riser.AddComponent<goUp>().rb = riser.AddComponent<Rigidbody2D>();

        // Iterates a copy so that a Start which adds or destroys objects cannot change the list
        // being enumerated; inactive objects are sent Start too.
        foreach (var g in GameObject.all.ToArray())
            g.SendMessage("Start");
    }

    /// <summary>
    /// Destroy removes an object from GameObject.all, so a destroyed object stops counting here
    /// even while references to it remain.
    /// </summary>
    static bool live(GameObject g) => g != null && GameObject.all.Contains(g) && g.activeSelf;

    // A destroyed or inactive object, or a disabled collider, touches nothing.
    static bool solid(GameObject g) => live(g) && g.GetComponent<Collider2D>()?.enabled == true;

    /// <summary>
    /// Each live side receives the other side's collider. Side b is checked after a's handler has
    /// run, so if that handler destroys b, b is not told.
    /// </summary>
    static void tell((GameObject a, GameObject b) pair, string message)
    {
        if (live(pair.a))
            pair.a.SendMessage(message, pair.b.GetComponent<Collider2D>());
        if (live(pair.b))
            pair.b.SendMessage(message, pair.a.GetComponent<Collider2D>());
    }

    // One frame: keys, contacts, clicks, Update on every active object, then a requested load.
    // Returns what changed, a line each.
    public static List<string> frame(string line)
    {
        var before = snapshot();
        // Empty entries are dropped, so w[0] exists for every word.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Input.hold replaces the whole set, so a key not repeated on the next line counts as
        // released.
        Input.hold(words.Where(w => !"+-!".Contains(w[0])));
        foreach (var word in words.Where(w => w[0] == '+' || w[0] == '-'))
        {
            var names = word.Substring(1).Split(':');
            // Example: +pnapple1 gives (Square, pnapple1), and +whiteCheck:floor gives
            // (whiteCheck, floor). A name with no match yields null, which solid rejects.
            var pair = (GameObject.Find(names.Length > 1 ? names[0] : "Square"), GameObject.Find(names[^1]));
            if (word[0] == '+')
                contacts.Add(pair);
            else
                contacts.Remove(pair);
        }
        // Disabling a collider or destroying an object drops its pairs here, so they get an exit
        // message without any - word.
        var now = contacts.Where(p => solid(p.Item1) && solid(p.Item2)).ToHashSet();
        // Exits go first, then enters, then a stay for every current pair, including pairs that
        // have just entered.
        foreach (var pair in touching.Except(now))
            tell(pair, "OnTriggerExit2D");
        foreach (var pair in now.Except(touching))
            tell(pair, "OnTriggerEnter2D");
        foreach (var pair in now)
            tell(pair, "OnTriggerStay2D");
        touching = now;

        var menu = GameObject.Find("PauseMenu");
        // Clicks reach the menu before Update, so they act before this frame's Update calls.
        foreach (var word in words.Where(w => w[0] == '!' && menu.activeSelf))
            menu.SendMessage(word.Substring(1));
        foreach (var g in GameObject.all.ToArray())
            if (g.activeSelf)
                g.SendMessage("Update");
        // Acted on only after every Update has run; whatever index was requested, the same level
        // is rebuilt.
        if (SceneManager.requested != null)
        {
            SceneManager.requested = null;
            build();
        }

        var after = snapshot();
        // Each vanished object has exactly one key ending in activeSelf, so it yields one
        // destroyed line. After a rebuild, new objects with the same names compare under the same
        // keys.
        var changes = before.Keys.Where(k => k.EndsWith(".GameObject.activeSelf") && !after.ContainsKey(k))
            .Select(k => k.Split('.')[0] + " destroyed").ToList();
        // A member that is absent before compares as null, and the old value prints as a dash.
        // Example: showing doorUI prints doorUI.GameObject.activeSelf: False -> True.
        foreach (var (member, value) in after)
            if (before.GetValueOrDefault(member) != value)
                changes.Add($"{member}: {before.GetValueOrDefault(member, "-")} -> {value}");
        return changes;
    }

    // Every plain value of the level: active states, components' public fields, Animator bools.
    static Dictionary<string, string> snapshot()
    {
        // Keys are name.Type.member, so objects or components with equal names share keys, and the
        // later one wins.
        var values = new Dictionary<string, string>();
        foreach (var g in GameObject.all)
        {
            values[$"{g.name}.GameObject.activeSelf"] = $"{g.activeSelf}";
            foreach (var c in g.components)
            {
                var at = $"{g.name}.{c.GetType().Name}.";
                // Only public fields of primitive, string, Vector3 or Color type are recorded, as
                // text; references to other objects are left out.
                foreach (var field in c.GetType().GetFields())
                    if (field.FieldType.IsPrimitive || field.FieldType == typeof(string) || field.FieldType == typeof(Vector3) || field.FieldType == typeof(Color))
                        values[at + field.Name] = $"{field.GetValue(c)}";
                // Animator bools are stored under the Animator's prefix, beside its fields.
                if (c is Animator anim)
                    foreach (var (name, value) in anim.bools)
                        values[at + name] = $"{value}";
            }
        }
        return values;
    }
}
