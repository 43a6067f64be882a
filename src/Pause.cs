using UnityEngine;
/// <summary>
/// Класс отвечает за паузу, когда она открывается и закрывается, она приостанавливает выполнение игры
/// </summary>
public class Pause : MonoBehaviour {
    public void Start()
    {
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Time.timeScale = 0;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }
}
