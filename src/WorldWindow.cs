/*
 * Statistics window with two tabs, overall and countries, each paired by index with a tab button.
 * RefreshInfo writes the dead, infected and healthy counts and their shares of the total
 * population into labels and a bar diagram.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WorldWindow : WindowsGame
{
    public List<GameObject> Tabs;
    public List<DiseaseButton> Buttons;

    public DownBar diagram;

    public Text TextDeadPer;
    public Text TextInfectedPer;
    public Text TextHealthyPer;

    public Text TextDead;
    public Text TextInfected;
    public Text TextHealthy;

    public event EmptyEvent IWantCountriesInfo;



    void HideAllTabs() {
        // Buttons must have at least as many entries as Tabs, since both lists are read with the
        // same index.
        for (int i=0;i<Tabs.Count;i++) {
            Tabs[i].SetActive(false);
            Buttons[i].Up();


        }
    }

    public void OpenOverall()
    {
        PlaySoundTap();
        HideAllTabs();
        Tabs[0].SetActive(true);
        Buttons[0].Down();

    }

    public void OpenCountries()
    {
        
        PlaySoundTap();
        // Listeners are asked for country data before the countries tab is shown.
        if (IWantCountriesInfo != null)
            IWantCountriesInfo();



        HideAllTabs();
        Tabs[1].SetActive(true);
        Buttons[1].Down();

    }

    public void RefreshInfo() {
        // With 250 infected out of 1000, per1 is 0.25 and its label reads "25%".
        decimal per1 = StaticData.NowInfected / StaticData.FullPopulation;
        decimal per2 = StaticData.NowHealthy / StaticData.FullPopulation;
        decimal per3 = StaticData.NowDead / StaticData.FullPopulation;

        // The diagram receives only the healthy and infected shares.
        diagram.Refresh((float)per2, (float)per1);

        TextDeadPer.text = String.Format("{0:0}%", per3 * 100);
        TextInfectedPer.text = String.Format("{0:0}%", per1 * 100);
        TextHealthyPer.text = String.Format("{0:0}%", per2 * 100);
        // The format groups digits, so 1234567 shows as "1,234,567", with the separator set by the
        // current culture.
        TextDead.text = String.Format("{0:#,##0}", StaticData.NowDead);
        TextInfected.text = String.Format("{0:#,##0}", StaticData.NowInfected);
        TextHealthy.text = String.Format("{0:#,##0}", StaticData.NowHealthy);

    }
}
