/*
 * Turns clicks on the attached Button into an OnClickButton event that passes this component, so
 * listeners can read its index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonModification : MonoBehaviour
{
	public int index;

	public event ButtonModificationEvent OnClickButton;
	void Awake()
	{
		GetComponent<Button> ().onClick.AddListener (() => {
			if(OnClickButton != null)
			OnClickButton(this);
		});
	}
}
