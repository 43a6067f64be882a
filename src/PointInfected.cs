/*
 * Forwards a click on an infection point to its TapEvent delegate. CountryMap attaches its own
 * click handler there.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PointInfected : MonoBehaviour, IPointerClickHandler {
    public CountryTap TapEvent;

    // Use this for initialization
    void Start () {
	
	}
	
	public void OnPointerClick(PointerEventData eventData)
    {
        if (TapEvent != null)
        {
            TapEvent(eventData);
        }
    }
}
