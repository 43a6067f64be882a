/*
 * Reports every click on the ocean as a tap with a null country, which the map treats as
 * deselection.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OceanScript : MonoBehaviour, IPointerClickHandler
{

    public event CountryMapEvent TapEvent;
    public OceanScript()
    {
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if(TapEvent != null)
        TapEvent(null);
    }
}
