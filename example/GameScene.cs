/*
 * Builds the game scene in code: controllers, canvas, map, both modes' panels and disease windows,
 * then the world, menu, message, tutorial, watch-video and virus-name windows, handing each
 * controller its parts through public fields. Load is the only entry point; every other method
 * builds one part under the canvas and returns the component Load stores. Parts that others point
 * at are built first, so the disease windows exist before the AI controller gets them and the
 * panels before the data controller does. The country records are read twice, once for the map and
 * once, sorted by name, for the world table.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Scene "Game": the controllers, the map (one country per line of CountriesInfo, cut from one blank
/// atlas, with airports, ship ports and their ways), both modes' panels and disease windows, the world
/// window with its table, the in-game menu and the message, tutorial, watch-video and virus-name windows.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Used both as names of the tab objects and as translation keys of their buttons; the order
    /// must match the open actions and TabStarts in Disease.
    /// </summary>
    public static readonly string[] Tabs = { "Transmission", "Symptoms", "Abilities" };

    /// <summary>The English names of the modifications; virus ids 0-19, the antidote's also 20.</summary>
    public static readonly string[] ModificationNames =
    {
        "Contact", "Urban", "Poverty", "Air", "Water", "Wealth", "Blood",
        "Cough", "Fever", "Rash", "Vomiting", "Paranoia", "Organs", "Coma", "Necrosis",
        "Resistance", "Drug resistance", "Mutation", "Heat", "Cold", "Research"
    };

    /// <summary>
    /// First modification id of each tab: 0-6 go to Transmission (Contact to Blood), 7-14 to
    /// Symptoms (Cough to Necrosis), 15 up to the mode's count to Abilities, so the virus gets
    /// 15-19 and the antidote 15-20 with Research.
    /// </summary>
    private static readonly int[] TabStarts = { 0, 7, 15 };

    public static void Load()
    {
        Build.Camera();
        Shared.Music();
        Sounder sounder = Make<Sounder>("Sounder", null);
        Translator translator = Make<Translator>("Translator", null);
        MainController main = Make<MainController>("Main controller", null);
        GameController game = Make<GameController>("Game controller", null);
        AIController ai = Make<AIController>("AI controller", null);
        DataController data = Make<DataController>("Data controller", null);
        InterstitialController interstitial = Make<InterstitialController>("Interstitial controller", null);
        interstitial.timeWhenShowButton = 1f;
        WindowsController windows = Make<WindowsController>("Windows controller", null);
        Transform canvas = Canvas();

        // The map is made before the Airplanes, Ships, Popups and News objects, so these come
        // later among the canvas children and are drawn over the countries.
        MapController map = Map(canvas);
        AirportsController airports = Make<AirportsController>("Airports controller", null);
        airports.ForAirPlanesContainer = Make("Airplanes", canvas).transform;
        airports.StartCount = 10;
        airports.TimeToNextSpawn = 3;
        ShipPortsController ships = Make<ShipPortsController>("Ship ports controller", null);
        ships.ForShipsContainer = Make("Ships", canvas).transform;
        ships.StartCount = 6;
        ships.TimeToNextSpawn = 4;
        PopupController popups = Make<PopupController>("Popup controller", null);
        popups.Container = Make("Popups", canvas).transform;
        popups.PopupPref = Shared.Popup;
        NewsController news = Make<NewsController>("News controller", null);
        news.NewsText = Make<NewsText>("News", canvas, 0, -500);
        news.NewsText.gameObject.AddComponent<Text>();

        main.gameController = game;
        main.mapCointroller = map;
        main.dataController = data;
        main.windowsController = windows;
        main.interstitialController = interstitial;
        main.sounder = sounder;
        main.translator = translator;
        game.airportsController = airports;
        game.shipPortsController = ships;
        game.popupController = popups;
        game.newsController = news;
        game.aiController = ai;

        // The AI controller gets the very objects windows holds, so the disease windows must be
        // built first; the panels reach the data controller only at the end of Load, after windows
        // stores them.
        windows.VirusDisease = Disease("Virus disease", canvas, true, windows);
        windows.AntidoteDisease = Disease("Antidote disease", canvas, false, windows);
        ai.VirusDisease = windows.VirusDisease;
        ai.AntidoteDisease = windows.AntidoteDisease;
        windows.VirusPanel = Panel("Virus panel", canvas, true, game, windows);
        windows.AntidotPanel = Panel("Antidote panel", canvas, false, game, windows);
        windows.WorldWindow = World(canvas, data);
        windows.MenuWindow = GameMenu(canvas);
        windows.MessageWindow = Message(canvas);
        windows.TutorialWindow = Tutorial(canvas);

        windows.WatchVideoWindow = Window<WatchVideoWindow>("Watch video", canvas);
        windows.WatchVideoWindow.message = Label("Watch video text", windows.WatchVideoWindow.transform, "");
        Button("Watch", windows.WatchVideoWindow.transform, windows.WatchVideoWindow.OnAcceptClick, "Watch");
        Button("No thanks", windows.WatchVideoWindow.transform, windows.WatchVideoWindow.OnCancelClick, "NoThanks");

        windows.VirusInputNameWindow = Window<VirusInputNameWindow>("Virus name", canvas);
        windows.VirusInputNameWindow.message = Label("Name your virus", windows.VirusInputNameWindow.transform, "NameYourVirus");
        // No field points at this input field; it is reached by name, and Player.Set picks it over
        // the window Virus name because its name is the longer prefix.
        Make<InputField>("Virus name field", windows.VirusInputNameWindow.transform);
        Button("Accept name", windows.VirusInputNameWindow.transform, windows.VirusInputNameWindow.OnAcceptClick, "OK");
        Button("Skip name", windows.VirusInputNameWindow.transform, windows.VirusInputNameWindow.OnCancelClick, "Skip");

        // These must stay after the panels are stored in windows; earlier they would copy null.
        data.VirusPanel = windows.VirusPanel;
        data.AntidotPanel = windows.AntidotPanel;
    }

    private static MapController Map(Transform canvas)
    {
        MapController map = Make<MapController>("Map", canvas);
        map.ocean = Image("Ocean", map.transform, 0, 0, 1920, 1080).gameObject.AddComponent<OceanScript>();
        map.PointPrefs = new[] { Shared.Point };

        string[] lines = CountryLines();
        // One 2048x2048 texture is the atlas, cut into 256-pixel cells, eight to a row; each
        // country takes a w by h rectangle from the corner of its own cell.
        Texture2D atlas = new Texture2D(2048, 2048) { name = "countries atlas" };
        var countries = new List<CountryMap>();
        var ports = new List<ShipPort>();
        for (int i = 0; i < lines.Length; i++)
        {
            string[] fields = lines[i].Split(';');
            // Countries sit on a seven-column grid, 280 apart from x = -840 and rows 220 apart
            // from y = 380. For i = 9: w = 160, h = 130, x = -280, y = 160.
            float w = 160 + i % 3 * 20, h = 120 + i % 4 * 10;
            float x = -840 + i % 7 * 280, y = 380 - i / 7 * 220;
            Image img = Image(fields[0], map.transform, x, y, w, h);
            // The atlas cell uses eight columns, not seven: for i = 9 it starts at (256, 256); w
            // and h never exceed 200 and 150, so the rectangle fits in its cell.
            img.sprite = Sprite.Create(atlas, new Rect(i % 8 * 256, i / 8 * 256, w, h), new Vector2(0.5f, 0.5f), fields[0]);
            Image("Selection of " + fields[0], img.transform, 0, 0, w, h).color = new Color(1, 1, 1, 0);
            CountryMap country = img.gameObject.AddComponent<CountryMap>();
            // A record of seven fields or fewer is an island and always gets an airport and a ship
            // port; others get an airport on even indexes and a port on multiples of three, so i =
            // 6 gets both, i = 3 only a port, i = 1 neither.
            bool island = fields.Length <= 7;
            if (island || i % 2 == 0)
                Image("Airport", img.transform, -w / 4, 0, 20, 20).gameObject.AddComponent<Airport>();
            if (island || i % 3 == 0)
                ports.Add(Image("ShipPort", img.transform, w / 4, -h / 4, 20, 20).gameObject.AddComponent<ShipPort>());
            countries.Add(country);
        }
        // Each port links to the next two in the list, wrapping round: with five ports, port 4
        // links to 0 and 1. With one port both ways lead back to itself; with none the loop does
        // nothing.
        for (int i = 0; i < ports.Count; i++)
            for (int step = 1; step <= 2; step++)
            {
                ShipPort from = ports[i], to = ports[(i + step) % ports.Count];
                WayShip way = Make<WayShip>("Way to " + to.transform.parent.name, from.transform);
                way.Finish = to.transform.parent.GetComponent<CountryMap>();
                iTweenPath path = way.gameObject.AddComponent<iTweenPath>();
                path.pathName = from.transform.parent.name + "-" + to.transform.parent.name;
                // Three world-space points read after the ports were placed: start, the midpoint
                // raised one world unit (100 canvas pixels, as the canvas is scaled by 0.01), and
                // end.
                path.nodes = new List<Vector3> { from.transform.position, (from.transform.position + to.transform.position) / 2 + new Vector3(0, 1, 0), to.transform.position };
            }
        map.ForPointsContainer = Make("Points", map.transform).transform;
        map.ForSelectingContainer = Make("Selections", map.transform).transform;
        map.ForAirportContainer = Make("Airports", map.transform).transform;
        map.ForShipPortContainer = Make("Ship ports", map.transform).transform;
        return map;
    }

    /// <summary>The records of CountriesInfo, one a country.</summary>
    private static string[] CountryLines()
    {
        // CRLF becomes LF before the split so a record's last field keeps no carriage return; if
        // the asset is missing, Resources.Load returns null and reading text throws.
        return Resources.Load<TextAsset>("Data/CountriesInfo").text.Replace("\r\n", "\n").Split('\n');
    }

    /// <summary>
    /// isVirus only changes names and keys (DNA against money, evolve against develop); every
    /// button calls the game controller, the windows controller or the panel.
    /// </summary>
    private static MainPanelWindow Panel(string name, Transform canvas, bool isVirus, GameController game, WindowsController windows)
    {
        MainPanelWindow panel = Make<MainPanelWindow>(name, canvas);
        Transform t = panel.transform;
        Label(isVirus ? "DNA label" : "Money label", t, isVirus ? "DNA" : "Money");
        panel.DnaMoneyText = Text(isVirus ? "DNA" : "Money", t);
        Label("Cure label", t, "Cure");
        panel.CureText = Text("Cure", t);
        panel.CureProgress = Image("Cure bar", t);
        Label("Infected label", t, "Infected");
        panel.CountInfected = Text("Infected", t);
        Label("Dead label", t, "Dead");
        panel.CountDead = Text("Dead", t);
        panel.Date = Text("Date", t);
        panel.CountryName = Label("Country", t, "Мир");
        panel.downBar = Bar("Population bar", t);
        panel.info = Button("Country info", t, windows.ShowInfoAboutCountry).gameObject;
        panel.info.AddComponent<infoCountryImg>();
        panel.InfoNewCoins = Make<InfoAboutNewCoins>("New coins", t);
        panel.InfoNewCoins.gameObject.AddComponent<Text>();
        panel.VideoForMoney = Button("Video for " + (isVirus ? "DNA" : "money"), t, windows.ShowWatchVideoWindow, "VideoReward");

        panel.TimesImage = new List<Image>();
        // Speed buttons pass 0, 1, 3 and 5; speed is copied each pass because a lambda over i
        // would read 4 after the loop and index past the array.
        int[] speeds = { 0, 1, 3, 5 };
        string[] speedNames = { "Pause", "Speed 1", "Speed 2", "Speed 3" };
        for (int i = 0; i < speeds.Length; i++)
        {
            int speed = speeds[i];
            panel.TimesImage.Add(Image(speedNames[i] + " sign", t));
            Button(speedNames[i], t, () => { game.ChangeSpeed(speed); panel.ChangeTimesImageSelect(speed); }, speedNames[i]);
        }
        panel.ChangeTimesImageSelect(1);
        // Created without a listener and wired afterwards, as the listener needs the button's own
        // image.
        Button autoplay = Button("Autoplay", t, null, "Autoplay");
        autoplay.onClick.AddListener(() => game.Autoplay(autoplay.image));
        Button(isVirus ? "Evolve virus" : "Develop antidote", t, windows.ShowDiseaseWindow, isVirus ? "EvolveVirus" : "DevelopAntidote");
        Button("World", t, windows.ShowWorldWindow, "World");
        Button("Menu", t, windows.ShowMenuWindow, "Menu");
        return panel;
    }

    private static DownBar Bar(string name, Transform parent)
    {
        DownBar bar = Make<DownBar>(name, parent);
        bar.health = Image(name + " healthy", bar.transform);
        bar.infected = Image(name + " infected", bar.transform);
        return bar;
    }

    /// <summary>
    /// One Modifics group per tab holds the modifications of its TabStarts range, each with three
    /// level buttons; the virus has 20 ids and the antidote 21, so only the antidote's Abilities
    /// tab holds Research.
    /// </summary>
    private static DiseaseWindow Disease(string name, Transform canvas, bool isVirus, WindowsController windows)
    {
        DiseaseWindow window = Window<DiseaseWindow>(name, canvas);
        Transform t = window.transform;
        window.SelectSprite = Shared.SelectFrame;
        window.ThemeDiscr = Label("Modification", t, "");
        window.Discr = Label("Description", t, "");
        window.CoinDiscr = Label("Price", t, "");
        window.CoinsText = Text(isVirus ? "DNA in window" : "Money in window", t);
        window.NowInfectivity = Image("Infectivity", t);
        window.NowSeverity = Image("Severity", t);
        window.NowLethaloty = Image("Lethality", t);
        window.InfoNewCoins = Make<InfoAboutNewCoins>("Spent", t);
        window.InfoNewCoins.gameObject.AddComponent<Text>();
        window.Tabs = new List<Modifics>();
        window.Buttons = new List<DiseaseButton>();
        UnityEngine.Events.UnityAction[] open = { window.OpenTransmission, window.OpenSymptoms, window.OpenAbilities };
        int count = isVirus ? 20 : 21;
        for (int tab = 0; tab < Tabs.Length; tab++)
        {
            Button tabButton = Button(Tabs[tab] + " tab", t, open[tab], Tabs[tab]);
            DiseaseButton db = tabButton.gameObject.AddComponent<DiseaseButton>();
            db.isVirus = isVirus;
            window.Buttons.Add(db);
            Modifics modifics = Make<Modifics>(Tabs[tab], t);
            modifics.Modifications = new List<Modification>();
            // A tab ends at the next tab's start or, for the last, at the mode's count: tab 1
            // holds 7 to 14, the antidote's tab 2 holds 15 to 20.
            int end = tab + 1 < TabStarts.Length ? TabStarts[tab + 1] : count;
            for (int id = TabStarts[tab]; id < end; id++)
            {
                Modification mod = Make<Modification>(ModificationNames[id], modifics.transform);
                mod.id = id;
                mod.isVirus = isVirus;
                mod.Parent = window;
                for (int level = 1; level <= 3; level++)
                {
                    // Level buttons, named like Cough 1 to Cough 3, get no listener here; each
                    // carries a ButtonModification.
                    GameObject b = Button(ModificationNames[id] + " " + level, mod.transform, null).gameObject;
                    b.AddComponent<ButtonModification>();
                }
                modifics.Modifications.Add(mod);
            }
            modifics.gameObject.SetActive(tab == 0);
            window.Tabs.Add(modifics);
        }
        Button(isVirus ? "Evolve" : "Develop", t, window.EvolveClick, isVirus ? "Evolve" : "Develop");
        Button("Close " + (isVirus ? "virus" : "antidote") + " window", t, window.CloseWindows, "Close");
        return window;
    }

    /// <summary>
    /// The Overall tab holds totals and the Countries tab, hidden at start, holds the table that
    /// goes to the data controller.
    /// </summary>
    private static WorldWindow World(Transform canvas, DataController data)
    {
        WorldWindow world = Window<WorldWindow>("World window", canvas);
        Transform t = world.transform;
        GameObject overall = Make("Overall", t), countries = Make("Countries", t);
        world.Tabs = new List<GameObject> { overall, countries };
        world.Buttons = new List<DiseaseButton>();
        world.Buttons.Add(Button("Overall tab", t, world.OpenOverall, "Overall").gameObject.AddComponent<DiseaseButton>());
        world.Buttons.Add(Button("Countries tab", t, world.OpenCountries, "Countries").gameObject.AddComponent<DiseaseButton>());
        foreach (DiseaseButton b in world.Buttons) b.isVirus = true;
        world.diagram = Bar("World bar", overall.transform);
        Label("World dead label", overall.transform, "Dead");
        world.TextDead = Text("World dead", overall.transform);
        world.TextDeadPer = Text("World dead %", overall.transform);
        Label("World infected label", overall.transform, "Infected");
        world.TextInfected = Text("World infected", overall.transform);
        world.TextInfectedPer = Text("World infected %", overall.transform);
        Label("World healthy label", overall.transform, "Healthy");
        world.TextHealthy = Text("World healthy", overall.transform);
        world.TextHealthyPer = Text("World healthy %", overall.transform);
        countries.SetActive(false);
        Button("Close world", t, world.CloseWindows, "Close");

        Table table = Make<Table>("Table", countries.transform);
        table.Content = table.transform;
        table.Items = new List<TableItem>();
        // Rows follow the names in sorted order, not the map's record order, so an id is a place
        // in that list: records Chile, Brazil, Angola give Angola 0, Brazil 1, Chile 2.
        string[] names = CountryLines().Select(l => l.Split(';')[0]).OrderBy(n => n).ToArray();
        for (int i = 0; i < names.Length; i++)
        {
            TableItem item = Make<TableItem>("Row " + names[i], table.transform);
            item.id = i;
            item.Country = Label(names[i] + " in table", item.transform, names[i]);
            item.infected = Text(names[i] + " infected", item.transform);
            item.healthy = Text(names[i] + " healthy", item.transform);
            item.death = Text(names[i] + " dead", item.transform);
            item.regions = Make<RegionTableItem>(names[i] + " ports", item.transform);
            item.regions.airplane = Image(names[i] + " airport", item.regions.transform);
            item.regions.ship = Image(names[i] + " ship port", item.regions.transform);
            item.Alloceted = Text(names[i] + " money", item.transform);
            Image(names[i] + " row", item.transform).gameObject.AddComponent<TableVisible>();
            table.Items.Add(item);
        }
        // Both table parents are the same Countries object, so either mode's table lands in the
        // one tab.
        table.gameObject.SetActive(false);
        data.table = table;
        data.VirusTableParent = countries.transform;
        data.AntidotTableParent = countries.transform;
        return world;
    }

    /// <summary>
    /// The yes/no dialog is a hidden window inside the menu, so it can show only while the menu is
    /// active too.
    /// </summary>
    private static MenuWindow GameMenu(Transform canvas)
    {
        MenuWindow menu = Window<MenuWindow>("Game menu", canvas);
        Transform t = menu.transform;
        menu.groupbuttons = Make<CanvasGroup>("Menu buttons", t);
        Transform b = menu.groupbuttons.transform;
        Button("Restart", b, menu.OnRestartClick, "Restart");
        menu.LoadButton = Button("Load", b, menu.OnLoadClick, "Load");
        Button("Save and exit", b, menu.OnSaveAndExitClick, "SaveAndExit");
        menu.MusicBtn = Button("Music on/off", b, menu.FastChangeMusic, "Music");
        menu.SoundBtn = Button("Sound on/off", b, menu.FastChangeSound, "Sound");
        Button("Close menu", b, menu.CloseWindows, "Close");

        MenuDialogWindow dialog = Window<MenuDialogWindow>("Menu dialog", t);
        dialog.message = Label("Menu question", dialog.transform, "");
        Button("Yes", dialog.transform, dialog.OnAcceptClick, "Yes");
        Button("No", dialog.transform, dialog.OnCancelClick, "No");
        menu.dialog = dialog;
        return menu;
    }

    private static MessageWindow Message(Transform canvas)
    {
        MessageWindow message = Window<MessageWindow>("Message", canvas);
        message.Icon = Image("Message icon", message.transform);
        message.MesText = Text("Message text", message.transform);
        message.close = Button("Close message", message.transform, message.CloseWindows, "Close");
        return message;
    }

    private static TutorialWindow Tutorial(Transform canvas)
    {
        TutorialWindow tutorial = Window<TutorialWindow>("Tutorial", canvas);
        tutorial.gameObject.AddComponent<Animator>();
        tutorial.Cards = new List<TutorialCard>();
        tutorial.Particles = new List<ParticleSystem>();
        string[] cards = { "TutorialMap", "TutorialPopups", "TutorialEvolve" };
        for (int i = 0; i < cards.Length; i++)
        {
            // index is copied so each play button passes its own card, 0 to 2, not the loop's
            // final 3.
            int index = i;
            TutorialCard card = Make<TutorialCard>("Tutorial card " + (i + 1), tutorial.transform);
            card.gameObject.AddComponent<Animator>();
            setTextScript texts = card.gameObject.AddComponent<setTextScript>();
            texts.my = new List<Text> { Text("Card " + (i + 1) + " value", card.transform, "0"), Text("Card " + (i + 1) + " change", card.transform) };
            Label("Card " + (i + 1) + " text", card.transform, cards[i]);
            card.PlayPanel = Make<CanvasGroup>("Card " + (i + 1) + " play", card.transform);
            Button("Play card " + (i + 1), card.transform, () => tutorial.PlayCard(index));
            tutorial.Cards.Add(card);
            tutorial.Particles.Add(Make<ParticleSystem>("Card " + (i + 1) + " particles", card.transform));
        }
        Button("Close tutorial", tutorial.transform, tutorial.CloseWindows, "GotIt");
        return tutorial;
    }
}
