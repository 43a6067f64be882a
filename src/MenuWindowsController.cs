/*
 * Drives the main-menu windows and reports the player's start choice through `WasTapPlayEvent`.
 * Each window follows one chain: a show method attaches an opened handler; that handler detaches
 * itself and attaches a start-close handler; the start-close handler detaches itself and attaches
 * a closed handler, which detaches itself too. Because of this chain, each handler is attached
 * only for the stage it serves and does not pile up across repeated opens. `Init` must run before
 * any show method, because those methods call the stored tap-sound delegate directly. `CloseAll`
 * closes the four main windows and raises `ClosedAllEvent` once none of them is active.
 */
using UnityEngine;
using AMConfigsParser;

public class MenuWindowsController : MonoBehaviour 
{
	public MenuMainWindow		menuMainWindows;		// Окно Main Menu
	public MenuSettingWindow 	menuSettingWindow;		// Окошко меню настроек

	public MenuChooseWindow		menuChooseWindow;		// Окно выбора (новая игра и пр)
	public MenuNewLoadWindow	menuNewLoadWindow;		// Окно выбора продолжить игру или начать игру заново

    public MenuExitWindow menuExitWindow;               // Окно выхода

    /// <summary>
    /// The value passed is 0 to load a save, 1 for the virus mode and 2 for the antidote mode.
    /// </summary>
    public event IntEvent WasTapPlayEvent;				// Обработчик выбора куда идти
    public event EmptyEvent ClosedAllEvent;				// Обработчик - закрылись ли все окна меню

    /// <summary>
    /// Set in `Init`. The show and start-close handlers call it without a null check.
    /// </summary>
    private EmptyEvent PlaySoundTap;

    //Инициализация контроллера окошек главного меню
	public void Init(EmptyEvent playTapSound)
	{
        PlaySoundTap = playTapSound;
		// Прокидываем звук во все нужные окна
		menuSettingWindow.PlaySoundTap = PlaySoundTap;

        menuMainWindows.TapButtonEvent += PlaySoundTap;
        menuSettingWindow.TapButtonEvent += PlaySoundTap;
        menuChooseWindow.TapButtonEvent += PlaySoundTap;
        menuNewLoadWindow.TapButtonEvent += PlaySoundTap;
    }

    //Обработчик старта главного меню
	public void Start()
	{
        // The main menu always opens. When the game status is `Stop`, the choose window also opens
        // at once, with its opened handler attached.
        menuMainWindows.ShowWindows();

        if (StaticData.NowGameStatus == GameStatus.Stop)
        {
            menuChooseWindow.WinOpenedEvent += OnOpenedMenuChooseWindow;
            menuChooseWindow.ShowWindows();
        }

        // Repeated exit requests are ignored while the exit window is already active, so it never
        // opens twice.
        menuMainWindows.IWantExitEvent += () =>
        {
            if (!menuExitWindow.gameObject.activeInHierarchy)
            {
                ShowMenuExitWindowWindow();
            }
        };
    }
    
    //Показ окна главного меню
    public void ShowMenuMainWindows()
	{
		PlaySoundTap ();

		menuMainWindows.WinOpenedEvent += OnOpenedMenuMainWindows; 
		menuMainWindows.ShowWindows ();
	}
    //Обработчик открытия окна главного меню
    private void OnOpenedMenuMainWindows()
	{
		menuMainWindows.WinOpenedEvent -= OnOpenedMenuMainWindows;
		menuMainWindows.WinStartCloseEvent += OnStartCloseMenuMainWindows; 
	}
    //Обработчик старта закрытия окна главного меню - проигрывает звук
    private void OnStartCloseMenuMainWindows()
	{
		menuMainWindows.WinStartCloseEvent -= OnStartCloseMenuMainWindows;
		menuMainWindows.WinClosedEvent += OnCloseMenuMainWindows;
        PlaySoundTap();
    }
    //Обработчик конца закрытия окна главного меню
    private void OnCloseMenuMainWindows()
    {
        menuMainWindows.WinClosedEvent -= OnCloseMenuMainWindows;
    }

    //Показ окна настроек
    public void ShowMenuSettingWindow()
    {
        PlaySoundTap();

        menuSettingWindow.WinOpenedEvent += OnOpenedMenuSettingWindow;
        menuSettingWindow.ShowWindows();
    }

    //Обработчик открытия окна настроек
    private void OnOpenedMenuSettingWindow()
    {
        // The main menu is hidden while settings are open and shown again when settings begin to
        // close.
        menuMainWindows.gameObject.SetActive(false);

        menuSettingWindow.WinOpenedEvent -= OnOpenedMenuSettingWindow;
        menuSettingWindow.WinStartCloseEvent += OnStartCloseMenuSettingWindow;
    }
    //Обработчик старта закрытия окна настроек - проигрывает звук
    private void OnStartCloseMenuSettingWindow()
    {
        menuMainWindows.gameObject.SetActive(true);

        menuSettingWindow.WinStartCloseEvent -= OnStartCloseMenuSettingWindow;
        menuSettingWindow.WinClosedEvent += OnCloseMenuSettingWindow;
        PlaySoundTap();
    }
    //Обработчик конца закрытия окна настроек
    private void OnCloseMenuSettingWindow()
    {
        menuSettingWindow.WinClosedEvent -= OnCloseMenuSettingWindow;
    }
    //Показ окна выбора уровня
    public void ShowMenuChooseWindow()
    {
        PlaySoundTap();

        menuChooseWindow.WinOpenedEvent += OnOpenedMenuChooseWindow;
        menuChooseWindow.ShowWindows();
    }
    //Обработчик открытия окна выбора уровня
    private void OnOpenedMenuChooseWindow()
    {
        menuNewLoadWindow.gameObject.SetActive(false);
        menuMainWindows.gameObject.SetActive(false);

        menuChooseWindow.WinOpenedEvent -= OnOpenedMenuChooseWindow;
        menuChooseWindow.WinStartCloseEvent += OnStartCloseMenuChooseWindow;
    }
    //Обработчик старта закрытия окна выбора уровня - проигрывает звук
    private void OnStartCloseMenuChooseWindow()
    {
        // With a save and a status other than `Stop`, closing the choose window leads to the
        // new/load window. Otherwise the status becomes `Start` and the main menu reopens. For
        // example, on first launch with no save, the main menu returns.
        if (SavesController.current.HasSave() && StaticData.NowGameStatus != GameStatus.Stop)
        {
            menuNewLoadWindow.gameObject.SetActive(true);
            menuNewLoadWindow.ShowWindows();
        }
        else
        {
            StaticData.NowGameStatus = GameStatus.Start;

            menuMainWindows.gameObject.SetActive(true);
            menuMainWindows.ShowWindows();
        }

        menuChooseWindow.WinStartCloseEvent -= OnStartCloseMenuChooseWindow;
        menuChooseWindow.WinClosedEvent += OnCloseMenuChooseWindow;

        PlaySoundTap();
    }
    //Обработчик конца закрытия окна выбора уровня
    private void OnCloseMenuChooseWindow()
    {
        menuChooseWindow.WinClosedEvent -= OnCloseMenuChooseWindow;
    }
    //Показ окна новая/загрузить игру
    public void ShowMenuNewLoadWindow()
    {
        PlaySoundTap();

        menuNewLoadWindow.WinOpenedEvent += OnOpenedMenuNewLoadWindow;
        menuNewLoadWindow.ShowWindows();
    }
    //Обработчик открытия окна новая/загрузить игру
    private void OnOpenedMenuNewLoadWindow()
    {
        // The main menu is hidden while the new/load window is open and restored when that window
        // starts closing.
        menuMainWindows.gameObject.SetActive(false);

        menuNewLoadWindow.WinOpenedEvent -= OnOpenedMenuNewLoadWindow;
        menuNewLoadWindow.WinStartCloseEvent += OnStartCloseMenuNewLoadWindow;
    }
    //Обработчик старта закрытия окна новая/загрузить игру - проигрывает звук
    private void OnStartCloseMenuNewLoadWindow()
    {
        menuMainWindows.gameObject.SetActive(true);

        menuNewLoadWindow.WinStartCloseEvent -= OnStartCloseMenuNewLoadWindow;
        menuNewLoadWindow.WinClosedEvent += OnCloseMenuNewLoadWindow;
        PlaySoundTap();
    }
    //Обработчик конца закрытия окна новая/загрузить игру
    private void OnCloseMenuNewLoadWindow()
    {
        menuNewLoadWindow.WinClosedEvent -= OnCloseMenuNewLoadWindow;
    }

    //Показ окна выхода
    public void ShowMenuExitWindowWindow()
    {
        PlaySoundTap();

        menuExitWindow.WinOpenedEvent += OnOpenedMenuExitWindowWindow;
        menuExitWindow.ShowWindows();
    }

    //Обработчик открытия окна выхода
    private void OnOpenedMenuExitWindowWindow()
    {
        // An interstitial is shown on the first opening, when `timeShowed` is 0, or when more than
        // 60 seconds have passed since the last one. For example, reopening at 90 s after one
        // shown at 20 s shows another ad.
        if (menuExitWindow.timeShowed == 0 || Time.time - menuExitWindow.timeShowed > 60)
        {
            AMEvents.Ad.Interstitial.ShowMandatoryInterstitial();
            menuExitWindow.timeShowed = Time.time;
            Debug.Log("Showed");
        }
        
        menuExitWindow.WinOpenedEvent -= OnOpenedMenuExitWindowWindow;
        menuExitWindow.WinStartCloseEvent += OnStartCloseMenuExitWindowWindow;
    }

    //Обработчик старта закрытия окна выхода - проигрывает звук
    private void OnStartCloseMenuExitWindowWindow()
    {
        menuExitWindow.WinStartCloseEvent -= OnStartCloseMenuExitWindowWindow;
        menuExitWindow.WinClosedEvent += OnClosedMenuExitWindowWindow;

        PlaySoundTap();
    }
    //Обработчик окончания закрытия окна выхода
    private void OnClosedMenuExitWindowWindow()
    {
        // If the player confirmed exit, the store page opens first when `vote` is set, and then
        // the application quits.
        menuExitWindow.Hide();
        menuExitWindow.WinClosedEvent -= OnClosedMenuExitWindowWindow;

        if (menuExitWindow.exit)
        {
            if (menuExitWindow.vote)
            {
                GoToMarket();
            }
            Debug.Log("exit");
            Application.Quit();
        }
    }

    private void GoToMarket()
    {
        var abParams = AMParseJsonConfig.GetAMBuildParams();
        // Opens the store page that matches the build's bundle id. Any other bundle opens nothing.
        switch (abParams.bundle)
        {
            case "mobi.zensaria.VirusPlague2TheAntidotempubs":
                Application.OpenURL("https://itunes.apple.com/us/app/virus-plague-2-the-antidote/id1023296220?ls=1&mt=8");
                break;
            //iOS paid
            case "mobi.zensaria.VirusPlague2TheAntidotepaid":
                Application.OpenURL("https://itunes.apple.com/us/app/virus-plague-2-deluxe-antidote/id1023296110?ls=1&mt=8");
                break;
            //Opera
            case "com.syvovio.VirusPlague2TheAntidote_full":
                Application.OpenURL("http://apps.opera.com/ru_ru/virus_plague_2_the_antidote_deluxe.html?pm=1&multi=1&redir=1");
                break;
            //Win8
            case "VirusPlague2TheAntidote_local2":
                Application.OpenURL("https://www.microsoft.com/store/apps/9NBLGGH1R430");
                break;
        }
    }

    
    //Обработчик кнопок выбора вида старта игры
    public void StartPlayGame()
    {
        // On first play, and when no save exists, the player goes straight to the choose window.
        // Only with an existing save, outside first play, is the new/load choice offered.
        if (SavesController.current.isFirstPlay())
        {
            ShowMenuChooseWindow();
        }
        else if (SavesController.current.HasSave())
        {
            ShowMenuNewLoadWindow();
        }
        else
        {
            ShowMenuChooseWindow();
        }
    }

    //Обработчик кнопок выбора типа старта, исходя из переключателя игры
    public void StartPlayLoad()
    {
        // The flag is set before raising the event, so `MainController.Start` in the game scene
        // knows to load the save.
        StaticData.loadedGame = true;

        if (WasTapPlayEvent != null)
        {
            WasTapPlayEvent(0);
        }
    }
    public void StartPlayVirus()
    {
        if (WasTapPlayEvent != null)
        {
            WasTapPlayEvent(1);
        }
    }
    public void StartPlayAntidote()
    {
        if (WasTapPlayEvent != null)
        {
            WasTapPlayEvent(2);
        }
    }

    //Хотим закрыть все окна
    public void CloseAll()
	{
		// Detaching the start-close handlers keeps their reopen logic, such as the choose window
		// reshowing the main menu, from running during a close-all.
		menuSettingWindow.WinStartCloseEvent -= OnStartCloseMenuSettingWindow;
		menuChooseWindow.WinStartCloseEvent -= OnStartCloseMenuChooseWindow;
		menuMainWindows.WinStartCloseEvent -= OnStartCloseMenuMainWindows;
		menuNewLoadWindow.WinStartCloseEvent -= OnStartCloseMenuNewLoadWindow;

		// `ClosedAll` is attached to all four windows, so it runs as each one finishes closing.
		menuSettingWindow.WinClosedEvent += ClosedAll;
		menuChooseWindow.WinClosedEvent += ClosedAll;
		menuMainWindows.WinClosedEvent += ClosedAll;
		menuNewLoadWindow.WinClosedEvent += ClosedAll;

		menuSettingWindow.CloseWindows();
		menuChooseWindow.CloseWindows();
		menuMainWindows.CloseWindows();
		menuNewLoadWindow.CloseWindows();
    }

	public void ClosedAll()
	{
		// Each window's close calls this. Until the last of the four is inactive it returns early;
		// then it detaches itself and raises `ClosedAllEvent` once.
		if (menuSettingWindow.isActive || menuChooseWindow.isActive || menuMainWindows.isActive || menuNewLoadWindow.isActive)
			return;
		menuSettingWindow.WinClosedEvent -= ClosedAll;
		menuChooseWindow.WinClosedEvent -= ClosedAll;
		menuMainWindows.WinClosedEvent -= ClosedAll;
		menuNewLoadWindow.WinClosedEvent -= ClosedAll;
		if (ClosedAllEvent != null) 
		{
			ClosedAllEvent ();
		}
    }
}
