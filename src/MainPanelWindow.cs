/*
 * Fills the in-game panel with the date, infected and dead counts, cure progress, currency and a
 * population bar, either for one selected country or for the whole world when the country is null.
 * ChangeNameCountry sets the header and then refreshes every value through RefreshData, which ends
 * with RefreshStatusBar.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MainPanelWindow : MonoBehaviour
{

	public Text DnaMoneyText;
	public Text CureText;
	public Image CureProgress;
	public Text CountInfected;
	public Text CountDead;
	public Text Date;
	public TransScript CountryName;
	public DownBar downBar;
	public GameObject info;

	public List<Image> TimesImage;

	public InfoAboutNewCoins InfoNewCoins;
	public Button VideoForMoney;

	private bool WasBack;

	public void ChangeTimesImageSelect (int value)
	{
		// получаем число для показа рисунка, правило: 0 - сон, 1 - норм, 2 - горит, 3 - пылает
		int count = value == 0 ? 0 : (value + 1) / 2;
		// блокируем все элементы списка индикатора
		foreach (Image image in TimesImage)
			image.enabled = false;
		// показываем нужный
		TimesImage [count].enabled = true;
	}

	public void ChangeNameCountry (CountryMap country)
	{
		if (country != null) {
			CountryName.Text = country.name;
			// Turning the object off and on again runs its components' OnDisable and OnEnable,
			// which restarts whatever they do on activation.
			info.SetActive (false);
			info.SetActive (true);
		} else {
			info.SetActive (false);
			// Header text for the world view.
			CountryName.Text = "Мир";
		}

		RefreshData (country);
	}

	public void RefreshData (CountryMap country)
	{
		// The date is written as day, two-digit month and four-digit year, separated by dots.
		Date.text = string.Format ("{0:d.MM.yyyy}", StaticData.NowDate.Date);
		CountInfected.text = string.Format ("{0:#,##0}", country == null ? StaticData.NowInfected : country.NowInfected);
		CountDead.text = string.Format ("{0:#,##0}", country == null ? StaticData.NowDead : country.NowDead);
		CureProgress.fillAmount = StaticData.NowVirus.GetPerNowCurrentModifi ();
		// The same fraction drives both the bar and the label; 0.42 shows as 42%.
		CureText.text = string.Format ("{0:#,0}%", StaticData.NowVirus.GetPerNowCurrentModifi () * 100);
		DnaMoneyText.text = StaticData.isVirusGame ? StaticData.NowDna.ToString () : StaticData.NowMoney + " M";
		RefreshStatusBar (country);
	}


	public void RefreshStatusBar (CountryMap country)
	{
		// Both shares are fractions of the full population of the country, or of the world when
		// country is null, and they are passed healthy first.
		decimal perIll = country == null ? StaticData.NowInfected / StaticData.FullPopulation : country.NowInfected / country.FullPopulation;
		decimal perHealthy = country == null ? StaticData.NowHealthy / StaticData.FullPopulation : country.NowHealthy / country.FullPopulation;
		downBar.Refresh ((float)perHealthy, (float)perIll);
	}

	public void NewCostValue (int cost)
	{
		InfoNewCoins.NewCostValue (cost);
	}

	public void VisibleButtonWatchVideo (bool value)
	{
		VideoForMoney.gameObject.SetActive (value);
	}
}
