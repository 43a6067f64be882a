using UnityEngine;
using UnityEngine.UI;

public class CountryVisible : MonoBehaviour
{
	
	private Image CountryImg;
	public CountryVisible()
	{

	}
    private void Awake()
    {
	    CountryImg = GetComponentInParent<Image>();
    }
    // Use this for initialization
    void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnBecameVisible() 
	{
		CountryImg.enabled = true;
	}

	void OnBecameInvisible() 
	{
		CountryImg.enabled = false;
	}
}
