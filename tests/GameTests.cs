/*
 * End-to-end xUnit tests that play the game through Session's static helpers: each test calls
 * Start, begins a virus or antidote game, then feeds Run scripted steps such as "click <name>",
 * "wait <seconds>" and "show". Checks then read a shown text through Text, the shared StaticData
 * fields, components got through Find, Host.LoadedLevel, or the output string that Run returns, in
 * which played sounds appear as "plays …" and on-screen buttons as names in square brackets. Tests
 * often set StaticData values directly between steps to force a price, a spread rate or an ending,
 * so the order of those assignments and the following Run calls matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

public class GameTests
{
    [Fact]
    public void EvolveSpendsDnaAndFillsTheBarsOrPlaysWrong()
    {
        Start();
        Run(NewVirusGame);
        // Four DNA buys Contact level 1 at the shown price of 3 and leaves 1, which is then too
        // little for level 2, so that click must play Wrong and leave VirusProgress[0], Contact's
        // slot, at 1.
        StaticData.NowDna = 4;
        string chosen = Run("click Evolve virus", "wait 1", "click Contact 1");
        Assert.Equal("Contact", Text("Modification"));
        Assert.Equal("Contact, level 1: strengthens — spreads by touch", Text("Description"));
        Assert.Equal("- 3 DNA", Text("Price"));
        string evolved = Run("click Evolve", "wait 1");
        Assert.Contains("plays virus_evolve", evolved);
        Assert.Equal(1, StaticData.NowDna);
        Assert.True(Find<WindowsController>().VirusDisease.NowInfectivity.fillAmount > 0);
        Assert.Contains("plays Wrong", Run("click Contact 2", "click Evolve"));
        Assert.Equal(1, StaticData.VirusProgress[0]);
        StaticData.NowDna = 5;
        // Index 18 is set to 1 in both progress arrays and DNA raised to 5 before buying
        // Resistance 1; only a positive NowModifics[18] is checked afterwards.
        StaticData.VirusProgress[18] = StaticData.AntidotProgress[18] = 1;
        Run("click Abilities tab", "wait 1", "click Resistance 1", "click Evolve", "wait 1");
        Assert.True(StaticData.NowVirus.NowModifics[18] > 0);
    }

    [Fact]
    public void AntidotePaysThePriceShownTwiceOnTransmissionAndMoreAgainstDrugResistance()
    {
        Start();
        Run(NewAntidoteGame);
        StaticData.NowMoney = 100;
        // VirusChange is called after each edit of VirusProgress[16] so that the virus state is
        // rebuilt from it before prices are read.
        StaticData.VirusProgress[16] = 0;
        StaticData.NowVirus.VirusChange();
        Run("click Develop antidote", "wait 1", "click Symptoms tab", "wait 1", "click Cough 1", "click Develop");
        // Cough 1 costs 4 while index 16 is 0, so 100 becomes 96.
        Assert.Equal(100 - 4, StaticData.NowMoney);
        StaticData.VirusProgress[16] = 1;
        StaticData.NowVirus.VirusChange();
        Run("click Transmission tab", "wait 1", "click Contact 1");
        // With VirusProgress[16] at 1 the shown Contact price is 7, and exactly that is taken: 100
        // − 4 − 7 = 89.
        Assert.Equal("- 7 M", Text("Price"));
        Run("click Develop", "wait 1");
        Assert.Equal(100 - 4 - 7, StaticData.NowMoney);
        Assert.Equal(1, StaticData.AntidotProgress[0]);
    }

    [Fact]
    public void ResearchRaisesTheLaggingLevelsAndOffersItsNextLevel()
    {
        Start();
        Run(NewAntidoteGame);
        Run("click Develop antidote", "wait 1", "click Abilities tab", "wait 1");
        // For each Research level n, money is reset to 100 and the only virus level left is 3 at
        // index 7 + n (8, 9, then 10); after Develop, AntidotProgress[20] must equal n and the
        // antidote level at 7 + n must have reached 3.
        for (int level = 1; level <= 3; level++)
        {
            Run("click Research " + level);
            StaticData.NowMoney = 100;
            System.Array.Clear(StaticData.VirusProgress);
            StaticData.VirusProgress[7 + level] = 3;
            Run("click Develop");
            Assert.Equal(level, StaticData.AntidotProgress[20]);
            Assert.Equal(3, StaticData.AntidotProgress[7 + level]);
        }
    }

    [Fact]
    public void WorldWindowShowsTheTotalsAndTheCountriesTable()
    {
        Start();
        Run(NewVirusGame);
        // Китай is clicked as the starting country, so in the countries table it alone is wrapped
        // in the red colour tag, while Япония shows as plain Japan.
        Run("click Китай", "click Popup", "wait 3", "click World", "wait 1");
        Assert.Equal("100%", Text("World healthy %"));
        Assert.Equal(StaticData.NowInfected.ToString("#,##0"), Text("World infected"));
        Run("click Countries tab", "wait 1");
        Assert.Equal("<color=red>China</color>", Text("Китай in table"));
        Assert.Equal("Japan", Text("Япония in table"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SaveAndExitThenContinueBringsBackTheSameGame(bool virus)
    {
        Start();
        Run(virus ? NewVirusGame : NewAntidoteGame);
        if (virus) Run("click Китай", "click Popup");
        // Pausing and waiting before reading Date, Infected and Dead keeps the three texts from
        // changing before they are compared after Continue.
        Run("wait 10", "click Pause", "wait 2");
        string date = Text("Date"), infected = Text("Infected"), dead = Text("Dead");
        Run("click Menu", "wait 1", "click Save and exit", "wait 1", "click Yes", "wait 2");
        Assert.Equal("Menu", Host.LoadedLevel);
        Run("click Back from mode choice", "wait 1", "click Play", "wait 1", "click Continue", "wait 1");
        Assert.Equal("Game", Host.LoadedLevel);
        Assert.Equal(virus, StaticData.isVirusGame);
        Assert.Equal(date, Text("Date"));
        Assert.Equal(infected, Text("Infected"));
        Assert.Equal(dead, Text("Dead"));
        // In the antidote mode the mailbox must also come back with its messages.
        if (!virus) Assert.NotEmpty(Find<WindowsController>().MailBox.Messages);
    }

    [Fact]
    public void AGameLoadedFromTheGameMenuSpreadsAsAContinuedOne()
    {
        Start();
        Run(NewAntidoteGame);
        // Virus levels 0 to 6 are set to 3 so that the spread is strong enough for a new country
        // to fall within the loop's 60 one-second waits after the game is loaded from the in-game
        // menu.
        System.Array.Clear(StaticData.VirusProgress);
        for (int i = 0; i < 7; i++)
            StaticData.VirusProgress[i] = 3;
        Run("click Menu", "wait 1", "click Save and exit", "wait 1", "click Yes", "wait 2", "click Back from mode choice", "wait 1",
            "click Play", "wait 1", "click Continue", "wait 1", "click Menu", "wait 1", "click Load", "wait 1", "click Yes", "wait 2", "click Speed 3");
        int loaded = Infected();
        for (int n = 0; n < 60 && Infected() == loaded; n++)
            Run("wait 1");
        Assert.True(Infected() > loaded);
    }

    /// <summary>
    /// Counts the countries on the map whose isInfected flag is set.
    /// </summary>
    private static int Infected() { return Find<MapController>().GetCountries().Count(c => c.isInfected); }

    [Fact]
    public void Speed3PassesMoreDaysThanSpeed1()
    {
        Start();
        Run(NewVirusGame);
        Run("click Китай", "click Popup", "click Speed 1");
        System.DateTime from = StaticData.NowDate;
        Run("wait 15");
        double slow = (StaticData.NowDate - from).TotalDays;
        Run("click Speed 3");
        from = StaticData.NowDate;
        Run("wait 15");
        // The same 15 seconds at Speed 3 must pass more than twice the days that Speed 1 passed.
        Assert.True((StaticData.NowDate - from).TotalDays > 2 * slow);
    }

    [Fact]
    public void AnOpenWindowPausesTheDaysAndClosingKeepsThePlayersOwnPause()
    {
        Start();
        Run(NewVirusGame);
        // While the world window is open the date must not move; after closing it, it must.
        Run("click Китай", "click Popup", "click World", "wait 2");
        string date = Text("Date");
        Run("wait 5");
        Assert.Equal(date, Text("Date"));
        Run("click Close world", "wait 5");
        Assert.NotEqual(date, Text("Date"));
        // The player's own pause set before opening the menu must survive closing the menu, so the
        // date still stands.
        Run("click Pause", "click Menu", "wait 1", "click Close menu", "wait 2");
        date = Text("Date");
        Run("wait 5");
        Assert.Equal(date, Text("Date"));
    }

    [Fact]
    public void RestartBeginsANewGame()
    {
        Start();
        Run(NewVirusGame);
        Run("click Китай", "click Popup", "wait 10");
        Assert.NotEqual("0", Text("Infected"));
        // Answering No to Restart must hide the Yes button and bring the menu's button group back
        // to full alpha.
        Run("click Menu", "wait 1", "click Restart", "click No", "wait 2");
        Assert.DoesNotContain("[Yes]", Run("show"));
        Assert.Equal(1, Find<MenuWindow>().groupbuttons.alpha);
        Run("click Close menu", "wait 1");
        // Yes on Restart leads through the name step to a fresh Game level with 0 infected and
        // Китай offered again as a start.
        Run("click Menu", "wait 1", "click Restart", "wait 1", "click Yes", "wait 2", "click Skip name", "wait 1");
        Assert.Equal("Game", Host.LoadedLevel);
        Assert.Equal("0", Text("Infected"));
        Assert.Contains("[Китай]", Run("show"));
    }

    [Fact]
    public void TheVirusWinShowsItsMessageAndStopsTheGame()
    {
        Start();
        Run(NewVirusGame);
        Run("click Китай", "click Popup", "wait 2");
        // The figures are forced so that healthy is 0 and infected plus dead equals
        // FullPopulation; isEndGame is then called directly instead of waiting for the next check.
        StaticData.NowHealthy = 0;
        StaticData.NowInfected = 0.0000000001m;
        StaticData.NowDead = StaticData.FullPopulation - StaticData.NowInfected;
        Find<GameController>().isEndGame();
        Run("wait 1");
        Assert.Equal("The virus has wiped out mankind.", Text("Message text"));
        Run("click Close message", "wait 1");
        // After the message is closed the status is Stop, so the date stays fixed through 5
        // seconds.
        Assert.Equal(GameStatus.Stop, StaticData.NowGameStatus);
        string date = Text("Date");
        Run("wait 5");
        Assert.Equal(date, Text("Date"));
    }

    [Fact]
    public void TheAntidoteWinShowsItsMessageAndStartsTheHealing()
    {
        Start();
        Run(NewAntidoteGame);
        Run("wait 10");
        decimal infected = StaticData.NowInfected;
        Find<GameController>().p0();
        Run("wait 1");
        Assert.Equal("The antidote is ready: the virus is beaten!", Text("Message text"));
        Run("click Close message", "wait 5");
        Assert.True(StaticData.NowInfected < infected);
        Assert.True(StaticData.NowHealthy > 0);
    }

    [Fact]
    public void TheWatchVideoButtonShowsInTimeAndPaysAHundred()
    {
        Start();
        Run(NewVirusGame);
        // The video button must be absent after 30 seconds and present after 65; watching it shows
        // an interstitial, adds exactly 100 DNA and removes the button.
        Run("click Китай", "click Popup", "wait 30");
        Assert.DoesNotContain("[Video for DNA]", Run("show"));
        Run("wait 35");
        Assert.Contains("[Video for DNA]", Run("show"));
        int dna = StaticData.NowDna;
        string shown = Run("click Video for DNA", "wait 1", "click Watch", "wait 1");
        Assert.Contains("[ad] interstitial shown", shown);
        Assert.Equal(dna + 100, StaticData.NowDna);
        Assert.DoesNotContain("[Video for DNA]", Run("show"));
    }
}
