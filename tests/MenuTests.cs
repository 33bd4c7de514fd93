/*
 * Checks the menu scene end to end. Each test gets a freshly started app from HostTest, types
 * commands such as click, set, wait and show, then asserts on the printed log or on scene objects
 * looked up by name or type. Play returns everything printed since start-up, so a later check
 * still sees lines from earlier calls. Tests that reach the game go through EnterGame, which
 * clicks the play button and waits.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The menu as the player uses it, from the start of the app.</summary>
public class MenuTests : HostTest
{
    [Fact]
    public void StartingTheAppStartsTheServicesAndAnimatesTheButtons()
    {
        // With no commands, the output holds only what start-up itself printed: the service start,
        // the first event, the banner and the button animations.
        string output = Play();
        Assert.Contains("Flurry: session started", output);
        Assert.Contains("Appodeal: initialise interstitial, rewarded video, banner", output);
        Assert.Contains("Flurry: event StarApp", output);
        Assert.Contains("Appodeal: show bottom banner", output);
        Assert.Contains("iTween: punch ButtonRate", output);
        Assert.Contains("iTween: rotate Button60S by (0.00, 0.00, 1.00)", output);
    }

    [Fact]
    public void TheServicesSurviveASceneLoadAndTheirCopiesGo()
    {
        // Keeping the instances from before the reload lets Assert.Same prove that the one
        // remaining holder of each component is the original, not the copy the reloaded scene
        // brought.
        Analytics analytics = Analytics.instance;
        AdsInitialize ads = AdsInitialize.instance;
        SceneManager.LoadScene(0);
        Play("wait 0.1");
        Assert.Same(analytics, Assert.Single(Engine.SceneObjects, o => o.GetComponent<Analytics>() != null).GetComponent<Analytics>());
        Assert.Same(ads, Assert.Single(Engine.SceneObjects, o => o.GetComponent<AdsInitialize>() != null).GetComponent<AdsInitialize>());
    }

    [Fact]
    public void PlayShowsTheLoadingAndTheAdThenLoadsTheGame()
    {
        string output = Play("click GameManager.ButtonPush", "show");
        Assert.Contains("PanelMenu (inactive)", output);
        // The pattern accepts any whole-number percentage after the dots.
        Assert.Matches("LoadingText .* text \"Loading\\.\\.\\. \\d+%\"", output);
        Assert.Contains("Appodeal: hide bottom banner", output);
        Assert.Contains("Appodeal: show interstitial, rewarded video", output);
        // After the wait the game scene holds PlayerStats and no GameManager, so the menu scene
        // was replaced.
        Play("wait 0.1");
        Assert.NotNull(Find<PlayerStats>());
        Assert.Null(Find<GameManager>());
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheAnsweredPresentShowsInTheGameOrGoes(bool taken)
    {
        Play("click GameManager.ButtonPresent");
        Assert.True(Find("PanelPresent").activeSelf);
        // The bool is appended as True or False, the answer the button takes.
        Play("click GameManager.ButtonAnswerPresent " + taken);
        Assert.False(Find("PanelPresent").activeSelf);
        Assert.Equal(taken ? 1 : 0, PlayerPrefs.GetInt("presentActivation"));
        EnterGame();
        // Taking the present leaves an active Present object and no ObjectsOnScene; declining
        // leaves the reverse.
        Assert.Equal(taken, Find("Present") != null && Find("Present").activeSelf);
        Assert.Equal(taken, Find("ObjectsOnScene") == null);
    }

    [Fact]
    public void TheLanguageButtonsSwitchTheHelpText()
    {
        Play("click GameManager.ButtonRus");
        Assert.True(Find("TextRus").activeSelf);
        Assert.False(Find("TextEnglish").activeSelf);
        Play("click GameManager.ButtonEnglish");
        Assert.True(Find("TextEnglish").activeSelf);
        Assert.False(Find("TextRus").activeSelf);
    }

    [Fact]
    public void HelpUsLogsAndShowsAnAd()
    {
        string output = Play("click GameManager.ButtonHelp");
        Assert.Contains("Flurry: event ShowAds {HelpUs: NOT_IDENTIFY}", output);
        Assert.Contains("Appodeal: show interstitial, rewarded video", output);
    }

    [Fact]
    public void TheLinksOpenTheirAddresses()
    {
        // The third button takes an app id as its argument, which is both logged and opened as a
        // store link.
        string output = Play("click GameManager.ButtonRate", "click GameManager.ButtonVK", "click GameManager.ButtonGameOnPlay com.example.other");
        Assert.Contains("Open URL: market://details?id=com.example.raft", output);
        Assert.Contains("Open URL: https://vk.com/club000000000", output);
        Assert.Contains("Flurry: event MoreGames {com.example.other: NOT_IDENTIFY}", output);
        Assert.Contains("Open URL: market://details?id=com.example.other", output);
    }

    [Fact]
    public void TheTypedNameIsLogged()
    {
        string output = Play("set InputName Captain Nemo", "click GameManager.ButtonInputOK");
        Assert.Contains("Flurry: event PlayerName {Captain Nemo: NOT_IDENTIFY}", output);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        string output = Play("click GameManager.ButtonQuit", "show");
        Assert.True(Engine.QuitRequested);
        Assert.DoesNotContain("PanelMenu", output);
    }
}
