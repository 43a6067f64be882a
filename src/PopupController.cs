/*
 * Shows tap-to-collect popups on countries from a reusable pool and pays out what they carry. Show
 * takes a pooled popup or instantiates a new one, adds it to showed, lets the country position it,
 * and passes on the current pause state. A tap goes through Taped, which removes the popup from
 * showed. For the play popup it raises PlayTapedEvent; for any other popup it adds the cost to DNA
 * or money and raises CoinsChangedEvent. A popup's hidden event sends it back to the pool through
 * Hide. When auto-click is on, AutoTap taps non-play popups after AutoClickDelay, once the game is
 * unpaused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Всплывашки на карте: пул, показ на стране, оплата по тапу, автоклик
/// </summary>
public class PopupController : MonoBehaviour
{
    public Popup PopupPref;                     // шаблон всплывашки
    public Transform Container;                 // куда складываем пул
    public float AutoClickDelay = 1f;           // через сколько автоклик тапает

    public event StringEvent IWantPlaySound;
    public event IntEvent CoinsChangedEvent;
    public event CountryMapEvent PlayTapedEvent;

    private Stack<Popup> pool = new Stack<Popup>();
    private List<Popup> showed = new List<Popup>();
    private Popup playPopup;
    private bool autoClick;
    private bool pause;

    public void ShowPopup(bool forVirus, PopupType type, int cost, CountryMap country)
    {
        Popup popup = Show(forVirus, type, cost, country);
        if (autoClick)
            StartCoroutine(AutoTap(popup));
    }

    public void ShowPopupPlay(CountryMap country)
    {
        // At most one play popup is tracked; a previous one that is still shown is hidden and
        // returned to the pool before a new one is shown.
        if (playPopup != null && showed.Contains(playPopup))
            Hide(playPopup);
        playPopup = Show(true, PopupType.VPINPLAY, 0, country);
    }

    public void HideAllPopups()
    {
        // The loop runs over a copy because Hide removes entries from showed.
        foreach (Popup popup in showed.ToArray())
            Hide(popup);
    }

    public void AutoClickStatusChange(bool value)
    {
        autoClick = value;
        // Switching auto-click off does not stop coroutines already waiting, but AutoTap checks
        // autoClick again before tapping, so they end without tapping.
        if (autoClick)
            foreach (Popup popup in showed.ToArray())
                if (popup.myType != PopupType.VPINPLAY)
                    StartCoroutine(AutoTap(popup));
    }

    public void TimeScaleChangedHandler(bool value)
    {
        pause = value;
        foreach (Popup popup in showed)
            popup.TimeScaleChangedHandler(value);
    }

    public void StatusGameChangedHandler(System.Enum values)
    {
        // The value must be a GameStatus; the cast throws for any other enum type.
        if ((GameStatus)values == GameStatus.Stop)
            HideAllPopups();
    }

    private Popup Show(bool forVirus, PopupType type, int cost, CountryMap country)
    {
        Popup popup = pool.Count > 0 ? pool.Pop() : Create();
        showed.Add(popup);
        country.SetPositionPopup(popup);
        // Passing the current pause state means a popup created or reused during a pause starts
        // paused too.
        popup.TimeScaleChangedHandler(pause);
        popup.ShowPopup(forVirus, type, cost, country);
        return popup;
    }

    private Popup Create()
    {
        Popup popup = Instantiate(PopupPref);
        popup.transform.SetParent(Container);
        popup.Init();
        popup.TapEvent += Taped;
        popup.HidenPopupEvent += Hide;
        return popup;
    }

    IEnumerator AutoTap(Popup popup)
    {
        yield return new WaitForSeconds(AutoClickDelay);
        // This loop polls once per frame, so a pause that begins during the delay holds the tap
        // until the game resumes.
        while (pause)
            yield return null;
        // The popup may have been tapped or hidden during the wait; this check keeps an auto-tap
        // from paying for it a second time.
        if (autoClick && showed.Contains(popup) && popup.myType != PopupType.VPINPLAY)
            popup.Tap(true);
    }

    private void Taped(Popup popup)
    {
        // This guards against a second tap, for example the player tapping while an auto-tap is
        // pending, which would otherwise pay the same cost twice.
        if (!showed.Contains(popup))
            return;
        showed.Remove(popup);
        if (IWantPlaySound != null)
            IWantPlaySound(popup.myType.ToString());

        if (popup.myType == PopupType.VPINPLAY)
        {
            if (PlayTapedEvent != null)
                PlayTapedEvent(popup.country);
            return;
        }
        if (popup.forVirus)
            StaticData.NowDna += popup.IHaveCost;
        else
        {
            StaticData.NowMoney += popup.IHaveCost;
            // Money popups also pass the same amount to the country's TakeMyMoney; DNA popups skip
            // that step.
            popup.country.TakeMyMoney(popup.IHaveCost);
        }
        if (CoinsChangedEvent != null)
            CoinsChangedEvent(popup.IHaveCost);
    }

    private void Hide(Popup popup)
    {
        showed.Remove(popup);
        popup.StopAllCoroutines();
        popup.gameObject.SetActive(false);
        // Hide can be reached twice for one popup, through HidenPopupEvent and HideAllPopups;
        // pushing it twice would let two Show calls receive the same instance.
        if (!pool.Contains(popup))
            pool.Push(popup);
    }
}
