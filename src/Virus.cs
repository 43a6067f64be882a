/// <summary>
/// Computes the virus's current infectivity, severity and lethality from the levels bought in
/// StaticData.VirusProgress, as shares of full totals set in the constructor. VirusChange rebuilds
/// all values from zero and must be called after progress changes. Levels the antidote has reached
/// add to _NowCountModifi, and in the general slots they still contribute, scaled by
/// NowModifics[15]. GetStrongInfectivityForCounty weights the current values by country traits.
/// </summary>
public class Virus
{
	public string NameVirus;
	float FullInfectivity;
	float FullSeverity;
	float FullLethality;
	float FullCountModifi;
	float _NowCountModifi;
	float NowInfectivity;
	float NowSeverity;
	float NowLethality;
	public float[] NowModifics;
	/// <summary>
	/// Full totals sum infect, sever and letality over every modification of every slot, so the
	/// GetPerNow ratios are shares of that maximum; NowModifics holds one entry per slot.
	/// </summary>
	public Virus()
	{
		for(int i = 0; i < StaticData.VirusProgress.Length;i++)
		{
			foreach(ModData o in StaticData.VirusAndAnidotModifications[i])
			{
				FullInfectivity += o.infect;
				FullSeverity += o.sever;
				FullLethality += o.letality;
			}
		}
		NowModifics = new float[StaticData.VirusProgress.Length];
	}
	public void VirusChange()
	{
		// Slot 15 is handled first because its Percent sum, NowModifics[15], scales the
		// antidote-reached levels in the general loop below.
		NowInfectivity = NowSeverity = NowLethality = FullCountModifi = _NowCountModifi = 0;
		NowModifics[15] = 0;
		if(StaticData.VirusProgress[15] > 0)
			for(int i = 0; i < StaticData.VirusProgress[15];i++)
			{
				// AntidotProgress-1 < i is true for levels above the antidote's reach; an antidote
				// at 2 covers levels 0 and 1.
				if((StaticData.AntidotProgress[15]-1 < i))
				{
					// Severity adds the running sum, so active percents 0.1 and 0.2 give
					// NowModifics[15] of 0.3 and severity of 0.1+0.3 = 0.4.
					NowModifics[15] += StaticData.VirusAndAnidotModifications[15][i].Percent;
					NowSeverity += NowModifics[15];
				}
				else
					_NowCountModifi +=1;
			}
		for(int i = 0; i < StaticData.VirusProgress.Length;i++)
		{
			// FullCountModifi counts every bought level in all slots, including 15-17, so
			// GetPerNowCurrentModifi is the share of bought levels the antidote has reached.
			FullCountModifi += StaticData.VirusProgress[i];
			if(i != 15)
				NowModifics[i] = 0;
			// Slots 15, 16 and 17 have their own loops, and slot 15's value is kept from above.
			if(i == 15||i == 17 || i ==16)
				continue;
			if(StaticData.VirusProgress[i] > 0)
				for(int ii = 0; ii < StaticData.VirusProgress[i];ii++)
				{
					if((StaticData.AntidotProgress[i]-1 < ii))
					{
						NowInfectivity += StaticData.VirusAndAnidotModifications[i][ii].infect;
						NowSeverity += StaticData.VirusAndAnidotModifications[i][ii].sever;
						NowLethality += StaticData.VirusAndAnidotModifications[i][ii].letality;
						NowModifics[i] += StaticData.VirusAndAnidotModifications[i][ii].Percent;

					}
					else
					{
						NowInfectivity += StaticData.VirusAndAnidotModifications[i][ii].infect * NowModifics[15];
						NowSeverity += StaticData.VirusAndAnidotModifications[i][ii].sever * NowModifics[15];
						NowLethality += StaticData.VirusAndAnidotModifications[i][ii].letality * NowModifics[15];
						NowModifics[i] += StaticData.VirusAndAnidotModifications[i][ii].Percent * NowModifics[15];
						_NowCountModifi +=1;
					}
				}
		}
		float counti = 0;
		if(StaticData.VirusProgress[17] > 0)
			for(int i = 0; i < StaticData.VirusProgress[17];i++)
			{
				if((StaticData.AntidotProgress[17]-1 < i))
				{
					counti +=1;
					NowSeverity += StaticData.VirusAndAnidotModifications[17][i].sever; 
				}
				else
					_NowCountModifi +=1;
			}
		// Each active slot-17 level raises lethality by 10%, so three levels give a factor of 1.3.
		NowLethality = NowLethality * (counti * 0.1f + 1);
		#region Race
		// Slot 16 adds only severity and its own Percent sum, without the slot-15 scaling.
		NowModifics [16] = 0;
		if (StaticData.VirusProgress [16] > 0)
			for (int i = 0; i < StaticData.VirusProgress [16]; i++) 
			{
				if ((StaticData.AntidotProgress [16] - 1 < i)) {
									NowSeverity += StaticData.VirusAndAnidotModifications [16] [i].sever;
									NowModifics [16] += StaticData.VirusAndAnidotModifications [16] [i].Percent;
						}
				else _NowCountModifi +=1;
			}
		#endregion
	}

	public float GetPerNowInfectivity()
	{
		return NowInfectivity / FullInfectivity;
	}

	public float GetPerNowLethality()
	{
		return NowLethality / FullLethality;
	}

	public float GetPerNowSeverity()
	{
		return NowSeverity / FullSeverity;
	}

	public float GetPerNowCurrentModifi()
	{
		if(FullCountModifi == 0)
			return 0;
		return _NowCountModifi / FullCountModifi;
	}

	public float GetFullInfectivity()
	{
		return FullInfectivity;
	}

	public void GetStrongInfectivityForCounty(CountryInfo infoCountry, out float sinfectivity,out float sseverity,out float slethality)
	{
		sinfectivity = sseverity = slethality = 0;
		// Slots 18, 19, 5, 2, 1, 1, 3 and 3 are weighted by the country's hot, cold, rich, poor,
		// urban, farm, dry and wet values, and the total is reduced by NowDifficult.
		float Hot = (NowModifics[18] * infoCountry.CountryTemperatureHot());
		float Cold = (NowModifics[19] * infoCountry.CountryTemperatureCold());
		float Rich = (NowModifics[5] * infoCountry.CountryEconomicsRich());
		float Poor = (NowModifics[2] * infoCountry.CountryEconomicsPoor());
		float Urban = (NowModifics[1] * infoCountry.CountryUrbans());
		float Farm = (NowModifics[1] * infoCountry.CountryFarms());
		float Dry = (NowModifics[3] * infoCountry.CountryClimateDry());
		float Wet = (NowModifics[3] * infoCountry.CountryClimateWet());
		float all =  (Hot + Cold + (Rich + Poor) + (Urban + Farm) + (Dry + Wet)) * (1-StaticData.NowDifficult);
		// A zero total becomes 0.01, so a virus with no matching traits still keeps 1% of its
		// current values.
		all = (all == 0) ? 0.01f: all;
		sinfectivity =all * NowInfectivity;
		sseverity = all * NowSeverity;
		slethality = all * NowLethality;
	}

	public float GetNowCountModifi
	{
		get	{ return _NowCountModifi;}
	}
}
