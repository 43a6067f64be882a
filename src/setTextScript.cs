/*
 * Writes fixed sample numbers into tutorial Text labels and runs a timed loop that raises a
 * counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class setTextScript : MonoBehaviour {

	public List<Text> my;
	public int count;
	public int money;

	public void ___SetText_TUTORIAL_()
	{
		// Cycles count through 1, 2 and 3. At 3 it resets to 0, so the pre-increment gives 1
		// again.
		if (count + 1 == 4)
			count = 0;

		switch(++count)
		{
		// First pass shows "2" with "+2", then "3" with "+1", then "6" with "+3".
		case 1: {
			my[0].text = "2";
			my[1].text = "+2";
			break;
		}
		case 2: {
			my[0].text = "3";
			my[1].text = "+1";
			break;
		}
		case 3: {
			my[0].text = "6";
			my[1].text = "+3";
			break;
		}
				
		}
	}
		public void ___SetTextDef_Tutorial()
		{
			my[0].text = "0";
		}
			public void ___SetText_TUTORIAL_Autoclick_()
		{
		if (count + 1 == 4)
			count = 0;

		switch(++count)
		{
		case 1: {
			my[0].text = "1";
			my[1].text = "+1";
			break;
		}
		case 2: {
			my[0].text = "2";
			my[1].text = "+1";
			break;
		}
		case 3: {
			my[0].text = "4";
			my[1].text = "+2";
			break;
		}

		}
	}

	public void ___SetText_TUTORIAL_Progress_S1_(){
		my[0].text = my[2].text = "26";
		my[1].text = "-16";
	}

	public void ___SetText_TUTORIAL_Progress_S2_(){
		// Parses my[3] as an integer and adds a random 100 to 9999, because the int upper bound of
		// Random.Range is excluded.
		my[3].text = string.Format("{0}",System.Convert.ToInt32(my[3].text)+Random.Range(100,10000));
	}
	public void ___SetText_TUTORIAL_Progress_def_(){
		my[0].text = my[2].text = "42";
		my[3].text = "1";
		// my[4] is reset only when the list has a fifth label; S3 requires one.
		if (my.Count>4)
			my[4].text = "0";
	}

	public void ___SetText_TUTORIAL_Progress_S3_(){
		my[4].text = "20";
	}

	public void ___StartInfection_TUTOTIAL_(float speed)
	{
		// Stopping first keeps only one Infection loop running.
		StopAllCoroutines ();
		StartCoroutine ("Infection",speed);
	}

	public void ___StopInfection_TUTORIAL_()
	{
		StopAllCoroutines ();
	}

	IEnumerator Infection(float speed)
	{
		while (true) {
			
			___SetText_TUTORIAL_Progress_S2_ ();
			// With speed 2 the counter rises every 0.5 seconds until the coroutines are stopped.
			yield return new WaitForSeconds (1/speed);

		}
			
	}
}
