/*
 * Relays game milestones to listeners through named events. Events that carry a country name come
 * from per-country news events on each `CountryMap.countryEvents`, which `AddSubscription` wires
 * to private handlers. Each handler detaches itself from its news sources before raising its
 * event, so one subscription yields one notice per country. Events without arguments are raised by
 * outside callers through the public methods of the same name. Each of those methods does nothing
 * when no listener is attached.
 */
using UnityEngine;

public class GameLogicalEvents
{
	/// <summary>
	/// These two are raised only by outside callers, through `InfectedNewCountry` and
	/// `CloseAllRegion`, with whatever name the caller passes.
	/// </summary>
	public event StringEvent InfectedNewCountryEvent;
	public event StringEvent CloseAllRegionEvent;

	/// <summary>
	/// These seven carry `country.name` and are raised from the per-country handlers below, never
	/// directly by outside callers.
	/// </summary>
	public event StringEvent FirstDeathEvent;
	public event StringEvent More100InfectedEvent;
	public event StringEvent More1000InfectedEvent;
	public event StringEvent LittleUnrestEvent;
	public event StringEvent MediumUnrestEvent;
	public event StringEvent EndCureEvent;
	public event StringEvent HardUnrestEvent;

	/// <summary>
	/// World-wide milestones with no payload, each forwarded unchanged by its matching public
	/// method.
	/// </summary>
	public event EmptyEvent CrachBanksEvent;
	public event EmptyEvent LotDeadEvent;
	public event EmptyEvent LotInfectedCountryEvent;
	public event EmptyEvent NobodyHealthyEvent;
	public event EmptyEvent VirusWillKillAllEvent;
	public event EmptyEvent VirusStartKillEvent;
	public event EmptyEvent VirusVeryStrongEvent;
	public event EmptyEvent MillionDeadEvent;
	public event EmptyEvent Million2DeadEvent;
	public event EmptyEvent Million3DeadEvent;
	public event EmptyEvent BillionDeadEvent;
	public event EmptyEvent FireDeadEvent;
	public event EmptyEvent StartProgressCureEvent;
	public event EmptyEvent ProgressCure90Event;
	public event EmptyEvent ProgressCure50Event;

	public GameLogicalEvents()
	{

	}

	public void InfectedNewCountry(string name)
	{
		// Invoking an event with no subscribers would throw a `NullReferenceException`, so every
		// raise is guarded this way.
		if (InfectedNewCountryEvent != null)
		{
			InfectedNewCountryEvent(name);
		}
	}

	public void CloseAllRegion(string name)
	{
		if (CloseAllRegionEvent != null)
		{
			CloseAllRegionEvent(name);
		}
	}

	public void FirstDeathInCountryHandler(CountryMap country)
	{
		// Detaching first means later `DeathNews0` notices for the same country are ignored.
		// Unlike the other handlers, this one is public.
		country.countryEvents.DeathNews0 -= FirstDeathInCountryHandler;

		if (FirstDeathEvent != null)
		{
			FirstDeathEvent(country.name);
		}
	}

	private void More100InfectedHandler(CountryMap country)
	{
		country.countryEvents.VirusNews5 -= More100InfectedHandler;

		if (More100InfectedEvent != null)
		{
			More100InfectedEvent(country.name);
		}
	}

	private void More1000InfectedHandler(CountryMap country)
	{
		country.countryEvents.VirusNews6 -= More1000InfectedHandler;

		if (More1000InfectedEvent != null)
		{
			More1000InfectedEvent(country.name);
		}
	}

	private void LittleUnrestHandler(CountryMap country)
	{
		// Both `UnresNews1` and `UnresNews3` lead here. Detaching from both makes whichever fires
		// first the only one reported for this country.
		country.countryEvents.UnresNews1 -= LittleUnrestHandler;
		country.countryEvents.UnresNews3 -= LittleUnrestHandler;

		if (LittleUnrestEvent != null)
		{
			LittleUnrestEvent(country.name);
		}
	}

	private void MediumUnrestHandler(CountryMap country)
	{
		// Same pattern: the first of `UnresNews4` or `UnresNews2` raises `MediumUnrestEvent`, and
		// the other is then dropped.
		country.countryEvents.UnresNews4 -= MediumUnrestHandler;
		country.countryEvents.UnresNews2 -= MediumUnrestHandler;

		if (MediumUnrestEvent != null)
		{
			MediumUnrestEvent(country.name);
		}
	}


	private void EndCureHandler(CountryMap country)
	{
		// This handler is attached to `UnresNews7` in `AddSubscription`, and it detaches from that
		// event here.
		country.countryEvents.UnresNews7 -= EndCureHandler;

		if (EndCureEvent != null)
		{
			EndCureEvent(country.name);
		}
	}

	private void HardUnrestHandler(CountryMap country)
	{
		// The first of `UnresNews0` or `UnresNews5` raises `HardUnrestEvent` once for this
		// country.
		country.countryEvents.UnresNews0 -= HardUnrestHandler;
		country.countryEvents.UnresNews5 -= HardUnrestHandler;

		if (HardUnrestEvent != null)
		{
			HardUnrestEvent(country.name);
		}
	}

	public void CrachBanks()
	{
		if (CrachBanksEvent != null)
		{
			CrachBanksEvent();
		}
	}

	public void LotDead()
	{
		if (LotDeadEvent != null)
		{
			LotDeadEvent();
		}
	}

	public void LotInfectedCountry()
	{
		if (LotInfectedCountryEvent != null)
		{
			LotInfectedCountryEvent();
		}
	}

	public void NobodyHealthy()
	{
		if (NobodyHealthyEvent != null)
		{
			NobodyHealthyEvent();
		}
	}

	public void VirusWillKillAll()
	{
		if (VirusWillKillAllEvent != null)
		{
			VirusWillKillAllEvent();
		}
	}
	public void VirusStartKill()
	{
		if (VirusStartKillEvent != null)
		{
			VirusStartKillEvent();
		}
	}

	public void VirusVeryStrong()
	{
		if (VirusVeryStrongEvent != null)
		{
			VirusVeryStrongEvent();
		}
	}

	public void MillionDead()
	{
		if (MillionDeadEvent != null)
		{
			MillionDeadEvent();
		}
	}

	public void Million2Dead()
	{
		if (Million2DeadEvent != null)
		{
			Million2DeadEvent();
		}
	}

	public void Million3Dead()
	{
		if (Million3DeadEvent != null)
		{
			Million3DeadEvent();
		}
	}

	public void BillionDead()
	{
		if (BillionDeadEvent != null)
		{
			BillionDeadEvent();
		}
	}

	public void FireDead()
	{
		if (FireDeadEvent != null)
		{
			FireDeadEvent();
		}
	}

	public void StartProgressCure()
	{
		if (StartProgressCureEvent != null)
		{
			StartProgressCureEvent();
		}
	}

	public void ProgressCure90()
	{
		if (ProgressCure90Event != null)
		{
			ProgressCure90Event();
		}
	}

	public void ProgressCure50()
	{
		if (ProgressCure50Event != null)
		{
			ProgressCure50Event();
		}
	}

	/// <summary>
	/// Must be called for each country that should report milestones. Delegate `+=` adds
	/// duplicates, and `-=` removes only one copy, so calling this twice for a country would let
	/// each notice through twice.
	/// </summary>
	public void AddSubscription(CountryMap country)
	{
		country.countryEvents.DeathNews0 += FirstDeathInCountryHandler;
		country.countryEvents.VirusNews5 += More100InfectedHandler;
		country.countryEvents.VirusNews6 += More1000InfectedHandler;
		country.countryEvents.UnresNews1 += LittleUnrestHandler;
		country.countryEvents.UnresNews3 += LittleUnrestHandler;
		country.countryEvents.UnresNews4 += MediumUnrestHandler;
		country.countryEvents.UnresNews2 += MediumUnrestHandler;
		country.countryEvents.UnresNews7 += EndCureHandler;
		country.countryEvents.UnresNews0 += HardUnrestHandler;
		country.countryEvents.UnresNews5 += HardUnrestHandler;
	}
}
