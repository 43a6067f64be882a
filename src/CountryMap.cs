/*
 * Models one country on the map: its healthy, infected and dead counts, its airport and ship port
 * statuses, and its on-screen look. MapController calls Init, which takes infection points from
 * the shared pool, finds the ports and loads the country's data through ResetData. After that the
 * game calls CaclulateDamage and CaclulateHealing, which move people between the three counts,
 * mirror each move into the StaticData totals, show or hide points and tint the image. Clicks are
 * tested against the sprite's pixel alpha, so a transparent part of an overlapping country image
 * passes the tap on to the country beneath.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CountryMap : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Hidden points of this country. ShowPoints takes from the front and HidePoints appends to the
    /// end, so each point sits in exactly one of the two lists.
    /// </summary>
    private List<GameObject> AllPoints = new List<GameObject>();//все точки
    private List<GameObject> ShowedPoints = new List<GameObject>();//показанные точки
    /// <summary>
    /// Created in GenerateInfectedPoints. Points are placed inside it and then moved out of it,
    /// while popups stay in it.
    /// </summary>
    private RectTransform ForPointsCountry;//контейнер для точек
    private Image CountryImg;// изображение страны
    /// <summary>
    /// Taken from the first child in Init, then moved into the map's selecting container.
    /// </summary>
    private Image SelectCountry;//изображение для обводки жертвы
    public EventsInCountyMap countryEvents;

    private MapController Parent;
    /// <summary>
    /// Pixel-adjusted rectangle of this object's RectTransform, set in Init. Random positions and
    /// click mapping are measured from its min corner and scaled by its size.
    /// </summary>
    private Rect rect;      //прямоугольник с данными о размерах всего объекта

    /// <summary>
    /// Set when the object is disabled while the outline runs, so OnEnable can restart the outline
    /// coroutine that deactivation stopped.
    /// </summary>
    private bool selecting;//временная переменная
    private bool select;//стоит ли обводка страны
    
    /// <summary>
    /// After GenerateInfectedPoints this holds the number of points actually received from the
    /// pool, which may be fewer than requested.
    /// </summary>
    private int maxPoints;//кол-во точек страны
  
    private Airport airport;                //есть ли порт
    private ShipPort shipPort;              //есть ли порт

    CountryInfo infoCountry;                //информация страны

    #region зараженные победы

    private decimal _NowInfected;//зараженные
    private decimal _NowHealthy; //здоровые
    private decimal _NowDead;    //умершие

    private RegionStatus AirStatus;//статус аэропорта
    private RegionStatus ShipStatus;//статус
    private int _NowGivedMoney;    //отданные деньги
    public decimal FullPopulation { get { return infoCountry.population; } }
    public decimal NowInfected { get { return _NowInfected; } }
    public decimal NowHealthy { get { return _NowHealthy; } }
    public decimal NowDead { get { return _NowDead; } }
    /// <summary>
    /// These ratios divide by the full population. Before anyone is moved they give 0 infected, 0
    /// dead and 1 healthy.
    /// </summary>
    public float GetPerInfected { get { return (float)(_NowInfected / infoCountry.population); } }
    public float GetPerDead { get { return (float)(_NowDead / infoCountry.population); } }
    public float GetPerHelthy { get { return (float)(_NowHealthy / infoCountry.population); } }
    /// <summary>
    /// The setter fires AirStatusChangedEvent only for statuses other than None, passing true for
    /// Open and false otherwise. Init and ResetData write the field directly instead, and Init
    /// fires no event.
    /// </summary>
    public RegionStatus NowAirStatus
    {
        get
        {
            return AirStatus;
        }
        private set
        {
            AirStatus = value;
            if(AirStatus != RegionStatus.None)
            {
                if (AirStatusChangedEvent != null) AirStatusChangedEvent(this, AirStatus == RegionStatus.Open);
            }
        }
    }
    /// <summary>
    /// Same rule as NowAirStatus, applied to the ship port and ShipStatusChangedEvent.
    /// </summary>
    public RegionStatus NowShipStatus
    {
        get
        {
            return ShipStatus;
        }
        private set
        {
            ShipStatus = value;
            if (ShipStatus != RegionStatus.None)
            {
                if (ShipStatusChangedEvent != null) ShipStatusChangedEvent(this, ShipStatus == RegionStatus.Open);
            }
        }
    }
    public int NowGivedMoney { get { return _NowGivedMoney; } }
    public Airport GetAirport { get { return airport; } }
    public ShipPort GetShipPort { get { return shipPort; } }

    

    /// <summary>
    /// Border-closing factor, set in Init from difficulty and neighbour count. Larger values make
    /// CaclulateDamage close ports more readily.
    /// </summary>
    float paranoid;
    #endregion

    #region колбки
    public event CountryMapEvent TapEvent;
    public event CountryMapBoolEvent AirStatusChangedEvent;
    public event CountryMapBoolEvent ShipStatusChangedEvent;
    public event GameObjectEvent InfectEvent;
    #endregion
    #region свойства
    /// <summary>
    /// Counts the dead too, so a country whose people have all died still reads as infected and
    /// InfectCountry will not seed it again.
    /// </summary>
    public bool isInfected
    {
        get
        {
            return NowInfected + NowDead > 0;
        }
    }
    public List<string> GetNeighbour { get { return infoCountry.Neighbour; } }
    /// <summary>
    /// Показать точки на карте
    /// </summary>
    /// <param name="count">Кол-во показанных точек</param>
    void ShowPoints(int count)
    {
        // Clamps to the hidden points that are left. A zero or negative count skips the loop, so a
        // negative difference passed from ChangeGraphic does nothing.
        count = AllPoints.Count >= count ? count : AllPoints.Count;
        for (int i = 0; i < count; i++)
        {
            // Always takes the front element, so points are shown in pool order.
            var tmp = AllPoints[0];
            AllPoints.Remove(tmp);
            tmp.SetActive(true);
            ShowedPoints.Add(tmp);
        }
    }
    /// <summary>
    /// Спрятать точки на карте
    /// </summary>
    /// <param name="count">Кол-во спрятанных точек</param>
    void HidePoints(int count)
    {
        // Same clamping as ShowPoints. Hidden points go back to the end of AllPoints and are shown
        // again only after the others.
        count = ShowedPoints.Count >= count ? count : ShowedPoints.Count;
        for (int i = 0; i < count; i++)
        {
            var tmp = ShowedPoints[0];
            ShowedPoints.Remove(tmp);
            tmp.SetActive(false);
            AllPoints.Add(tmp);
        }
    }
    #endregion
    #region индификация нажатия
    /// <summary>
    /// Количество дают, которое страна может дать
    /// </summary>
    /// <returns></returns>
    public int HowMuchICanGiveMoney()
    {
        // Returns -1 when the whole population is dead. Otherwise the integer Random.Range
        // excludes its upper bound: if CountryEconomicsRich returns 1, the bound is ceil(3.3)=4
        // and the result falls between 1 and 3.
        int result = 0;
        if (NowDead == FullPopulation)
        {
            result = -1;
        }
        else
        result = Random.Range(1,Mathf.CeilToInt((infoCountry.CountryEconomicsRich()+0.1f)*3));
        return result;
    }
    /// <summary>
    /// Страна переводит деньги
    /// </summary>
    /// <param name="cost"></param>
    public void TakeMyMoney(int cost)
    {
        // Only accumulates. The total is saved and restored by GetSaveString and
        // LoadFromStringMass and cleared by ResetData.
        _NowGivedMoney += cost;
    }
    /// <summary>
    /// Страна дает днк
    /// </summary>
    public void GiveDNA()
    {
    }
    #endregion
    #region логи игровые
    /// <summary>
    /// Уже тык ты попал в клетку (Не очень понятно, но вроде объяснил)
    /// </summary>
    /// <param name="ResultsCountryMap">Все страны</param>
    /// <param name="eventData">Класс тыка</param>
    public void MayBeYouWantClickMe(List<CountryMap> ResultsCountryMap, PointerEventData eventData)
    {
        // Called along a list of countries hit by one raycast, with this country first. If its
        // pixel is transparent, it drops itself and passes the list on. The first country with an
        // opaque pixel under the pointer raises TapEvent, and TapEvent(null) fires when no country
        // has one.
        if (IsAlphaPoint(eventData))
        {
            ResultsCountryMap.Remove(this);
            if (ResultsCountryMap.Count > 0)
            {
                ResultsCountryMap[0].MayBeYouWantClickMe(ResultsCountryMap, eventData);
            }
            else
            if (TapEvent != null)
                TapEvent(null);
        }
        else
        {
            if (TapEvent != null)
                TapEvent(this);
        }
    }
    /// <summary>
    /// Тык в прямоугольник страны
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        // Receives clicks on the image and, through each point's TapEvent, on this country's
        // points. An opaque pixel under the pointer selects this country at once.
        if (!IsAlphaPoint(eventData))
        {
            if (TapEvent != null)
                TapEvent(this);
        }
        else
        {
            // On a transparent pixel, raycast all UI under the pointer and keep only other
            // CountryMap objects in hit order. Each of them then tests itself through
            // MayBeYouWantClickMe.
            var results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventData, results);
            var vipResults = results.Select((x) =>
            {
                return x.gameObject.GetComponent<CountryMap>();
            }).ToList();
            // This country is removed because it already knows its pixel is transparent.
            // MayBeYouWantClickMe expects the receiver to be the first entry.
            vipResults.RemoveAll((x) => { return x == null || x.gameObject == this.gameObject; });
            if (vipResults.Count > 0)
            {
                vipResults[0].MayBeYouWantClickMe(vipResults, eventData);
            }
            else
            if (TapEvent != null)
                TapEvent(null);
        }
    }
    #endregion
    #region код UI
    /// <summary>
    /// Остановка обводки страны, если выбрали
    /// </summary>
    public void StopSelect()
    {
        // StopAllCoroutines ends every coroutine on this component, not only Selecting. Alpha 0
        // hides the outline.
        select = false;
        StopAllCoroutines();
        SelectCountry.color = new Color32(255, 255, 255, 000);
    }
    /// <summary>
    /// Запуск обводки страны
    /// </summary>
    public void StartSelect()
    {
        // MapController calls StopSelect on all countries before calling this on the tapped one.
        select = true;
        StartCoroutine(Selecting());
    }
    /// <summary>
    /// Корутин для обводки
    /// </summary>
    /// <returns></returns>
    IEnumerator Selecting()
    {
        // The outline alpha ping-pongs between 0 and 150 while count climbs by 5/nowTimeScale per
        // fixed update, resetting once it passes 300. Mathf.Lerp clamps t, so once count exceeds 1
        // the alpha jumps straight to the ping-pong value. At timescale 1, count 75 gives alpha 75
        // and count 200 gives 100.
        int alpha = 0;
        float count = 0;
        while (true)
        {
             alpha = (int)Mathf.PingPong(count, 150);
            count = count > 300 ? 0 : count + 5 / StaticData.nowTimeScale;
            SelectCountry.color = new Color32(255, 255, 255, (byte)Mathf.Lerp(SelectCountry.color.a, alpha, count));
            yield return new WaitForFixedUpdate();
        }
    }
    #endregion
    #region логи графической части
    /// <summary>
    /// Генерация точек для страны и их позиционирования
    /// </summary>
    void GenerateInfectedPoints()
    {
        // Builds a child RectTransform with zero anchors and offsets, placed as the first child.
        // It serves as the local frame for placing points.
        GameObject GO = new GameObject("ForPointsCountries");
        GO.AddComponent<RectTransform>();
        ForPointsCountry = GO.GetComponent<RectTransform>();
        ForPointsCountry.tag = "Map";
        ForPointsCountry.gameObject.layer = 5;
        ForPointsCountry.SetParent(transform);
        ForPointsCountry.SetAsFirstSibling();
        ForPointsCountry.anchorMax = Vector2.zero;
        ForPointsCountry.anchorMin = Vector2.zero;
        ForPointsCountry.offsetMin = Vector2.zero;
        ForPointsCountry.offsetMax = Vector2.zero;
        ForPointsCountry.localPosition = Vector2.zero;
        ForPointsCountry.localScale = Vector2.one;
        // The point count scales with the share of the atlas texture the sprite covers, plus a
        // small constant, times the 2800-point pool. A 256×128 sprite in a 1024×1024 texture gives
        // (0.125×0.25+0.0044)×2800 ≈ 99.8, truncated to 99.
        var count = CountryImg.sprite.textureRect.height / CountryImg.sprite.texture.height * (CountryImg.sprite.textureRect.width / CountryImg.sprite.texture.width) + 0.0044f;
        // The object named "Центральная Европа" gets a fifth of that count.
        if(this.gameObject.name == "Центральная Европа")
        {
            count = count * 0.2f;
        }
        maxPoints = (int)(count * 2800);

        AllPoints.AddRange(Parent.GetPoints(maxPoints));
        // The pool hands out at most what it has left, so maxPoints is reset to the real count
        // that ChangeGraphic and CaclulateHealing use.
        maxPoints = AllPoints.Count;
        for (int i = 0; i < AllPoints.Count; i++)
        {
            // Subscribing routes clicks on a point through this country's alpha test. Each point
            // is positioned through the container and then reparented to the shared
            // ForPointsContainer; SetParent keeps world position by default, so the point stays
            // where it was placed.
            AllPoints[i].GetComponent<PointInfected>().TapEvent += OnPointerClick;
            AllPoints[i].transform.SetParent(ForPointsCountry);
            AllPoints[i].transform.localScale = Vector2.one;
            AllPoints[i].transform.localPosition = GetRandomPosition();
            AllPoints[i].transform.SetParent(Parent.ForPointsContainer);
            AllPoints[i].gameObject.isStatic = true;
        }
    }
    /// <summary>
    /// Получение случайной позиции для страны
    /// </summary>
    /// <returns>Позиция зараженной точки</returns>
    public Vector2 GetRandomPosition()
    {
        // Picks a random spot in rect and maps it to a pixel of the sprite, taking uv[2] scaled to
        // texture pixels as the origin. It repeats until that pixel is opaque, then offsets the
        // spot by rect.min into the RectTransform's local space. Texture.GetPixel needs a readable
        // texture.
        int iter = 0;
        Vector2 resVec = Vector2.zero;
        float x = 0f;
        float y = 0f;
        while (true)
        {
            x = Random.Range(0f, rect.width);
            y = Random.Range(0f, rect.height);
            Vector2 PointPosition = new Vector2(CountryImg.sprite.texture.width * CountryImg.sprite.uv[2].x,
                                          CountryImg.sprite.texture.height * CountryImg.sprite.uv[2].y);
            int xsprite = (int)(x / rect.width * CountryImg.sprite.textureRect.width);
            int ysprite = (int)(y / rect.height * CountryImg.sprite.textureRect.height);
            PointPosition += new Vector2(xsprite, ysprite);
            if (!IsAlphaPoint((int)PointPosition.x, (int)PointPosition.y))
            {
                resVec = new Vector2(x + rect.min.x, y + rect.min.y);
                break;
            }
            else
            {
                iter++;
            }
        }
        return resVec;
    }
    /// <summary>
    /// Тык не в прямоугольнике
    /// </summary>
    /// <param name="eventData"></param>
    /// <returns></returns>
    private bool IsAlphaPoint(PointerEventData eventData)
    {
        // Converts the screen point into the RectTransform's local space and shifts it by the
        // rect's corner. It then scales the point into sprite pixels and tests that pixel's alpha.
        Vector2 localCursor;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(this.GetComponent<RectTransform>(),
                                           eventData.position, eventData.pressEventCamera, out localCursor);
        Vector2 pivotedCursorPos = new Vector2(localCursor.x - rect.x, localCursor.y - rect.y);


        Vector2 PointPosition = new Vector2(CountryImg.sprite.texture.width * CountryImg.sprite.uv[2].x,
                                          CountryImg.sprite.texture.height * CountryImg.sprite.uv[2].y);
        int x = (int)(pivotedCursorPos.x / rect.height * CountryImg.sprite.textureRect.height);
        int y = (int)(pivotedCursorPos.y / rect.width * CountryImg.sprite.textureRect.width);

        PointPosition += new Vector2(x, y);


        return IsAlphaPoint((int)PointPosition.x, (int)PointPosition.y);
    }
    /// <summary>
    /// Нет ли пикселя
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    private bool IsAlphaPoint(int x, int y)
    {
        // Any alpha above zero counts as part of the country. Only fully transparent pixels return
        // true.
        if (CountryImg.sprite.texture.GetPixel(x, y).a > 0)
            return false;
        return true;
    }
    #endregion
    #region unity
    private void Awake()
    {

    }
    /// <summary>
    /// Инициализация
    /// </summary>
    public void Init()
    {
        // Order matters here. GenerateInfectedPoints needs CountryImg, Parent and rect, and ports
        // must be found by FindChild before they are reparented away from this object.
        CountryImg = GetComponent<Image>();
        SelectCountry = transform.GetChild(0).GetComponent<Image>();
        Parent = gameObject.GetComponentInParent<MapController>();

        rect = RectTransformUtility.PixelAdjustRect(GetComponent<RectTransform>(), GetComponent<Canvas>());




        //проверка и инициализация портов
        Transform tmp = transform.FindChild("Airport");
        if (tmp != null)
        {
            airport = tmp.GetComponent<Airport>();
        }

        GenerateInfectedPoints();

        SelectCountry.transform.SetParent(Parent.ForSelectingContainer);
        if (airport)
        {
            airport.transform.SetParent(Parent.ForAirportContainer);
            // Written to the field directly, so no status event fires here. A missing port leaves
            // the status at its default.
            AirStatus = RegionStatus.Open;
        }

        tmp = transform.FindChild("ShipPort");
        if (tmp != null)
        {
            shipPort = tmp.GetComponent<ShipPort>();
        }
        if (shipPort)
        {
            shipPort.transform.SetParent(Parent.ForShipPortContainer);
            ShipStatus = RegionStatus.Open;
        }

        // ResetData loads infoCountry, which the paranoid formula below reads.
        ResetData();

        // With no neighbours, paranoid is 1 − difficulty. With n neighbours it is 1 −
        // n·difficulty²·0.15; difficulty 0.5 and 3 neighbours give 1 − 3·0.25·0.15 = 0.8875.
        var paranoidBlank = 1 - StaticData.NowDifficult;
        paranoid = infoCountry.Neighbour.Count == 0 ? paranoidBlank : 1 - infoCountry.Neighbour.Count * Mathf.Pow(StaticData.NowDifficult, 2) * 0.15f;

        // Created last. CaclulateDamage calls into it, so damage steps must follow Init.
        countryEvents = new EventsInCountyMap(this);
    }
    // Use this for initialization
    void Start()
    {
    }

    private void OnEnable()
    {
        // Unity stops coroutines when an object is disabled, so the outline is restarted here if
        // OnDisable saw it running.
        if (selecting)
        {
            selecting = false;
            StopSelect();
            StartSelect();
        }
    }
    private void OnDisable()
    {
        if (select)
        {
            selecting = true;
        }
    }
    /// <summary>
    /// Начало игры
    /// </summary>
    public void ResetData()
    {
        // Looks up the country's data by GameObject name, so that key must exist in
        // StaticData.Countries. All people become healthy again, and ports whose status isn't None
        // reopen with their events fired as true.
        infoCountry = StaticData.Countries[this.gameObject.name];

        _NowInfected = 0;
        _NowHealthy = infoCountry.population;
        _NowDead = 0;
        _NowGivedMoney = 0;

        if (AirStatus != RegionStatus.None)
        {
            AirStatus = RegionStatus.Open;
            if(AirStatusChangedEvent != null)
            AirStatusChangedEvent(this, true);
        }
        if (ShipStatus != RegionStatus.None)
        {
            ShipStatus = RegionStatus.Open;
            if (ShipStatusChangedEvent != null)
            ShipStatusChangedEvent(this, true);
        }
    }
    /// <summary>
    /// Вычисление контры страны
    /// </summary>
    public void CaclulateDamage(GameController GC)
    {
        float infectivity, lethalness, infectedby;
        StaticData.NowVirus.GetStrongInfectivityForCounty(infoCountry, out infectivity, out lethalness, out infectedby);
        // Spread, neighbour infection and deaths run only once someone is infected or dead.
        // Port-closing rolls and news checks run on every call.
        if (NowInfected + NowDead > 0)
        {
            if (NowHealthy > 0)
            {
                // New infections are (population + infected) × infectivity × 0.0009, capped at the
                // healthy count. A population of 1,000,000 with 10,000 infected and infectivity
                // 0.5 gives 505,000 × 0.0009 = 454.5; decimal keeps fractional people.
                var amount = ((infoCountry.population * (decimal)infectivity) + (NowInfected * (decimal)infectivity)) * 0.0009m;
                amount = amount > NowHealthy ? NowHealthy : amount;

                _NowHealthy -=  amount;
                _NowInfected +=  amount;
                StaticData.NowHealthy -= amount;
                StaticData.NowInfected += amount;
            }

            // The chance to seed a neighbour grows with infectivity, the infected fraction and
            // NowModifics[0]. On success only the first uninfected neighbour in Neighbour's order
            // is infected, found by name through GC.GetCountry.
            var cont = infectivity / StaticData.NowVirus.GetFullInfectivity() * GetPerInfected * StaticData.NowVirus.NowModifics[0] * 0.08f;

            if (Random.Range(0.0f, 1.0f) < cont)
            {
                foreach (var item in infoCountry.Neighbour)
                {
                    var tmp = GC.GetCountry(item);

                    if (!tmp.isInfected)
                    {
                        tmp.InfectCountry();
                        break;
                    }
                }

            }

            if (_NowInfected > 0)
            {
                // Checked before this call's deaths. DeathNews0 therefore fires on every call that
                // still has infected people once at least one person has died.
                if (NowDead >= 1)
                {
                    countryEvents.CheckFirstDeath();
                }

                // Deaths are (infected + healthy) × infectedby × 0.0009509, capped at the infected
                // count, so only infected people die.
                var amount = (_NowInfected + _NowHealthy) * ((decimal)infectedby) * 0.0009509m;
                amount = _NowInfected < amount ? _NowInfected : amount;


                _NowInfected -= amount;
                _NowDead += amount;
                StaticData.NowInfected -= amount;
                StaticData.NowDead += amount;

            }
            ChangeGraphic();


        }
        // Applies only when a port exists and at least one is open. At 50% infected and paranoid
        // 0.8, each port has a 0.5×0.8×0.0008 = 0.00032 chance per call, rolled separately. From
        // 20% dead, one extra roll scaled by lethalness closes both ports together, and closing
        // through the properties fires the events with false.
        if ((NowAirStatus != RegionStatus.None) || (NowShipStatus != RegionStatus.None))
        {
            if ((NowAirStatus == RegionStatus.Open) || (NowShipStatus == RegionStatus.Open))
            {
                var contro = GetPerInfected * paranoid * 0.0008f;
                if (Random.Range(0.0f, 1.0f) < contro)
                {
                    if (NowAirStatus != RegionStatus.None) NowAirStatus = RegionStatus.Close;
                }
                if (Random.Range(0.0f, 1.0f) < contro)
                {
                    if (NowShipStatus != RegionStatus.None) NowShipStatus = RegionStatus.Close;
                }

                if (GetPerDead >= 0.2f)
                {
                    var contrp = (GetPerDead + GetPerInfected) * paranoid * lethalness * 0.0008f;
                    if (Random.Range(0.0f, 1.0f) < contrp)
                    {
                        if (NowAirStatus != RegionStatus.None && NowAirStatus != RegionStatus.Close) NowAirStatus = RegionStatus.Close;
                        if (NowShipStatus != RegionStatus.None && NowShipStatus != RegionStatus.Close) NowShipStatus = RegionStatus.Close;
                    }
                }
            }
        }


        // News checks run on every call, even for an uninfected country.
        countryEvents.WhatHappend();
    }
    /// <summary>
    /// Вычисления исцеления страны
    /// </summary>
    public void CaclulateHealing(GameController GC)
    {
        // Recovery returns 1% of the full population per call to healthy, capped at the infected
        // count; 1,000,000 people give 10,000.
        if (_NowInfected > 0)
        {
            var amount = infoCountry.population * 0.01m;
            amount = _NowInfected < amount ? _NowInfected : amount;

            _NowHealthy += amount;
            _NowInfected -= amount;
            StaticData.NowHealthy += amount;
            StaticData.NowInfected -= amount;

            // The target is maxPoints × (1 − healthy share − dead share), which is the infected
            // share. Surplus shown points are hidden, and a negative difference hides none.
            var count = (int)(maxPoints - maxPoints * (GetPerHelthy + GetPerDead));

            HidePoints(ShowedPoints.Count - count);

            // Same tint formula as ChangeGraphic.
            byte color = (byte)(255 - ((GetPerInfected + GetPerDead) * 105));
            byte color1 = (byte)(((1 - GetPerDead)*105) + 150);
            CountryImg.color = new Color32(color1, color, color, 255);
        }
    }


    [ContextMenu("Infect")]
    public void InfectCountry()
    {
        // Seeds one infected person, but only in an unaffected country while the game is not
        // stopped. It then shows one point and fires InfectEvent with this GameObject; ContextMenu
        // lets it be run from the Inspector.
        if (!isInfected && StaticData.NowGameStatus != GameStatus.Stop)
        {
            _NowHealthy -= 1;
            _NowInfected += 1;
            StaticData.NowHealthy -= 1;
            StaticData.NowInfected += 1;

            ShowPoints(1);

            if (InfectEvent != null)
                InfectEvent(this.gameObject);
        }
    }

    /// <summary>
    /// Изменение конуса в зависимости от заражений
    /// </summary>
    void ChangeGraphic()
    {
        // Shown points track the infected-plus-dead share, plus one. With maxPoints 100, 25%
        // affected and 10 shown, this calls ShowPoints(16), leaving 26 shown.
        var count = (int)(maxPoints * (GetPerInfected + GetPerDead));
        ShowPoints((count - ShowedPoints.Count+1));
        
        // Green and blue fall from 255 to 150 as the affected share rises, and red falls from 255
        // to 150 as the dead share rises. The country reddens with infection and darkens with
        // deaths.
        byte color = (byte)(255 - ((GetPerInfected+GetPerDead)*105));
        byte color1 = (byte)(((1-GetPerDead) * 105) + 150);

        CountryImg.color = new Color32(color1, color, color, 255);
    }
    /// <summary>
    /// получения информации из класса страны
    /// </summary>
    /// <returns></returns>
    public List<string> GetInfoAboutCountry()
    {
        // Returns Russian words in display order: the economy adjective, then the urbanisation
        // adjective (an empty string when neither Urbanized nor Farm). Next comes a singular noun
        // for the country type or a plural one otherwise, then the climate phrase built from
        // temperature and humidity.
        List<string> Result = new List<string>();
        if (infoCountry.typeCountry == CountryType.country)
        {
            Result.Add(infoCountry.economics == CountryEconomics.Poor ? "бедная" : (infoCountry.economics == CountryEconomics.NotReach ? "небогатая" : "богатая"));
            Result.Add(infoCountry.urbanization == CountryUrban.Urbanized ? "урбанизированная" : (infoCountry.urbanization == CountryUrban.Farm ? "сельскохозяйственная" : string.Empty));
            Result.Add("страна");
        }
        else
        {
            Result.Add(infoCountry.economics == CountryEconomics.Poor ? "бедные" : (infoCountry.economics == CountryEconomics.NotReach ? "небогатые" : "богатые"));
            Result.Add(infoCountry.urbanization == CountryUrban.Urbanized ? "урбанизированные" : (infoCountry.urbanization == CountryUrban.Farm ? "сельскохозяйственные" : string.Empty));
            Result.Add("страны");        
        }

        Result.Add("с");
        Result.Add(infoCountry.temperature == CountryTemperature.Hot ? "жарким" : (infoCountry.temperature ==CountryTemperature.Cold ? "холодным" : "умеренным"));
        Result.Add(infoCountry.climate == CountryClimate.Dry ? "cухим" : "влажным");
        Result.Add("климатом");

        return Result;
    }
    #endregion
    private void LateUpdate()
    {
    }

    public void SetPositionPopup(Popup obj)
    {
        // Places a popup inside the country's point container, at a random opaque spot of the
        // sprite.
        obj.transform.SetParent(ForPointsCountry);
        obj.transform.localScale = Vector2.one;
        obj.transform.localPosition =  GetRandomPosition();
    }

    public string GetSaveString()
    {
        // Joins the fields with '*' in this order: name, infected, healthy, dead, air status, ship
        // status, given money. LoadFromStringMass reads the same positions.
        string res = string.Format("{0}*{1}*{2}*{3}*{4}*{5}*{6}", gameObject.name, _NowInfected, _NowHealthy, _NowDead, (int)NowAirStatus, (int)NowShipStatus, _NowGivedMoney);
        return res;
    }
    public void LoadFromStringMass(string[] Values)
    {
        // Values[0], the name, is not read here. Statuses are set through the properties, so their
        // events fire unless the status is None, and points and tint are rebuilt only if someone
        // is infected or dead.
        _NowInfected = System.Convert.ToDecimal(Values[1]);
        _NowHealthy = System.Convert.ToDecimal(Values[2]);
        _NowDead = System.Convert.ToDecimal(Values[3]);
        NowAirStatus = (RegionStatus)System.Convert.ToInt32(Values[4]);
        NowShipStatus = (RegionStatus)System.Convert.ToInt32(Values[5]);
        _NowGivedMoney = System.Convert.ToInt32(Values[6]);

        if (_NowDead + _NowInfected > 0)
        {
            ChangeGraphic();
        }
    }
}
