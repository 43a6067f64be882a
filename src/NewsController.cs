/*
 * Turns game events into translated ticker lines and shows them one at a time on NewsText. Init
 * subscribes once to the GameController's event set. Country events build an id from the key plus
 * the country name, and world events use the bare key. Add drops any id this controller has
 * already reported, queues the text, and starts it at once if the ticker is idle. After that, Next
 * is pulled by NewsText's end-of-run event, and NewDay restarts the queue when the ticker has gone
 * idle. NewsText must be assigned before Init runs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Бегущая строка новостей: события игры в переведённые строки, по очереди
/// </summary>
public class NewsController : MonoBehaviour
{
    public NewsText NewsText;

    private Queue<string> lines = new Queue<string>();
    private HashSet<string> reported = new HashSet<string>();
    private bool inited;

    public void Init(GameController gameController)
    {
        // A second Init would add Next to EndRunEvent again, so one finished run would dequeue and
        // start two lines.
        if (inited)
            return;
        inited = true;
        NewsText.EndRunEvent += Next;

        GameLogicalEvents events = gameController.eventsInGame;
        events.InfectedNewCountryEvent += Country("InfectedNewCountry");
        events.CloseAllRegionEvent += Country("CloseAllRegion");
        events.FirstDeathEvent += Country("FirstDeath");
        events.More100InfectedEvent += Country("More100Infected");
        events.More1000InfectedEvent += Country("More1000Infected");
        events.LittleUnrestEvent += Country("LittleUnrest");
        events.MediumUnrestEvent += Country("MediumUnrest");
        events.EndCureEvent += Country("EndCure");
        events.HardUnrestEvent += Country("HardUnrest");

        events.CrachBanksEvent += World("CrachBanks");
        events.LotDeadEvent += World("LotDead");
        events.LotInfectedCountryEvent += World("LotInfectedCountry");
        events.NobodyHealthyEvent += World("NobodyHealthy");
        events.VirusWillKillAllEvent += World("VirusWillKillAll");
        events.VirusStartKillEvent += World("VirusStartKill");
        events.VirusVeryStrongEvent += World("VirusVeryStrong");
        events.MillionDeadEvent += World("MillionDead");
        events.Million2DeadEvent += World("Million2Dead");
        events.Million3DeadEvent += World("Million3Dead");
        events.BillionDeadEvent += World("BillionDead");
        events.FireDeadEvent += World("FireDead");
        events.StartProgressCureEvent += World("StartProgressCure");
        events.ProgressCure90Event += World("ProgressCure90");
        events.ProgressCure50Event += World("ProgressCure50");
    }

    //новость о стране: "News" + ключ, {0} - имя страны
    private StringEvent Country(string key)
    {
        // The id uses the raw country name, so the same key reported for two countries gives two
        // news items; the name is translated only for display. Example: key "FirstDeath" with
        // country "X" gives id "FirstDeathX", and the text is Trans("NewsFirstDeath") with {0}
        // replaced by Trans("X").
        return (string country) => Add(key + country, string.Format(Translator.Trans("News" + key), Translator.Trans(country)));
    }

    //новость о мире
    private EmptyEvent World(string key)
    {
        // World news ids are the bare key, so each of these events gives at most one news item for
        // the life of this controller.
        return () => Add(key, Translator.Trans("News" + key));
    }

    //одно и то же событие (каждый день) - одна новость
    private void Add(string id, string text)
    {
        // HashSet.Add returns false for an id already seen, and reported is never cleared, so
        // repeat firings are dropped here.
        if (!reported.Add(id))
            return;
        lines.Enqueue(text);
        // While a run is on screen the line only waits in the queue; EndRunEvent calls Next when
        // that run ends.
        if (!NewsText.Busy)
            Next();
    }

    private void Next()
    {
        // On an empty queue nothing starts, and the ticker stays idle until the next Add or
        // NewDay.
        if (lines.Count > 0)
            NewsText.StartRun(lines.Dequeue());
    }

    public void NewDay()
    {
        // Only this entry point tolerates a missing NewsText; the other methods assume it is set.
        if (NewsText != null && !NewsText.Busy)
            Next();
    }

    public void TimeScaleChangedHandler(bool value)
    {
        NewsText.TimeScaleChangedHandler(value);
    }
}
