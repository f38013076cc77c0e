/*
 * Runs the game from standard input: Main loads scene 0 through Start, which installs Build as
 * Engine's scene builder, then passes each input line to Run until the input ends. Build wires by
 * hand the objects a scene would hold. It then fills every still-empty public object field with a
 * new object named after the field, nests the panels' texts and hides the panels. Run turns one
 * command word into frames, messages or input, and flushes Engine after each command. Show prints
 * the visible state by reflection over the scripts' GameObject fields and the active UI
 * components, and the GameData asset is the only state kept across builds.
 */
using System;
using System.Linq;
using System.Reflection;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The console host, the engine's part: builds the scenes as their scene files would, and plays
/// the commands read from standard input, one a line, until the input ends.
/// </summary>
public static class Host
{
    /// <summary>
    /// The GameData asset, made once and kept across scene loads.
    /// </summary>
    static GameData gamedata;

    public static void Main()
    {
        Start(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A failing command, such as Find on an unknown name or a missing argument, is printed
            // with its line, and the loop goes on with the next line.
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot " + line + ": " + e.Message);
            }
        }
    }

    public static void Start(int scene)
    {
        Engine.SceneBuilder = Build;
        Engine.Load(scene);
    }

    /// <summary>
    /// Index 0 is the splash; index 1, "Kitchen" and "New Main" are the game scene.
    /// </summary>
    static string Build(object scene)
    {
        if (scene is 0)
        {
            new GameObject("Splash").AddComponent<LoadMainMenu>().timeToLoadLevel = 2;
            return "Splash";
        }

        // The asset is made on the first game-scene build only; later builds reuse it, so its
        // values, such as the unlocked stages, outlive a scene reload.
        gamedata ??= ScriptableObject.CreateInstance<GameData>();
        Add<EventManager>("EventManager");
        Add<AudioManager>("AudioManager");
        GameManager game = Add<GameManager>("GameManager");
        game.gamedata = gamedata;
        game.Speed = 5;
        game.LivingRoomTransform = new GameObject("LivingRoom").transform;
        game.KitchenTransform = new GameObject("Kitchen").transform;
        game.JunkyardTransform = new GameObject("Junkyard").transform;
        Add<OnlineServicesManager>("OnlineServices");
        Add<InAppStoreController>("Store");
        Add<ChartBoostManager>("Ads");
        CrossPromotion promotion = Add<CrossPromotion>("CrossPromotion");
        Add<LevelDetailManager>("LevelDetails");

        UIManager ui = Add<UIManager>("Canvas");
        ui.MainMenuGameObject = Add<Transform>("MainMenu").gameObject;
        ui.MainMenuTransform = ui.MainMenuGameObject.transform;
        ui.PlayToRunTransform = Add<Image>("TapToRun", ui.MainMenuGameObject).transform;
        ui.LeaderboardButton = new[] { Add<Button>("LeaderboardButton", ui.MainMenuGameObject) };
        ui.SoundButton = Add<Image>("SoundButton", ui.MainMenuGameObject).gameObject.AddComponent<Button>();
        ui.MusicButton = Add<Image>("MusicButton", ui.MainMenuGameObject).gameObject.AddComponent<Button>();

        GameObject mouse = Add<Rigidbody2D>("Mouse").gameObject;
        mouse.tag = "Player";
        PlayerScript player = mouse.AddComponent<PlayerScript>();
        player.PlayerAnimator = mouse.AddComponent<Animator>();
        mouse.AddComponent<PlayerController>().JumpForce = 10;
        player.CatAnimator = Add<Animator>("Cat");
        player.CatAnimator.gameObject.AddComponent<BoxCollider2D>();
        player.CatAnimator.gameObject.AddComponent<CatController>();

        GameObject room = game.LivingRoomTransform.gameObject;
        // Ground, Floor and Home have no parent, so they stay put while GameManager scrolls the
        // selected stage; the objects parented to room move with it.
        Add<Transform>("Ground").tag = "Ground";
        Add<Transform>("Floor").tag = "Floor";
        Add<Transform>("Home").tag = "Home";
        Add<Transform>("Cheese", room).tag = "Cheese";
        Add<Transform>("MouseTrap", room).tag = "Trap";
        Add<Transform>("Saw", room).tag = "Trap";
        Add<SpriteRenderer>("trali", room);
        RotateHurdle tyre = Add<RotateHurdle>("BurnedTyre", room);
        tyre.RotateGameObject = Add<SpriteRenderer>("Tyre", tyre.gameObject).gameObject;
        tyre.Rotation = new Vector3(0, 0, 90);
        tyre.Duration = 1;
        RotateHurdle hurdle = Add<RotateHurdle>("Hurdle", room);
        hurdle.Rotation = new Vector3(0, 0, -90);
        hurdle.Duration = 0.5f;
        hurdle.isShadowOFF = true;
        RotateObject fan = Add<RotateObject>("Fan", room);
        fan.RotateGameObject = fan.gameObject;
        fan.Rotation = new Vector3(0, 0, 90);
        Add<Trali>("TraliZone", room);
        Add<ZDepthPlayerEffect>("ZDepth", room);
        Add<ZDepthPlayerEffect>("ZDepthReset", room).isReset = true;
        Jaw jaw = Add<Jaw>("CarinCrane", room);
        jaw.Height = 2;
        jaw.Duration = 0.5f;

        // Every inspector field still empty gets a new object of its name, under its script's object.
        foreach (MonoBehaviour behaviour in Engine.objects.ToList().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
        {
            // Both ToList calls take snapshots before any field is filled, since New adds objects
            // to Engine.objects; objects made here are not visited, so their own empty fields stay
            // null.
            foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.GetValue(behaviour) == null && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)))
            {
                // For example, GameManager.DeathsText is null, so a DeathsText object with a Text
                // is made under GameManager; gamedata and the stage transforms were set above and
                // are left alone.
                field.SetValue(behaviour, New(field.FieldType, field.Name, behaviour.gameObject));
            }
        }
        // This runs after the fill, which made these panels and texts; nesting them means hiding a
        // panel also hides its texts, since Show checks activeInHierarchy.
        Under(ui.GameoverGameObject, ui.ProgressText, ui.AttemptsText, ui.JumpsText, ui.NewRecord.transform);
        Under(ui.QuitPanel, ui.QuitInfo, ui.YesButton.transform, ui.YesButton1.transform);
        Under(ui.NamePanel, ui.FirstName, ui.LastName, ui.MessageText);
        foreach (GameObject hidden in new[] { ui.GameoverGameObject, ui.NamePanel, ui.QuitPanel, ui.NewRecord, player.Trap, player.PoofEffect, game.BloodSpatter, promotion.Panel })
        {
            hidden.SetActive(false);
        }
        // The int 1 builds the scene named Kitchen, and a string scene gives its own name back,
        // e.g. New Main; only a boxed 0 takes the splash branch.
        return scene as string ?? "Kitchen";
    }

    /// <summary>
    /// Every GameObject already carries a Transform, so Add&lt;Transform&gt; returns that one
    /// instead of adding another; a null parent leaves the object at the root.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
    }

    /// <summary>
    /// GameObject fields get a bare object and Component fields go through Add&lt;T&gt;, closed
    /// over the field type by reflection. Anything else, an asset such as an AudioClip, comes from
    /// its parameterless constructor and takes the field's name.
    /// </summary>
    static object New(Type type, string name, GameObject parent)
    {
        if (type == typeof(GameObject))
        {
            return Add<Transform>(name, parent).gameObject;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            return typeof(Host).GetMethod(nameof(Add), BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(type).Invoke(null, new object[] { name, parent });
        }
        UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }

    static void Under(GameObject parent, params Component[] children)
    {
        foreach (Component child in children)
        {
            child.transform.parent = parent.transform;
        }
    }

    public static void Run(string line)
    {
        // RemoveEmptyEntries lets words be separated by several spaces; a blank line gives no
        // words, FirstOrDefault yields null, and only Flush runs.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Frames are counted at 60 a second: wait 0.5 runs 30 frames, while wait 0.001
                // rounds to 0 and runs none.
                for (int frame = (int)Math.Round(float.Parse(words[1]) * 60); frame > 0; frame--)
                {
                    Engine.Frame();
                }
                break;
            case "click":
                // Picks the first component whose own type declares a public method of that name
                // (DeclaredOnly skips inherited ones) and sends the message to its whole
                // GameObject, where every component with that method receives it. Thus click
                // SelectStage 1 calls LevelDetailManager.SelectStage with the int 1.
                Engine.objects.SelectMany(o => o.components)
                    .First(c => c.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null)
                    .gameObject.SendMessage(words[1], words.Length > 2 ? (object)int.Parse(words[2]) : null);
                break;
            case "type":
                Find(words[1]).GetComponent<InputField>().text = string.Join(" ", words.Skip(2));
                break;
            case "key":
                Engine.Frame(Enum.Parse<KeyCode>(words[1]));
                break;
            case "tap":
                Engine.Frame(null, true);
                break;
            case "hit":
            case "leave":
            case "enter":
                // The second object defaults to Mouse: hit Ground tells Ground and Mouse of each
                // other, and PlayerController then sets grounded.
                Touch(words[0], Find(words[1]), Find(words.Length > 2 ? words[2] : "Mouse"));
                break;
            case "show":
                Show();
                break;
        }
        Engine.Flush();
    }

    /// <summary>
    /// Throws when no object has the name; when several do, the earliest wins.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    /// <summary>
    /// Tells each of the two of the other, as the physics would.
    /// </summary>
    static void Touch(string how, GameObject a, GameObject b)
    {
        if (how == "enter")
        {
            a.SendMessage("OnTriggerEnter2D", new Collider2D { gameObject = b });
            b.SendMessage("OnTriggerEnter2D", new Collider2D { gameObject = a });
            return;
        }
        string message = how == "hit" ? "OnCollisionEnter2D" : "OnCollisionExit2D";
        a.SendMessage(message, new Collision2D { gameObject = b });
        b.SendMessage(message, new Collision2D { gameObject = a });
    }

    static void Show()
    {
        // The x is read from the object named like the stage's enum value, e.g. LivingRoom, which
        // Build creates for each stage; it prints blank on the splash, where no such object
        // exists.
        Console.WriteLine($"scene {Engine.Scene}, time scale {Time.timeScale}, {Singletone.SelectedStage} at x {Engine.objects.FirstOrDefault(o => o.name == Singletone.SelectedStage.ToString())?.transform.localPosition.x}");
        var shown = Engine.objects.SelectMany(o => o.components).OfType<MonoBehaviour>()
            .SelectMany(b => b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(f => f.FieldType == typeof(GameObject)).Select(f => (GameObject)f.GetValue(b)))
            .Where(o => o != null && o.activeInHierarchy).Select(o => o.name).Distinct();
        Console.WriteLine("shown: " + string.Join(", ", shown));
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            Button button = o.GetComponent<Button>();
            // Each active object shows the first of its Text, InputField text or Slider value. For
            // a Button, it shows the state plus dimmed when the Image alpha is under 1, as
            // AudioManager's Dim sets it. Objects with none of these print nothing.
            string value = o.GetComponent<Text>()?.text ?? o.GetComponent<InputField>()?.text ?? o.GetComponent<Slider>()?.value.ToString()
                ?? (button == null ? null : (button.interactable ? "enabled" : "disabled") + (o.GetComponent<Image>()?.color.a < 1 ? ", dimmed" : ""));
            if (value != null)
            {
                Console.WriteLine($"{o.name}: {value}");
            }
        }
    }
}
