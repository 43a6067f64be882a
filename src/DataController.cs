/*
 * Relays the selected map country to the virus and antidote side panels, builds a translated
 * one-line description of that country, and shows the shared table under the panel for the current
 * game mode. CountryChanged stores the selection that GetInfoAboutCountry and RefreshData later
 * read. Start must run before GetInfoAboutCountry, because Start fills the field order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DataController : MonoBehaviour {

    public MainPanelWindow VirusPanel;
    public MainPanelWindow AntidotPanel;
    public Transform VirusTableParent;
    public Transform AntidotTableParent;
    public Table table;

    private event CountryMapEvent CountryChangeEvent;

    private CountryMap SelectedCountry;
    List<int> NowOrderInfoCountry;

    private void Awake()
    {
        CountryChangeEvent += VirusPanel.ChangeNameCountry;
        CountryChangeEvent += AntidotPanel.ChangeNameCountry;
    }
    // Use this for initialization
    void Start () {
		// The order of description fields comes from the translator as a '|' separated list of
		// indices into the country's info list, so each language can reorder them; empty entries
		// are dropped before parsing.
		string strings = Translator.Trans("0|1|2|3|4|5|6");
        string[] strelems = strings.Split('|');
        NowOrderInfoCountry = strelems.Where(s => s != string.Empty).Select(x => Convert.ToInt32(x)).ToList();
    }

    public void CountryChanged(CountryMap country)
    {
        SelectedCountry = country;
        if (CountryChangeEvent != null)
            CountryChangeEvent(country);
    }

    public string GetInfoAboutCountry()
    {
        if (SelectedCountry == null)
            return null;
        List<string> l = SelectedCountry.GetInfoAboutCountry();
        for (int i = 0; i < l.Count; i++)
        {
                l[i] = Translator.Trans(l[i]);
        }

        string all = string.Empty;
        foreach (var v in NowOrderInfoCountry)
        {
            all += l[v] + " ";
        }

        // Only the first character stays upper case and the rest is lowered, so the fields "Big"
        // and "Land" give "Big land " with the trailing space kept.
        string first = all[0].ToString().ToUpper();
        all = all.Remove(0, 1);
        all = all.ToLower();
        all = first + all;

        return all;
    }

    public void GenerateTable(List<CountryMap> countries)
    {
    }

    public void ShowTable(List<CountryMap> countries)
    {
        table.RefreshData(countries);
        // The single table object is reparented each time it is shown, so it appears under the
        // panel of the current mode.
        table.transform.SetParent(StaticData.isVirusGame ? VirusTableParent : AntidotTableParent);
        table.gameObject.SetActive(true);
    }

    public void HideTable()
    {
        table.gameObject.SetActive(false);
    }

    public void RefreshData()
    {
        VirusPanel.RefreshData(SelectedCountry);
        AntidotPanel.RefreshData(SelectedCountry);
    }

    public void CoinsChangedEventHandler(int cost)
    {
        // A zero change is ignored; otherwise only the panel of the current mode shows the new
        // cost.
        if (cost == 0)
            return;
        if (StaticData.isVirusGame)
            VirusPanel.NewCostValue(cost);
        else
            AntidotPanel.NewCostValue(cost);
    }
}
