using UnityEngine;
using UnityEngine.UI;
//textnews
public class NewsText : MonoBehaviour 
{
	Vector2 Position; 										//ПОЗИЦИЯ LINE
	public Vector2 startPosition = new Vector2(1500, 0) ;	// СТАРТОВАЯ ПОЗИЦИЯ LINE
	Text Text;
	RectTransform rect;					  					// RECT ТЕКСТА
	Vector2 target;											// ЦЕЛЬ ДВИЖЕНИЯ ТЕКСТА
	float speed = 300;										// СКОРОСТЬ ДВИЖЕНИЯ ТЕКСТА
	public event EmptyEvent EndRunEvent;					// СОБЫТИЕ ПО ОКОНЧАНИИ РАБОТЫ
	bool pause = false;
	public bool Busy = false;

	void Awake () 
	{
		Text = GetComponent<Text>();						//GET COMPONeNT
		rect = GetComponent<RectTransform>();
		Position = startPosition;							//СТАРТОВАЯ ПОЗИЦИЯ
		target = new Vector2( -500, 0);						//ТАРГЕТ ! БОЛЬШЕ ТОЧКИ ТЕКСТА !
	}

	public void TimeScaleChangedHandler(bool value) 		// ПАУЗНУТЬ СКОРОСТь
	{
		pause = value;
	}

	public void StartRun(string text)						// СТАРТ РАБОТЫ 
	{
		StartRun(text,false);
	}

	public void StartRun(string text, bool isImportant)		// СТАРТ РАБОТЫ 
	{
		if (gameObject.activeInHierarchy)
		{
			StopAllCoroutines ();
			Text.text = text;
			if (isImportant) 									// ЕСЛИ ВАЖНОЕ СОБЫТИЕ ТО КРАСИМ В ТЕКСТЕ 
				Text.color = Color.red;
			else
				Text.color = Color.white;
			Busy = true;
		}
	}

	void LateUpdate()
	{
		if(!pause)
		{
			Position = Vector2.MoveTowards (Position, target, Time.deltaTime *80 );

			Position = Vector2.Lerp (rect.anchoredPosition, Position, Time.deltaTime*80);

			rect.anchoredPosition = Position;
			if ((rect.anchoredPosition - target).sqrMagnitude < 0.1f && EndRunEvent != null)
			{
				Position = startPosition;
				rect.anchoredPosition = Position;
				Busy = false;
				EndRunEvent.Invoke();
			}
		}
	}
}
