/*
 * Runs the game scene's windows: it picks the panel and disease window for the current mode, opens
 * windows while pausing the game, shows game-over messages, handles the rewarded video and fills
 * the antidote mail. Init must run first. It wires both disease windows and every window's button
 * to the caller's handlers, creates the MailBox and hands its save function to GameController.
 * Each show path goes through Pause, which counts open windows, pauses the game on the first one
 * and resumes it when the last one starts closing. One-shot handlers from OnStartClose and
 * OnClosed carry the follow-up work, such as the tutorial flag, the virus name and the video
 * reward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Контроллер окошек игровой сцены: панели, окна болезни, мир, меню, сообщения, обучение, видео, имя вируса
/// </summary>
public class WindowsController : MonoBehaviour
{
    public MainPanelWindow VirusPanel;                  // Панель игры за вирус
    public MainPanelWindow AntidotPanel;                // Панель игры за антидот
    public DiseaseWindow VirusDisease;                  // Окно болезни вируса
    public DiseaseWindow AntidoteDisease;               // Окно болезни антидота
    public WorldWindow WorldWindow;                     // Окно мира
    public MenuWindow MenuWindow;                       // Меню в игре
    public MessageWindow MessageWindow;                 // Окно сообщений
    public TutorialWindow TutorialWindow;               // Обучение
    public WatchVideoWindow WatchVideoWindow;           // Окно "посмотри видео"
    public VirusInputNameWindow VirusInputNameWindow;   // Окно имени вируса

    public const int VideoReward = 100;                 // Награда за просмотр видео

    public event EmptyEvent WindowWatchVideoClosed;
    public event IntEvent MenuAcceptChoosenEvent;
    public event Action<bool, bool, Action<EmptyEvent>> GameOverEvent;

    private GameController gameController;
    private StringEvent PlaySound;
    private ForInfoCountry InfoCountry;
    private MailBox mailBox;
    private int openedWindows;
    private bool gameOver;

    public MailBox MailBox
    {
        get { return mailBox; }
    }

    private MainPanelWindow NowPanel
    {
        get { return StaticData.isVirusGame ? VirusPanel : AntidotPanel; }
    }

    private DiseaseWindow NowDisease
    {
        get { return StaticData.isVirusGame ? VirusDisease : AntidoteDisease; }
    }

    //Инициализация: подписки окон на звуки, эволюцию и покупки
    public void Init(GameController gameController, EmptyEvent tap, BoolEvent evolve, StringEvent sound, EmptyEvent showTable, ForInfoCountry info)
    {
        this.gameController = gameController;
        PlaySound = sound;
        InfoCountry = info;
        mailBox = new MailBox();

        // Both disease windows are set up whatever the mode; ShowNeedInterface later hides the one
        // that does not apply.
        foreach (DiseaseWindow disease in new[] { VirusDisease, AntidoteDisease })
        {
            disease.Init();
            disease.EvolveEvent += evolve;
            disease.WrongTapEvent += sound;
            disease.BuyedModificationEvent += gameController.ModificationBuyed;
        }

        foreach (WindowsGame window in new WindowsGame[] { VirusDisease, AntidoteDisease, WorldWindow, MenuWindow, MessageWindow, TutorialWindow, WatchVideoWindow, VirusInputNameWindow })
            window.TapButtonEvent += tap;

        WorldWindow.IWantCountriesInfo += showTable;
        // The lambda reads MenuAcceptChoosenEvent when it runs, so subscribers added after Init
        // still receive the menu choice.
        MenuWindow.AcceptedEvent += (int value) =>
        {
            if (MenuAcceptChoosenEvent != null)
                MenuAcceptChoosenEvent(value);
        };
        // GameController pulls the mail text through this delegate when it saves.
        gameController.GetSaveStringMailBox = mailBox.GetSaveString;
        gameController.NewGameStarted += NewGameStartedHandler;
    }

    //Нужный интерфейс под режим игры
    public void ShowNeedInterface()
    {
        bool isVirus = StaticData.isVirusGame;
        VirusPanel.gameObject.SetActive(isVirus);
        AntidotPanel.gameObject.SetActive(!isVirus);
        (isVirus ? AntidoteDisease : VirusDisease).gameObject.SetActive(false);
        VirusPanel.VisibleButtonWatchVideo(false);
        AntidotPanel.VisibleButtonWatchVideo(false);
        // Showing the game interface marks the first play as done.
        SavesController.current.SetFirstPlay(false);

        bool tutorialShowed = isVirus ? SavesController.current.TutorialVirus_isShowed() : SavesController.current.TutorialAntidote_isShowed();
        // The name window is only for a new virus game. When the tutorial is due, the name window
        // opens only after the tutorial closes.
        bool askName = isVirus && StaticData.newGame;
        if (!tutorialShowed)
        {
            // This handler is subscribed before Pause adds its own, so it runs first. The name
            // window's Pause raises the count from 1 to 2, and then the tutorial's close lowers it
            // to 1, so the game never resumes between the two windows.
            OnStartClose(TutorialWindow, () =>
            {
                SavesController.current.SetTutorialShowed(isVirus);
                if (askName)
                    ShowVirusInputNameWindow();
            });
            Pause(TutorialWindow);
            TutorialWindow.ShowWindows();
        }
        else if (askName)
            ShowVirusInputNameWindow();
    }

    #region Окна
    public void ShowDiseaseWindow()
    {
        // NowDisease picks the virus or antidote window from StaticData at the moment of the call.
        Pause(NowDisease);
        NowDisease.ShowWindows();
    }

    public void ShowWorldWindow()
    {
        Pause(WorldWindow);
        WorldWindow.ShowWindows();
        WorldWindow.RefreshInfo();
        WorldWindow.OpenOverall();
    }

    public void ShowMenuWindow()
    {
        Pause(MenuWindow);
        MenuWindow.ShowWindows();
    }

    //Описание выбранной страны (значок рядом с именем)
    public void ShowInfoAboutCountry()
    {
        string text = InfoCountry();
        // A null result from InfoCountry means there is nothing to show, and no window opens.
        if (text != null)
            ShowMessage(text, MessageType.MessageTypeInfo);
    }

    public void ShowMessage(string text, MessageType type)
    {
        // Only plain messages in antidote mode go into the mail; info, win and lose messages do
        // not.
        if (!StaticData.isVirusGame && type == MessageType.MessageTypeMessage)
            mailBox.Add(text);
        Pause(MessageWindow);
        MessageWindow.ShowWindows(text, type);
    }

    private void ShowVirusInputNameWindow()
    {
        OnClosed(VirusInputNameWindow, () =>
        {
            // The name is read only after the window has fully closed. It changes only if the
            // player accepted and typed something; otherwise the old name stays.
            if (VirusInputNameWindow.accept && VirusInputNameWindow.GetTextInput() != string.Empty)
                StaticData.NowVirus.NameVirus = VirusInputNameWindow.GetTextInput();
        });
        Pause(VirusInputNameWindow);
        VirusInputNameWindow.ShowWindows();
    }

    //Окно открывается - игра на паузе, закрывается - игра идёт (если игрок сам не поставил паузу)
    private void Pause(WindowsGame window)
    {
        // A window that is already open is not counted again, so it does not need two closes to
        // resume the game.
        if (window.isActive)
            return;
        // The post-increment pauses only on the transition from 0 to 1. A second window raises the
        // count from 1 to 2 and does not call PauseGame again.
        if (openedWindows++ == 0)
            gameController.PauseGame();
        OnStartClose(window, () =>
        {
            // The pre-decrement resumes only when the last counted window starts closing, for
            // example when the count drops from 1 to 0.
            if (--openedWindows == 0)
                gameController.ResumeGame();
        });
    }

    private void OnStartClose(WindowsGame window, EmptyEvent handler)
    {
        // The lambda is declared first so it can unsubscribe itself, which makes each registration
        // run its handler at most once.
        EmptyEvent once = null;
        once = () =>
        {
            window.WinStartCloseEvent -= once;
            handler();
        };
        window.WinStartCloseEvent += once;
    }

    private void OnClosed(WindowsGame window, EmptyEvent handler)
    {
        EmptyEvent once = null;
        once = () =>
        {
            window.WinClosedEvent -= once;
            handler();
        };
        window.WinClosedEvent += once;
    }
    #endregion

    #region Конец игры
    public void WinHanlder(int value)
    {
        GameOver(true, "Win" + value);
    }

    public void LoseHanlder(int value)
    {
        GameOver(false, "Lose" + value);
    }

    private void GameOver(bool isWin, string key)
    {
        // Only the first win or loss is handled; this class never resets gameOver.
        if (gameOver)
            return;
        gameOver = true;
        // The message key is the result plus the number passed in; for example, WinHanlder(2)
        // shows Trans("Win2") with the win type.
        ShowMessage(Translator.Trans(key), isWin ? MessageType.MessageTypeWin : MessageType.MessageTypeLose);
        PlaySound(isWin ? "Win" : "Lose");
        if (GameOverEvent != null)
            GameOverEvent(StaticData.isVirusGame, isWin, (EmptyEvent handler) => OnClosed(MessageWindow, handler));
    }

    //Антидот: после демо сцены приходит письмо о новом вирусе
    private void NewGameStartedHandler()
    {
        // This runs through the NewGameStarted subscription made in Init; a virus game gets no
        // start message.
        if (!StaticData.isVirusGame)
            ShowMessage(Translator.Trans("AntidoteStartMessage"), MessageType.MessageTypeMessage);
    }
    #endregion

    #region Видео за награду
    public void ShowVideoWatchButton()
    {
        NowPanel.VisibleButtonWatchVideo(true);
    }

    public void ShowWatchVideoWindow()
    {
        OnClosed(WatchVideoWindow, () =>
        {
            if (WatchVideoWindow.accept)
            {
                // Accepting shows the interstitial, then credits VideoReward (100) to DNA in virus
                // mode or to money in antidote mode, and tells GameController about the change.
                AMEvents.Ad.Interstitial.ShowMandatoryInterstitial();
                if (StaticData.isVirusGame)
                    StaticData.NowDna += VideoReward;
                else
                    StaticData.NowMoney += VideoReward;
                gameController.CoinsChangedEventHandler(VideoReward);
            }
            // The button is hidden whether or not the player accepted, so the offer is not shown
            // again until ShowVideoWatchButton is called.
            NowPanel.VisibleButtonWatchVideo(false);
            if (WindowWatchVideoClosed != null)
                WindowWatchVideoClosed();
        });
        Pause(WatchVideoWindow);
        WatchVideoWindow.ShowWindow(Translator.Trans("WatchVideo"));
    }
    #endregion

    public void OnExit(string sceneName)
    {
        Application.LoadLevel(sceneName);
    }
}
