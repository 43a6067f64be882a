/*
 * Base for windows that fade a CanvasGroup on the same object. ShowWindows activates the object
 * and raises alpha step by step; CloseWindows lowers it and then deactivates the object. The field
 * fading holds the running fade, so starting a new fade stops the previous one. Escape sends
 * OnBackClick to this object, which closes the window at most once per enable.
 */
using System.Collections;
using UnityEngine;

public class WindowsGame : MonoBehaviour {

    protected CanvasGroup group;
    protected bool WasBack;
    private Coroutine fading;

    


    public event EmptyEvent WinOpenedEvent;
    public event EmptyEvent WinClosedEvent;
    public event EmptyEvent WinStartCloseEvent;

    public event EmptyEvent TapButtonEvent;

    /// <summary>
    /// Raised on every fade step, with true while showing and false while hiding.
    /// </summary>
    protected event BoolEvent CloseShowTactEvent;


    
    protected virtual void Awake()
    {
        group =GetComponent<CanvasGroup>();

       
    }

    public virtual void ShowWindows()
    {
        

        gameObject.SetActive(true);
        if (fading != null)
            StopCoroutine(fading);
        // Fades started from a fully shown window end at once, since the loop only runs while
        // alpha is below 1.
        fading = StartCoroutine(Showing());
    }

    public IEnumerator Showing()
    {
        float i = 0;
        float fi = 0;
        while (group.alpha < 1)
        {
            if (CloseShowTactEvent != null)
                CloseShowTactEvent(true);

            
            // With deltaTime 0.02 and scale 1, each step adds 0.08, so a fade from zero takes
            // about 13 fixed steps.
            i = Time.deltaTime * 4 / StaticData.nowTimeScale;
            fi = group.alpha + i;
            group.alpha = fi>1?1:fi;
            
            yield return new WaitForFixedUpdate();
        }
        group.alpha = 1;
        if (WinOpenedEvent != null)
            WinOpenedEvent();
    }

    public IEnumerator Hiding()
    {
        float i=1;
        float fi=0;
        while (group.alpha > 0)
        {
            // Each step lowers alpha twice, once by the 4x rate and once by the 5x rate, and the
            // second step is clamped at zero.
            group.alpha -= Time.deltaTime * 4 / StaticData.nowTimeScale;

         
            i = Time.deltaTime * 5 / StaticData.nowTimeScale;
            fi = group.alpha-i;
            group.alpha = fi<0 ?0:fi ;
            if (CloseShowTactEvent != null)
                CloseShowTactEvent(false);
            yield return new WaitForFixedUpdate();
        }
        group.alpha = 0;
        gameObject.SetActive(false);
        if (WinClosedEvent != null)
            WinClosedEvent();
    }

    public virtual void CloseWindows()
    {
		// An inactive window cannot run coroutines, so the close request is ignored.
		if (gameObject.activeInHierarchy) {
			if (WinStartCloseEvent != null)
				WinStartCloseEvent ();
			if (fading != null)
				StopCoroutine (fading);
			fading = StartCoroutine (Hiding ());
		}
    }

    protected void PlaySoundTap()
    {
        if (TapButtonEvent != null)
            TapButtonEvent();
    }


    public virtual void OnEnable()
    {
        WasBack = false;
    }

    public virtual void OnBackClick()
    {
        // Back is ignored while a fade has opened or closed handlers attached, and after the first
        // Back press until the window is enabled again.
        if (gameObject.activeInHierarchy && !WasBack && WinClosedEvent == null && WinOpenedEvent == null)
        {
            WasBack = true;
            CloseWindows();
        }
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
            SendMessage("OnBackClick");
    }

    public bool isActive
    {
        get
        {
            return gameObject.activeInHierarchy;
        }
    }

}
