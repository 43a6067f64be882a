/*
 * Main menu that pulses the play button's tint while active, saves a screenshot when the S key is
 * released, and turns the back action into an exit request event.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuMainWindow : WindowsGame
{
    public event EmptyEvent IWantExitEvent;
    public Image PlayButton;
    Color onecol = new Color(1, 1, 1, 0);
    Color twocol = new Color(0, 0, 1, 0.4f);

    public override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(Selecting());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }
    
    IEnumerator Selecting()
    {
        PlayButton.color = onecol;
        while (true)
        {
            // The color moves part of the way to the target each fixed step; within 0.05 alpha the
            // two colors swap, so alpha swings between 0 and 0.4.
            PlayButton.color = Color.Lerp(PlayButton.color, twocol, Time.deltaTime * 2);
            if (Mathf.Abs(PlayButton.color.a - twocol.a) < 0.05f)
            {
                Color temp = onecol;
                onecol = twocol;
                twocol = temp;
            }
            yield return new WaitForFixedUpdate();
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.S))
        {
            Application.CaptureScreenshot(ScreenShotName());
        }
    }

    public string ScreenShotName()
    {
        // Names files by local time down to the second, so two captures in the same second share a
        // name.
        return string.Format("screen_{0}.png",
                             System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }

    public override void OnBackClick()
    {
        // Replaces the base back handling with the exit request alone.
        if (IWantExitEvent != null)
            IWantExitEvent();
    }
}
