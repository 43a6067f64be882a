/*
 * Pause menu whose restart, load and save-and-exit buttons each open the shared confirmation
 * dialog with message type 0, 1 or 2. While the dialog is open, the button group fades to 0.15
 * alpha. It fades back when the dialog starts closing, and once the dialog has closed an accepted
 * answer is forwarded as AcceptedEvent with that type. The music and sound buttons toggle volume
 * and show the result by tint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuWindow : WindowsGame
{
    public event IntEvent AcceptedEvent;
	public CanvasGroup groupbuttons;
    public MenuDialogWindow dialog;
    public Button LoadButton;
    public Button MusicBtn;
    public Button SoundBtn;

    private int nowTypeMessage;
    private Coroutine blocking;
    private Color enabColor = new Color(1, 1, 1, 1);
    private Color disabColor = new Color(1, 1, 1, 0.5f);

    private void Awake()
    {
        base.Awake();
        // Subscribed once here; unblocking and forwarding the answer both depend on these
        // handlers.
        dialog.WinStartCloseEvent += UnBlock;
        dialog.WinClosedEvent += OnCloseDialog;
        dialog.TapButtonEvent += () => { PlaySoundTap(); };
        MusicBtn.image.color = StaticData.Music > 0 ? enabColor : disabColor;
        SoundBtn.image.color = StaticData.Sound > 0 ? enabColor : disabColor;
    }

    public void FastChangeMusic()
    {
        // A toggle result of 0 dims the button.
        MusicBtn.image.color = SettingsSound.FastMusicChange() > 0 ? enabColor : disabColor;
    }
    
    public void FastChangeSound()
    {
        SoundBtn.image.color = SettingsSound.FastSoundChange() > 0 ? enabColor : disabColor;
    }

    public void Block()
    {
        // Only one fade runs at a time; starting one stops the other, so they never both change
        // alpha.
        if (blocking != null)
            StopCoroutine(blocking);
        blocking = StartCoroutine(Blocking());
    }

    public void UnBlock()
    {
        if (blocking != null)
            StopCoroutine(blocking);
        blocking = StartCoroutine(UnBlocking());
    }

    IEnumerator Blocking()
    {
        while (groupbuttons.alpha > 0.15f)
        {
            // Fades at 5 units per second of frame time divided by the time scale; going from 1
            // down to 0.15 takes about 0.17 seconds when the scale is 1.
            groupbuttons.alpha -= Time.deltaTime * 5 / StaticData.nowTimeScale;
            yield return new WaitForFixedUpdate();
        }
        // Snaps to the exact floor because the last step can overshoot.
        groupbuttons.alpha = 0.15f;
    }

    IEnumerator UnBlocking()
    {
        while (groupbuttons.alpha < 1)
        {
            groupbuttons.alpha += Time.deltaTime * 5 / StaticData.nowTimeScale;
            yield return new WaitForFixedUpdate();
        }
        groupbuttons.alpha = 1;
    }

    public void OnRestartClick()
    {
        // The type is stored so that OnCloseDialog can report which action was confirmed.
        nowTypeMessage = 0;
        PlaySoundTap();
        Block();
        dialog.ShowWindows(nowTypeMessage);
    }
    public void OnLoadClick()
    {
        nowTypeMessage = 1;
        PlaySoundTap();
        Block();
        dialog.ShowWindows(nowTypeMessage);
    }
    public void OnSaveAndExitClick()
    {
        nowTypeMessage = 2;
        PlaySoundTap();
        Block();
        dialog.ShowWindows(nowTypeMessage);
    }

    private void OnCloseDialog()
    {
        // Fires only when the dialog ended with accept.
        if (dialog.accept && AcceptedEvent != null)
            AcceptedEvent(nowTypeMessage);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Load is enabled, with a fully opaque label, only when a save exists.
        if (SavesController.current.HasSave())
        {
            LoadButton.interactable = true;
            LoadButton.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            LoadButton.interactable = false;
            LoadButton.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0.5f);
        }
    }
}
