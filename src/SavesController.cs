/*
 * Stores settings, the saved game, the antidote mail and one-time flags in PlayerPrefs under fixed
 * keys. A single instance is created on first access and reached through current. Settings are
 * read into and written from StaticData. The saved game and the mail arrive as finished strings
 * and are stored unchanged.
 */
using UnityEngine;

/// <summary>
/// Хранилище настроек и сохранённой игры в PlayerPrefs
/// </summary>
public class SavesController
{
    private static SavesController _current;

    public static SavesController current
    {
        get
        {
            // The instance is created on first access and shared from then on.
            if (_current == null)
                _current = new SavesController();
            return _current;
        }
    }

    //Настройки: звук, музыка, сложность
    public void LoadSettings()
    {
        // The current StaticData values serve as defaults, so a missing key leaves the value
        // StaticData started with.
        StaticData.Sound = PlayerPrefs.GetFloat("Sound", StaticData.Sound);
        StaticData.Music = PlayerPrefs.GetFloat("Music", StaticData.Music);
        StaticData.NowDifficult = PlayerPrefs.GetFloat("Difficult", StaticData.NowDifficult);
    }

    public void SaveSettings()
    {
        PlayerPrefs.SetFloat("Sound", StaticData.Sound);
        PlayerPrefs.SetFloat("Music", StaticData.Music);
        PlayerPrefs.SetFloat("Difficult", StaticData.NowDifficult);
    }

    //Сохранённая игра и почта антидота
    public void SetSaveGameString(string value)
    {
        PlayerPrefs.SetString("SaveGame", value);
    }

    public string GetSaveGameString()
    {
        return PlayerPrefs.GetString("SaveGame");
    }

    public void SetMailBoxString(string value)
    {
        PlayerPrefs.SetString("MailBox", value);
    }

    public string GetMailBoxString()
    {
        return PlayerPrefs.GetString("MailBox");
    }

    public bool HasSave()
    {
        // GetString returns an empty string for a missing key, so there is no save until a
        // non-empty string has been stored; storing an empty string also counts as no save.
        return PlayerPrefs.GetString("SaveGame") != string.Empty;
    }

    //Первые разы
    public bool isFirstPlay()
    {
        // A missing key defaults to 1, so the first play is reported as true until
        // SetFirstPlay(false) is called.
        return PlayerPrefs.GetInt("FirstPlay", 1) == 1;
    }

    public void SetFirstPlay(bool value)
    {
        PlayerPrefs.SetInt("FirstPlay", value ? 1 : 0);
    }

    public bool isFirstExit()
    {
        return PlayerPrefs.GetInt("FirstExit", 1) == 1;
    }

    public void SetFirstExit(bool value)
    {
        PlayerPrefs.SetInt("FirstExit", value ? 1 : 0);
    }

    public bool TutorialVirus_isShowed()
    {
        // A missing key defaults to 0, so a tutorial counts as not shown until SetTutorialShowed
        // stores 1 for its mode.
        return PlayerPrefs.GetInt("TutorialVirus", 0) == 1;
    }

    public bool TutorialAntidote_isShowed()
    {
        return PlayerPrefs.GetInt("TutorialAntidote", 0) == 1;
    }

    public void SetTutorialShowed(bool isVirus)
    {
        // True writes the virus key and false writes the antidote key; a flag is only ever set to
        // 1 here, never cleared.
        PlayerPrefs.SetInt(isVirus ? "TutorialVirus" : "TutorialAntidote", 1);
    }
}
