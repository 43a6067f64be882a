/*
 * Raises OnBackClick the first time Escape is released while the object is active, then ignores
 * Escape until re-enabled.
 */
using UnityEngine;

public class BackTracker : MonoBehaviour
{
	private bool WasBack;

	private void OnEnable()
	{
		WasBack = false;
	}

	public event EmptyEvent OnBackClick;

	private void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape) && gameObject.activeInHierarchy && !WasBack)
		{
			WasBack = true;
			if (OnBackClick != null)
	        {
	            OnBackClick();
	        }
		}
	}
}
