/*
 * Shows healthy and infected population shares as two image fill bars.
 */
using UnityEngine;
using UnityEngine.UI;

public class DownBar : MonoBehaviour 
{
	public Image health;
	public Image infected;
	/// <summary>
	/// Image fill clamps each value into the range 0 to 1.
	/// </summary>
	public void Refresh(float Fhealth, float Finfected)
	{
		health.fillAmount = Fhealth;
		infected.fillAmount = Finfected;
	}
}
