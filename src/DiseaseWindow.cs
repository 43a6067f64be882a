/*
 * Runs the upgrade window where the player spends DNA (virus game) or money (antidote game) on
 * modifications grouped into tabs. Tapping a modification button calls ModifiChange, which
 * remembers the modification, moves the shared selection overlay onto that button and shows its
 * text and price. EvolveClick then checks funds, charges and records the purchase, raises events
 * and resets through SetDefault. Init has to run before ProgressAntidote, because that method
 * draws random entries from the Modifications map that Init builds. Showing or closing the window
 * always clears the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DiseaseWindow : WindowsGame
{
	public event BoolEvent EvolveEvent;
	public event IntEvent ModifiChangedEvent;
	public event EmptyEvent ModifiBoughtEvent;
	public event StringEvent WrongTapEvent;
	public event ModificationEvent BuyedModificationEvent;

	public List<Modifics> Tabs;
	/// <summary>
	/// Currently selected modification; null means nothing is chosen, and EvolveClick then only
	/// reports a wrong tap.
	/// </summary>
	private Modification NowModifi;

	[HideInInspector]
	public List<DiseaseButton> Buttons;
	public GameObject SelectSprite;
	public TransScript ThemeDiscr;
	public TransScript Discr;
	public TransScript CoinDiscr;
	public Text CoinsText;

	public Image NowInfectivity;
	public Image NowSeverity;
	public Image NowLethaloty;

	public InfoAboutNewCoins InfoNewCoins;

	/// <summary>
	/// Maps each tab GameObject name to that tab's modification list; it is filled by Init.
	/// </summary>
	public Dictionary<string, List<Modification>> Modifications;

	void Awake()
	{
		base.Awake();
		// Replaces the assigned prefab reference with a scene copy, so every later SetSelectParent
		// call moves this single copy between buttons.
		SelectSprite = Instantiate(SelectSprite);
		SelectSprite.SetActive(false);
	}

	public void Init()
	{
		Modifications = new Dictionary<string, List<Modification>>();
		// Dictionary.Add throws on a duplicate key, so the tab objects need distinct names.
		foreach (Modifics t in Tabs)
			Modifications.Add(t.gameObject.name, t.Modifications);
	}

	public void ShowWindows()
	{
		base.ShowWindows();
		SetDefault();
	}

	public void CloseWindows()
	{
		base.CloseWindows();
		SetDefault();
	}

	void HideAllTabs()
	{
		// Buttons is indexed by the same position as Tabs, so it needs at least as many entries as
		// Tabs.
		for (int i = 0; i < Tabs.Count; i++)
		{
			Tabs[i].gameObject.SetActive(false);
			Buttons[i].Up();
		}
	}

	public void OpenTransmission()
	{
		PlaySoundTap();
		HideAllTabs();
		// Tab positions are fixed: 0 is transmission, 1 symptoms and 2 abilities, each paired with
		// the button at the same index.
		Tabs[0].gameObject.SetActive(true);
		Buttons[0].Down();
	}

	public void OpenSymptoms()
	{
		PlaySoundTap();
		HideAllTabs();
		Tabs[1].gameObject.SetActive(true);
		Buttons[1].Down();
	}

	public void OpenAbilities()
	{
		PlaySoundTap();
		HideAllTabs();
		Tabs[2].gameObject.SetActive(true);
		Buttons[2].Down();
	}

	public void ModifiChange(Modification mod, ButtonModification bm)
	{
		NowModifi = mod;

		SetSelectParent(bm.transform);

		ThemeDiscr.Text = mod.ToString();
		Discr.Text = mod.ToStringNowModifi();
		// Antidote modifications under a parent named "Transmission" cost double.
		bool isTransmission = !NowModifi.isVirus && NowModifi.transform.parent.name == "Transmission";

		// The DNA price is the table price unchanged; the money price is scaled by one plus
		// modifier slot 16, doubled for transmission and truncated to int. Example: a table price
		// of 10 with slot 16 at 0.5 gives 15, or 30 for transmission.
		int price = mod.isVirus ? StaticData.VirusAndAnidotModifications[mod.id][mod.nowIdModifi].price : (int)(StaticData.VirusAndAnidotModifications[mod.id][mod.nowIdModifi].price * (1 + StaticData.NowVirus.NowModifics[16]) * (isTransmission ? 2 : 1));
		CoinDiscr.Text = "- " + price + " " + (mod.isVirus ? Translator.Trans("DNA") : "M");
		if (ModifiChangedEvent != null)
			ModifiChangedEvent(NowModifi.id);

		PlaySoundTap();
	}

	public void EvolveClick()
	{
		if (NowModifi != null)
		{
			// Each price variable is assigned only inside its own condition because && stops at
			// the first false operand, so at most one of the three becomes nonzero and their sum
			// in numprice is the price of the branch that applies, even when funds are short.
			int dnaprice = 0, moneyprice = 0, moneyprice2 = 0, numprice = 0;
			bool bydna = NowModifi.isVirus && !(StaticData.NowDna < (dnaprice = StaticData.VirusAndAnidotModifications[NowModifi.id][NowModifi.nowIdModifi].price));
			// Uses the same formula as ModifiChange; a purchase needs the balance to be at least
			// the price.
			bool bymoney = !NowModifi.isVirus && NowModifi.transform.parent.name != "Transmission" && !(StaticData.NowMoney < (moneyprice = (int)(StaticData.VirusAndAnidotModifications[NowModifi.id][NowModifi.nowIdModifi].price * (1 + StaticData.NowVirus.NowModifics[16]))));
			bool bymoney2 = !NowModifi.isVirus && NowModifi.transform.parent.name == "Transmission" && !(StaticData.NowMoney < (moneyprice2 = (int)(StaticData.VirusAndAnidotModifications[NowModifi.id][NowModifi.nowIdModifi].price * (1 + StaticData.NowVirus.NowModifics[16]) * 2)));
			bool canBuy = bydna || bymoney || bymoney2;

			numprice = dnaprice + moneyprice + moneyprice2;
			if (canBuy)
			{
				if (NowModifi.isVirus)
				{
					// The progress arrays are indexed by modification id, one array for each side
					// of the game.
					StaticData.VirusProgress[NowModifi.id]++;
					StaticData.NowDna -= numprice;
				}
				else
				{
					StaticData.AntidotProgress[NowModifi.id]++;
					StaticData.NowMoney -= numprice;
				}

				// Buying modification id 20 also triggers ProgressAntidote.
				if (NowModifi.id == 20)
				{
					ProgressAntidote();
				}

				if (ModifiBoughtEvent != null)
					ModifiBoughtEvent();
				BuyedModifi(NowModifi);
				// EvolveEvent reads NowModifi, so it has to fire before SetDefault clears the
				// selection.
				if (EvolveEvent != null)
					EvolveEvent(NowModifi.isVirus);
				// Shows the spent amount as a floating negative number.
				InfoNewCoins.NewCostValue(-numprice);
				SetDefault();
			}
			else
			{
				// Not enough currency; the same "WRONG" signal is sent when nothing is selected.
				if (WrongTapEvent != null)
					WrongTapEvent("WRONG");
			}
		}
		else
			if (WrongTapEvent != null)
				WrongTapEvent("WRONG");
	}

	public void BuyedModifi(Modification mod)
	{
		if (BuyedModificationEvent != null)
			BuyedModificationEvent(mod);
	}

	public void SetSelectParent(Transform parent)
	{
		// Passing null detaches the overlay from any button and hides it.
		SelectSprite.transform.SetParent(parent);
		if (parent != null)
		{
			// SetParent keeps world scale by default, so the local scale is reset; zero anchored
			// position and size delta make the overlay fill its anchors inside the new parent.
			parent.GetComponent<Image>().color = Color.white;
			SelectSprite.gameObject.SetActive(true);
			SelectSprite.transform.localScale = Vector2.one;
			RectTransform rtrans = SelectSprite.GetComponent<RectTransform>();
			rtrans.anchoredPosition = Vector2.zero;
			rtrans.sizeDelta = Vector2.zero;
		}
		else
			SelectSprite.gameObject.SetActive(false);
	}

	public void SetDefault()
	{
		// This is also the state after every purchase and whenever the window is shown or closed.
		SetSelectParent(null);
		NowModifi = null;
		ThemeDiscr.Text = string.Empty;
		Discr.Text = string.Empty;
		CoinDiscr.Text = string.Empty;
		// The balance shown depends on the game mode: DNA as a bare number, money with an " M"
		// suffix.
		CoinsText.text = StaticData.isVirusGame ? StaticData.NowDna.ToString() : StaticData.NowMoney + " M";

		NowInfectivity.fillAmount = StaticData.NowVirus.GetPerNowInfectivity();
		NowSeverity.fillAmount = StaticData.NowVirus.GetPerNowSeverity();
		NowLethaloty.fillAmount = StaticData.NowVirus.GetPerNowLethality();
		// -1 tells listeners that no modification is selected.
		if (ModifiChangedEvent != null)
			ModifiChangedEvent(-1);
	}

	public void ProgressAntidote(float perTransmisson, float perSympthom, float perAbyliry)
	{
		
	}
	public void ProgressAntidote()
	{
		// For each modification id, computes how far virus progress is ahead of antidote progress,
		// clamped at zero, then sums those gaps.
		int[] VirusProgress = StaticData.VirusProgress;
		int[] AntidotProgress = StaticData.AntidotProgress;
		int[] restProgress = new int[VirusProgress.Length];
		int all = 0;
		for (int i = 0; i < VirusProgress.Length; i++)
		{
			restProgress[i] = VirusProgress[i] - AntidotProgress[i];
			restProgress[i] = restProgress[i] <= 0 ? 0 : restProgress[i];
			all += restProgress[i];
		}
		// At most five steps are applied. Example: gaps summing to 3 give 3 steps, and gaps
		// summing to 8 give 5.
		int can = all - 5 <= 0 ? all : 5;
		if (can != 0)
		{
			List<string> keys = Modifications.Keys.ToList();
			while(can != 0)
			{
				// Picks a random tab and then a random modification in it; a pick counts only when
				// its id has a positive gap and its Progress call returns true, otherwise the loop
				// draws again.
				string key = keys[UnityEngine.Random.Range(0, keys.Count)];
				Modification mod = Modifications[key][UnityEngine.Random.Range(0, Modifications[key].Count)];
				if (mod.id < restProgress.Length && restProgress[mod.id] > 0 && mod.Progress())
					can--;
			}
		}
	}
}
