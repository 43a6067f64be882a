/*
 * Sea route from its grandparent CountryMap to Finish. ChangePathName runs on inspector edits or
 * from the context menu and names the iTweenPath "start-finish" from both objects' names.
 */
using UnityEngine;

public class WayShip : MonoBehaviour
{
	public CountryMap Finish;
	[HideInInspector]
	public iTweenPath path;
	
	void Awake()
	{
		path = GetComponent<iTweenPath>();
	}
	
	public ShipPort GetFinishPort()
	{
		return Finish.GetShipPort;
	}
	
	void OnValidate()
	{
		ChangePathName();
	}
	[ContextMenu("ChangePathName")]
	public void ChangePathName()
	{
		if(Finish != null)
		{
			path = GetComponent<iTweenPath>();
			CountryMap c =  transform.parent.parent.GetComponent<CountryMap>();
			path.pathName =  string.Format("{0}-{1}",c.gameObject.name,Finish.gameObject.name);
		}
	}
}
