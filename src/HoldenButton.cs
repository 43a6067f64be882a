/*
 * Toggle button driven by pointer calls. MouseDown darkens it, and MouseUp flips the pressed
 * state, sets the tint and raises OnDown or OnUp with this object. ChangeState sets the state and
 * tint without raising events.
 */
using UnityEngine;
using UnityEngine.UI;

public class HoldenButton : MonoBehaviour {

    public event GameObjectEvent OnDown;
    public event GameObjectEvent OnUp;

    public string Tag = "";
    private bool statePressed = false;

    //Если кнопка была нажата или отпущена
    public void MouseUp()
    {
        // Each release toggles: an unpressed button becomes pressed and raises OnDown, and a
        // pressed one is released and raises OnUp.
        if (statePressed)
        {
            GetComponent<Image>().color = Color.white;
            if (OnUp != null)
                OnUp(this.gameObject);
            statePressed = false;
        }
        else
        {
            GetComponent<Image>().color = Color.gray;
            if (OnDown != null)
                OnDown(this.gameObject);
            statePressed = true;
        }
    }

    public void MouseDown()
    {
        GetComponent<Image>().color = new Color(0.35f,0.35f,0.35f);
    }

    public void ChangeState(bool newState)
    {
        if (newState)
        {
            GetComponent<Image>().color = Color.gray;
            statePressed = true;
        }
        else {
            GetComponent<Image>().color = Color.white;
            statePressed = false;
        }
    }

}
