/*
 * Spawns planes between airports and animates their flights. Awake fills a stack with inactive
 * planes. StartGame runs a spawn loop that picks two random airports and, when both are open, pops
 * a pooled plane and starts a flight coroutine; on arrival the plane goes back to the pool and may
 * infect the destination. Planes in flight sit in BusyAirplanes and are subscribed to
 * ChangedTimeScaleEvent, so pausing reaches them. setAirportsList must be called before StartGame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AirportsController : MonoBehaviour {
    /// <summary>
    /// No planes are created after Awake, so at most StartCount planes are in the air at once.
    /// </summary>
    Stack<airplane> airplanes;
    List<airplane> BusyAirplanes;
    List<Airport> airports;

    public Transform ForAirPlanesContainer;

    public int StartCount;
    public float TimeToNextSpawn;
    /// <summary>
    /// The Inspector value; the live TimeToNextSpawn is recomputed from it after each spawn.
    /// </summary>
    float BaseTimeToNextSpawn;

    bool pause;

    protected event BoolEvent ChangedTimeScaleEvent;

    public void Awake()
    {
        // StartCount, ForAirPlanesContainer and TimeToNextSpawn are read here, so they must
        // already be set.
        GameObject ObjPlane = StaticData.LoadPrefab("airplane");
        airplanes = new Stack<airplane>();
        BusyAirplanes = new List<airplane>();
        for (int i = 0; i < StartCount; i++)
        {
            GameObject Airplane = Instantiate(ObjPlane);
            Airplane.transform.SetParent(ForAirPlanesContainer);
            Airplane.SetActive(false);
            airplanes.Push(Airplane.GetComponent<airplane>());
        }
        pause = false;
        BaseTimeToNextSpawn = TimeToNextSpawn;
    }

    public void setAirportsList(List<Airport> airports)
    {
        this.airports = airports;
        foreach (Airport airport in airports)
        {
            // Every airport starts with the open sprite.
            airport.ChangeSprite(true);
        }
    }

    public void StatusGameChangedHandler(System.Enum values) {
        GameStatus gameStatus = (GameStatus)values;
        switch (gameStatus)
        {
            case GameStatus.Start: StartGame(); break;
            case GameStatus.Stop: StopGame(); break;
            // Restart does nothing here.
            case GameStatus.Restart: break;
        }
    }

    public void StopGame()
    {
        // This also kills every FlyAirPlane coroutine, so the planes they were moving are returned
        // to the pool by hand below.
        StopAllCoroutines();
        while (BusyAirplanes.Count > 0)
        {
            airplane p = BusyAirplanes[0];
            p.gameObject.SetActive(false);
            BusyAirplanes.Remove(p); 
            airplanes.Push(p);
            ChangedTimeScaleEvent -= p.TimeScaleChangedHandler;
        }
    }

    public void StartGame()
    {
        StartCoroutine(SpawnAirPlane());
    }

    /// <summary>
    /// Stores the flag and passes it on to each plane currently in flight.
    /// </summary>
    public void TimeScaleChangedHandler(bool value) {
        pause = value;
        if (ChangedTimeScaleEvent != null)
            ChangedTimeScaleEvent(pause);
    }


    IEnumerator SpawnAirPlane()
    {
        bool AirplaneWillInfect = false;
        while (true)
        {            
            if (!pause)
            { 
                if (airplanes.Count > 0)
                {
                    // Start and end are drawn independently and may be the same airport. If either
                    // is not open, the attempt is dropped and the loop still waits
                    // TimeToNextSpawn.
                    Airport AirportStart = airports[Random.Range(0, airports.Count)];
                    Airport AirportEnd = airports[Random.Range(0, airports.Count)];
                    if (AirportStart.GetStatus() == RegionStatus.Open && AirportEnd.GetStatus() == RegionStatus.Open)
                    {
                        airplane Airplane = airplanes.Pop();
                        BusyAirplanes.Add(Airplane);
                        ChangedTimeScaleEvent += Airplane.TimeScaleChangedHandler;

                        // The plane carries infection with probability GetRandomBorder; a border
                        // of 0.2 infects about one flight in five.
                        if (AirportStart.CountryInfected)
                            AirplaneWillInfect = (decimal)Random.Range(0f, 1f) < AirportStart.GetRandomBorder;
                        else
                            AirplaneWillInfect = false;
                        StartCoroutine(FlyAirPlane(AirportStart, AirportEnd, Airplane, AirplaneWillInfect));

                        decimal PerDead = StaticData.NowDead / StaticData.FullPopulation;
                        // The delay grows with the share of dead: at 50% dead it is the base value
                        // plus 1.5 seconds.
                        TimeToNextSpawn = BaseTimeToNextSpawn + decimal.ToSingle(PerDead * 3);
                        // Once more than 80% are dead, spawning ends for good, while planes
                        // already flying finish their trips.
                        if (PerDead > 0.8m)
                            break;
                    }
                }
            } else yield return null;
            yield return new WaitForSeconds(TimeToNextSpawn );
        }
    }

    IEnumerator FlyAirPlane(Airport start, Airport end, airplane Airplane, bool infected)
    {
        Airplane.transform.position = start.transform.position;
        // Infected flights are red; others get a random light tint, with each channel between 0.7
        // and 1.
        Airplane.GetComponent<SpriteRenderer>().color = infected ? Color.red : new Color(Random.Range(0.7f, 1), Random.Range(0.7f, 1), Random.Range(0.7f, 1));
        Airplane.transform.localScale = new Vector3(5, 5);
        var whererotate = end.transform.position - Airplane.transform.position;
        var targetAngle = Mathf.Atan2(whererotate.y, whererotate.x) * 180 / Mathf.PI;
        // Atan2 gives -180..180 degrees, and negatives are mapped into 0..360 (-90 becomes 270),
        // so the sprite faces the destination.
        var where = targetAngle < 0 ? 360 + targetAngle : targetAngle;
        Airplane.transform.eulerAngles = new Vector3(0, 0, where);

        Airplane.gameObject.SetActive(true);
        // Half the starting distance; used to split the flight into a growing phase and a
        // shrinking phase.
        float dist_part = Vector2.Distance(Airplane.transform.position, end.transform.position) / 2;
            while (true)
            {
                if (!pause)
                {
                    // Moves 3 world units per second of scaled time.
                    Airplane.transform.position = Vector2.MoveTowards(Airplane.transform.position, end.transform.position, Time.deltaTime * 3);
                    // The plane grows toward scale 15 until 35% of the trip remains (0.7 of the
                    // half distance), then shrinks toward 5. For a 10-unit trip, shrinking starts
                    // with 3.5 units left.
                    if (Vector2.Distance(Airplane.transform.position, end.transform.position) > dist_part * 0.7f)
                    {
                        if (Airplane.transform.localScale.x <= 15)
                            Airplane.transform.localScale += new Vector3(Time.deltaTime * 10, Time.deltaTime * 10);
                    }
                    else
                    {
                        if (Airplane.transform.localScale.x >= 5)
                            Airplane.transform.localScale -= new Vector3(Time.deltaTime * 10, Time.deltaTime * 10);
                    }
                    // Arrival means within 0.1 units. The plane is pooled and unsubscribed before
                    // the destination may be infected.
                    if ((Airplane.transform.position - end.transform.position).sqrMagnitude < 0.01f)
                    {
                        Airplane.gameObject.SetActive(false);
                        BusyAirplanes.Remove(Airplane);
                        airplanes.Push(Airplane);
                        ChangedTimeScaleEvent -= Airplane.TimeScaleChangedHandler;
                        if (infected)
                            end.Infecting();
                        break;
                    }
                }
                yield return new WaitForFixedUpdate();
            }
    }
}
