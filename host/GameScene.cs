/*
 * Builds the game scene as an object tree. Public script fields are filled directly, and private
 * serialized fields are filled by reflection through Scenes.Set. Make places each object relative
 * to its parent, and Box adds colliders. Crafting, loot and floating-item prefabs hang under an
 * inactive holder. Predator builds the two enemy bodies that GeneratorEnemies receives. The loader
 * wakes the new roots only after this builder returns, so by the time an Awake runs (such as
 * UI_Item looking up the inventory), the whole scene already exists.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public static partial class Scenes
{
    /// <summary>
    /// The game: a raft at the origin in a sea that reaches up to y 0, the player on it facing +z
    /// with a palm ahead, an island of sand to the east with a growing palm, the predators, the
    /// floating items coming from +z, and the canvas. Prefabs wait under an inactive holder.
    /// </summary>
    public static void Game()
    {
        // The children of this holder are never activeInHierarchy, so the loader's wake pass and
        // every frame's Start and Update skip their scripts.
        GameObject prefabs = Make("Prefabs", active: false);

        // The box is 10 tall and centred at y -5, so it spans y -10 to 0 and its top is sea level.
        // As a trigger it only raises trigger messages and never stops a body.
        GameObject water = Box(Make("Water", null, 0, -5, 0), 200, 10, 200, true);
        water.tag = "Water";
        water.AddComponent<WaterColliderController>();
        // The raft spans x and z from -3 to 3 and y from -0.25 to 0.25.
        Box(Make("Raft"), 6, 0.5f, 6);
        // The sand spans x 6 to 14 and y -0.5 to 0.5.
        Box(Make("Sand", null, 10, 0, 0), 8, 1, 8).AddComponent<ItemDestroyerSand>();
        // This trigger is as wide as the raft and spans z 3.5 to 4.5, just beyond the raft's front
        // edge at z 3.
        Box(Make("Stop", null, 0, 0, 4), 6, 1, 1, true).tag = "Stop";
        // This trigger spans the full 200 width of the sea, behind the raft.
        Box(Make("Border", null, 0, 0, -45), 200, 2, 2, true).tag = "Border";
        Box(Make("wooden bucket", null, -5.8f, 0.3f, 5), 0.6f, 0.6f, 0.6f);

        // A capsule with the default height of 2 spans y 0.25 to 2.25 here. It rests on the raft
        // top without overlapping, because Overlap compares strictly.
        GameObject player = Make("Player", null, 0, 1.25f, 0);
        player.tag = "Player";
        PlayerStats stats = player.AddComponent<PlayerStats>();
        player.AddComponent<FirstPersonController>();
        Animator animator = player.AddComponent<Animator>();
        player.AddComponent<CapsuleCollider>();
        // Kinematic, so Physics.Step never applies gravity to the player. Only the host's move
        // command places it.
        player.AddComponent<Rigidbody>().isKinematic = true;
        GameObject camera = Make("Camera", player, 0, 0.6f, 0);
        camera.tag = "MainCamera";
        // While the player stands unrotated at the origin, this point lies at world (1.5, 1.85,
        // 1.5).
        GameObject craftPoint = Make("CraftPoint", camera, 1.5f, 0, 1.5f);

        // The weapons leave from points beside the camera whose right axis looks ahead.
        GameObject hookPoint = Make("HookPoint", camera, -0.8f, -0.3f, 0.3f);
        // -90 degrees about y turns the point's local (1,0,0) into world (0,0,1).
        hookPoint.transform.rotation = Quaternion.Euler(0, -90, 0);
        GameObject hook = Box(Make("Hook", hookPoint), 0.3f, 0.3f, 0.3f);
        hook.tag = "Hook";
        // Colliders() drops disabled colliders, so only the trigger added next registers contacts.
        hook.GetComponent<Collider>().enabled = false;
        // A second, wider collider: the trigger that catches what floats by.
        Box(hook, 0.6f, 0.6f, 0.6f, true);
        // Physics.Step ignores pairs where neither collider has a Rigidbody. Being kinematic, this
        // body still takes part in contacts but never falls.
        hook.AddComponent<Rigidbody>().isKinematic = true;
        hook.AddComponent<AudioSource>().clip = new AudioClip { name = "hook throw" };
        HookFly hookFly = hook.AddComponent<HookFly>();
        hookFly.startPoint = hookPoint;
        hookFly.playerAnimator = animator;
        // Physics.Tell sends each contact message to every script on the hook, so CollectHook
        // receives the trigger's messages alongside HookFly.
        hook.AddComponent<CollectHook>();

        GameObject spearPoint = Make("SpearPoint", camera, 0.8f, -0.3f, 0.3f);
        spearPoint.transform.rotation = Quaternion.Euler(0, -90, 0);
        // The spear starts inactive, so its scripts neither wake nor run until it is activated.
        // Its only collider starts disabled.
        GameObject spear = Box(Make("Spear", spearPoint, active: false), 0.2f, 0.2f, 1.5f);
        spear.tag = "Spear";
        spear.GetComponent<Collider>().enabled = false;
        spear.AddComponent<Rigidbody>().isKinematic = true;
        spear.AddComponent<AudioSource>().clip = new AudioClip { name = "spear throw" };
        SpearAttack spearAttack = spear.AddComponent<SpearAttack>();
        spearAttack.startPoint = spearPoint;
        spearAttack.playerAnimator = animator;

        // The axe and hammer share one local place beside the camera. Both start inactive and have
        // no collider.
        GameObject axe = Make("Axe", camera, 0.5f, -0.3f, 0.5f, false);
        axe.AddComponent<AudioSource>().clip = new AudioClip { name = "axe hit" };
        axe.AddComponent<AxeDestroy>();
        GameObject hammer = Make("Hammer", camera, 0.5f, -0.3f, 0.5f, false);
        hammer.AddComponent<HammerCraft>();

        GameObject canvas = Make("Canvas");
        GameCanvas gameCanvas = canvas.AddComponent<GameCanvas>();
        UI_Inventory inventory = canvas.AddComponent<UI_Inventory>();
        PanelWeapon panelWeapon = canvas.AddComponent<PanelWeapon>();
        gameCanvas.player = player;
        gameCanvas.uiInventory = inventory;
        gameCanvas.craftPoint = craftPoint;
        gameCanvas.fpsCam = camera.AddComponent<Camera>();
        gameCanvas.panelAll = Make("PanelAll", canvas, active: false);
        GameObject panelInventory = Make("PanelInventory", canvas, active: false);
        // UI_Inventory's panel and text fields are private, so they are written by reflection.
        Set(inventory, "_panelInventory", panelInventory);
        // The text starts empty. PickupItem rewrites it with every count.
        Set(inventory, "_textItems", Label("TextInventory", panelInventory, ""));
        gameCanvas.panelLeft = Make("PanelLeft", canvas);
        gameCanvas.touchPad = Make("Touchpad", gameCanvas.panelLeft).AddComponent<Touchpad>();
        Image buttonAction = Make("ButtonAction", gameCanvas.panelLeft).AddComponent<Image>();
        stats.barHealth = Make("BarHealth", canvas).AddComponent<Image>();
        stats.barHunger = Make("BarHunger", canvas).AddComponent<Image>();
        stats.barThirst = Make("BarThirst", canvas).AddComponent<Image>();
        // One object serves as the death panel for both PlayerStats and GameCanvas.
        stats.panelDie = gameCanvas.panelDie = Make("PanelDie", canvas, active: false);
        gameCanvas.panelCraft = Make("PanelCraft", canvas, active: false);
        gameCanvas.buttonPlace = Make("ButtonPlace", canvas, active: false);
        gameCanvas.panelOptions = Make("PanelOptions", canvas, active: false);
        gameCanvas.textSensivity = Label("TextSensivity", gameCanvas.panelOptions, "");
        gameCanvas.sliderLookSensivity = Make("SliderLookSensivity", gameCanvas.panelOptions).AddComponent<Slider>();
        // The new value is discarded here, and the handler is called with no arguments.
        gameCanvas.sliderLookSensivity.onValueChanged = value => gameCanvas.SliderSensitivityChange();
        gameCanvas.toggleSeaSounds = Make("ToggleSeaSounds", gameCanvas.panelOptions).AddComponent<Toggle>();
        gameCanvas.toggleSeaSounds.onValueChanged = isOn => gameCanvas.ToggleSeaSounds();
        gameCanvas.panelBackToMenu = Make("PanelBackToMenu", canvas, active: false);
        gameCanvas.seaSounds = Make("SeaSounds").AddComponent<AudioSource>();
        gameCanvas.seaSounds.clip = new AudioClip { name = "sea waves" };
        // The present is inactive at (-2, 1, -2). The shelter made below sits in the same world
        // spot, because ObjectsOnScene is at the origin.
        gameCanvas.present = Make("Present", null, -2, 1, -2, false);
        gameCanvas.objectsOnScene = Make("ObjectsOnScene");
        Make("Shelter", gameCanvas.objectsOnScene, -2, 1, -2);

        Set(panelWeapon, "_imageButtonAction", buttonAction);
        // The buttons are ordered hook, spear, axe, hammer. Each pairs a weapon object with a
        // sprite identified only by its name.
        Set(panelWeapon, "_weaponButtons", new[]
        {
            Weapon(hook, "hook"), Weapon(spear, "spear"), Weapon(axe, "axe"), Weapon(hammer, "hammer")
        });
        // The action button starts with the hook's sprite, matching the first weapon.
        buttonAction.sprite = new Sprite { name = "hook" };

        // What the hammer crafts, by index: a movable crate, then furniture by tag, then an untagged shelf.
        GameObject crate = Box(Make("Crate", prefabs), 1, 1, 1);
        // Only the crate, at index 0, is movable.
        crate.AddComponent<UI_Item>().isMovable = true;
        crate.AddComponent<Rigidbody>().isKinematic = true;
        var craftItems = new List<GameObject> { crate };
        // These fill indices 1 to 10 of the craft list.
        foreach (string name in new[] { "Chair", "Table", "Drawer", "Wardrobe", "Bed", "Cooking Station", "Water Cleaner", "Pot", "Second Floor", "Shelf" })
        {
            GameObject item = Make(name, prefabs);
            // The shelf, index 10, is the only craft item left untagged.
            if (name != "Shelf") item.tag = name;
            item.AddComponent<UI_Item>();
            craftItems.Add(item);
        }
        gameCanvas.craftItems = craftItems.ToArray();

        // Both palms share this one loot array: 3 Wood and 2 Leaf.
        var palmLoot = new[]
        {
            new DropOnDestroy.Loot { item = Make("Wood", prefabs), quantity = 3 },
            new DropOnDestroy.Loot { item = Make("Leaf", prefabs), quantity = 2 }
        };
        // The palm's box spans y 0 to 4 and z 2 to 3, on the raft ahead of the player. Neither
        // object has a Rigidbody, so the two are never paired.
        GameObject palm = Box(Make("Palm", null, 0, 2, 2.5f), 1, 4, 1);
        palm.AddComponent<UI_Item>();
        Set(palm.AddComponent<DropOnDestroy>(), "_loot", palmLoot);
        // On the sand, this box spans y 0.5 to 4.5, starting exactly at the sand's top.
        GameObject youngPalm = Box(Make("Young palm", null, 10, 2.5f, 2.5f), 1, 4, 1);
        youngPalm.AddComponent<UI_Item>();
        Set(youngPalm.AddComponent<DropOnDestroy>(), "_loot", palmLoot);
        // ItemGrower is added to the young palm only.
        youngPalm.AddComponent<ItemGrower>();

        GameObject shark = Predator("Shark", 3, 1);
        // The shark drops 2 meat and 1 tooth.
        Set(shark.AddComponent<SharkMovement>(), "_loot", new[]
        {
            new SharkMovement.Loot { item = Make("Shark meat", prefabs), quantity = 2 },
            new SharkMovement.Loot { item = Make("Shark tooth", prefabs), quantity = 1 }
        });
        shark.AddComponent<SharkStateMachine>();
        GameObject whale = Predator("Whale", 4, 1.5f);
        // The whale drops 4 meat.
        Set(whale.AddComponent<WhaleMovement>(), "_loot", new[] { new WhaleMovement.Loot { item = Make("Whale meat", prefabs), quantity = 4 } });
        whale.AddComponent<WhaleStateMachine>();
        // The enemies handed over are the scene's own predators, not prefabs.
        Set(Make("GeneratorEnemies").AddComponent<GeneratorEnemies>(), "_enemies", new[] { shark, whale });

        GeneratorItemsMove generator = Make("GeneratorItemsMove").AddComponent<GeneratorItemsMove>();
        // MovingtItems is a private nested type, so the array is created with that element type by
        // reflection. GetField with no flags finds only public fields, so item and quantity must
        // be public on it.
        Type rowType = typeof(GeneratorItemsMove).GetNestedType("MovingtItems", BindingFlags.NonPublic);
        Array rows = Array.CreateInstance(rowType, 2);
        // Planks go in row 0 with quantity 4, and barrels in row 1 with quantity 2.
        foreach (var (index, name, quantity) in new[] { (0, "Plank", 4), (1, "Barrel", 2) })
        {
            GameObject item = Box(Make(name, prefabs), 0.8f, 0.5f, 0.8f);
            item.AddComponent<Rigidbody>().isKinematic = true;
            item.AddComponent<UI_Item>();
            // ItemMove marks these as floating items, and UI_Inventory.PickupItem destroys a
            // picked item only when it has one.
            item.AddComponent<ItemMove>();
            object row = Activator.CreateInstance(rowType);
            rowType.GetField("item").SetValue(row, item);
            rowType.GetField("quantity").SetValue(row, quantity);
            rows.SetValue(row, index);
        }
        Set(generator, "movingItems", rows);
    }

    /// <summary>
    /// The size is the box's full extent, centred on the object's position and aligned with the
    /// world axes. The object is returned so calls can chain.
    /// </summary>
    private static GameObject Box(GameObject target, float x, float y, float z, bool trigger = false)
    {
        BoxCollider box = target.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return target;
    }

    private static PanelWeapon.WeaponButtons Weapon(GameObject weapon, string sprite)
    {
        return new PanelWeapon.WeaponButtons { weaponGameObject = weapon, spriteButton = new Sprite { name = sprite } };
    }

    /// <summary>A shark or a whale at sea level, with the parts its movement and state machine read.</summary>
    private static GameObject Predator(string name, float length, float radius)
    {
        // The predator is centred at sea level. With the shark's length of 3, its box spans y -1.5
        // to 1.5.
        GameObject predator = Make(name, null, 15, 0, 15);
        predator.AddComponent<Animator>();
        predator.AddComponent<AudioSource>();
        CapsuleCollider body = predator.AddComponent<CapsuleCollider>();
        body.height = length;
        body.radius = radius;
        SharkAudioController audio = predator.AddComponent<SharkAudioController>();
        // Clip names come from the lowercased name, so the shark gets "shark bite", "shark hurt"
        // and "shark death".
        Set(audio, "_clipAttack", new AudioClip { name = name.ToLowerInvariant() + " bite" });
        Set(audio, "_clipReceiveDamage", new AudioClip { name = name.ToLowerInvariant() + " hurt" });
        Set(audio, "_clipDie", new AudioClip { name = name.ToLowerInvariant() + " death" });
        predator.AddComponent<SharkAnimationController>();
        return predator;
    }
}
