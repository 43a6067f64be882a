/*
 * One table row. RefreshItem fills it from a CountryMap with the translated name (red when
 * infected), the infected, healthy and dead shares, air and ship status, and given money. The
 * child TableVisible's events show the row's widgets only while it is rendered, and Awake hides
 * them first.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableItem : MonoBehaviour
{
	public int id;
	public TransScript Country;
	public Text infected;
	public Text healthy;
	public Text death;
	public RegionTableItem regions;
	public Text Alloceted;
	TableVisible img;
	void Awake()
	{
		img = GetComponentInChildren<TableVisible>();
		img.YouCanSeeMeEvent += Show;
		img.YouNotCanSeeMeEvent += Hide;
		Hide ();
	}
	private void Show()
	{
		Country.gameObject.SetActive (true);
		infected.gameObject.SetActive (true);
		healthy.gameObject.SetActive (true);
		death.gameObject.SetActive (true);
		regions.gameObject.SetActive (true);
		Alloceted.gameObject.SetActive (true);
	}
	private void Hide()
	{
		Country.gameObject.SetActive (false);
		infected.gameObject.SetActive (false);
		healthy.gameObject.SetActive (false);
		death.gameObject.SetActive (false);
		regions.gameObject.SetActive (false);
		Alloceted.gameObject.SetActive (false);
	}
	public void RefreshItem(CountryMap dataCountry)
	{
		string s = Translator.Trans (dataCountry.gameObject.name);
		Country.Text = (dataCountry.isInfected)? string.Format("<color=red>{0}</color>",s): s;
		// Each share is multiplied by 100 and printed with no decimals, so a 0.25 share shows as
		// 25%.
		decimal inf = dataCountry.NowInfected / dataCountry.FullPopulation;
		decimal hea = dataCountry.NowHealthy / dataCountry.FullPopulation;
		decimal dea = dataCountry.NowDead / dataCountry.FullPopulation;
		death.text =  string.Format("{0:0}%",dea * 100);
		infected.text =  string.Format("{0:0}%",inf * 100);
		healthy.text =  string.Format("{0:0}%",hea * 100);
		regions.RefreshData (dataCountry.NowAirStatus, dataCountry.NowShipStatus);
		Alloceted.text = dataCountry.NowGivedMoney +" M";
	}
}
