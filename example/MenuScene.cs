/*
 * Builds the menu scene in code: camera, music, sound, translator and canvas, then five hidden
 * windows handed to the menu windows controller, and two store screens opened from the main
 * window. Buttons call either the controller's scene actions or the window they sit on, and every
 * window exists before it is assigned. Both store screens come from Store, which gives them the
 * same error, no-network, restore and close parts and leaves them inactive until their main-menu
 * button turns them on.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Scene "Menu": the main, settings, mode choice, continue/new and exit windows, the shop and the
/// remove-ad screen, with every serialized field set and every button wired as in the editor.
/// </summary>
public static class MenuScene
{
    public static void Load()
    {
        Build.Camera();
        Shared.Music();
        Make<Sounder>("Sounder", null);
        Translator translator = Make<Translator>("Translator", null);
        Transform canvas = Canvas();

        MenuWindowsController windows = Make<MenuWindowsController>("Menu windows", null);
        MenuController menu = Make<MenuController>("Menu controller", null);
        menu.menuWindowsController = windows;
        menu.translator = translator;

        MenuMainWindow main = Window<MenuMainWindow>("Main menu", canvas);
        // The window keeps the glow image, not the Play button itself.
        main.PlayButton = Image("Play glow", main.transform);
        Button("Play", main.transform, windows.StartPlayGame, "Play");
        Button("Settings", main.transform, windows.ShowMenuSettingWindow, "Settings");
        Button("Exit", main.transform, windows.ShowMenuExitWindowWindow, "Exit");
        Label("Title", main.transform, "GameTitle");

        MenuSettingWindow settings = Window<MenuSettingWindow>("Settings window", canvas);
        settings.Music = Button("Music", settings.transform, settings.FastMusicChange, "Music");
        settings.Sound = Button("Sound", settings.transform, settings.FastSoundChange, "Sound");
        settings.MusicSlider = Make<Slider>("Music volume", settings.transform);
        // Each slider reports every change of value, including values set by the player's slide
        // command.
        settings.MusicSlider.onValueChanged.AddListener(settings.setMusicValue);
        settings.SoundSlider = Make<Slider>("Sound volume", settings.transform);
        settings.SoundSlider.onValueChanged.AddListener(settings.setSoundValue);
        // Easy, Normal and Hard pass 0, 1 and 2, so array index and difficulty agree.
        settings.DifButtons = new[]
        {
            Button("Easy", settings.transform, () => settings.ChangeDifficult(0), "Easy"),
            Button("Normal", settings.transform, () => settings.ChangeDifficult(1), "Normal"),
            Button("Hard", settings.transform, () => settings.ChangeDifficult(2), "Hard")
        };
        Button("Back from settings", settings.transform, settings.CloseWindows, "Back");

        // In this scene only the New game button below opens the mode choice.
        MenuChooseWindow choose = Window<MenuChooseWindow>("Mode choice", canvas);
        Label("Choose mode", choose.transform, "ChooseMode");
        choose.VirusImg = Image("Virus glow", choose.transform);
        choose.AntidoteImg = Image("Antidote glow", choose.transform);
        choose.VirusImg2 = Image("Virus glow 2", choose.transform);
        choose.AntidoteImg2 = Image("Antidote glow 2", choose.transform);
        Button("Play virus", choose.transform, windows.StartPlayVirus, "PlayVirus");
        Button("Play antidote", choose.transform, windows.StartPlayAntidote, "PlayAntidote");
        Button("Back from mode choice", choose.transform, choose.CloseWindows, "Back");

        MenuNewLoadWindow newLoad = Window<MenuNewLoadWindow>("Continue or new", canvas);
        newLoad.VirusImg = Image("Continue glow", newLoad.transform);
        newLoad.AntidoteImg = Image("New game glow", newLoad.transform);
        newLoad.VirusImg2 = Image("Continue glow 2", newLoad.transform);
        newLoad.AntidoteImg2 = Image("New game glow 2", newLoad.transform);
        Button("Continue", newLoad.transform, windows.StartPlayLoad, "Continue");
        Button("New game", newLoad.transform, windows.ShowMenuChooseWindow, "NewGame");
        Button("Back from continue", newLoad.transform, newLoad.CloseWindows, "Back");

        // A rating panel and a plain quit panel; Stay sits on the window itself and shows with
        // either. Only Rate and quit passes true.
        MenuExitWindow exit = Window<MenuExitWindow>("Exit window", canvas);
        exit.PleasePanel = Make("Please panel", exit.transform);
        Label("Please rate", exit.PleasePanel.transform, "PleaseRate");
        Button("Rate and quit", exit.PleasePanel.transform, () => exit.CloseWindowWithQuitApplication(true), "RateAndQuit");
        Button("Quit without rating", exit.PleasePanel.transform, () => exit.CloseWindowWithQuitApplication(false), "Quit");
        exit.QuitPanel = Make("Quit panel", exit.transform);
        Label("Really quit", exit.QuitPanel.transform, "ReallyQuit");
        Button("Quit", exit.QuitPanel.transform, () => exit.CloseWindowWithQuitApplication(false), "Quit");
        Button("Stay", exit.transform, exit.CloseWindows, "Stay");

        windows.menuMainWindows = main;
        windows.menuSettingWindow = settings;
        windows.menuChooseWindow = choose;
        windows.menuNewLoadWindow = newLoad;
        windows.menuExitWindow = exit;

        // One view per identifier in the same order, so view i shows identifier i; only the
        // second, dna_pack, is consumable.
        ShopWindowController shop = Store<ShopWindowController>("Shop", canvas, new[] { "remove_ads", "dna_pack", "full_pack" });
        shop.inAppPanel = Make("Products", shop.transform);
        shop.inAppViewsArray = new InAppView[shop.identifiers.Length];
        for (int i = 0; i < shop.identifiers.Length; i++)
        {
            InAppView view = Make<InAppView>("Product " + (i + 1), shop.inAppPanel.transform);
            view.priceLabel = Text("Product " + (i + 1) + " price", view.transform);
            view.successImage = Image("Product " + (i + 1) + " bought", view.transform);
            view.successImage.gameObject.SetActive(false);
            view.buyButton = Button("Buy product " + (i + 1), view.transform, null, "Buy");
            view.consumable = i == 1;
            shop.inAppViewsArray[i] = view;
        }
        // Store leaves both screens inactive; these buttons switch them on and Store's close
        // button off.
        Button("Open shop", main.transform, () => shop.gameObject.SetActive(true), "Shop");

        RemoveAdController removeAd = Store<RemoveAdController>("Remove ads", canvas, new[] { "remove_ads" });
        Button("Open remove ads", main.transform, () => removeAd.gameObject.SetActive(true), "RemoveAds");
    }

    /// <summary>A store screen: error and network panels whose first child holds the text and the close button, a restore button.</summary>
    private static T Store<T>(string name, Transform canvas, string[] identifiers) where T : RLStoreKitController
    {
        // A plain object, not a Window, so it has no CanvasGroup and is shown and hidden with
        // SetActive alone.
        GameObject screen = Make(name, canvas);
        T store = screen.AddComponent<T>();
        store.identifiers = identifiers;
        // Each panel's first child box holds its text and close button; those buttons and restore
        // get no listener here.
        store.errorPanel = Make(name + " error", screen.transform);
        Transform box = Make(name + " error box", store.errorPanel.transform).transform;
        Text(name + " error text", box);
        Button(name + " error close", box, null, "Close");
        store.networkPanel = Make(name + " no network", screen.transform);
        box = Make(name + " no network box", store.networkPanel.transform).transform;
        Label(name + " no network text", box, "NoNetwork");
        Button(name + " no network close", box, null, "Close");
        store.restoreButton = Button(name + " restore", screen.transform, null, "Restore").gameObject;
        Button(name + " close", screen.transform, () => screen.SetActive(false), "Close");
        screen.SetActive(false);
        return store;
    }
}
