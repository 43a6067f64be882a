/*
 * Swaps the attached Image between pressed and released sprites from StaticData.Sprites, choosing
 * the virus or antivirus set by isVirus; both states set the child Text to white.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiseaseButton : MonoBehaviour
{
	Image button;
	Text ButtonText;
	public bool isVirus;
	Color32 cVirus = new Color32 (121, 0, 0, 255);
	Color32 cAntidot = new Color32 (0, 73, 123, 255);
	void Awake()
	{
		button = GetComponent<Image> ();
		ButtonText = GetComponentInChildren<Text> ();
	}
	public void Down()
	{
		button.sprite = (isVirus) ? StaticData.Sprites["DButtonVirusDown"] : StaticData.Sprites["DButtonAntivirusDown"];
		ButtonText.color = new Color(1,1,1);
	}
	
	public void Up()
	{
		button.sprite = (isVirus) ? StaticData.Sprites["DButtonVirusUp"] : StaticData.Sprites["DButtonAntivirusUp"];
		ButtonText.color = new Color(1,1,1);
	}
}
