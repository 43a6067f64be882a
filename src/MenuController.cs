/*
 * Sets up the menu scene. Awake fixes vsync and frame rate, initializes the translator, loads
 * StaticData once and resets it to an empty game, wires the menu windows, and disables the TV
 * camera effect. Start plays menu music and animates that effect's noise. Picking a mode closes
 * all windows; once they are closed, the virus or antidote flag is set and the Game scene loads.
 */
using UnityEngine;
using System.Collections;

public class MenuController : MonoBehaviour {
    public MenuWindowsController menuWindowsController;

    public Translator translator;
    public Languages Language = Languages.MULTI;

    private Sounder sounder;
    CC_AnalogTV cameraTv;

    void Awake()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;

        translator.Init(Language);

        //Инициализируем статик дату, если ещё не инициализирована
        if (!StaticData.loaded)
        {
            StaticData.Init();
        }
        // Runs on every menu load, even when StaticData was loaded earlier, so returning to the
        // menu starts from a clean game.
        StaticData.SetClearGame();//Меняем ей параметры на пустые

        Init();

        cameraTv = Camera.main.GetComponent<CC_AnalogTV>();
        cameraTv.enabled = false;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

	void Start () 
	{		
        //Включаем нужную музыку
        MMusic.SetAudio(StaticData.AudioBig("MenuMusic"), StaticData.NowGameStatus == GameStatus.Stop);
        StartCoroutine(CameraNoise());
    }

    void Init()
    {
        MMusic.volume = StaticData.Music;
        //Вызываем метод инициализации у различных методов
        sounder = FindObjectOfType<Sounder>();
        menuWindowsController.Init(new EmptyEvent(PlaySoundTap));
        menuWindowsController.WasTapPlayEvent += new IntEvent(StartHiding);
    }

    int NowModePlay = -1;

    void StartHiding(int type)
    {
        NowModePlay = type;
        // Mode 1 selects the virus game and 2 the antidote game; any other value leaves
        // isVirusGame unchanged.
        menuWindowsController.ClosedAllEvent += delegate
        {
            switch (NowModePlay)
            {
                case 1: StaticData.isVirusGame = true; break;
                case 2: StaticData.isVirusGame = false; break;
            }
            Application.LoadLevel("Game");//Окна закрылись - запускаем игру
        };
        // The scene loads only from the ClosedAllEvent handler, after CloseAll has finished
        // closing the windows.
        menuWindowsController.CloseAll();
    }

    //Убираем качество изображения как на старом TV

    IEnumerator CameraNoise()
    {
        // Each frame, Lerp moves the intensity part of the way toward twoNoise. Within 0.1 of it
        // the targets swap, so the noise swings between about 0.083 and 0.4.
        float oneNoise = 0.083f;
        float twoNoise = 0.4f;
        while (true)
        {
            cameraTv.noiseIntensity = Mathf.Lerp(cameraTv.noiseIntensity, twoNoise, Time.deltaTime);
            if (Mathf.Abs(cameraTv.noiseIntensity - twoNoise) < 0.1f)
            {
                float temp = twoNoise;
                twoNoise = oneNoise;
                oneNoise = temp;
            }
            yield return new WaitForFixedUpdate();
        }
    }

    public void PlaySoundTap()
    {
        PlaySound("Tap");
    }

    public void PlaySound(string value)
    {
        // sounder comes from FindObjectOfType in Init, so a Sounder must exist in the scene.
        sounder.Play(value);
    }
}
