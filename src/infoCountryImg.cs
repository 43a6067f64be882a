/*
 * Selection pulse that starts hidden. Each time it is enabled it shrinks the rect from 35x30 by
 * deltaTime*30/nowTimeScale per step until the width reaches 25, then grows back and stops at
 * 35x30.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class infoCountryImg : MonoBehaviour
{
	RectTransform img;
	Vector2 StartVector = new Vector2(35, 30);
	Vector2 EndVector = new Vector2(25, 20);
	
	void Awake()
	{
		img = GetComponent<RectTransform>();
		gameObject.SetActive(false);
	}
	void OnEnable()
	{
		StopAllCoroutines();
		StartCoroutine(Select());
	}
	IEnumerator Select()
	{
		img.sizeDelta = StartVector;
		int min = -1;
		while(true)
		{
			float nowDelta = Time.deltaTime*30 / StaticData.nowTimeScale;
			img.sizeDelta = img.sizeDelta + min*(new Vector2(nowDelta, nowDelta));
			if(img.sizeDelta.x <= EndVector.x)
			{
				min = +1;
			}
			else if(img.sizeDelta.x >= StartVector.x)
			{
				img.sizeDelta = StartVector;
				break;
			}
			yield return new WaitForFixedUpdate();
		}
	}
}
