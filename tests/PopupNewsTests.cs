/*
 * Starts virus and antidote games and checks the popups that appear on the map and the news line.
 * Popup clicks are checked against StaticData (infection, DNA, money) and against the on-screen
 * texts. Some tests set game state directly, or loop with waits until a random event occurs.
 */
using UnityEngine;
using Xunit;
using static Session;

public class PopupNewsTests
{
    [Fact]
    public void TheCountrysPlayPopupInfectsItAndStartsTheDays()
    {
        Start();
        Run(NewVirusGame);
        // Clicking a second country moves the play popup to it. The popup must appear without an
        // added x suffix.
        string shown = Run("click Китай", "click Индия", "show");
        Assert.Contains("[Popup]", shown);
        Assert.DoesNotContain("[Popup] x", shown);
        string date = Text("Date");
        Assert.Contains("plays antivirus_e-mail", Run("click Popup"));
        // Only the last-selected country is infected, not the one clicked first.
        Assert.True(Find<GameController>().GetCountry("Индия").isInfected);
        Assert.False(Find<GameController>().GetCountry("Китай").isInfected);
        Run("wait 4");
        // Once the game starts, four seconds of waiting move the shown date forward.
        Assert.NotEqual(date, Text("Date"));
    }

    [Fact]
    public void ADnaPopupPaysByClickOrByAutoplay()
    {
        Start();
        Run(NewVirusGame);
        Run("click Китай", "click Popup", "wait 1");
        // No DNA is held before the first DNA popup is collected.
        Assert.Equal(0, StaticData.NowDna);
        Assert.Contains("plays virus_popup_infect", Run("click Popup"));
        Assert.True(StaticData.NowDna >= 3);
        Assert.Equal(StaticData.NowDna.ToString(), Text("DNA"));
        int dna = StaticData.NowDna;
        Run("click Autoplay", "wait 40");
        Assert.True(StaticData.NowDna > dna);
    }

    [Fact]
    public void AntidoteMoneyPopupsPayIntoTheMoneyAndTheCountrysRow()
    {
        Start();
        Run(NewAntidoteGame);
        int money = StaticData.NowMoney;
        // Money popups appear over time. This loop tries for up to 40 seconds, stopping as soon as
        // the money changes.
        for (int i = 0; i < 40 && StaticData.NowMoney == money; i++)
            Run("wait 1", "click Popup");
        Assert.True(StaticData.NowMoney > money);
        Assert.Equal(StaticData.NowMoney + " M", Text("Money"));
        int given = 0;
        foreach (CountryMap country in Find<MapController>().GetCountries())
            given += country.NowGivedMoney;
        // The money rows across all countries add up to exactly the player's total.
        Assert.Equal(StaticData.NowMoney, given);
        Run("click World", "wait 1", "click Countries tab", "wait 1");
        CountryMap paid = Find<MapController>().GetCountries().Find(c => c.NowGivedMoney > 0);
        Assert.Equal(paid.NowGivedMoney + " M", Text(paid.name + " money"));
    }

    [Fact]
    public void TheNewsReportANewlyInfectedCountryAndAFirstDeath()
    {
        Start();
        Run(NewVirusGame);
        Run("click Китай", "click Popup", "wait 1");
        GameController game = Find<GameController>();
        // Infecting India directly skips the popup, and a short wait lets the news line update.
        game.GetCountry("Индия").InfectCountry();
        Run("wait 0.1");
        Assert.Equal("New infection found: India", Text("News"));
        StaticData.VirusProgress[7] = 3;
        StaticData.VirusProgress[1] = 3;
        // Two progress entries are raised to 3 and the virus is recalculated, so deaths can start.
        StaticData.NowVirus.VirusChange();
        string news = string.Empty;
        // Collects up to 200 seconds of news text and printed output until the first-death report
        // shows.
        for (int i = 0; i < 200 && !news.Contains("First death"); i++)
            news += Text("News") + Run("wait 1");
        Assert.Contains("First death from the virus", news);
    }
}
