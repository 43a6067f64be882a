/*
 * Editor context-menu tool that splits the source text into tokens and writes one per line to
 * Assets/OutputName, empty tokens included.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TemplateSpliter : MonoBehaviour 
{
	public TextAsset source;
	public string OutputName;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	[ContextMenu("Splite")]
	public void Splite()
	{
		List<string> strings = new List<string> ();
		// Line breaks become '+' before splitting, so a literal '+' also separates tokens; spaces
		// and '/' split further after '[', ']' and '&' are removed.
		string[] text = source.text.Replace ("\r\n", "+").Split ('+');
		List<string> t = new List<string> ();
		for (int i = 0; i < text.Length; i++) 
		{
			string[] t2 = text[i].Split(' ');
			for(int ii = 0; ii<t2.Length;ii++)
			{
				string[] t3 = t2 [ii].Replace("[","").Replace("]","").Replace("&","").Split('/');
				t.AddRange(t3);
			}
		}
		System.IO.StreamWriter writer = new System.IO.StreamWriter("Assets/"+OutputName);
		foreach (string s in t) 
		{
			writer.WriteLine(s);
		}
		writer.Close();
	}
}
