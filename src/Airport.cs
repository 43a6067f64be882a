/*
 * Airport marker that shows an open or closed sprite, choosing the virus or antidote set by game
 * mode. It forwards status, infection checks and infection requests to the CountryMap in its
 * parents. GetRandomBorder gives the chance that a departing plane carries the infection.
 */
using UnityEngine;
using UnityEngine.UI;

public class Airport : MonoBehaviour {
    Image Icon;
    CountryMap Country;

    void Awake()
    {
        Icon = GetComponent<Image>();
        Country = GetComponentInParent<CountryMap>();
    }

    void CloseAir()
    {
        Icon.sprite = StaticData.isVirusGame ? StaticData.Sprites["VAIRCLOSE"] : StaticData.Sprites["AAIRCLOSE"];
    }

    void OpenAir()
    {
        Icon.sprite = StaticData.isVirusGame ? StaticData.Sprites["VAIR"] : StaticData.Sprites["AAIR"];
    }

    public void ChangeSprite(bool status)
    {
        if (status)
            OpenAir();
        else
            CloseAir();
    }

    public RegionStatus GetStatus()
    {
        return Country.NowAirStatus;
    }

    public bool CountryInfected
    {
        get { return Country.isInfected; }
    }

    /// <summary>
    /// Nonzero only when virus slot 3 is ahead of antidote slot 3. Example: antidote 1 and virus 3
    /// give Dif 2, which sums infect for entries [3][2] and [3][1]; a sum of 0.8 with a quarter of
    /// the country infected gives 0.2.
    /// </summary>
    public decimal GetRandomBorder
    {
        get {
            int Dif = 0;
            decimal Border = 0;
            int NowVirus = StaticData.VirusProgress[3];
            int NowAnitod = StaticData.AntidotProgress[3];
            if ((Dif = NowAnitod - NowVirus) < 0)
            {
                float Multiply = 0;
                Dif = Mathf.Abs(Dif);
                for (int i = 1; i < Dif + 1; i++)
                {
                    int id = NowAnitod + (Dif - i);
                    Multiply += StaticData.VirusAndAnidotModifications[3][id].infect;
                }
                Border = Country.NowInfected / Country.FullPopulation * (decimal)Multiply;
            }
            return Border;
        }
    }

    public void Infecting()
    {
        Country.InfectCountry();
    }
}
