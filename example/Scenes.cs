// The host's part, standing in for Unity's scene and prefab files: when SceneManager loads a
// scene it is built here in code, with the values an inspector would hold, and the prefabs are
// made once, outside the scene. Scenes, prefabs, dialogue and art are placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Characters;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Template gives these names the usable flag; any other name is not usable.
    /// </summary>
    static readonly string[] Usable = { "Elixir skakania", "Elixir zmensenia", "Elixir zvacsenia", "Elixir sirokeho videnia", "Jetpack" };
    /// <summary>
    /// Template gives these names no sprite and the hidden flag; the octopus, plant, wheel and
    /// Myslienka's gift chain rely on them, and the plant's own ending gives one back.
    /// </summary>
    static readonly string[] Markers = { "teleportacia_uspesna", "hotovo", "narazila", "zmenseny", "summoned", "mal_kluc", "rastlina_vyrastla" };
    /// <summary>
    /// Plain items, which Build puts first in the ItemManager list, ahead of Usable and Markers.
    /// </summary>
    static readonly string[] Things = { "Coin", "Kluc", "Cerveny gem" };

    /// <summary>
    /// The current scene's named objects, as a scene file names them.
    /// </summary>
    public static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    /// <summary>
    /// Prefab never puts these in objects, and their isPrefab flag keeps scene loads from updating
    /// or removing them.
    /// </summary>
    public static GameObject windowPrefab, buttonPrefab, slotPrefab, iconPrefab, brotherPrefab, bigPlantPrefab, artefactPrefab, portalPrefab;

    /// <summary>
    /// A second call returns early because windowPrefab is already set; otherwise the prefabs would
    /// be remade and a second sceneLoaded handler would build each scene twice.
    /// </summary>
    public static void Install()
    {
        if (windowPrefab != null)
            return;
        MakePrefabs();
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
    }

    /// <summary>
    /// An item as the inspector holds it: usable elixirs and jetpack, hidden markers, plain things.
    /// </summary>
    public static Item Template(string name) =>
        new Item(name, Markers.Contains(name) ? null : new Sprite(name), Usable.Contains(name), Markers.Contains(name));

    /// <summary>
    /// Unity's serializer leaves no [Serializable] field null: a node with no gift or requirement
    /// holds an Item whose Name is "". A node without options ends the dialogue.
    /// </summary>
    static Conversation Node(string text, params Option[] options) => Node(text, "", "", options);

    /// <summary>
    /// isEnd follows from the option count alone, so End() and an option-less Node, such as the
    /// witch's first three, are end nodes; empty gift or requirement names still pass through
    /// Template.
    /// </summary>
    static Conversation Node(string text, string gift, string requirement, params Option[] options) => new Conversation
    {
        text = text, isEnd = options.Length == 0, options = options.ToList(), gift = Template(gift), requirement = Template(requirement),
    };

    static Option Say(string text, Conversation outcome) => new Option { text = text, outcome = outcome };

    /// <summary>
    /// An end node with no text that carries the gift and then the requirement, as in End("Elixir
    /// zvacsenia", "Elixir skakania") for Myslienka.
    /// </summary>
    static Conversation End(string gift = "", string requirement = "") => Node("", gift, requirement);

    /// <summary>
    /// Registers the object by name, replacing any earlier entry of that name, so Touch and the
    /// other lookups reach the latest one.
    /// </summary>
    static GameObject Make(string name, float x, float y, params Type[] types)
    {
        var made = new GameObject(name, types);
        made.transform.position = new Vector3(x, y);
        objects[name] = made;
        return made;
    }

    /// <summary>
    /// Unlike Make, this registers nothing in objects and leaves the position at the origin.
    /// </summary>
    static GameObject Prefab(string name, params Type[] types) => new GameObject(name, types) { isPrefab = true };

    /// <summary>
    /// Sets a serialized field, private ones too, as the inspector does.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        // DeclaredOnly limits each lookup to one class, and a base class's private field is
        // visible only through that class, so the loop climbs BaseType until a class declares the
        // field; if none does, type becomes null and the next GetField call throws.
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly;
        var type = target.GetType();
        FieldInfo info;
        while ((info = type.GetField(field, flags)) == null)
            type = type.BaseType;
        info.SetValue(target, value);
    }

    /// <summary>
    /// The SpriteRenderer read below is not among the types passed to Make, so it has to come from
    /// adding T, through a RequireComponent that AddComponent honours; every character shares
    /// windowPrefab as its conversationPrefab.
    /// </summary>
    static T Person<T>(GameObject made) where T : Character
    {
        made.AddComponent<Collider2D>();
        var person = made.AddComponent<T>();
        person.Name = made.name;
        person.GetComponent<SpriteRenderer>().sprite = new Sprite(made.name);
        Set(person, "conversationPrefab", windowPrefab);
        return person;
    }

    static T Person<T>(string name, float x, float y) where T : Character => Person<T>(Make(name, x, y));

    /// <summary>
    /// Sets the item a character asks for and its two conversations, without and with that item;
    /// each field must be declared somewhere in the character's class chain, as Set requires.
    /// </summary>
    static void Needs(Character person, string item, Conversation without, Conversation with)
    {
        Set(person, "item", Template(item));
        Set(person, "conversationWithoutObject", without);
        Set(person, "conversationWithObject", with);
    }

    /// <summary>
    /// Order matters: buttonPrefab must exist before the window takes it, and the discard button
    /// before the icon holds it. windowPrefab must come before Brother, whose Person call copies it
    /// into conversationPrefab and would otherwise copy null.
    /// </summary>
    static void MakePrefabs()
    {
        buttonPrefab = Prefab("Option", typeof(RectTransform), typeof(ConversationOptionButton));
        // This label child is where Pick and Program find an option's text through
        // GetComponentInChildren.
        new GameObject("Label", typeof(RectTransform), typeof(TMP_Text)).transform.parent = buttonPrefab.transform;

        windowPrefab = Prefab("Conversation", typeof(RectTransform), typeof(ConversationObject));
        windowPrefab.transform.position = new Vector3(960, 300);
        Set(windowPrefab.GetComponent<ConversationObject>(), "buttonPrefab", buttonPrefab);
        // Offsets are local to the window; Buttons and Program find Options and Text by these
        // names, so renaming a part breaks them.
        foreach (var (part, type, x, y) in new[] { ("Options", typeof(RectTransform), 0, -40), ("Character", typeof(Image), -300, 0), ("Name", typeof(TMP_Text), 0, 80), ("Text", typeof(TMP_Text), 0, 40) })
        {
            var child = new GameObject(part, typeof(RectTransform), type);
            child.transform.parent = windowPrefab.transform;
            child.transform.localPosition = new Vector3(x, y);
        }
        ((RectTransform)windowPrefab.transform.Find("Options")).sizeDelta = new Vector2(300, 120);

        slotPrefab = Prefab("Slot", typeof(RectTransform), typeof(Image), typeof(ClickableItemObject));
        portalPrefab = Prefab("Portal", typeof(SpriteRenderer));
        // The discard prefab is kept in no field of its own: ItemObject reaches it only through
        // destroyButtonPrefab, and it carries portalPrefab as its spawnPrefab.
        var discard = Prefab("Discard", typeof(RectTransform), typeof(DestroyButton));
        Set(discard.GetComponent<DestroyButton>(), "spawnPrefab", portalPrefab);
        iconPrefab = Prefab("Item", typeof(RectTransform), typeof(Image), typeof(ItemObject));
        iconPrefab.GetComponent<ItemObject>().destroyButtonPrefab = discard;
        iconPrefab.GetComponent<ItemObject>().useButtonPrefab = Prefab("Use", typeof(RectTransform), typeof(UseButton));

        // Created with no types; Brother adds the collider and the Brother component through
        // Person, and Build later hands this prefab to the LockManager.
        brotherPrefab = Prefab("Brat");
        Brother(brotherPrefab);
        bigPlantPrefab = Prefab("Velka rastlina", typeof(SpriteRenderer));
        artefactPrefab = Prefab("Artefakt", typeof(SpriteRenderer));
    }

    static void Brother(GameObject made)
    {
        made.tag = "Brother";
        Set(Person<Brother>(made), "conversation", Node("Konecne si tu, brat!", Say("Pod domov", End())));
    }

    /// <summary>
    /// Runs on each sceneLoaded and clears objects first, so names from the previous scene are
    /// gone. A name ending in _en picks GameManagerEn, and a name starting with Menu gives the
    /// three-object menu, so Menu_en is the English menu; any other name builds the same level.
    /// </summary>
    static void Build(string scene)
    {
        objects.Clear();
        var english = scene.EndsWith("_en");
        var manager = english ? typeof(GameManagerEn) : typeof(GameManager);
        if (scene.StartsWith("Menu"))
        {
            // Program's Manager() finds the menu's manager by this tag.
            Make("Manager", 0, 0, manager).tag = "GameController";
            Make("Continue", 0, 0, typeof(ContinueButton));
            Make("Quit", 0, 0, typeof(QuitButton));
            return;
        }

        // In a level, the manager shares its object, and so the GameController tag, with the
        // ItemManager.
        var controller = Make("GameController", 0, 0, typeof(ItemManager), manager);
        controller.tag = "GameController";
        // 15 templates in this order: 3 Things, 5 Usable, 7 Markers.
        controller.GetComponent<ItemManager>().Items = Things.Concat(Usable).Concat(Markers).Select(Template).ToList();
        // Window searches under this object, so conversation windows are looked for among its
        // descendants.
        Make("Canvas", 0, 0, typeof(RectTransform)).tag = "Canvas";

        var camera = Make("Main Camera", 0, 1, typeof(Camera), typeof(Rigidbody2D), typeof(CameraController), typeof(PostProcessing));
        camera.tag = "MainCamera";
        // Replaces the z of 0 that Make set with -10, while x and y stay 0 and 1.
        camera.transform.position = new Vector3(0, 1, -10);
        var follow = camera.GetComponent<CameraController>();
        (follow.followStrength, follow.surfaceHeight, follow.deepHeight) = (2, 40, -20);
        var post = camera.GetComponent<PostProcessing>();
        (post.xResolution, post.yResolution, post.colorResolution) = (320, 180, 8);

        var player = Make("Player", 0, 0, typeof(Rigidbody2D), typeof(Collider2D), typeof(ParticleSystem), typeof(MeshRenderer), typeof(PlayerRenderer), typeof(Inventory), typeof(Movement));
        player.tag = "Player";
        player.GetComponent<Rigidbody2D>().drag = 2;
        player.GetComponent<PlayerRenderer>().material = new Material(Shader.Find("Player"));
        var inventory = player.GetComponent<Inventory>();
        (inventory.slotPrefab, inventory.basicItemPrefab, inventory.inventoryCapacity) = (slotPrefab, iconPrefab, 3);
        var movement = player.GetComponent<Movement>();
        (movement.maxEnergy, movement.energy, movement.recoveryRate, movement.leapEnergy) = (100, 100, 10, 25);
        (movement.leapStrength, movement.leapDuration, movement.airHeight) = (1000, 0.5f, 45);
        // Parenting after Make keeps the world position (0, 0), and the trail then moves with the
        // player, since a child's position follows its parent's.
        Make("Trail", 0, 0, typeof(TrailRenderer), typeof(TrailPlayer)).transform.parent = player.transform;

        // Placed at y -1, one unit below the player, and stretched to 400 along x.
        var floor = Make("Floor", 0, -1, typeof(Collider2D));
        floor.layer = LayerMask.NameToLayer("Floor");
        floor.transform.localScale = new Vector3(400, 1, 1);
        Make("Clouds", 0, 50, typeof(CloudSpawner));

        // Characters stand 3 units apart along x, starting with Starec at 3; Program reaches Rybar
        // at 6 through Touch, without moving there.
        Set(Person<Introduction>("Starec", 3, 0), "conversation", Node("Vitaj v mori bez farieb.", Say("Dakujem", End())));
        // Its "Ano" ending gives Elixir skakania, the option Program picks before printing the
        // inventory.
        Set(Person<ItemCharacter>("Rybar", 6, 0), "conversation", Node("Chces elixir skakania?", Say("Ano", End("Elixir skakania")), Say("Nie", End())));
        Set(Person<Coin>("Minca", 9, 0), "conversation", Node("Na piesku sa blysti minca.", Say("Zobrat", End("Coin"))));
        Set(Person<BasicCharacter>("Ryba", 12, 0), "conversation", Node("Co potrebujes?", Say("Klucik, prosim", End("Kluc")),
            Say("Drahokam", End("Cerveny gem")), Say("Siroky pohlad", End("Elixir sirokeho videnia")), Say("Zbohom", End())));
        Needs(Person<ObjectNeedCharacter>("Strazca", 15, 0), "Kluc", Node("Bez kluca neprejdes.", Say("Dobre", End())), Node("Mas kluc, prejdi.", Say("Vdaka", End())));
        // Here the ending asks for Elixir skakania and gives Elixir zvacsenia.
        Needs(Person<ItemNeedThought>("Myslienka", 18, 0), "Elixir skakania", Node("Keby som mal elixir...", Say("Hm", End())),
            Node("Das mi elixir skakania?", Say("Nech sa paci", End("Elixir zvacsenia", "Elixir skakania"))));
        // Two needed items and four conversations, each with the same single "Ok" option.
        var crab = Person<MultipleItemNeedCharacter>("Krab", 21, 0);
        crab.items = new List<Item> { Template("Coin"), Template("Kluc") };
        crab.conversations = new[] { "Nemas nic.", "Mas mincu.", "Mas kluc.", "Mas mincu aj kluc." }.Select(t => Node(t, Say("Ok", End()))).ToList();
        var digger = Person<OtherDestroyCharacter>("Bager", 24, 0);
        // The rock is made through Make, so it is registered in objects like the characters.
        digger.other = Make("Skala", 25, 0, typeof(SpriteRenderer));
        digger.conversationWithOther = Node("Ta skala mi prekaza.", Say("Odvalim ju", End()));
        digger.conversationWithoutOther = Node("Cesta je volna.", Say("Super", End()));
        // The first three nodes have no options and so are end nodes; only the fourth offers one.
        Person<Witch>("Carodejnica", 27, 0).conversations = new List<Conversation>
        {
            Node("Prines mi tri mince."), Node("Este dve mince."), Node("Este jednu mincu."),
            Node("Tri mince, jetpack je tvoj.", Say("Beriem", End("Jetpack", "Coin3"))),
        };
        // The scene's brother gets the same tag and conversation as brotherPrefab.
        Brother(Make("Brat", 30, 0));
        Set(Person<Evilduo>("Zlodeji", 33, 0), "conversation", Node("Vrat sa na zaciatok!", Say("Nie!", End())));
        var octopus = Person<Octopus>("Chobotnica", 36, 0);
        // Added after Person, with a drag of 1 against the player's 2.
        octopus.gameObject.AddComponent<Rigidbody2D>().drag = 1;
        // Needs the zmenseny marker, and its node without that marker has no options.
        Needs(octopus, "zmenseny", Node("Si prilis velky."), Node("Vlezies mi do ucha?", Say("Tlac", End())));
        Make("Stena", 40, 0, typeof(Collider2D)).tag = "Breakable";
        var plant = Person<Plant>("Rastlina", 43, 0);
        plant.bigPlantPrefab = bigPlantPrefab;
        // Its first ending gives rastlina_vyrastla, the very marker it needs.
        Needs(plant, "rastlina_vyrastla", Node("Rastlina je smadna.", Say("Polej", End("rastlina_vyrastla"))), Node("Rastlina je velka."));
        var locks = new List<Lock>();
        // Two locks, at x 46 and 49, each needing Kluc, are collected and handed together to the
        // LockManager.
        foreach (var (name, x) in new[] { ("Zamok 1", 46), ("Zamok 2", 49) })
        {
            var padlock = Person<Lock>(name, x, 0);
            padlock.unlockedSprite = new Sprite("odomknuty zamok");
            Needs(padlock, "Kluc", Node("Zamknute, treba kluc."), Node("Odomknut?", Say("Ano", End())));
            locks.Add(padlock);
        }
        var lockManager = Make("Zamky", 52, 0, typeof(LockManager)).GetComponent<LockManager>();
        (lockManager.locks, lockManager.brotherPrefab) = (locks, brotherPrefab);
        var wheel = Person<Wheeel>("Koleso", 55, 0);
        wheel.artefaktPrefab = artefactPrefab;
        // Needs the narazila marker, and holds artefactPrefab.
        Needs(wheel, "narazila", Node("Koleso sa netoci."), Node("Roztocit koleso?", Say("Ano", End())));

        var lights = Make("Svetielka", 58, 0);
        // Appear sits on the parent, with both lights made as its children.
        lights.AddComponent<Appear>().item = Template("Kluc");
        foreach (var name in new[] { "Svetlo 1", "Svetlo 2" })
            Make(name, 58, 1, typeof(SpriteRenderer)).transform.parent = lights.transform;
        Make("Mriezka", 61, 0, typeof(Disappear)).GetComponent<Disappear>().item = Template("Kluc");
        Make("Zamknute koraly", 64, 0, typeof(Tilemap), typeof(LockedTilemap)).GetComponent<LockedTilemap>().key = Template("Kluc");
        // Tiles go in for x from -5 to 5: sand on row -1, and on row 0 coral where x % 3 == 0,
        // that is x = -3, 0 and 3, since C# keeps the sign and -3 % 3 is 0.
        var seaFloor = Make("Morske dno", 0, -2, typeof(Tilemap)).GetComponent<Tilemap>();
        var sand = new SeaFloor { surfaceSprites = Sprites("piesok", 3), undergroundSprites = Sprites("hlbka", 3) };
        var coral = new CoralTop { surfaceSprites = Sprites("koral", 2), undergroundSprites = Sprites("koral spodok", 2) };
        for (var x = -5; x <= 5; x++)
        {
            seaFloor.SetTile(new Vector3Int(x, -1, 0), sand);
            seaFloor.SetTile(new Vector3Int(x, 0, 0), x % 3 == 0 ? coral : sand);
        }
    }

    /// <summary>
    /// Names are numbered from 1, so Sprites("koral", 2) gives "koral 1" and "koral 2".
    /// </summary>
    static List<Sprite> Sprites(string name, int count) => Enumerable.Range(1, count).Select(i => new Sprite(name + " " + i)).ToList();

    /// <summary>
    /// The player touches a character: Unity sends the trigger to it.
    /// </summary>
    public static void Touch(string name, string message = "OnTriggerEnter2D") =>
        objects[name].SendMessage(message, objects["Player"].GetComponent<Collider2D>());

    /// <summary>
    /// Searches below Canvas, and when no window is there GetComponentInChildren gives null.
    /// </summary>
    public static ConversationObject Window => objects["Canvas"].GetComponentInChildren<ConversationObject>();

    /// <summary>
    /// Every child of the window's Options part, as a list taken at the time of the call.
    /// </summary>
    public static List<GameObject> Buttons() =>
        Window.transform.Find("Options").Cast<Transform>().Select(t => t.gameObject).ToList();

    /// <summary>
    /// Clicks the option button with that text, as its OnClick in the scene does.
    /// </summary>
    public static void Pick(string text) =>
        Buttons().Single(b => b.GetComponentInChildren<TMP_Text>().text == text).GetComponent<ConversationOptionButton>().Click();

    /// <summary>
    /// The pointer enters or leaves a UI object: the event system tells each of its handlers.
    /// </summary>
    public static void Hover(GameObject target, bool enter)
    {
        // Calls the handlers directly, with no raycast; a component implementing both interfaces
        // gets only the call for this direction.
        var pointer = new PointerEventData(EventSystem.current);
        if (enter)
            foreach (var handler in target.GetComponents<IPointerEnterHandler>())
                handler.OnPointerEnter(pointer);
        else
            foreach (var handler in target.GetComponents<IPointerExitHandler>())
                handler.OnPointerExit(pointer);
    }
}
