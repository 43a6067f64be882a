/*
 * Tutorial window that shows cards and particles, each adjusted for the game time scale. The intro
 * animation is disabled in Awake when the tutorial for the current mode was already shown.
 * ShowWindows slows the particles during the fade-in, and a one-shot handler starts the first card
 * once the window is open. CloseWindows stops all cards and particles, and a one-shot handler
 * hides the particles after the fade-out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialWindow : WindowsGame
{
    public List<TutorialCard> Cards;
    public List<ParticleSystem> Particles;

    Animator myAnim;

    protected override void Awake()
    {
        base.Awake();
        myAnim = GetComponent<Animator>();

        if (SavesController.current.TutorialVirus_isShowed() && StaticData.isVirusGame)
        {
            myAnim.enabled = false; 
        }
        else if (SavesController.current.TutorialAntidote_isShowed() && !StaticData.isVirusGame)
        {
            myAnim.enabled = false;
        }


    }


    public override void CloseWindows()
    {
        base.CloseWindows();

        // The base call only starts the fade, so the object is still active here and the handler
        // gets attached.
        if (isActive)
            WinClosedEvent += ClosedWindow;
        foreach (TutorialCard item in Cards)
        {
            item.StopAllCoroutines();
            item.StopPlay();
        }

        foreach (ParticleSystem part in Particles)
        {
            part.Stop();
            // A high playback speed makes the stopped particles finish quickly during the
            // fade-out.
            part.playbackSpeed = 100;
        }

    }
    void ClosedWindow()
    {
        // Unsubscribing here makes the handler one-shot. WindowsGame.OnBackClick ignores the Back
        // key while any opened or closed handler is attached.
        WinClosedEvent -= ClosedWindow;
        for (int i=0;i<Particles.Count;i++)
        {
            Color color = Particles[i].startColor;
            // Index 3 is the alpha channel, so particles emitted from now on are invisible.
            color[3] = 0;
            Particles[i].startColor = color;
        }

    }

    void ShowedWindow()
    {
        WinOpenedEvent -= ShowedWindow;

        for (int i = 0; i < Particles.Count; i++)
        {
            Color color = Particles[i].startColor;
            color[3] = 1;
            Particles[i].startColor = color;
            Particles[i].playbackSpeed = 1f/StaticData.nowTimeScale;
        }

        myAnim.speed = 1f / StaticData.nowTimeScale;

        foreach (TutorialCard item in Cards)
        {
            item.StopPlay();
        }

        // After every card is reset, only the first card plays.
        Cards[0].StartPlay();
    }

    public override void ShowWindows()
    {
        base.ShowWindows();

        foreach (ParticleSystem part in Particles)
        {
            part.playbackSpeed = 0.5f;
        }
        

        WinOpenedEvent +=ShowedWindow;
    }

    public void PlayCard(int index)
    {
        // Does nothing if this card is already playing; otherwise every card is stopped first so
        // only one plays.
        if (!Cards[index].Started)
        {

            foreach (TutorialCard item in Cards)
            {
                item.StopPlay();
            }

            Cards[index].StartPlay();
        }
            
    }

}
