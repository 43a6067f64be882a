/*
 * Name input dialog that returns the typed text with every semicolon removed, so "a;b" becomes
 * "ab".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class VirusInputNameWindow : MenuDialogWindow {

    InputField Input;

    protected override void Awake()
    {
        base.Awake();
        Input = GetComponentInChildren<InputField>();



    }


    public string GetTextInput()
    {
        string text = Input.text.Replace(";", string.Empty);
        return text;
    }
}
