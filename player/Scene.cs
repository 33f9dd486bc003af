using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene (build index 0), built as the engine would load it: one object per controller
/// script, every inspector field filled, then OnEnable for all before any Start.
/// </summary>
public static class Scene
{
    // Scripts that the scene holds many of; each is made where its owner needs it.
    static readonly Type[] manyOf = { typeof(Change_Block_Events), typeof(GnomeMovement), typeof(Super_Gnome), typeof(Dirt_Drop),
        typeof(Item_Container), typeof(Small_Item_Container), typeof(Equipment_Button) };

    /// <summary>Buttons that call a method of their script and can be switched off or hidden: TYPE.METHOD to the script's Button or GameObject field.</summary>
    public static readonly Dictionary<string, string> Buttons = new Dictionary<string, string>
    {
        { "Credits.continueFromEULAScreen", "EULAContinueButton" },
        { "Credits.EULAPrivacyToggleValueChanged", "EULAPrivacyPolicyToggle" },
        { "Contract_Controller.completeContract1", "contract1Button" },
        { "Contract_Controller.completeContract2", "contract2Button" },
        { "Contract_Controller.completeContract3", "contract3Button" },
        { "Contract_Controller.attemptContract1CompleteAD", "contract1Button" },
        { "Contract_Controller.attemptContract2CompleteAD", "contract2Button" },
        { "Contract_Controller.attemptContract3CompleteAD", "contract3Button" },
        { "Item_Manager.activateSellAll", "buttonSellAll" },
        { "Item_Manager.sellAllConfirm", "buttonSellAllConfirm" },
        { "Item_Manager.sellAllCancel", "buttonSellAllCancel" },
        { "Item_Manager.changeGender", "maleButton" },
    };

    /// <summary>Buttons that a lock image covers until their unlock is bought: TYPE.METHOD to the script's Image field.</summary>
    public static readonly Dictionary<string, string> Covers = new Dictionary<string, string>
    {
        { "Energy_Controller.hyperQuarry", "lockedQuarry" },
        { "Energy_Controller.laserDrill", "lockedLaser" },
        { "Energy_Controller.powerGnome", "lockedgnome" },
        { "Energy_Controller.tapEffect", "lockedTapLord" },
    };

    /// <summary>Input fields whose end of editing calls a method of their script: TYPE.METHOD to the script's InputField field.</summary>
    public static readonly Dictionary<string, string> InputFields = new Dictionary<string, string>
    {
        { "Settings_Manager.textChanged", "currentIPF" },
    };

    static Dictionary<Type, Component> controllers;
    static Dictionary<string, UnityEngine.Object> assets;
    static Queue<Component> unfilled;
    static Camera mainCamera;

    /// <summary>Builds scene 0 and registers it, so SceneManager.LoadScene(0) builds it again.</summary>
    public static void Build(int index = 0)
    {
        Engine.SceneBuilder = Build;
        Engine.BeginLoad();
        controllers = new Dictionary<Type, Component>();
        assets = new Dictionary<string, UnityEngine.Object>();
        unfilled = new Queue<Component>();

        // Save_Load first, so that its Start runs before Credits.Start.
        IEnumerable<Type> scripts = typeof(Game_Controller).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(MonoBehaviour)) && !manyOf.Contains(t))
            .OrderBy(t => t == typeof(Save_Load) ? "" : t.Name, StringComparer.Ordinal);
        foreach (Type type in scripts)
        {
            controllers[type] = Add(new GameObject(type.Name), type);
        }
        GameObject cameraObject = controllers[typeof(Sound)].gameObject;
        cameraObject.tag = "MainCamera";
        mainCamera = cameraObject.GetComponent<Camera>();
        controllers[typeof(Item_Manager)].tag = "Item_Manager";

        Lay();
        while (unfilled.Count > 0) Fill(unfilled.Dequeue());
        // The EULA screen holds its toggle and continue button, and waits hidden until Credits.movePolicy
        // shows it to a player who has not agreed.
        Credits credits = Get<Credits>();
        credits.EULAPrivacyPolicyToggle.transform.SetParent(credits.EULAMessage.transform, false);
        credits.EULAContinueButton.transform.SetParent(credits.EULAMessage.transform, false);
        credits.EULAMessage.SetActive(false);
        credits.EULAContinueButton.interactable = false;
        // The sound toggle is ticked in the scene; Sound.Start unticks it while "Mute" is 0.
        Get<Sound>().soundT.SetIsOnWithoutNotify(true);
        // The item list holds its rows, "Sell all" and its confirm and cancel; the last two show only after "Sell all" is pressed.
        Item_Manager items = Get<Item_Manager>();
        foreach (GameObject inList in new[] { items.currentContent.gameObject, items.buttonSellAll, items.buttonSellAllConfirm, items.buttonSellAllCancel })
        {
            inList.transform.SetParent(items.itemEquipParent.transform, false);
        }
        items.buttonSellAllConfirm.SetActive(false);
        items.buttonSellAllCancel.SetActive(false);
        // The menu glows are unlit until the game lights them.
        New_UI_Contoller ui = Get<New_UI_Contoller>();
        ui.settingsGlow.enabled = ui.upgradesGlow.enabled = ui.crateGlow.enabled = ui.achievementsGlow.enabled = ui.contractsGlow.enabled = false;
        // The game opens by day: the night sky and its stars wait for the first day's end.
        Get<Day_Night>().nightSky.SetActive(false);
        Get<Day_Night>().stars.SetActive(false);
        Engine.EndLoad();
    }

    static Component Add(GameObject owner, Type type)
    {
        Component c = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(owner, null);
        if (type.Assembly == typeof(Scene).Assembly || type.Assembly == typeof(Game_Controller).Assembly) unfilled.Enqueue(c);
        return c;
    }

    static T Get<T>() where T : Component { return (T)controllers[typeof(T)]; }

    static GameObject Child(Transform parent, string name)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent, false);
        return g;
    }

    /// <summary>What the code needs of the scene beyond a blank object per field.</summary>
    static void Lay()
    {
        // The ground: 322 blocks, each with its eight ore layers (coal, copper, silver, gold, gnome, diamond, super, energy).
        Ground_Generator_Optimised ground = Get<Ground_Generator_Optimised>();
        ground.theGround = new GameObject("theGround").transform;
        string[] layers = { "coal", "copper", "silver", "gold", "gnome", "diamond", "superBlock", "energyBlock" };
        for (int i = 0; i < 322; i++)
        {
            GameObject tile = Child(ground.theGround, "block" + i);
            tile.AddComponent<SpriteRenderer>();
            Change_Block_Events block = (Change_Block_Events)Add(tile, typeof(Change_Block_Events));
            foreach (string layer in layers)
            {
                GameObject overlay = Child(tile.transform, layer);
                typeof(Change_Block_Events).GetField(layer).SetValue(block, overlay.AddComponent<SpriteRenderer>());
                typeof(Change_Block_Events).GetField(layer + "GO").SetValue(block, overlay);
            }
        }
        Get<Combine_Meshs>().groundMainTransform = ground.theGround;

        Start_Animation start = Get<Start_Animation>();
        start.startDirtObject = new GameObject("startDirtObject").transform;
        for (int i = 0; i < 48; i++) Child(start.startDirtObject, "startDirt" + i);

        // Digging happens below the gnome line (y < 0), the buildings stand above it.
        Game_Controller gc = Get<Game_Controller>();
        gc.gnomeConstraint = new GameObject("gnomeConstraint").transform;
        Boost_Controller boosts = Get<Boost_Controller>();
        boosts.diggerCollider = Building("Digger", -6);
        boosts.foremanCollider = Building("Foreman", -2);
        boosts.refineryCollider = Building("Refinery", 2);
        // A building takes taps only while its boost is lit; Boost_Controller enables its collider then.
        boosts.diggerCollider.enabled = boosts.foremanCollider.enabled = boosts.refineryCollider.enabled = false;
        Energy_Controller energy = Get<Energy_Controller>();
        energy.energyTap = Building("Energy_Tap", 6).gameObject;

        // Gnomes come in on the right of the gnome line and walk left to the dirt pile at x = 0.
        gc.gnomeSpawn = new GameObject("gnomeSpawn").transform;
        gc.gnomeSpawn.position = new Vector3(3, 0, 0);
        for (int i = 0; i < 6; i++)
        {
            gc.gnomePool1.Add((GnomeMovement)Add(new GameObject("gnome" + i), typeof(GnomeMovement)));
            GameObject super = new GameObject("superGnome" + i);
            GnomeMovement superGnome = (GnomeMovement)Add(super, typeof(GnomeMovement));
            superGnome.currentSG = (Super_Gnome)Add(super, typeof(Super_Gnome));
            gc.gnomePool4.Add(superGnome);
        }
        gc.currentAnnounceObj = new GameObject("currentAnnounceObj");
        gc.currentAnnounceObj.AddComponent<Text>();
        Add(gc.currentAnnounceObj, typeof(Announce_UI_object));

        // Prefabs: kept out of the scene, copied by Instantiate.
        Dirt_Dropper dropper = Get<Dirt_Dropper>();
        dropper.dirt = new GameObject("dirt");
        Add(dropper.dirt, typeof(Dirt_Drop));
        Engine.MakePrefab(dropper.dirt);
        Item_Manager items = Get<Item_Manager>();
        items.UIItemPrefab = new GameObject("UIItemPrefab");
        items.UIItemPrefab.AddComponent<Button>();
        Item_Container row = (Item_Container)Add(items.UIItemPrefab, typeof(Item_Container));
        // Each list row holds its own texts and images, so every copy shows its own item.
        row.UIText = Child(items.UIItemPrefab.transform, "UIText").AddComponent<Text>();
        row.percentageText = Child(items.UIItemPrefab.transform, "percentageText").AddComponent<Text>();
        row.mainBox = Child(items.UIItemPrefab.transform, "mainBox").AddComponent<Image>();
        row.ItemImage = Child(items.UIItemPrefab.transform, "ItemImage").AddComponent<Image>();
        row.highLightImage = Child(items.UIItemPrefab.transform, "highLightImage").AddComponent<Image>();
        Engine.MakePrefab(items.UIItemPrefab);
        // The character's renderers sit under the part parents that the code hides part by part:
        // the bases under mainCharacterParent, each item's (maleHat1Main, femaleHat1Main, ...) under its part.
        foreach (string part in new[] { "Character", "Boots", "Gloves", "Jacket", "Shovel", "Hat" })
        {
            Transform parent = new GameObject("main" + part + "Parent").transform;
            typeof(Item_Manager).GetField("main" + part + "Parent").SetValue(items, parent);
            string renderers = part == "Character" ? "^(maleMain|femaleNoHatMain|femaleHatMain)$" : "^(male|female)" + part + "[1-6]Main$";
            foreach (FieldInfo field in typeof(Item_Manager).GetFields().Where(f => f.FieldType == typeof(SpriteRenderer) && Regex.IsMatch(f.Name, renderers)))
            {
                field.SetValue(items, Child(parent, field.Name).AddComponent<SpriteRenderer>());
            }
        }

        // The max-blocks field shows what is typed in its text; the research marks stay hidden until bought.
        Settings_Manager settings = Get<Settings_Manager>();
        settings.currentIPF = Held("currentIPF").AddComponent<InputField>();
        settings.currentIFT = Child(settings.currentIPF.transform, "currentIFT").AddComponent<Text>();
        Research_Lab_Manager lab = Get<Research_Lab_Manager>();
        foreach (FieldInfo mark in typeof(Research_Lab_Manager).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name.EndsWith("Active")))
        {
            GameObject hidden = Held(mark.Name);
            hidden.SetActive(false);
            mark.SetValue(lab, hidden);
        }

        Scroll_Items scroll = Get<Scroll_Items>();
        for (int i = 0; i < scroll.UIContainers.Length; i++)
        {
            scroll.UIContainers[i] = (Small_Item_Container)Add(new GameObject("UIContainer" + i), typeof(Small_Item_Container));
        }

        // Animation clips and the methods that their events call on their own object.
        Animator comet = Get<Comet_Change>().gameObject.AddComponent<Animator>();
        comet.AddEvent("Fly", 0.5f, "playSound");
        comet.AddEvent("Fly", 1f, "changeGround");
        ground.cometAnim = comet;
        Animator gnome = Get<Gnome_Throw>().gameObject.AddComponent<Animator>();
        gnome.AddEvent("Land", 0.5f, "landed");
        for (int i = 1; i <= 10; i++) gnome.AddEvent("Throw", 0.3f * i, "addGnomeCycle");
        gnome.AddEvent("Jump", 0.2f, "playGnomeLeave");
        gnome.AddEvent("Jump", 0.6f, "resetText");
        Get<Gnome_Throw>().gnomeAnimator = gnome;
        // The "+N" texts of the power gnome, tap frenzy and laser drill float by the Announce_UI_object on their own object.
        Get<Gnome_Throw>().announceText = Announced("announceText");
        Get<Tap_Effect>().announcementObject = Announced("announcementObject");
        Laser_Drill_Effect laser = Get<Laser_Drill_Effect>();
        laser.laserDrillAnnounce = Announced("laserDrillAnnounce");
        laser.laserDrillAnnounceAccess = laser.laserDrillAnnounce.GetComponent<Announce_UI_object>();
        Animator merge = Get<Item_Merger>().gameObject.AddComponent<Animator>();
        merge.AddEvent("Merge", 1f, "doRobotColour");
        merge.AddEvent("Merge", 2f, "enableButtons");
        Get<Item_Merger>().itemAnimator = merge;
        Animator banner = Get<Banner_Callback>().gameObject.AddComponent<Animator>();
        banner.AddEvent("Show", 3f, "callBack");
        Get<Achievement_Controller>().achievementBannerAnimator = banner;
    }

    static Collider2D Building(string tag, float x)
    {
        GameObject building = new GameObject(tag);
        building.tag = tag;
        building.layer = 8;
        building.transform.position = new Vector3(x, 3, 0);
        BoxCollider2D collider = building.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(2, 2);
        return collider;
    }

    /// <summary>A floating text: a Text with its Announce_UI_object, in a panel of its own.</summary>
    static Text Announced(string name)
    {
        GameObject g = Held(name);
        Text text = g.AddComponent<Text>();
        Add(g, typeof(Announce_UI_object));
        return text;
    }

    /// <summary>Every public field still empty gets what the scene would have held there.</summary>
    static void Fill(Component script)
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType;
            object value = field.GetValue(script);
            if (type.IsArray && value != null)
            {
                Array array = (Array)value;
                for (int i = 0; i < array.Length; i++)
                {
                    if (array.GetValue(i) == null) array.SetValue(Make(type.GetElementType(), field.Name + i, script), i);
                }
            }
            else if (value == null || (value is UnityEngine.Object && !(UnityEngine.Object)value))
            {
                object made = Make(type, field.Name, script);
                if (made != null) field.SetValue(script, made);
            }
        }
    }

    /// <summary>A blank object under a parent of its own, as the scene's UI sits in panels.</summary>
    static GameObject Held(string name)
    {
        return Child(new GameObject(name + "Panel").transform, name);
    }

    static object Make(Type type, string name, Component owner)
    {
        if (type == typeof(Camera)) return mainCamera;
        if (controllers.ContainsKey(type)) return controllers[type];
        if (manyOf.Contains(type)) return Add(Held(name), type);
        if (type == typeof(GameObject)) return Held(name);
        if (typeof(Transform).IsAssignableFrom(type)) return Held(name).transform;
        if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
        {
            Component c = Add(Held(name), type);
            // The statistics labels read their captions ("Blocks Mined") from the scene.
            if (c is Text && owner is Statistics)
            {
                ((Text)c).text = string.Join(" ", name.Split('_').Select(w => char.ToUpper(w[0]) + w.Substring(1)));
            }
            return c;
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            // Art and sound are blank placeholders, one per field as a prefab shares them.
            string key = owner.GetType().Name + "." + name;
            if (!assets.ContainsKey(key))
            {
                UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
                asset.name = name;
                assets[key] = asset;
            }
            return assets[key];
        }
        return null;
    }
}
