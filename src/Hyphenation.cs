/*
 * Wraps text to a fixed line width. Explode splits on spaces and tabs and keeps each separator as
 * its own token. WordWrap appends those tokens, starting a new line when one would overflow and
 * cutting words longer than the width into hyphenated pieces.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hyphenation {
	
	static char[] splitChars = new char[]{' ','\t'};
	
	public static string WordWrap(string str, int width)
	{
		string[] words = Explode(str, splitChars);
		int curLineLength = 0;
		System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
		for(int i = 0; i < words.Length; i += 1)
		{
			string word = words[i];
			
			// If adding the new word to the current line 
			if(curLineLength + word.Length > width)
			{
				if(curLineLength > 0)
				{
					strBuilder.Append('\n');
					curLineLength = 0;
				}
				// Each piece is width-1 characters plus a hyphen, so with width 4 "abcdefgh"
				// becomes "abc-", "def-" and then "gh", which continues the new line.
				while(word.Length > width)
				{
					strBuilder.Append(word.Substring(0, width - 1) + "-");
					word = word.Substring(width - 1);
					strBuilder.Append('\n');
				}
				
				// Turns a space token that caused the wrap into an empty string, so the new line
				// does not start with it.
				word = word.TrimStart();
				
			}
			
			
			strBuilder.Append(word);
			curLineLength += word.Length;
		}
		return strBuilder.ToString();
	}
	
	
	public static string[] Explode(string str, char[] splitChars)
	{
		List<string> parts = new List<string>();
		int startIndex = 0;
		while(true)
		{
			int index = str.IndexOfAny(splitChars, startIndex);
			
			if(index == -1)
			{
				parts.Add(str.Substring(startIndex));
				return parts.ToArray();
			}
			
			string word = str.Substring(startIndex, index - startIndex);
			char nextChar = str.Substring(index, 1)[0];
			// Dashes and the likes should stick to the word occuring before it.
			if(char.IsWhiteSpace(nextChar))
			{
				// A whitespace separator becomes its own token, so two spaces in a row leave an
				// empty word between them.
				parts.Add(word);
				parts.Add(nextChar.ToString());
			}
			else
			{
				parts.Add(word + nextChar);
			}
			
			startIndex = index + 1;
		}
	}
}
