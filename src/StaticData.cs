/*
 * Holds the whole game's shared state in static fields and fills its lookup tables from Resources
 * text, sprite and audio assets. Init must run first: it applies saved settings, parses countries
 * and upgrade tables, fills the sprite and sound maps, then sets loaded. GetSaveString and
 * LoadFromString turn the current game into one delimited string and back, and they must keep the
 * same field order. SetClearGame resets the counters and progress arrays for a new game.
 * CountryInfo turns each country's enum traits into 0, 0.5 or 1 weights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class StaticData
{
    //Characteristics
    public static decimal FullPopulation;
    public static decimal NowInfected;
    public static decimal NowHealthy;
    public static decimal NowDead;
    public static Int32 NowDna;
    public static Int32 NowMoney;
    public static DateTime NowDate;
    public static float Sound = 0.5f;
    public static float Music = 0.5f;

    //Mods
    public static Dictionary<int, ModData[]> VirusAndAnidotModifications;

    //Data
    public static DateTime nextDayBonus = DateTime.Now;
    public static Dictionary<string, Sprite> Sprites;
    public static Dictionary<string, AudioClip> Audio;
    public static Dictionary<string, CountryInfo> Countries;

    //System
    public static bool isVirusGame = false;
    public static bool firstGameAntidote = true;
    public static bool firstGameVirus = true;
    public static bool newGame = true;
    public static bool loadedGame = false;
    public static bool loaded;
    public static float NowDifficult = 0.5f;

    //Game
    public static GameStatus NowGameStatus = GameStatus.Start;
    /// <summary>
    /// Created lazily by the NowVirus getter, so reads never return null.
    /// </summary>
    private static Virus _NowVirus = null;
    public static Virus NowVirus
    {
        get
        {
            if (_NowVirus == null)
            {
                _NowVirus = new Virus();
            }
            return _NowVirus;
        }
        set
        {
            // Assigning null drops the cached instance, so the next read builds a fresh Virus.
            _NowVirus = value;
        }
    }
    public static float nowTimeScale = 1f;
    // mods
    public static int[] VirusProgress = new int[10 * 2];
    public static int[] AntidotProgress = new int[7 * 3];


    /// <summary>
    /// Settings load before the asset tables, and loaded is set only after all four steps finish
    /// without throwing.
    /// </summary>
    public static void Init()
    {
        SavesController.current.LoadSettings();
        LoadData();
        LoadSprites();
        LoadAudio();
        loaded = true;
    }
    public static GameObject LoadPrefab(string name)
    {
        return Resources.Load("Prefab/" + name) as GameObject;
    }
    private static void LoadSprites()
    {
        string path = "Image/";
        Sprites = new Dictionary<string, Sprite>();
        Sprite[] mass;

        //Computer SPrites
        mass = Resources.LoadAll<Sprite>(path + "img/Computer/cgui");
        // First throws if a sheet has no sprite with that name, and Add throws if a key is added
        // twice, so every key here must be unique.
        Sprites.Add("MessageTypeInfo", mass.First(x => x.name == "cgui_2"));
        Sprites.Add("MessageTypeLose", mass.First(x => x.name == "cgui_0"));
        Sprites.Add("MessageTypeWin", mass.First(x => x.name == "cgui_3"));
        Sprites.Add("MessageTypeMessage", mass.First(x => x.name == "cgui_1"));
        Sprites.Add("VPIN3", mass.First(x => x.name == "cgui_4"));
        Sprites.Add("VPIN2", mass.First(x => x.name == "cgui_6"));
        Sprites.Add("VPIN1", mass.First(x => x.name == "cgui_5"));
        Sprites.Add("VPINPLAY", mass.First(x => x.name == "cgui_7"));
        Sprites.Add("MessageCloseVirus", mass.First(x => x.name == "cgui_9"));
        Sprites.Add("MessageCloseAntidot", mass.First(x => x.name == "cgui_9"));
        mass = Resources.LoadAll<Sprite>(path + "img/Computer/gui");
        Sprites.Add("APIN3", mass.First(x => x.name == "gui_0"));
        Sprites.Add("APIN2", mass.First(x => x.name == "gui_2"));
        Sprites.Add("APIN1", mass.First(x => x.name == "gui_1"));
        mass = Resources.LoadAll<Sprite>(path + "img/Computer/agui");
        Sprites.Add("VAIR", mass.First(x => x.name == "agui_10"));
        Sprites.Add("AAIR", mass.First(x => x.name == "agui_1"));
        Sprites.Add("VAIRCLOSE", mass.First(x => x.name == "agui_11"));
        Sprites.Add("AAIRCLOSE", mass.First(x => x.name == "agui_2"));
        Sprites.Add("VSHIP", mass.First(x => x.name == "agui_12"));
        Sprites.Add("ASHIP", mass.First(x => x.name == "agui_3"));
        Sprites.Add("VSHIPCLOSE", mass.First(x => x.name == "agui_13"));
        Sprites.Add("ASHIPCLOSE", mass.First(x => x.name == "agui_4"));
        mass = Resources.LoadAll<Sprite>(path + "img/Computer/but");
        Sprites.Add("DButtonVirusDown", mass.First(x => x.name == "but_4"));
        Sprites.Add("DButtonVirusUp", mass.First(x => x.name == "but_9"));
        Sprites.Add("DButtonAntivirusDown", mass.First(x => x.name == "but_6"));
        Sprites.Add("DButtonAntivirusUp", mass.First(x => x.name == "but_8"));
        
    }
    private static void LoadAudio()
    {
        string path = "Sound/";
        Audio = new Dictionary<string, AudioClip>();

        //Effects
        Audio.Add("Tap", Resources.Load<AudioClip>(path + "tap"));
        Audio.Add("EvolveVirus", Resources.Load<AudioClip>(path + "virus_evolve"));
        Audio.Add("EvolveAntidot", Resources.Load<AudioClip>(path + "antivirus_boil"));
        Audio.Add("WRONG", Resources.Load<AudioClip>(path + "Wrong"));
        Audio.Add("VPIN1", Resources.Load<AudioClip>(path + "virus_popup_infect"));
        Audio.Add("VPIN2", Resources.Load<AudioClip>(path + "virus_popup_dna"));
        Audio.Add("VPIN3", Resources.Load<AudioClip>(path + "virus_popup_dead"));
        Audio.Add("APIN1", Resources.Load<AudioClip>(path + "antivirus_popup_money1"));
        Audio.Add("APIN2", Resources.Load<AudioClip>(path + "antivirus_popup_money2"));
        Audio.Add("APIN3", Resources.Load<AudioClip>(path + "antivirus_popup_money3"));
        Audio.Add("VPINPLAY", Resources.Load<AudioClip>(path + "antivirus_e-mail"));

        //Music
        Audio.Add("Lose", Resources.Load<AudioClip>(path + "Virus Plague 2 - The Antidote Lose"));
        Audio.Add("Win", Resources.Load<AudioClip>(path + "Virus Plague 2 - The Antidote Win"));
    }
    public static AudioClip AudioBig(string key)
    {
        string path = "Sound/";
        // A key not listed leaves the path as just the folder prefix.
        switch (key)
        {
            case "MenuMusic":
                path += "Virus Plague 2 - The Antidote Menuloop";
                break;

            case "VirusMusic":
                path += "Virus Plague 2 - The Antidote Virus Theme";
                break;

            case "AntidoteMusic":
                path += "Virus Plague 2 - The Antidote Antivirus Theme";
                break;
        }
        return Resources.Load<AudioClip>(path);
    }
    private static void LoadData()
    {
        string path = "Data/";
        Countries = new Dictionary<string, CountryInfo>();


        TextAsset f = Resources.Load<TextAsset>(path + "CountriesInfo");
        // Each "\r\n" line break becomes one record; the fields of a line are split on ';'.
        string[] parse = f.text.Replace("\r\n", "+").Split('+');
        for (int i = 0; i < parse.Length; i++)
        {
            string country = parse[i];
            string[] chr = country.Split(';');
            CountryInfo chra = new CountryInfo();
            // id is the line index, so reordering the file changes every country's id.
            chra.id = i;
            chra.name = chr[0];
            chra.typeCountry = (CountryType)Convert.ToInt32(chr[1]);
            chra.temperature = (CountryTemperature)Convert.ToInt32(chr[2]);
            chra.climate = (CountryClimate)Convert.ToInt32(chr[3]);
            chra.economics = (CountryEconomics)Convert.ToInt32(chr[4]);
            chra.urbanization = (CountryUrban)Convert.ToInt32(chr[5]);
            chra.population = Convert.ToDecimal(chr[6]);
            chra.Neighbour = new List<String>();
            // Every field after the seventh is a neighbour name, so a line may list any number of
            // them, including none.
            for (int j = 7; j < chr.Length; j++)
            {
                chra.Neighbour.Add(chr[j]);
            }
            // Names are dictionary keys, so a repeated country name makes Add throw.
            Countries.Add(chra.name, chra);
        }
        f = null;
        parse = null;

        VirusAndAnidotModifications = new Dictionary<int, ModData[]>();
        TextAsset v = Resources.Load<TextAsset>(path + "modifications");
        string[] vm = v.text.Replace("\r\n", "+").Split('+');
        // Assumes three lines per group; a remainder of one or two lines is dropped, e.g. 62 lines
        // give 20 groups.
        int count = Mathf.FloorToInt(vm.Length / 3f);
        int tick = 0;
        for(int i = 0; i < count; i++)
        {
            // Group 20 holds five levels instead of three, so tick, which runs across all groups,
            // advances by five there.
            int chranum = (i == 20) ? 5 : 3;
            ModData[] a = new ModData[chranum];
            for(int j = 0; j < chranum; j++)
            {
                // Field 0 of a line is not read; fields 1 to 4 are price and three values stored
                // as tenths, so "7" becomes 0.7f.
                string[] chr = vm[tick].Split(';');
                a[j] = new ModData
                {
                    price = Convert.ToInt32(chr[1]),
                    infect = (float)Convert.ToDouble(chr[2]) / 10f,
                    sever = (float)Convert.ToDouble(chr[3]) / 10f,
                    letality = (float)Convert.ToDouble(chr[4]) / 10f,
                    Percent = (j == 0) ? 0.2f : ((j == 1) ? 0.3f : 0.5f)
                };
                tick++;
            }
            VirusAndAnidotModifications.Add(i, a);
        }

    }


    public static string GetSaveString()
    {
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        // Fields 0 to 9 are separated by '&' in exactly the order LoadFromString reads them back
        // by index.
        str.Append(string.Format("{0}&{1}&{2}&{3}&{4}&{5}&{6}&{7}&{8}&{9}&", newGame, FullPopulation, NowInfected, NowHealthy, NowDead, NowDna, NowMoney, isVirusGame, NowDate, NowVirus.NameVirus));
        // The two progress arrays become fields 10 and 11, e.g. "...&0*1*0...&2*0*...", with '*'
        // between values.
        str.Append(string.Format("{0}&", string.Join("*", VirusProgress.Select(x => x.ToString()).ToArray())));
        str.Append(string.Join("*", AntidotProgress.Select(x => x.ToString()).ToArray()));
        return str.ToString();
    }
    public static void LoadFromString(string value)
    {
        string[] mass = value.Split('&');
        newGame = Convert.ToBoolean(mass[0]);
        FullPopulation = Convert.ToDecimal(mass[1]);
        NowInfected = Convert.ToDecimal(mass[2]);
        NowHealthy = Convert.ToDecimal(mass[3]);
        NowDead = Convert.ToDecimal(mass[4]);
        NowDna = Convert.ToInt32(mass[5]);
        NowMoney = Convert.ToInt32(mass[6]);
        isVirusGame = Convert.ToBoolean(mass[7]);
        NowDate = Convert.ToDateTime(mass[8]);
        // Reading NowVirus creates a Virus first if none is cached, so the name always has a
        // target.
        NowVirus.NameVirus = mass[9];
        VirusProgress = ConvertStringToMassInt(mass[10]);
        AntidotProgress = ConvertStringToMassInt(mass[11]);

    }

    /// <summary>
    /// NowDate, isVirusGame and the virus instance are left as they were.
    /// </summary>
    public static void SetClearGame()
    {
        newGame = true;
        FullPopulation = 0;
        NowInfected = 0;
        NowHealthy = 0;
        NowDead = 0;
        NowDna = 0;
        NowMoney = 0;
        VirusProgress = new int[10 * 2];
        AntidotProgress = new int[7 * 3];

    }
    private static int[] ConvertStringToMassInt(string value)
    {
        // An empty string splits into one empty piece, which Int32.Parse rejects with a
        // FormatException.
        string[] str = value.Split('*');
        return str.Select(x => Int32.Parse(x)).ToArray();
    }

}

public class CountryInfo
{
    public int id;
    public string name;
    public decimal population;
    public CountryType typeCountry;
    public CountryTemperature temperature;
    public CountryClimate climate;
    public CountryEconomics economics;
    public CountryUrban urbanization;

    public List<string> Neighbour;
    public override string ToString()
    {
        return string.Format("{0} {1} {2} {3} {4} {5} {6} {7}", id, name, population, typeCountry, temperature, climate, economics, urbanization);
    }

    /// <summary>
    /// Hot gives 1, Norm 0.5 and any other value 0; CountryTemperatureCold mirrors this, so a Norm
    /// country scores 0.5 on both.
    /// </summary>
    public float CountryTemperatureHot()
    {
        return (temperature == CountryTemperature.Hot) ? 1f : ((temperature == CountryTemperature.Norm) ? 0.5f : 0f);
    }
    public float CountryTemperatureCold()
    {
        return (temperature == CountryTemperature.Cold) ? 1f : ((temperature == CountryTemperature.Norm) ? 0.5f : 0f);
    }
    public float CountryClimateDry()
    {
        return (climate == CountryClimate.Dry) ? 1f : 0f;
    }
    public float CountryClimateWet()
    {
        return (climate == CountryClimate.Wet) ? 1f : 0f;
    }
    public float CountryEconomicsRich()
    {
        // NotReach counts as half, so it scores 0.5 in both the rich and the poor weight.
        return (economics == CountryEconomics.Rich) ? 1f : ((economics == CountryEconomics.NotReach) ? 0.5f : 0f);
    }


    public float CountryEconomicsPoor()
    {
        return (economics == CountryEconomics.Poor) ? 1f : ((economics == CountryEconomics.NotReach) ? 0.5f : 0f);
    }
    public float CountryUrbans()
    {
        return (urbanization == CountryUrban.Urbanized) ? 1f : 0f;
    }
    public float CountryFarms()
    {
        return (urbanization == CountryUrban.Farm) ? 1f : 0f;
    }
    
    
}
