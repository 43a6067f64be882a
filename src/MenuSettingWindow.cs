/*
 * Settings window for music volume, sound volume and three difficulty levels. Opening it loads the
 * stored values into the controls. Each setter updates the stored value, its slider and a dimmed
 * or full button tint, and closing the window saves the settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSettingWindow : WindowsGame
{
    public Button Music;
    public Button Sound;
    public Slider MusicSlider;
    public Slider SoundSlider;
    public Button[] DifButtons;
    public EmptyEvent PlaySoundTap;

    private Color enabColor = new Color(1, 1, 1, 1);

    private Color disabColor = new Color(1, 1, 1, 0.5f);

    public override void CloseWindows()
    {
		base.CloseWindows();
        SavesController.current.SaveSettings();
    }

    public void setMusicValue(float value)
    {
        SettingsSound.setMusicValue(value);
        MusicSlider.value = value;
        // The button is drawn at half opacity when the volume is zero.
        Music.image.color = value > 0 ? enabColor : disabColor;
    }
    public void setSoundValue(float value)
    {
        SettingsSound.setSoundValue(value);
        SoundSlider.value = value;
        Sound.image.color = value > 0 ? enabColor : disabColor;
    }

    /// <summary>
    /// Toggles between off and full volume, then plays a tap.
    /// </summary>
    public void FastMusicChange()
    {
        setMusicValue(SettingsSound.FastMusicChange());
        PlaySoundTap();
    }
    public void FastSoundChange()
    {
        setSoundValue(SettingsSound.FastSoundChange());
        PlaySoundTap();
	}

    public override void OnEnable()
    {
        base.OnEnable();
        WasBack = false;
        setMusicValue(StaticData.Music);
        setSoundValue(StaticData.Sound);
        // Maps stored difficulty to a button index: 0.5 becomes 1, 0.8 becomes 2 and anything else
        // 0. ChangeDifficult then writes 0.2 for index 0, so an unlisted stored value becomes 0.2.
        // This call also plays the tap sound on every opening.
        ChangeDifficult(StaticData.NowDifficult == 0.5f ? 1 : StaticData.NowDifficult == 0.8f ? 2 : 0);
    }

    private void OnDisable()
    {
        
	}

    public void ChangeDifficult(int value)
    {
        StaticData.NowDifficult = value == 1 ? 0.5f : value == 2 ? 0.8f : 0.2f;

        // Dims every difficulty button and its label, then restores full color on the chosen one
        // only; value indexes DifButtons directly.
        foreach (Button d in DifButtons)
        {
			d.image.color = disabColor;
            d.GetComponentInChildren<Text>().color = disabColor;
        }
            
        DifButtons[value].image.color = enabColor;
        DifButtons[value].GetComponentInChildren<Text>().color = enabColor;

        PlaySoundTap();
    }
}
