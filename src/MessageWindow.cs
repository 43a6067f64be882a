/*
 * Popup showing a text with an icon looked up in StaticData.Sprites by the message type's name,
 * and a close button sprite picked by game mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageWindow : WindowsGame
{
    public Text MesText;
	public Button close;
	public Image Icon;

    public void ShowWindows(string text, MessageType type)
    {
		Icon.sprite = StaticData.Sprites[type.ToString()];
		close.image.sprite = StaticData.isVirusGame ? StaticData.Sprites ["MessageCloseVirus"] : StaticData.Sprites ["MessageCloseAntidot"];
        MesText.text = text;
        ShowWindows();
    }
}
