using UnityEngine;
using System.Collections.Generic;
public class Table : MonoBehaviour
{
	public GameObject TableItemPref;
	public Transform Content;
	public List<TableItem> Items;
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void GenerateTable(List<CountryMap> countries)
	{

	}

	public void RefreshData(List<CountryMap> countries)
	{
		for(int i = 0; i< countries.Count ; i++)
		{
			Items[i].RefreshItem(countries[i]);
		}
	}
}
