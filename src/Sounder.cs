/*
 * Plays short clips from a pool of child AudioSources that Refresh creates or collects. Play uses
 * the first idle source and otherwise interrupts a random one.
 */
using UnityEngine;

public class Sounder : MonoBehaviour {

	AudioSource[] sources;
	public int SourcesCount = 5;

	void Start () 
	{
		Refresh();
	}

	[ContextMenu("Refresh")]
	public void Refresh()
	{
		// A child count different from SourcesCount rebuilds the pool. All children are destroyed
		// immediately, which also works from the editor context menu, and Source1 to SourceN are
		// created.
		if (transform.childCount != SourcesCount)
		{
			for (int i = transform.childCount-1; i >=0; i--)
			{
				DestroyImmediate(transform.GetChild(i).gameObject);
			}
			sources = new AudioSource[SourcesCount];
			for (int i = 0; i < SourcesCount; i++)
			{
				GameObject go = new GameObject("Source" + (i+1).ToString());
				go.transform.parent = transform;
				go.transform.localPosition = Vector3.zero;
				sources[i] = go.AddComponent<AudioSource>();
				sources[i].playOnAwake = false;
				sources[i].loop = false;
			}
		}
		else
		{
			sources = GetComponentsInChildren<AudioSource>();
		}
	}

	public void Play(string name)
	{
		Play(name, StaticData.Sound);
	}

	public void Play(string name, float volume)
	{
		AudioClip clip = StaticData.Audio[name];
		foreach (AudioSource source in sources)
		{
			if (!source.isPlaying)
			{
				source.clip = clip;
				source.volume = volume;
				source.Play();
				return;
			}
		}
		// Int Random.Range excludes its upper bound, so any of the SourcesCount sources can be
		// taken.
		AudioSource s = sources[Random.Range(0, SourcesCount)];
		s.clip = clip;
		s.volume = volume;
		s.Play();
	}
}
