/*
 * Links the game's controllers at scene load. `Awake` wires events between them, for example map
 * country changes to the data and game controllers, and game results to the window controller.
 * `Start` then initialises the map and passes its country, airport and port lists to the game
 * controller. If a save is being loaded, `Start` restores the game before gameplay begins. Menu
 * choices are mapped to restart, load or save-and-exit, and the game is also saved on application
 * quit.
 */
using UnityEngine;
using AMConfigsParser;

/// <summary>
/// `MULTI` is the default selection and is passed to `translator.Init` in `Awake`.
/// </summary>
public enum Languages { RU, ENG, MULTI }

/// <summary>
/// Класс контроллера, который связывает компоненты контроллеров игры
/// </summary>
/// 
public class MainController : MonoBehaviour {

	public GameController		gameController;			// логический контроллер
	public MapController		mapCointroller;			// контроллер карты
	public DataController		dataController;			// контролллер данных
	public WindowsController	windowsController;		// контроллер окошек
    public InterstitialController interstitialController;//контроллерт интрплоейра
	public Sounder				sounder;				// Контроллер звуков
	public Translator			translator;				// Контроллер языков

    public Languages Language = Languages.MULTI;        // Переменная текущего языка (для выбора в редакторе)


    private void Awake()
    {
        // `StaticData.Init` runs only while `StaticData.loaded` is false, so scene reloads reuse
        // data that is already loaded.
        if (!StaticData.loaded)
        {
            StaticData.Init();
        }

        //Инициализация компонентов контроллеров игры
		//! также передаю swich-кейс контроллера окошек с переключателями районов на информацию о районе
		//Также обработчик проростановки на таб

		windowsController.Init(gameController ,new EmptyEvent(PlaySoundTap), new BoolEvent(PlayEvolve), new StringEvent(PlaySound), ShowTable, new ForInfoCountry(dataController.GetInfoAboutCountry));

        //Связываем контроллер контроллер данных с контроллером карты
        mapCointroller.ChangeCountryEvent += dataController.CountryChanged;
        // Handlers run in the order they were added, so the data controller sees a country change
        // before the game controller does.
        mapCointroller.ChangeCountryEvent += gameController.ChangeNewCountryForInfect;

		gameController.RefreshAllEvent += dataController.RefreshData;
		gameController.IWantPlaySound += PlaySound;

		gameController.CoinsChangedEvent += dataController.CoinsChangedEventHandler;

		gameController.WinEvent += windowsController.WinHanlder;
		gameController.LoseEvent += windowsController.LoseHanlder;

        // Assigned with `=`, so this replaces any delegate set earlier rather than adding another.
        interstitialController.ShowButtonWatchVideo = windowsController.ShowVideoWatchButton;

        // The ad timer restarts both when gameplay starts and when the watch-video window closes.
        windowsController.WindowWatchVideoClosed += interstitialController.GameStartedHandler;
        gameController.GamePlayStartedEvent += interstitialController.GameStartedHandler;

        translator.Init(Language);

        windowsController.MenuAcceptChoosenEvent += MenuAcceptChoosenEventHandler;

        // These camera effects are fetched from the main camera and switched off at startup.
        var analogCamera = Camera.main.GetComponent<CC_AnalogTV>();
        var darkCamera = Camera.main.GetComponent<CC_HueSaturationValue>();
        var vibrance = Camera.main.GetComponent<CC_Vibrance>();
        analogCamera.enabled = false;
        darkCamera.enabled = false;
        vibrance.enabled = false;
    }

    // Use this for initialization
    void Start () 
	{
        // The map must be initialised first, because the country, airport and ship-port lists
        // passed to the game controller come from it.
        mapCointroller.Init();
        // Передаем компоненту контроллера данных список стран и их названий
        var listOfCountries = mapCointroller.GetCountries();
        // Передаем  лист стран логическому контроллеру
        gameController.Init();
        gameController.SetCountryList(listOfCountries);
        gameController.SetAirportsList(mapCointroller.GetAirports());
        gameController.SetShipPortsList(mapCointroller.GetShipPorts());
        // `loadedGame` is set by the menu's load choice. A saved game is restored, and its mailbox
        // is restored only in antidote mode, when `isVirusGame` is false.
        if (StaticData.loadedGame)
        {
            gameController.LoadGame(SavesController.current.GetSaveGameString());
            StaticData.newGame = false;

            if(!StaticData.isVirusGame)
            {
                windowsController.MailBox.LoadMailBox(SavesController.current.GetMailBoxString());
            }
        }

        windowsController.ShowNeedInterface();

        //музыка
        MMusic.SetAudio((StaticData.isVirusGame) ? StaticData.AudioBig("VirusMusic") : StaticData.AudioBig("AntidoteMusic"), true);

        // `GameOverEvent` is subscribed only after gameplay has started.
        gameController.StartFunctionaling();
		windowsController.GameOverEvent += gameController.GameOverHandler;
    }

    [ContextMenu("PlayAtivirus")]
    public void PlayAtivirus()
    {
        StaticData.isVirusGame = false;
    }

    [ContextMenu("PlayVirus")]
    public void PlayVirus()
    {
        StaticData.isVirusGame = true;
    }

	private void ShowTable()
	{
        dataController.ShowTable(mapCointroller.GetCountries());
    }

	public void PlaySoundTap()
	{
		PlaySound ("Tap");
	}

	// Вкладка эволюция
	public void PlayEvolve(bool value)
	{
		// `true` selects the virus evolve sound, and `false` selects the antidote one.
		if (value) 
		{
			PlaySound ("EvolveVirus");
		} 
		else 
		{
			PlaySound ("EvolveAntidot");
		}
	}
		
	// Стандартное проигрывания звука 
	public void PlaySound(string value)
	{
		sounder.Play (value);
	}

    //Обработчик на выбор нужной вкладки если игро
    private void MenuAcceptChoosenEventHandler(int value)
    {
        // 0 restarts and 1 loads, both returning to "Game"; 2 saves and goes to "Menu". Any other
        // value does nothing.
        switch(value)
        {
            case 0:
                {
                    gameController.Restart();
                    windowsController.OnExit("Game");
                }
                break; 
            case 1:
                {
                    gameController.Load();
                    windowsController.OnExit("Game");
                }
                break;
            case 2:
                {
                    gameController.SaveAndExit();
                    windowsController.OnExit("Menu");
                }
                break;
        }
    }

    private void OnApplicationQuit()
    {
       // Saves the game on quit, just as menu choice 2 does.
       gameController.SaveAndExit();
    }
}
