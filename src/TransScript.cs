/*
 * Translates a UI Text label through Translator, once at Start if the translator is ready and
 * again each time Text is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransScript : MonoBehaviour
{

    private Text tm;

    public string Text
    {
        get
        {
            return tm.text;
        }
        set
        {
            // The setter can run before Start, so it fetches the Text component itself.
            if(tm == null)
            {
                tm = this.GetComponent<Text>();
            }
            tm.text = Translator.Trans(value);
        }
    }

	void Start ()
    {
        tm = this.GetComponent<Text>();
        if (Translator.Started)
        {
            tm.text = Translator.Trans(tm.text);
        }
    }
}
