/*
 * Reward dialog that highlights "+100" and turns literal backslash-n pairs into line breaks before
 * fading in.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WatchVideoWindow : MenuDialogWindow
{

    public void ShowWindow(string text)
    {
        // Every occurrence of "100" is replaced, including inside larger numbers.
        message.Text=(text.Replace("100", "<color=orange>+100</color>"))
            .Replace("\\n", "\n");
        ShowWindows();

    }


    public override void OnBackClick()
    {
		base.OnBackClick();
	}




 

}
