/*
 * Pauses the plane particles when the time-scale flag is true and resumes them when it is false.
 */
using UnityEngine;

public class airplane : MonoBehaviour {
    public ParticleSystem particle;
    public void TimeScaleChangedHandler(bool value)
    {
        if (value)
        {
            particle.Pause();
        }
        else
        {
            particle.Play();
        }
    }

}
