/*
 * Turns a country's infected and dead shares into news events. CountryMap creates one instance per
 * country in Init and calls WhatHappend after every damage step. Thresholds are tested anew on
 * each call, so an event fires on every call while its condition holds, not just once. Above 50%
 * and 60% affected, and above 70% dead, one of two events is picked at random.
 */
using System;
using UnityEngine;

public class EventsInCountyMap
{
	CountryMap Country;
	public EventsInCountyMap(CountryMap country)
	{
		Country = country;
	}
	public event CountryMapEvent UnresNews0;
	public event CountryMapEvent UnresNews1;
	public event CountryMapEvent UnresNews2;
	public event CountryMapEvent UnresNews3;
	public event CountryMapEvent UnresNews4;
	public event CountryMapEvent UnresNews5;
	public event CountryMapEvent UnresNews7;
	//вирус
	public event CountryMapEvent VirusNews5;
	public event CountryMapEvent VirusNews6;
	//смерть
	public event CountryMapEvent DeathNews0;


	public void WhatHappend()
	{
		var affected = Country.GetPerInfected + Country.GetPerDead;
		if (affected > 0.01f && VirusNews5 != null)
		{
			VirusNews5(Country);
		}
		if (affected > 0.2f && VirusNews6 != null)
		{
			VirusNews6(Country);
		}
		if (affected > 0.5f)
		{
			// The integer Random.Range excludes 2, so the pick is 0 or 1.
			switch (UnityEngine.Random.Range(0, 2))
			{
				case 0:
					if (UnresNews1 != null)
						UnresNews1(Country);
					break;
				case 1:
					if (UnresNews3 != null)
						UnresNews3(Country);
					break;
			}
		}
		if (affected > 0.6f)
		{
			switch (UnityEngine.Random.Range(0, 2))
			{
				case 0:
					if (UnresNews4 != null)
						UnresNews4(Country);
					break;
				case 1:
					if (UnresNews2 != null)
						UnresNews2(Country);
					break;
			}
		}
		if (Country.GetPerDead > 0.5f && UnresNews7 != null)
		{
			UnresNews7(Country);
		}
		if (Country.GetPerDead > 0.7f)
		{
			switch (UnityEngine.Random.Range(0, 2))
			{
				case 0:
					if (UnresNews0 != null)
						UnresNews0(Country);
					break;
				case 1:
					if (UnresNews5 != null)
						UnresNews5(Country);
					break;
			}
		}
	}

	public void CheckFirstDeath()
	{
		if (DeathNews0 != null)
		{
			DeathNews0(Country);
		}
	}
}
