/*
 * Shows a floating "+N" or "-N" label that drifts 15 units up from its start position and fades
 * out. Each NewCostValue call stops the running animation and restarts it from the start position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InfoAboutNewCoins : MonoBehaviour
{
	Text InfoNewCoins;
	Vector2 StartPositionInfoNewCoins;
	Vector2 target;

	private void Awake()
	{
		InfoNewCoins = GetComponent<Text>();
		StartPositionInfoNewCoins = transform.localPosition;
		target = StartPositionInfoNewCoins + new Vector2(0, 15);
	}

	public void NewCostValue(int cost)
	{
		StopAllCoroutines();
		transform.localPosition = StartPositionInfoNewCoins;
		// Negative amounts are tinted pink, and zero and positive amounts white; zero shows as
		// "+0".
		InfoNewCoins.color = cost < 0 ? new Color(1, 0.58f, 0.68f, 1) : Color.white;
		InfoNewCoins.text = (cost < 0 ? "-" : "+") +  Math.Abs(cost);
		StartCoroutine(HidingInfoNewCoins());
	}

	IEnumerator HidingInfoNewCoins()
	{
		while (true)
		{
			// Each fixed step covers a fraction of the remaining distance, scaled by frame time
			// over the game time scale, so the label slows as it nears the target.
			transform.localPosition = Vector3.Lerp(transform.localPosition, target, Time.deltaTime / StaticData.nowTimeScale);
			Color col = InfoNewCoins.color;
			col.a = Mathf.Lerp(col.a, 0, Time.deltaTime / StaticData.nowTimeScale);
			InfoNewCoins.color = col;
			// Finishes within 2 units of the target and forces full transparency instead of
			// waiting for the fade to reach zero.
			if (transform.localPosition.y >= target.y - 2)
			{
				Color cr = InfoNewCoins.color;
				cr.a = 0;
				InfoNewCoins.color = cr;
				break;
			}
			yield return new WaitForFixedUpdate();
		}
	}

	void OnDisable()
	{
		// Leaves the label invisible when it is disabled mid-animation.
		StopAllCoroutines();
		Color cr = InfoNewCoins.color;
		cr.a = 0;
		InfoNewCoins.color = cr;
	}
}
