/*
 * Owns the map's countries and the shared pool of infection points, and turns country or ocean
 * taps into a single selected country. Init gathers the CountryMap children and builds the pool
 * before any country initializes and draws from it. It then subscribes each country's StopSelect
 * and TapEvent and sorts the list by name. A tap clears all outlines, reports the country (null
 * for the ocean or empty space) through ChangeCountryEvent, then outlines the chosen country.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MapController : MonoBehaviour
{
    public OceanScript ocean;
    private List<CountryMap> Countries;
    public Transform ForPointsContainer;
    public Transform ForSelectingContainer;
    public Transform ForAirportContainer;
    public Transform ForShipPortContainer;

    public GameObject[] PointPrefs;
    List<GameObject> Points;

    long sum = 0;

    //обработка выбора страны
    private event EmptyEvent SomebodyClickedEvent;//работает с обводкой страны
    public event CountryMapEvent ChangeCountryEvent;

    #region unity функции
    private void Awake()
    {
    }
    public void Init()
    {
        Countries = GetComponentsInChildren<CountryMap>().ToList();


        GeneratePoints();
        foreach (var item in Countries)
        {
            item.Init();
            SomebodyClickedEvent += item.StopSelect;
            item.TapEvent += OnCountryTap;
        }

        ocean.TapEvent += OnCountryTap;

        Countries = Countries.OrderBy(x => x.gameObject.name).ToList();
    }
    // Use this for initialization
    void Start()
    {
    }

    #endregion
    /// <summary>
    /// Если выбирать страну
    /// </summary>
    /// <param name="country"></param>
    private void OnCountryTap(CountryMap country)
    {
        // Outlines are stopped on every country before the new one starts, so a tap leaves at most
        // one outline.
        if (SomebodyClickedEvent != null)
            SomebodyClickedEvent();

        if (ChangeCountryEvent != null)
            ChangeCountryEvent(country);

        if (country != null)
            country.StartSelect();
    }
    /// <summary>
    /// Возвращает извне список стран контроллера карты
    /// </summary>
    /// <returns></returns>
    public List<CountryMap> GetCountries()
    {
        return Countries;
    }

    /// <summary>
    /// Генерация точек
    /// </summary>
    void GeneratePoints()
    {
        Points = new List<GameObject>();

        // Pool size matches the 2800 factor in CountryMap's point count, and countries draw from
        // it in initialization order.
        for (int i = 0; i < 2800; i++)
        {
            Points.Add(Instantiate(PointPrefs[UnityEngine.Random.Range(0, PointPrefs.Length)]));
            Points[Points.Count - 1].transform.SetParent(ForPointsContainer);
            Points[Points.Count - 1].SetActive(false);
        }
    }
    /// <summary>
    /// Отдает точки из списка
    /// </summary>
    /// <param name="count">Кол-во точек просимых</param>
    /// <returns></returns>
    public List<GameObject> GetPoints(int count)
    {
        // Hands out the front of the pool and removes it. Points are never returned, so later
        // countries get fewer when the pool runs short.
        if (count > Points.Count)
        {
            count = Points.Count;
        }
        var res = Points.GetRange(0, count);
        Points.RemoveRange(0, count);

        return res;
    }

    #region мусорка
    public List<Airport> GetAirports()
    {
        return Countries.Where(x => x.GetAirport != null).Select(x => x.GetAirport).ToList();
    }
    public List<ShipPort> GetShipPorts()
    {
        return Countries.Where(x => x.GetShipPort != null).Select(x => x.GetShipPort).ToList();
    }
    #endregion
}
