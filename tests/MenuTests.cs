/*
 * Plays the main menu through the Session helpers and checks that each menu path leads where it
 * should. Start clears the saved preferences, and Restart reloads the same file. So each test can
 * check what is remembered between runs: settings, the rating prompt, saved games, the tutorial
 * and a virus name. Each Run call also fails the test if the host logged any error.
 */
using System.Globalization;
using UnityEngine;
using Xunit;
using static Session;

public class MenuTests
{
    [Fact]
    public void PlayAndVirusChoiceReachTheGameWithItsDateAndCounts()
    {
        Start();
        Assert.Contains("[Play]", Run("show"));
        Run(NewVirusGame);
        Assert.Equal("Game", Host.LoadedLevel);
        // The game date shows the day without a leading zero and the month padded to two digits.
        Assert.Equal(StaticData.NowDate.ToString("d.MM.yyyy"), Text("Date"));
        Assert.Equal("0", Text("Infected"));
        Assert.Equal("0", Text("Dead"));
        Assert.Equal("World", Text("Country"));
    }

    [Fact]
    public void SettingsComeBackAfterARestart()
    {
        Start();
        // These steps set music to a quarter, turn sound off and pick Hard. The closing wait lets
        // the settings window close before Restart reloads the preferences.
        Run("click Settings", "wait 1", "slide Music volume 0.25", "click Sound", "click Hard", "click Back from settings", "wait 1");
        Restart();
        Run("click Settings", "wait 1");
        Assert.Equal("0.25", Text("Music volume"));
        Assert.Equal("0", Text("Sound volume"));
        // The test expects the Hard choice to be stored as a difficulty factor of 0.8.
        Assert.Equal(0.8f, StaticData.NowDifficult);
        // The Music toggle switches between 0 and 1 and does not bring back the earlier 0.25.
        Run("click Music");
        Assert.Equal("0", Text("Music volume"));
        Run("click Music");
        Assert.Equal("1", Text("Music volume"));
    }

    [Fact]
    public void TheShopAndTheRemoveAdsScreenLeaveThePurchaseUnpaid()
    {
        Start();
        Run("click Open shop", "wait 1", "click Buy product 1", "click Buy product 3", "click Shop restore", "wait 1");
        // No shop item may show its success image after buy and restore clicks, so nothing counts
        // as purchased.
        Assert.DoesNotContain(Find<ShopWindowController>().inAppViewsArray, view => view.successImage.gameObject.activeSelf);
        Run("click Shop close", "click Open remove ads", "wait 1", "click Remove ads restore", "wait 1");
        // Passes only if none of the three purchase keys was written to PlayerPrefs.
        Assert.DoesNotContain(new[] { "remove_ads", "dna_pack", "full_pack" }, PlayerPrefs.HasKey);
        Assert.False(AMEvents.Ad.Banner.IsAdDisabled());
    }

    [Fact]
    public void ExitWindowAsksForARatingTheFirstTimeOnly()
    {
        Start();
        Run("click Exit", "wait 1");
        // Text returns null when no active object of that name is shown, so NotNull means the
        // rating prompt appeared.
        Assert.NotNull(Text("Please rate"));
        Run("click Stay", "wait 1");
        Restart();
        Run("click Exit", "wait 1");
        // The first visit to the exit window is remembered across a restart, so the second visit
        // goes straight to the quit question.
        Assert.Null(Text("Please rate"));
        Assert.NotNull(Text("Really quit"));
    }

    [Fact]
    public void PlayOffersContinueOnlyOnceAGameIsSaved()
    {
        Start();
        string first = Run("click Play", "wait 1", "show");
        Assert.Contains("[Play virus]", first);
        Assert.DoesNotContain("[Continue]", first);
        // The game is saved through the in-game menu and the mode choice is left, so the next Play
        // lists Continue.
        Run("click Play virus", "wait 2", "click Close tutorial", "wait 1", "click Skip name", "wait 1",
            "click Menu", "wait 1", "click Save and exit", "wait 1", "click Yes", "wait 2", "click Back from mode choice", "wait 1");
        Assert.Contains("[Continue]", Run("click Play", "wait 1", "show"));
    }

    [Fact]
    public void TheTutorialShowsOnceAModeAndANewVirusGetsItsName()
    {
        Start();
        Assert.Contains("[Close tutorial]", Run("click Play", "wait 1", "click Play virus", "wait 2", "show"));
        Run("click Close tutorial", "wait 1", "type Virus name field Blob;", "click Accept name", "wait 1");
        Assert.Equal("Blob", StaticData.NowVirus.NameVirus);
        Restart();
        // After a restart the virus tutorial is not shown again, but the name prompt still is.
        string second = Run("click Play", "wait 1", "click Play virus", "wait 2", "show");
        Assert.DoesNotContain("[Close tutorial]", second);
        Assert.Contains("[Accept name]", second);
        // The antidote mode has its own tutorial flag, so its first start still shows the
        // tutorial.
        Assert.Contains("[Close tutorial]", Run("click Skip name", "wait 1", "click Menu", "wait 1", "click Save and exit", "wait 1",
            "click Yes", "wait 2", "click Play antidote", "wait 2", "show"));
    }

    [Theory]
    [InlineData("ru_RU.UTF-8", "Богатая урбанизированная страна с умеренным cухим климатом")]
    [InlineData("en_US.UTF-8", "Rich urbanized country with a temperate dry climate")]
    public void ASelectedCountrysDescriptionReadsInTheSystemLanguage(string language, string expected)
    {
        // LC_ALL is set before the menu loads, and the description text follows that language.
        Start(language);
        Run(NewVirusGame);
        Run("click США", "click Country info", "wait 1");
        Assert.Equal(expected, Text("Message text").Trim());
    }
}
