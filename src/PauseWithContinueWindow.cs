/*
 * Pause window with one continue button whose sprite and type follow the current game mode;
 * pressing plays the tap sound, and releasing closes the window.
 */
using UnityEngine;

public class PauseWithContinueWindow : WindowsGame {

    public DiseaseButton button;

    protected override void Awake()
    {
        base.Awake();
        button.GetComponent<UnityEngine.UI.Image>().sprite= StaticData.isVirusGame ? StaticData.Sprites["DButtonVirusUp"] : StaticData.Sprites["DButtonAntivirusUp"];
        button.isVirus = StaticData.isVirusGame;
    }

    public void OnDownButton() {
        button.Down();
        PlaySoundTap();
    }

    public void OnUpButton()
    {
        button.Up();
        this.CloseWindows();
    }
}
