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

	public decimal GetRandomBorder
	{
		get	
		{
			//СИЛА ЗАРАЖЕНИЯ потдельно для каждой страны
			int t = 0;
			decimal m = 0;
			int pvirus = StaticData.VirusProgress [4];
			int panti = StaticData.AntidotProgress [4];
			if ((t = panti - pvirus) < 0) {
				float tk = 0;
				t = Mathf.Abs (t);
					for (int i = 1; i < t + 1; i++) {
							int ii = panti + (t - i);
							tk += StaticData.VirusAndAnidotModifications [4] [ii].infect;
					}
				m = Country.NowInfected / Country.FullPopulation * (decimal)tk;
			}
			return m;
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
