/*
 * Enters the game scene through the menu before each test, then calls PlayerStats directly and
 * reads each stat from the fill of its bar image, where 1 is a full bar.
 */
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

/// <summary>The rules of PlayerStats that survival and the predators rest on.</summary>
public class PlayerStatsTests : HostTest
{
    private readonly PlayerStats _stats;

    public PlayerStatsTests()
    {
        EnterGame();
        _stats = Find<PlayerStats>();
    }

    private static float Fill(string bar) => Find(bar).GetComponent<Image>().fillAmount;

    [Fact]
    public void ABiteLowersHealthAlone()
    {
        float hunger = Fill("BarHunger"), thirst = Fill("BarThirst");
        _stats.ReceiveDamage(10);
        // A hit of 10 leaves 0.9 of the bar, checked to three decimals, so full health is 100.
        Assert.Equal(0.9f, Fill("BarHealth"), 3);
        Assert.Equal(hunger, Fill("BarHunger"));
        Assert.Equal(thirst, Fill("BarThirst"));
    }

    [Fact]
    public void HealStopsAtTheMaxima()
    {
        _stats.ReceiveDamage(10, 10, 10);
        // After 10 off each stat, 50 back would overshoot, yet each bar stops at 1.
        _stats.Heal(50, 50, 50);
        Assert.Equal(1f, Fill("BarHealth"));
        Assert.Equal(1f, Fill("BarHunger"));
        Assert.Equal(1f, Fill("BarThirst"));
    }

    [Fact]
    public void AnyStatAtZeroOpensTheDeathPanelAndStopsTheWalker()
    {
        _stats.ReceiveDamage(0, 0, 100);
        Assert.True(_stats.panelDie.activeSelf);
        Assert.False(_stats.GetComponent<FirstPersonController>().enabled);
    }
}
