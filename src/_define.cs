/*
 * Provides a small integer point type and a wrapping index counter over a fixed length, and the
 * game's shared delegates, enums and constants.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public delegate void EmptyEvent();
public delegate void BoolEvent(bool value);
public delegate void StringEvent(string value);
public delegate void IntEvent(int value);
public delegate void EnumEvent(System.Enum value);
public delegate void CountryMapEvent(CountryMap country);
public delegate void CountryMapBoolEvent(CountryMap country, bool value);
public delegate void GameObjectEvent(GameObject obj);
public delegate string ForInfoCountry();
public delegate void PopupEvent(Popup popup);
public delegate void ModificationEvent(Modification mod);
public delegate void ModificationButtonEvent(Modification mod, ButtonModification button);
public delegate void ButtonModificationEvent(ButtonModification button);
public delegate void CountryTap(PointerEventData eventData);

public enum GameStatus { Start, Stop, Restart }

/// <summary>
/// None first: a country without a port keeps the default.
/// </summary>
public enum RegionStatus { None, Open, Close }

/// <summary>
/// 0-2 the antidote's coin popups (3 - coins), 3-5 the virus's, then the popup that starts the game.
/// </summary>
public enum PopupType { APIN3, APIN2, APIN1, VPIN1, VPIN2, VPIN3, VPINPLAY }

/// <summary>
/// Named as the message icons in StaticData.Sprites.
/// </summary>
public enum MessageType { MessageTypeInfo, MessageTypeLose, MessageTypeWin, MessageTypeMessage }

public enum CountryType { country, region }
public enum CountryTemperature { Hot, Norm, Cold }
public enum CountryClimate { Dry, Wet }
public enum CountryEconomics { Poor, NotReach, Rich }
public enum CountryUrban { Urbanized, Farm }

public static class wincondition
{
    public const int ProgressModifi = 0;
    public const int Kill = 1;
    public const int NobodyInfected = 2;
}

public static class lossCondition
{
    public const int ProgressModifi = 0;
    public const int Dead = 1;
    public const int Healthy = 2;
}

/// <summary>
/// One level of a modification: its price and the tenths read from the modifications file.
/// </summary>
public struct ModData
{
    public int price;
    public float infect;
    public float sever;
    public float letality;
    public float Percent;
}

public class _define
{
}

public class Point
{
    public int x;
    public int y;
    public Point()
    {
    }
    public Point(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
    public Vector2 ToVector2()
    {
        return new Vector2(x, y);
    }
    public override string ToString()
    {
        return "("+x.ToString()+":"+y.ToString()+")";
    }
}

public class Iterator
{
    private int length = 0;
    private int current = 0;

    public Iterator(int len)
    {
        length = len;
        current = 0;
    }
    /// <summary>
    /// Wraps past the end, e.g. with length 3 going 0, 1, 2, 0; with length 0 it stays at 0.
    /// </summary>
    public int Inc()
    {
        current++;
        if (current >= length)
        {
            current = 0;
        }
        return current;
    }
    /// <summary>
    /// Stepping below zero jumps to the last index, or to 0 when length is 0.
    /// </summary>
    public int Dec()
    {
        current--;
        if (current < 0)
        {
            current = length > 0 ? length - 1 : 0;
        }
        return current;
    }
    public int Value
    {
        get
        {
            return current;
        }
    }

    public int Length
    {
        get
        {
            return length;
        }
    }
    /// <summary>
    /// Lets an Iterator be used directly as an int index.
    /// </summary>
    public static implicit operator int(Iterator v)
    {
        return v.Value;
    }

}
