/*
 * Runs the outbreak simulation and ties its controllers together. Awake connects the popup
 * controller to this class and subscribes the port, popup, news and AI controllers to its events.
 * Init creates the GameLogicalEvents hub, which SetCountryList then subscribes each country to,
 * and StartFunctionaling picks the loaded, new virus or new antidote path. Once play begins,
 * StartAllGameProcess launches four coroutines that share the pause flag and the global StaticData
 * counters to advance days, award DNA and money, and check end conditions. Save strings hold
 * country records joined by '&', then '|' and the StaticData string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Text;

/// <summary>
/// Класс игрового процесса. Распределение зависимостей
/// </summary>

public class GameController : MonoBehaviour
{
    public AirportsController airportsController;
    public ShipPortsController shipPortsController;
    public PopupController popupController;
    public NewsController newsController;
    public AIController aiController;

    private CC_AnalogTV analogCamera;
    private CC_HueSaturationValue darkCamera;
    private CC_Grayscale grayCamera;

    public event BoolEvent TimeScaleChanged;
    public event StringEvent IWantPlaySound;
    public event EmptyEvent RefreshAllEvent;
    public event EnumEvent GameStatusChanged;
    public event IntEvent CoinsChangedEvent;
    public event EmptyEvent StartDemoSceneEvent;
    public event EmptyEvent NewGameStarted;

    public event IntEvent WinEvent;
    public event IntEvent LoseEvent;
    public event EmptyEvent GamePlayStartedEvent;

    /// <summary>
    /// Countries keyed by their GameObject name. NameCountries holds the same names in a list so a
    /// random index can be drawn, and InfectedCountries collects the names of countries that report
    /// infection or load as infected.
    /// </summary>
    private Dictionary<string, CountryMap> cmDictionary;
    private List<string> NameCountries;
    private List<string> InfectedCountries;

    private bool isAutoplay;
    private bool newGame = false;
    /// <summary>
    /// pause stops the coroutines from doing work, while GlobalPause marks a pause chosen with the
    /// speed control, which ResumeGame will not lift.
    /// </summary>
    private bool pause = false;
    private bool GlobalPause = false;

    public GameLogicalEvents eventsInGame;//вторая часть зависимости. она отлавливает события игры и триггерит новые события. в отдельном скрипте подвынесли чтоб не замуторять здесь
    /// <summary>
    /// Supplied from outside; SaveAndExit calls it only in antidote mode, to store the mailbox
    /// state next to the save.
    /// </summary>
    public Func<string> GetSaveStringMailBox;

    //для ведения истории
    private int nowDNA;
    /// <summary>
    /// Copies of the StaticData values, taken when the coroutines credit DNA or money.
    /// </summary>
    private int nowMoney;

    #region Getters
    public Virus Virus_player
    {
        get { return (StaticData.NowVirus); }
    }
    #endregion

    #region MonoBehaviour
    // Use this for initialization
    void Awake()
    {
        //entire channel must have - camera
        analogCamera = Camera.main.GetComponent<CC_AnalogTV>();
        darkCamera = Camera.main.GetComponent<CC_HueSaturationValue>();
        grayCamera = Camera.main.GetComponent<CC_Grayscale>();

        // Popup sound requests are raised again through IWantPlaySound, so listeners of this class
        // also hear them.
        popupController.IWantPlaySound += (string value) =>
        {
            if (IWantPlaySound != null)
                IWantPlaySound(value);
        };
        popupController.CoinsChangedEvent += CoinsChangedEventHandler;

        pause = false;

        // Each TimeScaleChanged raise passes the pause flag to all five controllers;
        // GameStatusChanged reaches only the port and popup controllers, and every RefreshAllEvent
        // also starts a news day.
        TimeScaleChanged += airportsController.TimeScaleChangedHandler;
        TimeScaleChanged += shipPortsController.TimeScaleChangedHandler;
        TimeScaleChanged += popupController.TimeScaleChangedHandler;
        TimeScaleChanged += newsController.TimeScaleChangedHandler;
        TimeScaleChanged += aiController.TimeScaleChangedHandler;

        GameStatusChanged += airportsController.StatusGameChangedHandler;
        GameStatusChanged += shipPortsController.StatusGameChangedHandler;
        GameStatusChanged += popupController.StatusGameChangedHandler;
        RefreshAllEvent += newsController.NewDay;

    }
    //after awake - other objects and scripts was inited
    public void Init()
    {
        // Must run before SetCountryList, which subscribes each country to this new
        // GameLogicalEvents object; cure progress starts the antidote AI through
        // StartProgressCureEvent.
        eventsInGame = new GameLogicalEvents();
        aiController.Init();
        eventsInGame.StartProgressCureEvent += aiController.StartAntidoteAI;
    }

    // Use this for initialization
    public void StartFunctionaling()
    {
        airportsController.StartGame();
        shipPortsController.StartGame();
        Virus_player.VirusChange();

        if (StaticData.loadedGame)
        {
            CameraShaderEnabled();
            // The flag is cleared so a later start is not treated as a load again.
            StaticData.loadedGame = false;
            StaticData.NowGameStatus = GameStatus.Start;
            if (!StaticData.isVirusGame)
            {
                 // If the virus in an antidote save already has modifications, the virus AI takes
                 // over, and the antidote AI is detached from the cure event so it cannot start as
                 // well.
                 if (Virus_player.GetNowCountModifi > 0)
                {
                    this.eventsInGame.StartProgressCureEvent -= aiController.StartAntidoteAI;
                    aiController.StartVirusAI();
                }

                StartAllGameProcess();
            }
            else
                if (InfectedCountries.Count < 1)
            {
                // A virus save with no infected country is still at its first pick, so play waits
                // for the player to tap a country, as in a new game.
                newGame = true;
                popupController.PlayTapedEvent += StartGame;
            }
            else
            {
                // Otherwise the saved virus game resumes at once with the antidote AI running.
                aiController.StartAntidoteAI();
                StartAllGameProcess();
            }
        }
        else
      if (StaticData.newGame)
        {
            StaticData.NowDate = DateTime.Now;
            newGame = true;

            if (StaticData.isVirusGame)
            {
                // A new virus game only arms StartGame; the clock and coroutines start once the
                // player taps a country.
                popupController.PlayTapedEvent += StartGame;
                if (NewGameStarted != null)
                    NewGameStarted();
            }
            else
            {
                // The antidote game starts 15 days back, so the 15-day demo run ends on today's
                // date; the demo infects a random country, which the virus AI then drives.
                StaticData.NowDate = StaticData.NowDate.AddDays(-15);
                StartDemoScene();
                aiController.NewGameAIVirus();
            }
            if (RefreshAllEvent != null)
                RefreshAllEvent();
        }
        if (GamePlayStartedEvent != null)
            GamePlayStartedEvent();
    }
    #endregion

    #region Set Lists
    public void SetCountryList(List<CountryMap> cmList)
    {
        // Dictionary.Add throws on a duplicate country name. Each country's population is added
        // into StaticData.FullPopulation, and the healthy count starts equal to that total.
        cmDictionary = new Dictionary<string, CountryMap>();
        NameCountries = new List<string>();
        foreach (CountryMap cm in cmList)
        {
            NameCountries.Add(cm.name);
            cmDictionary.Add(cm.name, cm);
            cm.AirStatusChangedEvent += AirportStatusChanged;
            cm.ShipStatusChangedEvent += ShipportStatusChanged;
            StaticData.FullPopulation += cm.FullPopulation;
            cm.InfectEvent += CountryInfected;

            eventsInGame.AddSubscription(cm);
        }

        InfectedCountries = new List<string>();
        StaticData.NowHealthy = StaticData.FullPopulation;
    }

    public void SetAirportsList(List<Airport> airports)
    {
        airportsController.setAirportsList(airports);
    }

    public void SetShipPortsList(List<ShipPort> shipPorts)
    {
        shipPortsController.setShipPortList(shipPorts);
    }
    #endregion

    /////////////
    ///
    ///     USER BUTTONS FROM UI
    #region UI
    //seter for now selected country
    public void ChangeNewCountryForInfect(CountryMap country)
    {
        if (country == null)
        {
            if (newGame && StaticData.isVirusGame)
                popupController.HideAllPopups();
        }
        else
        {
            if (newGame && StaticData.isVirusGame)
            {
                popupController.ShowPopupPlay(country);
            }
        }
    }

    public void ChangeSpeed(int value)
    {
        // Speed 0 pauses but keeps the last speed: after ChangeSpeed(3), ChangeSpeed(0) leaves
        // Time.timeScale at 3 and only sets the pause flags, and a later nonzero value replaces
        // it.
        Time.timeScale = value == 0 ? StaticData.nowTimeScale : value;
        StaticData.nowTimeScale = Time.timeScale;
        if (value == 0)
        {
            PauseGame();
            GlobalPause = true;
        }
        else
        {
            // GlobalPause must be cleared before ResumeGame, which ignores calls while it is set.
            GlobalPause = false;
            ResumeGame();
            AudioListener.volume = 1f;
        }
    }

    public void Autoplay(Image img)
    {
        isAutoplay = !isAutoplay;
        img.color = isAutoplay ? Color.gray : Color.white;
        popupController.AutoClickStatusChange(isAutoplay);
        if (IWantPlaySound != null)
            IWantPlaySound("Tap");
    }
    #endregion

    //this func example for event "I am close my airoport"
    #region Ports

    public void AirportStatusChanged(CountryMap country, bool status)
    {
        country.GetAirport.ChangeSprite(status);
        {
            Airport airport = country.GetAirport;
            ShipPort sh = country.GetShipPort;
            // A missing port counts as open. The region closes once the airport is closed and the
            // ship port is closed, open or absent; any other ship port status keeps it from
            // closing.
            RegionStatus a = airport == null ? RegionStatus.Open : airport.GetStatus();
            RegionStatus b = sh == null ? RegionStatus.Open : sh.GetStatus();
            if (a == RegionStatus.Close)
                if (b == RegionStatus.Close || b == RegionStatus.Open)
                    eventsInGame.CloseAllRegion(country.name);
        }
    }

    public void ShipportStatusChanged(CountryMap country, bool status)
    {
        country.GetShipPort.ChangeSprite(status);

        {
            Airport airport = country.GetAirport;
            ShipPort sh = country.GetShipPort;
            // The same rule as AirportStatusChanged, with the airport and ship port roles swapped.
            RegionStatus a = airport == null ? RegionStatus.Open : airport.GetStatus();
            RegionStatus b = sh == null ? RegionStatus.Open : sh.GetStatus();
            if (b == RegionStatus.Close)
                if (a == RegionStatus.Close || a == RegionStatus.Open)
                    eventsInGame.CloseAllRegion(country.name);
        }
    }
    #endregion

    //Win condition if virus is killed all other
    public void ModificationBuyed(Modification value)
    {
        // Buying a virus modification in virus mode starts cure progress, whose event may start
        // the antidote AI; the AI is then detached, so later purchases do not reach it through
        // that event.
        if (value.isVirus && StaticData.isVirusGame)
        {
            this.eventsInGame.StartProgressCure();
            this.eventsInGame.StartProgressCureEvent -= aiController.StartAntidoteAI;
        }
        this.Virus_player.VirusChange();

        if (this.RefreshAllEvent != null)
            this.RefreshAllEvent();

        // End conditions are checked after each purchase as well as each day.
        isEndGame();
    }

    //WIN CONDITION - if country is infected
    private void CountryInfected(GameObject obj)
    {
        InfectedCountries.Add(obj.name);
        // Each infection is worth 3 to 5, since Unity's integer Range excludes its upper bound;
        // virus mode pays it through a popup, and antidote mode adds it to DNA directly.
        if (StaticData.isVirusGame)
            popupController.ShowPopup(StaticData.isVirusGame, PopupType.VPIN1, UnityEngine.Random.Range(3, 6),
                obj.GetComponent<CountryMap>());
        else
            StaticData.NowDna += UnityEngine.Random.Range(3, 6);
        eventsInGame.InfectedNewCountry(obj.name);
        // Once more than one country is infected, each further infection raises LotInfectedCountry
        // again.
        if (InfectedCountries.Count > 1)
            eventsInGame.LotInfectedCountry();
    }

    //IEnumerators - time bombs for main game process
    //DAY - all countries ready self
    IEnumerator Day()
    {
        bool noiseStarted = false;
        while (true)
            if (!pause)
            {
                // Each pass waits 1.5 seconds of scaled time, so higher speeds advance days
                // sooner; while paused the loop yields every frame without advancing.
                yield return new WaitForSeconds(1.5f);
                StaticData.NowDate = StaticData.NowDate.AddDays(1);
                foreach (var Country in cmDictionary)
                    Country.Value.CaclulateDamage(this);

                //camera shader
                float perDead = (float)(StaticData.NowDead / StaticData.FullPopulation);
                analogCamera.noiseIntensity = perDead * 0.3f;
                darkCamera.value = perDead * -5f;
                if (perDead > 0.8f && !noiseStarted)
                {
                    noiseStarted = true;
                    StartCoroutine(Noise());
                }
                if (RefreshAllEvent != null)
                    RefreshAllEvent();
                WhatHappend();
                isEndGame();
            }
            else
            {
                yield return null;
            }
    }

    //DNA - give known like time bomb
    IEnumerator GivingDNA()
    {
        while (true)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(4, 12));
            while (pause)
                yield return null;
            {
                CountryMap cm = GetRandomInfectedCountry();
                // The DNA amount is 1 or 2, or up to 3 once the country has deaths, because the
                // integer Range upper bound is excluded; 3 uses the VPIN3 popup and smaller
                // amounts use VPIN2.
                int DNA = UnityEngine.Random.Range(1, cm.NowDead > 0 ? 4 : 3);
                if (StaticData.isVirusGame)
                {
                    if (InfectedCountries.Count != 0)
                    {
                        PopupType type = DNA <= 2 ? PopupType.VPIN2 : PopupType.VPIN3;
                        popupController.ShowPopup(true, type,
                            DNA, cm);
                    }
                }
                else
                {
                    // In antidote mode the amount is credited without a popup.
                    StaticData.NowDna += DNA;
                    nowDNA = StaticData.NowDna;
                }
            }
        }

    }

    //MONEY
    IEnumerator GivingMoney()
    {
        // Draws an infected country every fixed update until one can pay, then waits 4 to 11
        // seconds before the next payment.
        bool paid = false;
        while (true)
        {
            while (pause)
                yield return null;

            paid = false;
            while (!paid)
            {
                while (pause)
                    yield return null;
                CountryMap cm = GetRandomInfectedCountry();
                // One draw in a hundred switches to a random neighbour of that country, so the
                // neighbour pays instead.
                if (UnityEngine.Random.Range(0f, 1f) < 0.01f && cm.GetNeighbour.Count > 0)
                {
                    cm = cmDictionary[cm.GetNeighbour[UnityEngine.Random.Range(0, cm.GetNeighbour.Count)]];
                }
                int Cost = cm.HowMuchICanGiveMoney();
                if (Cost > 0)
                {
                    if (!StaticData.isVirusGame)
                    {
                        if (InfectedCountries.Count != 0)
                        {
                            // In antidote mode the amount selects the popup type: Cost 1 gives
                            // type 2, Cost 2 gives type 1 and Cost 3 gives type 0.
                            popupController.ShowPopup(false, (PopupType)(4 - Cost - 1),
                          Cost, cm);
                        }
                    }
                    else
                    {
                        // In virus mode the country pays at once and the money is credited without
                        // a popup.
                        cm.TakeMyMoney(Cost);
                        StaticData.NowMoney += Cost;
                        nowMoney = StaticData.NowMoney;
                    }
                    paid = true;
                }
                else
                    yield return new WaitForFixedUpdate();
            }

            yield return new WaitForSeconds(UnityEngine.Random.Range(4, 12));
        }
    }

    //MONEY AUTO - passive income for some progress modifi
    IEnumerator PassiveMoney()
    {
        while (true)
        {
            if (!pause)
            {
                // The income is read from StaticData.AntidotProgress[20] on each pass, so it
                // follows changes to that entry, and it is added every 6 to 11 seconds even when
                // it is zero.
                int cost = StaticData.AntidotProgress[20];
                StaticData.NowMoney += cost;
                if (this.CoinsChangedEvent != null)
                    this.CoinsChangedEvent(cost);
                if (this.RefreshAllEvent != null)
                    this.RefreshAllEvent();
                yield return new WaitForSeconds(UnityEngine.Random.Range(6, 12));
            }
            else
                yield return new WaitForFixedUpdate();
        }
    }

    public void CoinsChangedEventHandler(int cost)
    {
        // Relays coin changes from popups to this class's listeners and refreshes the UI.
        if(this.CoinsChangedEvent!=null)
        this.CoinsChangedEvent(cost);
        if(this.RefreshAllEvent !=null)
            this.RefreshAllEvent();
    }

    //in this func we check quantity of dead and will trigger appropriate events
    public void WhatHappend()
    {
        float p = (float)decimal.ToDouble(StaticData.NowDead / StaticData.FullPopulation);
        float p2 = (float)decimal.ToDouble(StaticData.NowInfected / StaticData.FullPopulation);
        if (StaticData.NowDead > 1000000000)
            eventsInGame.BillionDead();
        // The thresholds are cumulative and checked every day: at 35 percent dead, MillionDead,
        // Million2Dead and Million3Dead are all raised again each day.
        if (p > 0.1f) eventsInGame.MillionDead();
        if (p > 0.2f) eventsInGame.Million2Dead();
        if (p > 0.3f) eventsInGame.Million3Dead();
        if (p > 0.4f) eventsInGame.FireDead();
        if (p > 0.5f) eventsInGame.VirusVeryStrong();
        if (p > 0.6f) eventsInGame.VirusStartKill();
        if (p > 0.7f) eventsInGame.CrachBanks();
        if (p > 0.8f) eventsInGame.LotDead();
        if (p > 0.9f) eventsInGame.VirusWillKillAll();
        // NobodyHealthy needs dead plus infected, rounded to a whole number, to equal the total
        // population exactly.
        if (decimal.Round(StaticData.NowDead + StaticData.NowInfected) == StaticData.FullPopulation) eventsInGame.NobodyHealthy();
        if (StaticData.NowVirus.GetPerNowCurrentModifi() > 0.5f) eventsInGame.ProgressCure50();
        if (StaticData.NowVirus.GetPerNowCurrentModifi() > 0.9f) eventsInGame.ProgressCure90();
    }

    //Game logical events
    #region Game Event Handlers
    public void Restart()
    {
        // Restart and Load only stop play and set the flags that StartFunctionaling reads on the
        // next start.
        StopGameVirus();
        StaticData.SetClearGame();
        StaticData.newGame = true;

    }

    public void Load()
    {
        this.StopGameVirus();
        StaticData.loadedGame = true;

    }

    public void SaveAndExit()
        //save game to virus shared property
        //stop all game - intercepted in MainController by seted MailBox str
    {
        // The save string is taken before stopping, while the country states are still current.
        SavesController.current.SetSaveGameString(this.SaveGame());

        if (!StaticData.isVirusGame)
            SavesController.current.SetMailBoxString(this.GetSaveStringMailBox());
        StopGameVirus();

    }

    public void StartGame(CountryMap country)
    {
        StaticData.NowGameStatus = GameStatus.Start;
        // StartGame unsubscribes itself first, so only the first tap after arming starts the game.
        popupController.PlayTapedEvent -= StartGame;
        newGame = false;
        country.InfectCountry();
        this.StartAllGameProcess();
        if (this.GameStatusChanged != null)
            GameStatusChanged(GameStatus.Start);
    }

    public void StartAllGameProcess()
    {
        // Each call starts another set of the four coroutines, so it should run once per play;
        // StopGameVirus ends them all.
        newsController.Init(this);
        StartCoroutine(Day());
        StartCoroutine(GivingDNA());
        StartCoroutine(GivingMoney());
        StartCoroutine(PassiveMoney());
    }
    

    public void PauseGame()
    {
        pause = true;
        if (TimeScaleChanged != null)
            TimeScaleChanged(pause);
    }

    public void ResumeGame()
    {
        // A pause set through the speed control stays in force until ChangeSpeed gets a nonzero
        // value.
        if (!GlobalPause)
        {
            pause = false;
            if (TimeScaleChanged != null)
                TimeScaleChanged(pause);
        }
    }

    //stoping game
    //for initiale restart event and for healing process
    public void StopGameVirus()
    {
        // Ends every coroutine started by this component, including the day, DNA, money, noise and
        // demo loops.
        StopAllCoroutines();
        StaticData.NowGameStatus = GameStatus.Stop;
        if (GameStatusChanged != null)
            GameStatusChanged(GameStatus.Stop);
    }

    //antidot part
    public void StopGameAntidote()
    {
        StopAllCoroutines();
        StartCoroutine(Healing());
    }

    //Game Over - for all panels
    //trigger this event + sub virus stopper and antidaot stopper
    public void GameOverHandler(bool isVirus, bool isWin, Action<EmptyEvent> AddHandler)
    {
        // The caller's AddHandler receives StopGameVirus for both sides. The antidote side also
        // returns to normal speed, stops and hides popups, and switches to the Healing loop.
        if (isVirus)
            AddHandler(StopGameVirus);
        else
        {
            ChangeSpeed(1);
            AddHandler(StopGameVirus);
            popupController.StopAllCoroutines();
            popupController.HideAllPopups();
            this.StopGameAntidote();
        }
    }

    //is End game
    public void isEndGame()
    {
        // The conditions are checked in priority order: a finished cure, then everyone dead, then
        // at most half a person infected while someone is healthy. Virus mode loses on the first
        // and third and wins on the second; antidote mode is the reverse.
        if (StaticData.NowVirus.GetPerNowCurrentModifi() == 1)
        {
            if (StaticData.isVirusGame && LoseEvent != null)
                LoseEvent(lossCondition.ProgressModifi);
            else if (!StaticData.isVirusGame && WinEvent != null)
                WinEvent(wincondition.ProgressModifi);
        }
        else if (decimal.Round(StaticData.NowDead) == StaticData.FullPopulation)
        {
            if (!StaticData.isVirusGame && LoseEvent != null)
                LoseEvent(lossCondition.Dead);
            else if (StaticData.isVirusGame && WinEvent != null)
                WinEvent(wincondition.Kill);
        }
        else if (StaticData.NowInfected <= 0.5m &&
            StaticData.NowHealthy > 0)
        {
            if (StaticData.isVirusGame && LoseEvent != null)
                LoseEvent(lossCondition.Healthy);
            else if (!StaticData.isVirusGame && WinEvent != null)
                WinEvent(wincondition.NobodyInfected);
        }

    }

    public void WinLose(int type)
    {
        
    }

    //Buttons for testing
    [ContextMenu("p0")]
    public void p0()
    {
        // Editor context menu commands that raise the same results as the three isEndGame
        // branches, in the same order.
        if (StaticData.isVirusGame && LoseEvent != null)
            LoseEvent(lossCondition.ProgressModifi);
        else if (!StaticData.isVirusGame && WinEvent != null)
            WinEvent(wincondition.ProgressModifi);
    }
    [ContextMenu("p1")]
    public void p1()
    {
        if (!StaticData.isVirusGame && LoseEvent != null)
            LoseEvent(lossCondition.Dead);
        else if (StaticData.isVirusGame && WinEvent != null)
            WinEvent(wincondition.Kill);
    }

    [ContextMenu("p2")]
    public void p2()
    {
        if (StaticData.isVirusGame && LoseEvent != null)
            LoseEvent(lossCondition.Healthy);
        else if (!StaticData.isVirusGame && WinEvent != null)
            WinEvent(wincondition.NobodyInfected);
    }
    [ContextMenu("GiveMoney")]
    public void GiveMoney()
    {
        // Shows a money popup worth 500 to 999 for a random infected country, and does nothing
        // while none is infected.
        if (InfectedCountries.Count != 0)
        {
            CountryMap cm = GetRandomInfectedCountry();
            popupController.ShowPopup(StaticData.isVirusGame, PopupType.VPIN3,
                UnityEngine.Random.Range(500, 1000), cm);
        }
    }
    #endregion

    //easy getters for out
    public CountryMap GetCountry(string name)
    {
        return cmDictionary[name];
    }

    public CountryMap GetRandomInfectedCountry()
    {
        // Needs at least one infected country.
        return cmDictionary[InfectedCountries[UnityEngine.Random.Range(0, InfectedCountries.Count)]];
    }

    /// <summary>
    /// Static, so the last pick is shared by all instances and persists across games.
    /// GetRandomCountry redraws until the name differs from it, so two calls in a row never return
    /// the same country.
    /// </summary>
    private static string lastRandomCountry = string.Empty;
    public string GetRandomCountry()
    {
        string str;
        while (true)
        {
            str = NameCountries[UnityEngine.Random.Range(0, cmDictionary.Count)];
            if (lastRandomCountry != str)
            {
                lastRandomCountry = str;
                break;
            }
        }
        return str;
    }

    IEnumerator Noise()
    {
        while (true)
        {
            // Each burst fades the scanlines up toward a random target, snapping to it within 0.3,
            // then fades them down and snaps to zero below 0.1. Dividing deltaTime by the game
            // speed keeps the pace the same at any speed, and bursts come 0.1 to 6 seconds apart.
            float need = UnityEngine.Random.Range(0f, 1.5f);
            analogCamera.scanlinesCount = UnityEngine.Random.Range(400, 600);
            analogCamera.scanlinesOffset = 0;
            // Range(-1, 1) yields -1 or 0, and Mathf.Sign of 0 is 1, so the drift direction is -1
            // or 1.
            float sign = Mathf.Sign(UnityEngine.Random.Range(-1, 1));
            bool show = true;
            while (true)
            {
                if (show)
                {
                    analogCamera.scanlinesIntensity = Mathf.Lerp(analogCamera.scanlinesIntensity, need, ((Time.deltaTime / StaticData.nowTimeScale) * 6));
                    if (analogCamera.scanlinesIntensity >= need - 0.3f)
                    {
                        analogCamera.scanlinesIntensity = need;
                        show = false;
                    }
                }
                if (!show)
                {
                    analogCamera.scanlinesIntensity = Mathf.Lerp(analogCamera.scanlinesIntensity, 0f, ((Time.deltaTime / StaticData.nowTimeScale) * 3));
                    if (analogCamera.scanlinesIntensity <= 0.1f)
                    {
                        analogCamera.scanlinesIntensity = 0;
                        break;
                    }
                }
                analogCamera.scanlinesOffset += (Time.deltaTime / StaticData.nowTimeScale) * sign * 10;
                yield return new WaitForFixedUpdate();
            }
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 6f));
        }
    }

    // demo scene - creating first zero one, infect and general game funk ot need in demo
    private void StartDemoScene()
    {
        // The demo starts at speed 10 with the grey and noise shaders on, infects a random country
        // and hands over to Days for 15 days.
        StaticData.NowGameStatus = GameStatus.Start;
        if (this.StartDemoSceneEvent != null)
            this.StartDemoSceneEvent();
        //разомнем глаза)
        grayCamera.amount = .64f;
        analogCamera.noiseIntensity = 0.4f;
        Time.timeScale = 10;
        StaticData.nowTimeScale = Time.timeScale;
        CountryMap cm = cmDictionary[GetRandomCountry()];
        cm.InfectCountry();
        cm.StartSelect();
        StartCoroutine(Days(15));
    }

    IEnumerator Days(int count)
    {
        while (true)
            if (!pause)
            {
                // Speed eases toward 1 by a three-hundredth of the gap each day, from 10 to about
                // 9.97 on the first day. The shaders ease toward zero by a factor that grows as
                // count falls: 0.64/15 on the first day and 0.64 on the last.
                Time.timeScale = Mathf.Lerp(Time.timeScale, 1, 0.003333333f);
                StaticData.nowTimeScale = Time.timeScale;
                grayCamera.amount = Mathf.Lerp(grayCamera.amount, 0, 0.64f / count);
                analogCamera.noiseIntensity = Mathf.Lerp(analogCamera.noiseIntensity, 0, 0.4f / count);
                yield return new WaitForSeconds(1.5f);
                StaticData.NowDate = StaticData.NowDate.AddDays(1);
                foreach (var Country in cmDictionary)
                    Country.Value.CaclulateDamage(this);
                if (RefreshAllEvent != null)
                {
                    RefreshAllEvent();
                }
                count--;
                if (count == 0)
                {
                    // After the last demo day the speed and shaders are reset, and the real game
                    // begins with the virus AI and NewGameStarted.
                    StaticData.nowTimeScale = Time.timeScale = 1;
                    StartAllGameProcess();
                    grayCamera.amount = 0;
                    analogCamera.noiseIntensity = 0;
                    aiController.StartVirusAI();
                    if (this.NewGameStarted != null)
                        this.NewGameStarted();
                    break;
                }
            }
            else
            {
                yield return null;
            }
        CameraShaderEnabled();
    }

    //antidod healing
    IEnumerator Healing()
    {
        // Runs until stopped, healing every country and advancing a day each half second of scaled
        // time, with the analog shader off.
        analogCamera.enabled = false;
        while (true)
        {
            yield return new WaitForSeconds(.5f);
            StaticData.NowDate = StaticData.NowDate.AddDays(1);
            foreach (var Country in cmDictionary)
                Country.Value.CaclulateHealing(this);
            if (RefreshAllEvent != null)
                RefreshAllEvent();

        }
    }

    //save - load funcs
    public void LoadGame(string value)
    {
        // Expects the SaveGame format: mass[0] holds country records joined by '&', each split on
        // '*' with the country name first, and mass[1] holds the StaticData string. Every name
        // must exist in cmDictionary, and infected countries are appended to InfectedCountries.
        string[] mass = value.Split('|');

        StaticData.LoadFromString(mass[1]);
        Virus_player.VirusChange();
        string[] countries = mass[0].Split('&');
        foreach(var country in countries)
        {
            string[] loc = country.Split('*');
            cmDictionary[loc[0]].LoadFromStringMass(loc);
            if (cmDictionary[loc[0]].isInfected)
                InfectedCountries.Add(loc[0]);
            loc = null;
        }
        if (RefreshAllEvent != null)
            RefreshAllEvent();
    }

    public string SaveGame()
    {
        StringBuilder build = new StringBuilder();
        // Walks the dictionary enumerator by hand and moves to the next entry only after appending
        // '&', so separators fall between records: three countries give a&b&c|static.
        var ita = cmDictionary.GetEnumerator();
        ita.MoveNext();
        for (int i = 0; i < cmDictionary.Count; i++)
        {
            build.Append(ita.Current.Value.GetSaveString());
            if (i + 1 != cmDictionary.Count)
            {
                build.Append('&');
                ita.MoveNext();
            }
        }
        build.Append('|');
        build.Append(StaticData.GetSaveString());
        return build.ToString();
    }
    #region Camera
    private void CameraShaderEnabled()
    {
        // Only the grey shader is switched off.
        grayCamera.enabled = false;
    }
    #endregion
}
