/*
 * Plays or stops one tutorial card animation, hiding its play panel while it runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialCard : MonoBehaviour {

    public CanvasGroup PlayPanel;

    Animator AnimCard;
    setTextScript mySettext;

    public bool Started=false;
    public void Awake()
    {
        AnimCard = GetComponent<Animator>();
        mySettext = GetComponent<setTextScript>();
    }

    public void StartPlay() {
        

        Started = true;
        AnimCard.Rebind();
        AnimCard.enabled = true;
        // Scaling by 1/nowTimeScale keeps the card playing at real speed when the game time scale
        // is 2, because the speed becomes 0.5.
        AnimCard.speed = 1f/StaticData.nowTimeScale;
        PlayPanel.alpha = 0;
    }

    public void StopPlay()
    {
        
        Started = false;
        AnimCard.enabled = false;
        AnimCard.speed = 0f;
        AnimCard.Rebind();
        PlayPanel.alpha = 1f;
        // Also ends any running loop on the card's setTextScript, such as its infection counter.
        mySettext.StopAllCoroutines();
    }

}
