/*
 * Map tap target. Init must run first to cache the RectTransform and Image. ShowPopup stores the
 * country, type and cost, sets the sprite and grows the icon from zero; unless the type is
 * VPINPLAY, it waits five seconds, then shrinks and hides. A pointer press or Tap raises TapEvent,
 * hides the image, plays the particle burst, and raises HidenPopupEvent after a short wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Popup : MonoBehaviour, IPointerDownHandler
{
	public bool forVirus;
	public ParticleSystem part;
	public event PopupEvent TapEvent;
	public event PopupEvent HidenPopupEvent;
	Image img;
	RectTransform rect;
	public PopupType myType;
	public int IHaveCost;
	public CountryMap country;
	bool pause = false; 

	public void Init()
	{
		rect = GetComponent<RectTransform>();
		img = GetComponent<Image> ();
	}

	public void ShowPopup(bool forVirus, PopupType type, int cost, CountryMap country)
	{
		this.country = country;
		this.forVirus = forVirus;
		myType = type;
		IHaveCost = cost;
		img.sprite = StaticData.Sprites [type.ToString()];
		SetColorParticle ();
		part.gameObject.SetActive (false);
		gameObject.SetActive (true);
		StartCoroutine (CShowing ());

	}

	public void TimeScaleChangedHandler(bool value) 
	{
		pause = value;
	}

	IEnumerator CShowing()
	{
		Color c = img.color;
		c[3] = 1;
		img.color = c;
		float size = 0;
		rect.sizeDelta = new Vector2 (size, size);
		while (true) 
		{
				// Eases the size toward 35 and stops once it passes 33, snapping to 35 by 41.3406,
				// which is 35 times the same 1.18116 height ratio; dividing by nowTimeScale keeps
				// the speed steady when game speed changes.
				size = Mathf.Lerp (size, 35, Time.deltaTime * 15 / StaticData.nowTimeScale);
				rect.sizeDelta = new Vector2 (size, size * 1.18116f);
				if (size > 33) {
					rect.sizeDelta = new Vector2 (35, 41.3406f);
					if (myType != PopupType.VPINPLAY)
						StartCoroutine (CWait (true));
					break;
				}
			yield return new WaitForFixedUpdate ();
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		Tap (false);
	}
	public void Tap(bool isAutoClicker) 
	{
		// An auto-clicker tap lowers the cost by one but keeps it within 1..2, so 3 becomes 2 and
		// 1 stays 1.
		if (isAutoClicker)
						IHaveCost = Mathf.Clamp (IHaveCost - 1, 1, 2);
		if(TapEvent != null)
			TapEvent.Invoke(this);
		Color c = img.color;
		c[3] = 0;
		img.color = c;
		StopAllCoroutines ();
		part.playbackSpeed = 1 / StaticData.nowTimeScale;
		part.gameObject.SetActive (true);
		StartCoroutine (CWait (false));
	}

	private void SetColorParticle()
	{
		int t = (int)myType;
		// Types 0-2 get light blue particles, 3-5 green, and all others a darker green; alpha is
		// then set to 0.6.
		if (t >= 0 && t <= 2)
						part.startColor = new Color32 (66, 183, 238, 255);
			else if (t >= 3 && t <= 5) {
						part.startColor = Color.green;
				} else {
						Color c = Color.green;
						c[1] = 0.55f;
						part.startColor = c;
				}
		Color cc = part.startColor;
		cc[3] = 0.6f;
		part.startColor = cc;
	}

	IEnumerator CWait(bool showed)
	{
		if (showed) {
			yield return new WaitForSeconds (5);
			float size = rect.sizeDelta.x;
			while (true) {
				if(!pause)
				{
					size = Mathf.Lerp (size, 20, Time.deltaTime /10 / StaticData.nowTimeScale);
					rect.sizeDelta = new Vector2 (size, size * 1.18116f);
					if (size < 22) {
						HidePopup ();
						break;
					}
					yield return new WaitForFixedUpdate ();
				}
				else
					yield return null;
			}
		} else {
			yield return new WaitForSeconds (0.3f * StaticData.nowTimeScale);
			HidePopup();
		}
	}

	public void HidePopup()
	{
		if (HidenPopupEvent != null)
			HidenPopupEvent.Invoke (this);
	}

}
