/*
 * Ship port of the parent CountryMap. It reports that country's ship status and infection state,
 * forwards infection to it, switches its icon between open and closed sprites, and keeps the
 * WayShip routes found among its children. RefreshWay must run before GetRandomWay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class ShipPort : MonoBehaviour
{
	Image Icon;
	CountryMap Country;
	List<WayShip> Ways;
	void Awake()
	{
		Icon = GetComponent<Image>();
		Country = GetComponentInParent<CountryMap>();
	}
	void Start()
	{
	}
	void CloseShip()
	{
		Icon.sprite =  (StaticData.isVirusGame)?StaticData.Sprites["VSHIPCLOSE"]: StaticData.Sprites["ASHIPCLOSE"];
	}

	void OpenShip()
	{
		Icon.sprite = (StaticData.isVirusGame)?StaticData.Sprites["VSHIP"]: StaticData.Sprites["ASHIP"];
	}

	public void ChangeSprite(bool status)
	{
		if(status)
			OpenShip();
		else
			CloseShip();
	}

	public RegionStatus GetStatus ()
	{
		return Country.NowShipStatus;
	}

	public bool CountryInfected
	{
		get{ return Country.isInfected;}
	}

	/// <summary>
	/// Ship infection chance, nonzero only when the virus level in progress slot 4 is above the
	/// antidote's. It sums infect over slot-4 levels from the antidote level up to the virus level
	/// minus one, then multiplies by the infected share; with virus 3 and antidote 1, ids 2 and 1
	/// are summed.
	/// </summary>
	public decimal GetRandomBorder
	{
		get	
		{
			//СИЛА ЗАРАЖЕНИЯ потдельно для каждой страны
			int Dif = 0;
			decimal Border = 0;
			int pvirus = StaticData.VirusProgress [4];
			int panti = StaticData.AntidotProgress [4];
			if ((Dif = panti - pvirus) < 0) {
				float Multiply = 0;
				Dif = Mathf.Abs (Dif);
					for (int i = 1; i < Dif + 1; i++) {
							int id = panti + (Dif - i);
							Multiply += StaticData.VirusAndAnidotModifications [4] [id].infect;
					}
				Border = Country.NowInfected / Country.FullPopulation * (decimal)Multiply;
			}
			return Border;
		}
	}

	public void Infecting()
	{
		Country.InfectCountry ();
	}

	public void RefreshWay()
	{
		Ways = transform.GetComponentsInChildren<WayShip> ().ToList();
	}

	/// <summary>
	/// An empty or unset route list throws inside the try, so the method returns null instead.
	/// </summary>
	public WayShip GetRandomWay()
	{
		try {
						return Ways [Random.Range (0, Ways.Count)];
				} catch {
						return null;
				}
	}
	public override string ToString()
	{
		return "ShipPort "+Country.gameObject.name;
	}
}
