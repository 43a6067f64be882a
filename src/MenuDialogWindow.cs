/*
 * Confirmation dialog that shows a message chosen by a type number, records whether the player
 * accepted or cancelled, and announces the start of closing before it closes. Listeners read
 * accept and nowTypeMessage after the events fire.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuDialogWindow : WindowsGame
{
    public event EmptyEvent WinStartCloseEvent;

    public TransScript message;
    private int _nowTypeMessage;
    private bool _accept;


    public int nowTypeMessage
    {
        get
        {
            return _nowTypeMessage;
        }
    }

    public bool accept
    {
        get
        {
            return _accept;
        }
    }

    public void ShowWindows(int type)
    {
        _nowTypeMessage = type;
        // The message key is built from the type, so type 2 gives "MenuDialog2".
        message.Text = "MenuDialog" + type;
        ShowWindows();
    }

    public void OnAcceptClick()
    {
        PlaySoundTap();
        // Set before the event so that handlers see the answer.
        _accept = true;
        if (WinStartCloseEvent != null)
            WinStartCloseEvent();
        CloseWindows();
    }

    public void OnCancelClick()
    {
        PlaySoundTap();
        _accept = false;
        if (WinStartCloseEvent != null)
            WinStartCloseEvent();
        CloseWindows();
    }
}
