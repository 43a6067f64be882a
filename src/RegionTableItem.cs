/*
 * Shows a region's air and sea link icons in a table row, where RefreshData maps each RegionStatus
 * to hidden, open or closed and picks V- or A-prefixed sprites by StaticData.isVirusGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class RegionTableItem : MonoBehaviour
{
	public Image airplane,ship;
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void CloseAir()
	{
		airplane.sprite = StaticData.isVirusGame?StaticData.Sprites["VAIRCLOSE"]:StaticData.Sprites["AAIRCLOSE"]; 
	}

	public void CloseWater()
	{
		ship.sprite = StaticData.isVirusGame? StaticData.Sprites["VSHIPCLOSE"]:StaticData.Sprites["ASHIPCLOSE"];
	}

	public void OpenAir()
	{
		airplane.gameObject.SetActive (true);
		airplane.sprite = StaticData.isVirusGame? StaticData.Sprites["VAIR"]:StaticData.Sprites["AAIR"];
	}

	public void OpenWater()
	{
		ship.gameObject.SetActive (true);
		ship.sprite = StaticData.isVirusGame? StaticData.Sprites["VSHIP"]:StaticData.Sprites["ASHIP"];
	}

	public void RefreshData(RegionStatus air, RegionStatus ship)
	{
		SwitchRegionStatus (air, true);
		SwitchRegionStatus (ship, false);
	}
	/// <summary>
	/// None hides the icon, and Open re-enables it because an earlier None may have hidden it.
	/// Close only swaps the sprite, so an icon that was hidden stays hidden.
	/// </summary>
	private void SwitchRegionStatus(RegionStatus regionstatus, bool isAir)
	{
		switch(regionstatus)
		{
			case RegionStatus.None:
			if(isAir)
				airplane.gameObject.SetActive(false);
			else
				ship.gameObject.SetActive(false);
			break;
			case RegionStatus.Open:
			if(isAir)
				OpenAir();
			else OpenWater();
			break;
			case RegionStatus.Close:
			if(isAir)
				CloseAir();
			else CloseWater();
			break;
		}
	}
}
