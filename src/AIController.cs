/*
 * Runs the computer opponent for both sides. It reads the modification dictionaries from the two
 * DiseaseWindow objects and gives the virus a starting build. It then runs one coroutine per side
 * that buys a random affordable upgrade from time to time. Init must run first, because every buy
 * path indexes ModificationsVirus or ModificationsAntidote. Both coroutines obey the pause flag
 * set by TimeScaleChangedHandler and spend from the StaticData counters: NowDna for the virus,
 * NowMoney for the antidote.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Класс отвечает за простейшее AI
/// </summary>
public class AIController : MonoBehaviour {

    bool pause; //На паузе ли АИ

    public DiseaseWindow VirusDisease;
    public DiseaseWindow AntidoteDisease;
    /// <summary>
    /// Keyed by tab object name, since lookups use VirusDisease.Tabs[i].name.
    /// </summary>
    public Dictionary<string, List<Modification>> ModificationsVirus;
    public Dictionary<string, List<Modification>> ModificationsAntidote;

    public event EmptyEvent AntidoteAIWinEvent;

    /// <summary>
    /// While the flag is true, both AI coroutines stop counting down and only yield null each
    /// frame.
    /// </summary>
    public void TimeScaleChangedHandler(bool value)
    {
        pause = value;
    }

    public void Init()
    {
        // Dictionaries are reference types, so these fields point at the windows' own collections
        // rather than copies.
        ModificationsVirus = VirusDisease.Modifications;
        ModificationsAntidote = AntidoteDisease.Modifications;
    }

    public void NewGameAIVirus()
    {
        // Делает вирус
        //Прогрессируем первый тип
        string idDisease0 = VirusDisease.Tabs[0].name;
        // Every modification in the first tab gets one step of progress here, with no BuyedModifi
        // call and no DNA spent.
        foreach (Modification m in ModificationsVirus[idDisease0]) {
            m.Progress();
        }
        //На остальные два делаем произвольный прогресс
        int progCountAI = Mathf.CeilToInt(6f * StaticData.NowDifficult);
        // The number of random steps grows with difficulty: NowDifficult 0.5 gives ceil(3.0) = 3
        // steps, and 0.4 gives ceil(2.4) = 3.
        for (int i = 0; i < progCountAI; i++)
        { 
           RandProgVir();
        }
        // Called once the starting build is in place.
        StaticData.NowVirus.VirusChange();
    }

    [ContextMenu("RandProgVir")]
    public void RandProgVir()
    {
        // Integer Random.Range excludes its upper bound, so only tabs 1 and 2 are picked. The same
        // modification can be picked more than once.
        string idDisease = VirusDisease.Tabs[Random.Range(1, 3)].name;
        // ProgressVirus also reports the buy to the window, unlike the tab-0 loop in
        // NewGameAIVirus.
        ProgressVirus(idDisease, Random.Range(0, ModificationsVirus[idDisease].Count));
    }

    public void StartVirusAI()
    {
        StartCoroutine(VirusAI());
    }

    // АИ вирус
    IEnumerator VirusAI() 
    {
        // Counts down scaled Time.deltaTime, so an attempt to buy happens about every 200 seconds
        // of unpaused play.
        float myTime = 200;
        while (true)
        {
            if (!pause)
            {
                myTime -= Time.deltaTime;
                if (myTime <= 0)
                {
                    myTime = 200;
                    // Быстрая проверка, если все улучшения уже прокачаны, то AI ничего не делает
                     int fullSum = StaticData.VirusProgress.Sum();
                     // Each VirusProgress entry tops out at 3, so a sum of Length * 3 means every
                     // slot is maxed. For example, 10 slots give a cap of 30.
                     if (fullSum < (StaticData.VirusProgress.Length) * 3)
                     {
                        // Собираем доступные, подходящие под условия улучшения
                         List<Modification> mods = new List<Modification>();
                         for (int i = 0; i < 3; i++)
                         {
                             // A candidate must still be below level 3, and its next level
                             // (nowIdModifi + 1) must cost no more than the DNA on hand. All three
                             // tabs are searched.
                             mods.AddRange(ModificationsVirus[VirusDisease.Tabs[i].name].Where(x => StaticData.VirusProgress[x.id] < 3 && StaticData.VirusAndAnidotModifications[x.id][x.nowIdModifi + 1].price <= StaticData.NowDna));
                         }
                         if (mods.Count > 0)
                         {
                             Modification mod = mods[Random.Range(0, mods.Count)];
                             // Deducts the same price that passed the filter, before the
                             // modification advances.
                             StaticData.NowDna -= StaticData.VirusAndAnidotModifications[mod.id][mod.nowIdModifi + 1].price;
                             mod.Progress();
                             VirusDisease.BuyedModifi(mod);
                         }
                     }
                }
                yield return new WaitForFixedUpdate();
            }
            else yield return null;
        }
    }

    public void StartAntidoteAI()
    {
        StartCoroutine(AntidoteAI());
    }

    // АИ анитод
    IEnumerator AntidoteAI()
    {
        float myTime = 200;
        while (true)
        {
            if (!pause)
            {
                myTime -= Time.deltaTime;
                if (myTime <= 0)
                {
                    myTime = 200;
                    // Быстрая проверка, если все улучшения уже прокачаны, то AI ничего не делает
                    int fullSum = StaticData.AntidotProgress.Sum();
                    // The antidote cap uses one slot fewer than the array length; for example,
                    // Length 10 gives a limit of 27.
                    if (fullSum < (StaticData.AntidotProgress.Length - 1) * 3)
                    {
                        // Собираем доступные, подходящие под условия улучшения
                        List<Modification> mods = new List<Modification>();
                        // Upgrades in the first antidote tab cost double, so they are checked
                        // against twice their price.
                        mods.AddRange(ModificationsAntidote[AntidoteDisease.Tabs[0].name].Where(x => StaticData.AntidotProgress[x.id] < 3 && StaticData.VirusAndAnidotModifications[x.id][x.nowIdModifi + 1].price * 2 <= StaticData.NowMoney));
                        for (int i = 1; i < 3; i++)
                        {
                            mods.AddRange(ModificationsAntidote[AntidoteDisease.Tabs[i].name].Where(x => StaticData.AntidotProgress[x.id] < 3 && StaticData.VirusAndAnidotModifications[x.id][x.nowIdModifi + 1].price <= StaticData.NowMoney));
                        }
                        if (mods.Count > 0)
                        {
                            Modification mod = mods[Random.Range(0, mods.Count)];
                            // Whether to double the price is decided by comparing the parent
                            // object's name with the first tab's name, so modifications must be
                            // children of their tab objects. For example, a price of 5 in tab 0
                            // costs 10 money.
                            StaticData.NowMoney -= (mod.transform.parent.name == AntidoteDisease.Tabs[0].name ? 2 : 1) * StaticData.VirusAndAnidotModifications[mod.id][mod.nowIdModifi + 1].price;
                            mod.Progress();
                            AntidoteDisease.BuyedModifi(mod);
                        }
                    }
                }
                yield return new WaitForFixedUpdate();
            }
            else yield return null;
        }

    }

    /// <summary>
    /// Looks up the modification by tab name and index, advances it, reports it to the virus window
    /// and returns it. A missing key or an index out of range throws.
    /// </summary>
    public Modification ProgressVirus(string key, int id)
    {
        Modification mod = ModificationsVirus[key][id];
        mod.Progress();
        VirusDisease.BuyedModifi(mod);
        return mod;
    }
}
