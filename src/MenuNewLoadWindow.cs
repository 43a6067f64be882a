/*
 * Runs the same endless crossfade as the choose window. VirusImg and AntidoteImg fade in opposite
 * directions while the second images copy them crosswise. The target colors swap, with a 0.3
 * second pause, each time VirusImg comes within 0.05 alpha of its target. Starting and stopping
 * follow the window's enable and disable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuNewLoadWindow : WindowsGame
{
    public Image VirusImg;
    public Image AntidoteImg;
    public Image VirusImg2;
    public Image AntidoteImg2;

    Color onecol = new Color(1, 1, 1, 0);
    Color twocol = new Color(1, 1, 1, 1);

    IEnumerator Selecting()
    {
        VirusImg.color = onecol;
        AntidoteImg.color = twocol;
        while (true)
        {
            VirusImg.color = Color.Lerp(VirusImg.color, twocol, Time.smoothDeltaTime * 1.5f);
            AntidoteImg.color = Color.Lerp(AntidoteImg.color, onecol, Time.smoothDeltaTime * 1.5f);
            VirusImg2.color = AntidoteImg.color;
            AntidoteImg2.color = VirusImg.color;
            if (Mathf.Abs(VirusImg.color.a - twocol.a) < 0.05f)
            {
                Color temp = onecol;
                onecol = twocol;
                twocol = temp;
                yield return new WaitForSeconds(0.3f);
            }
            yield return new WaitForFixedUpdate();
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(Selecting());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }
}
