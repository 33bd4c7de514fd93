using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

/// <summary>The game as the player plays it, from the menu into the game scene, and the rules it rests on.</summary>
public class GameTests : HostTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so EnterGame runs before every test and each one
    /// starts in the game scene.
    /// </summary>
    public GameTests() => EnterGame();

    private static float Fill(string bar) => Find(bar).GetComponent<Image>().fillAmount;

    private static string Inventory => Find("TextInventory").GetComponent<Text>().text;

    /// <summary>
    /// Reads the number from an entry such as "Wood x3" in the inventory text; the leading "0"
    /// turns a missing entry's empty group into "0", so an absent item counts as 0 and "3" parses
    /// as "03", that is 3.
    /// </summary>
    private static int Count(string item) => int.Parse("0" + Regex.Match(Inventory, item + @" x(\d+)").Groups[1].Value);

    /// <summary>
    /// Single throws unless exactly one of Shark and Whale is active, so it also checks that only
    /// one predator is out at a time.
    /// </summary>
    private static GameObject ActivePredator() => new[] { Find("Shark"), Find("Whale") }.Single(p => p.activeSelf);

    [Fact]
    public void StatsFallEveryTwoSecondsAndAStatAtZeroStopsThePlayer()
    {
        // At 2.1 s one two-second step has passed: hunger has lost 0.01 and thirst 0.02.
        Play("wait 2.1");
        Assert.Equal(0.99f, Fill("BarHunger"), 3);
        Assert.Equal(0.98f, Fill("BarThirst"), 3);
        // Hunger reaches zero after 100 steps of 0.01, that is at 200 s; 2.1 + 198 passes that,
        // and the move afterwards is refused with a printed line.
        string output = Play("wait 198", "move Player 3 1.25 3");
        Assert.True(Find("PanelDie").activeSelf);
        Assert.Contains("Player can't walk now", output);
    }

    [Fact]
    public void TheDeathScreenRevivesOrGoesBackToTheMenu()
    {
        // Damage of 100 empties health, which brings up the death panel.
        Find<PlayerStats>().ReceiveDamage(100);
        string output = Play("click PlayerStats.Revive");
        Assert.False(Find("PanelDie").activeSelf);
        // Revive puts the player back at (1, 1, 1) and turns the controller on again.
        Assert.Equal(new Vector3(1, 1, 1), Find("Player").transform.position);
        Assert.True(Find<FirstPersonController>().enabled);
        Assert.Contains("Flurry: event ShowAds {Revive: NOT_IDENTIFY}", output);
        Find<PlayerStats>().ReceiveDamage(100);
        // The rate button on the death screen is logged with the DeathScreen key; the end-game
        // revive button also closes the panel.
        output = Play("click GameCanvas.ButtonRate", "click GameCanvas.ButtonEndGameRevive");
        Assert.Contains("Flurry: event Rate {DeathScreen: NOT_IDENTIFY}", output);
        Assert.False(Find("PanelDie").activeSelf);
        // The wait gives the scene switch a frame to take place before GameManager is looked up.
        Play("click GameCanvas.ButtonEndGameBack", "wait 0.1");
        Assert.NotNull(Find<GameManager>());
    }

    [Fact]
    public void TakingAWeaponLeavesOnlyItActiveWithItsSprite()
    {
        Play("click PanelWeapon.ButtonTakeWeapon 2");
        // Index 2 selects the axe; the other three weapons are left inactive.
        Assert.Equal(new[] { "Axe" }, new[] { "Hook", "Spear", "Axe", "Hammer" }.Where(name => Find(name).activeSelf));
        Assert.Equal("axe", Find("ButtonAction").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void TheHookStopsInTheWaterCatchesWhatFloatsByAndComesBack()
    {
        string output = Play("press MyButton", "wait 1");
        Assert.Contains("Sound: Hook plays hook throw", output);
        GameObject hook = Find("Hook");
        Vector3 landed = hook.transform.position;
        // z beyond 3 and y below 0.5 mean the hook has flown ahead and come down low.
        Assert.True(landed.z > 3 && landed.y < 0.5f);
        // The plank starts 1.5 further out than the hook; after a second it is caught while the
        // hook stays where it landed.
        Play("move Plank(Clone) -0.8 -0.04 " + (landed.z + 1.5f).ToString(CultureInfo.InvariantCulture), "wait 1");
        Assert.Equal(landed, hook.transform.position);
        Assert.Equal("Plank x1", Inventory);
        // A second press reels the hook back under HookPoint.
        Play("press MyButton");
        Assert.Same(Find("HookPoint").transform, hook.transform.parent);
        output = Play("move Player -5 1.25 0", "press MyButton", "wait 1");
        Assert.Contains("\n1\n", output.Replace("\r", ""));
    }

    [Fact]
    public void FloatingItemsDriftRespawnAtTheBorderAndEndAtTheStopOrTheSand()
    {
        // Counts only active objects that carry ItemMove.
        List<GameObject> Items() => Engine.SceneObjects.Where(o => o.GetComponent<ItemMove>() != null && o.activeInHierarchy).ToList();
        Assert.Equal(6, Items().Count);
        // All six items start far out, between z 34.9 and 45.
        Assert.All(Items(), item => Assert.InRange(item.transform.position.z, 34.9f, 45f));
        GameObject drifting = Items()[5];
        float z = drifting.transform.position.z;
        // One plank is put by the player and one out at x 10; after both waits two items are gone
        // and only one went into the inventory.
        Play("move Plank(Clone) 0 -0.04 5", "wait 0.5", "move Plank(Clone) 10 -0.04 4.5", "wait 0.5");
        Assert.Equal(4, Items().Count);
        Assert.Equal("Plank x1", Inventory);
        // One second of waiting in all moved the untouched item 1 unit toward the player.
        Assert.Equal(z - 1, drifting.transform.position.z, 0.001f);
        // A plank moved past the far border is put back at z 24.8 to 35, so the count stays at 4.
        Play("move Plank(Clone) 20 -0.04 -43.5", "wait 0.2");
        Assert.Equal(4, Items().Count);
        Assert.InRange(Find("Plank(Clone)").transform.position.z, 24.8f, 35f);
    }

    [Fact]
    public void SpearHitsKillThePredatorForItsLootAndAnotherComesLater()
    {
        // Waiting past the 10 s delay brings out a predator; the spear is taken and the player
        // stands in the water at y 0.
        Play("wait 10.1", "click PanelWeapon.ButtonTakeWeapon 1", "move Player 0 0 10");
        GameObject predator = ActivePredator();
        string kind = predator.name.ToLowerInvariant();
        // The predator is put 2 units ahead of the player and the spear is thrown twice.
        string output = Play("move " + predator.name + " 0.8 0 12", "wait 0.3", "press MyButton", "press MyButton");
        // The first throw hits at once and the spear comes back, so the second press throws again.
        Assert.Equal(2, Regex.Matches(output, "Sound: Spear plays spear throw").Count);
        Assert.Contains("Sound: " + predator.name + " plays " + kind + " hurt", output);
        // Twenty presses 0.1 s apart keep throwing until the predator dies.
        output = Play(Enumerable.Repeat(new[] { "press MyButton", "wait 0.1" }, 20).SelectMany(steps => steps).ToArray());
        Assert.Contains("Sound: " + predator.name + " plays " + kind + " death", output);
        Assert.Contains(predator.name + " meat", Inventory);
        Assert.False(predator.GetComponent<Collider>().enabled);
        // Back out of the water, another 10 s brings out a predator whose collider is on again.
        Play("move Player 0 1.25 0", "wait 10");
        Assert.True(ActivePredator().GetComponent<Collider>().enabled);
    }

    [Fact]
    public void APredatorComesAfterTheDelayAndBitesWhileThePlayerIsInTheWater()
    {
        // No predator is out at 9.8 s; one is by 10.1 s.
        Play("wait 9.8");
        Assert.False(Find("Shark").activeSelf || Find("Whale").activeSelf);
        Play("wait 0.3");
        GameObject predator = ActivePredator();
        Play("move Player 0 0 10", "move " + predator.name + " 0 0 13", "wait 0.5");
        float bitten = Fill("BarHealth");
        Assert.True(bitten < 1);
        Play("move Player 0 1.25 0", "wait 1");
        Vector3 left = predator.transform.position;
        Play("wait 1");
        // Once the player is out of the water health does not fall further, and the predator keeps
        // moving.
        Assert.True(Fill("BarHealth") >= bitten);
        Assert.NotEqual(left, predator.transform.position);
    }

    [Fact]
    public void ThePredatorBitesOnlyWithinItsReach()
    {
        GameObject player = Find("Player");
        SharkMovement shark = SharkMovement.Instance;
        // At 2.2 units the bite misses and health stays full; at 2 units it takes 0.01.
        shark.transform.position = player.transform.position + new Vector3(0, 0, 2.2f);
        shark.AttackPlayer(player);
        Assert.Equal(1f, Fill("BarHealth"));
        shark.transform.position = player.transform.position + new Vector3(0, 0, 2f);
        shark.AttackPlayer(player);
        Assert.Equal(0.99f, Fill("BarHealth"), 3);
    }

    [Fact]
    public void TheAxeBreaksOnlyAGrownPalmForItsLoot()
    {
        string output = Play("click PanelWeapon.ButtonTakeWeapon 2", "press MyButton", "wait 0.1");
        Assert.Contains("Sound: Axe plays axe hit", output);
        // The grown palm is gone after one hit and its loot is in the inventory.
        Assert.Null(Find("Palm"));
        Assert.True(Count("Wood") > 0 && Count("Leaf") > 0);
        Play("move Player 10 1.25 0", "press MyButton", "wait 0.1");
        Assert.NotNull(Find("Young palm"));
        // The young palm survives a hit until 60 s have passed, then breaks too.
        Play("wait 60", "press MyButton", "wait 0.1");
        Assert.Null(Find("Young palm"));
    }

    [Fact]
    public void ABrokenPalmDropsOneToQuantityOfEachLoot()
    {
        GameObject palm = Find("Palm");
        var drops = new HashSet<(int, int)>();
        // Each round places a palm copy, runs one frame, removes the copy and records how much
        // Wood and Leaf the inventory gained; 40 rounds make every possible amount likely to show
        // up.
        for (int i = 0; i < 40; i++)
        {
            int wood = Count("Wood"), leaves = Count("Leaf");
            GameObject copy = Object.Instantiate(palm, palm.transform.position, Quaternion.identity);
            Engine.RunFrame();
            Object.DestroyImmediate(copy);
            drops.Add((Count("Wood") - wood, Count("Leaf") - leaves));
        }
        // Wood drops range over 1 to 3 and leaves over 1 to 2, never 0.
        Assert.Equal(new[] { 1, 2, 3 }, drops.Select(d => d.Item1).Distinct().OrderBy(n => n));
        Assert.Equal(new[] { 1, 2 }, drops.Select(d => d.Item2).Distinct().OrderBy(n => n));
    }

    [Fact]
    public void TheHammerCraftsAnItemThatQPlacesByItsTagWithAnAd()
    {
        Play("click PanelWeapon.ButtonTakeWeapon 3", "press MyButton");
        Assert.True(Find("PanelCraft").activeSelf);
        Assert.True(Find("PanelInventory").activeSelf);
        // Index 5 crafts a bed, which is held under CraftPoint until it is placed.
        Play("click GameCanvas.ButtonCraft 5");
        GameObject bed = Find("Bed(Clone)");
        Assert.Same(Find("CraftPoint").transform, bed.transform.parent);
        Assert.True(Find("ButtonPlace").activeSelf);
        string output = Play("key Q");
        Assert.Null(bed.transform.parent);
        // Pressing Q detaches the bed at height 0.825, shows an ad and hides the place button.
        Assert.Equal(0.825f, bed.transform.position.y, 3);
        Assert.Contains("Flurry: event ShowAds {Bed built: NOT_IDENTIFY}", output);
        Assert.False(Find("ButtonPlace").activeSelf);
    }

    [Fact]
    public void PlacingSetsHeightRotationAndTheAdByTag()
    {
        GameObject Craft(int index, float yaw = 0)
        {
            Play("click GameCanvas.ButtonCraft " + index);
            // The newly crafted item is the first child of CraftPoint.
            GameObject item = Find("CraftPoint").transform.GetChild(0).gameObject;
            // The player has turned, and the item under craftPoint with it.
            item.transform.rotation = Quaternion.Euler(0, yaw, 0);
            Play("click GameCanvas.ButtonPlace");
            return item;
        }
        // Indices 1, 2, 8, 10 and 0 are the chair, table, pot, shelf and crate; the chair and
        // table are turned 90 degrees first.
        GameObject chair = Craft(1, 90), table = Craft(2, 90), pot = Craft(8), shelf = Craft(10), crate = Craft(0);
        Assert.Equal(0.575f, chair.transform.position.y, 3);
        // Both keep the yaw; the chair is turned over about z, the table stood up about x.
        Assert.Equal(1f, chair.transform.right.z, 3);
        Assert.Equal(-1f, table.transform.right.z, 3);
        Assert.Equal(1f, table.transform.forward.y, 3);
        // The pot and the shelf are placed at their own heights, 0.3 and 0.06.
        Assert.Equal(0.3f, pot.transform.position.y, 3);
        Assert.Equal(0.06f, shelf.transform.position.y, 3);
        Assert.Equal(1f, shelf.transform.right.x, 3);
        string output = Play("wait 1");
        // Of the five items only the pot's tag brings an ad.
        Assert.Equal(new[] { "Pot built" }, Regex.Matches(output, @"\w+ built").Select(m => m.Value));
        // The crate is handed to physics and comes to rest between 0.75 and 0.9.
        Assert.False(crate.GetComponent<Rigidbody>().isKinematic);
        Assert.InRange(crate.transform.position.y, 0.75f, 0.9f);
    }

    [Fact]
    public void TheInventoryButtonTogglesThePanelAndTheInventory()
    {
        Play("click GameCanvas.ButtonInventory");
        Assert.True(Find("PanelAll").activeSelf && Find("PanelInventory").activeSelf);
        Play("click GameCanvas.ButtonInventory");
        Assert.False(Find("PanelAll").activeSelf || Find("PanelInventory").activeSelf);
    }

    [Fact]
    public void TheOptionsSetTheSensitivityAndMuteTheSea()
    {
        Play("click GameCanvas.ButtonOptionsOpenClose", "set SliderLookSensivity 2.5", "set ToggleSeaSounds false");
        Assert.True(Find("PanelOptions").activeSelf);
        // The slider value reaches Touchpad.Sensivity and its label reads "2.5".
        Assert.Equal(2.5f, Find<Touchpad>().Sensivity);
        Assert.Equal("2.5", Find("TextSensivity").GetComponent<Text>().text);
        // Switching the sea-sounds toggle off mutes the SeaSounds source; switching it on again
        // unmutes it.
        Assert.True(Find("SeaSounds").GetComponent<AudioSource>().mute);
        Play("set ToggleSeaSounds true", "click GameCanvas.ButtonOptionsOpenClose");
        Assert.False(Find("SeaSounds").GetComponent<AudioSource>().mute);
        Assert.False(Find("PanelOptions").activeSelf);
    }

    [Fact]
    public void BackToMenuAsksAndGoesOnlyWhenConfirmed()
    {
        Play("click GameCanvas.ButtonBackToMenu");
        Assert.True(Find("PanelBackToMenu").activeSelf);
        Play("click GameCanvas.ButtonCancelBack");
        Assert.False(Find("PanelBackToMenu").activeSelf);
        // Only the confirm button leaves the game; the cancel button just closes the panel.
        string output = Play("click GameCanvas.ButtonBackToMenu", "click GameCanvas.ButtonConfirmBack", "wait 0.1");
        Assert.Contains("Flurry: event ShowAds {BackMenu: NOT_IDENTIFY}", output);
        Assert.NotNull(Find<GameManager>());
    }
}
