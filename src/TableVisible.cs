/*
 * Raises YouCanSeeMeEvent when a camera starts rendering this object and YouNotCanSeeMeEvent when
 * none does, logging each change.
 */
using UnityEngine;

public class TableVisible : MonoBehaviour 
{
	public EmptyEvent YouCanSeeMeEvent;
	public EmptyEvent YouNotCanSeeMeEvent;
	void OnBecameVisible()
	{
		if (YouCanSeeMeEvent != null)
						YouCanSeeMeEvent.Invoke ();
		Debug.Log ("true");
	}
	void OnBecameInvisible()
	{
		if (YouNotCanSeeMeEvent != null)
						YouNotCanSeeMeEvent.Invoke ();
		Debug.Log ("false");
	}
}
