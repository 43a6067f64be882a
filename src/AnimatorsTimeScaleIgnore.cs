/*
 * Collects every Animator under this object once at start, then each frame sets each one to
 * unscaled time so its animations ignore Time.timeScale.
 */
using UnityEngine;
using System.Collections.Generic;
public class AnimatorsTimeScaleIgnore : MonoBehaviour 
{
	int i;
	List<Animator> animators = new List<Animator>(); 
	void Start()
	{
		animators.AddRange(GetComponentsInChildren<Animator>());
	}
	void Update () 
	{
		if(animators.Count > 0)
			for(i =0; i < animators.Count;i++)
				animators[i].updateMode = AnimatorUpdateMode.UnscaledTime;
	}
}
