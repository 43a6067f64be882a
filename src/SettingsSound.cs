/*
 * Static helpers that store music and sound volume in StaticData; setting music also updates
 * MMusic.volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsSound
{
    public static float FastSoundChange()
    {
        // Any positive volume toggles to 0, and anything else to 1; the new value is returned so
        // callers can set their tint.
        float value = (StaticData.Sound > 0 ? 0 : 1);
        setSoundValue(value);
        return value;
    }

    public static float FastMusicChange()
    {
        float value = (StaticData.Music > 0 ? 0 : 1);
        setMusicValue(value);
        return value;
    }

    public static void setMusicValue(float value)
	{
        MMusic.volume = StaticData.Music = value;
    }
    public static void setSoundValue(float value)
    {
        StaticData.Sound = value;
    }

}
