/*
 * Keeps one persistent music player per game object name in a static table, and later objects with
 * a taken name stop and destroy themselves. Static members act on every registered player. The
 * volume setter pushes the level to each one, and SetAudio swaps clips either at once or through a
 * fade coroutine on each object. It stops any fade that is already running first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MMusic : MonoBehaviour 
{
	public static Hashtable musics;
	public AudioSource audio;

	static float _volume = 1f;
	public static float volume
	{
		get { return _volume; }
		set 
		{ 
			_volume = value;
			if (musics != null)
			foreach (MMusic Music in musics.Values)
			{
				Music.GetComponent<AudioSource>().volume = _volume;
			}
		}
	}

	void Awake () 
	{
		audio = GetComponent<AudioSource>();

		if (musics == null)
		{
			musics = new Hashtable();
		}
		audio.volume = _volume;

		// The first object under a name registers and is marked to survive scene loads.
		if (!musics.ContainsKey(name))
		{
			musics.Add(name, this);
			DontDestroyOnLoad (this);
		}
		else
		{
			audio.Stop();
			Destroy(gameObject);
		}
	}

	public void play()
	{
		audio.Play();
	}

	public static void stop(string name)
	{
		foreach (MMusic music in musics.Values)
		{
			if (music.gameObject.name == name)
			{
				music.GetComponent<AudioSource>().Stop();
				return;
			}
		}
	}

	public static void stopAll()
	{
		foreach (MMusic music in musics.Values)
		{
			music.GetComponent<AudioSource>().Stop();
		}
	}
	
	public  static void SetAudio(AudioClip clip, bool WithChange)
	{
		foreach (MMusic music in musics.Values)
		{
			AudioSource source = music.GetComponent<AudioSource>();
			if (!WithChange)
			{
				music.StopChange();
				source.Stop();
				source.clip = clip;
				source.Play();
			}
			else
			{
				music.StopChange();
				music.StartChange(clip, source);
			}
		}
	}

	public void StartChange(AudioClip clip, AudioSource source)
	{
		StartCoroutine(ChangingClip(clip, source));
	}

	public void StopChange()
	{
		StopAllCoroutines();
	}

	/// <summary>
	/// Fades out by lerping toward zero at twice smoothDeltaTime per step, so at 0.02 volume 1.0
	/// drops to 0.96. Below 0.05 it switches the clip, then fades up toward StaticData.Music and
	/// snaps to it once within 0.05.
	/// </summary>
	public IEnumerator ChangingClip(AudioClip clip, AudioSource source)
	{
		bool switched = false;
		while (true)
		{
			if (!switched)
			{
				source.volume = Mathf.Lerp(source.volume, 
				                           0f,
				                           Time.smoothDeltaTime * 2f);
				if (Mathf.Abs(source.volume) < 0.05f)
				{
					switched = true;
					source.Stop();
					source.clip = clip;
					source.Play();
				}
			}
			else
			{
				source.volume = Mathf.Lerp(source.volume, 
				                           StaticData.Music,
				                           Time.smoothDeltaTime);
				if (Mathf.Abs(source.volume - StaticData.Music) < 0.05f)
				{
					source.volume = StaticData.Music;
					break;
				}
			}
			yield return new WaitForFixedUpdate();
		}
	}

}
