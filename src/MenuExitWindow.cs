/*
 * Exit prompt that shows a request panel on the first exit, recorded in saved data, and the normal
 * quit panel after that. exit is true only after CloseWindowWithQuitApplication; the overridden
 * CloseWindows clears it.
 */
using UnityEngine;

public class MenuExitWindow : WindowsGame
{
    public bool exit = false;
    public bool vote = false;
    public GameObject PleasePanel;
    public GameObject QuitPanel;
    public float timeShowed;

    public void CloseWindowWithQuitApplication(bool needVote)
    {
        // Calls the base close directly, skipping the override that would reset exit to false.
        base.CloseWindows();
        exit = true;
        vote = needVote;
    }

    public override void CloseWindows()
    {
        base.CloseWindows();
        exit = false;
    }

    private void OnEnable()
    {
        if (SavesController.current.isFirstExit())
        {
            PleasePanel.SetActive(true);
            QuitPanel.SetActive(false);
            SavesController.current.SetFirstExit(false);
        } else
        {
            PleasePanel.SetActive(false);
            QuitPanel.SetActive(true);
        } 
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        // Hides the window without going through the base close sequence.
        WasBack = false;
    }
}
