using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShipPortsController : MonoBehaviour
{
	protected event BoolEvent ChangedTimeScaleEvent;								//СОБЫТИЕ ЗАМЕДЛЕНИЯ КОРАБЛЯ СОБЫТИЕ УДАЛЯЛОСЬ ПРИКОРАБЛЯМ ВЫШЕДШИЕ ИЗ ИГРА
	Stack<ship> Ships;															//ОБЬЕКТ КОРАБЛЕЙ
	List<ship> BusyShips;														// ТЕКУЩИЕ ЗАНЯТЫЕ КОРАБЛИ
	List<ShipPort> ShipPorts;
	public Transform ForShipsContainer;											//TRANFORM ДЛЯ ВОДНОГО ТРАНСПОРТА
	public int StartCount;														// СТАРТОВОЕ КОЛ-ВО ВОДНЫХ ТРАНСПОРТОВ
	public float TimeToNextSpawn;												//ВРЕМЯ ДО СЛЕДУЩЕГО ПОРОЖДЕНИЯ
	public bool pause;
	float BaseTimeToNextSpawn;
	
	public void Awake()
	{
		GameObject Ship = StaticData.LoadPrefab("ship"); 						//ЗАГРУЗКА ПРЕФАБРИКАННОГО ШАБЛОНА КОРАБЛЯ
		Ships = new Stack<ship>();												//ИНИЦИАЛИЗАЦИЯ СТЭКА КОРАБЛЕЙ
		BusyShips = new List<ship>();											//ИНИЦИАЛИЗАЦИЯ ЗАНЯТЫХ КОРАБЛЕЙ
		for(int i = 0;i < StartCount;i++)										//СОЗДАНИЕ КОРАБЛЕЙ И ЗАПИХИВАНИЕ ИХ В СТЭК
		{
			GameObject tShip = Instantiate(Ship);						//ИНИЦИАЛИЗАЦИЯ NEW KORABL
			tShip.transform.SetParent(ForShipsContainer);								//ВЫСТАВЛЕНИЕ КОНТЕЙНЕРА ДЛЯ КОРБАЛЯ
			tShip.SetActive(false);													//ВЫКЛЮЧЕНИЕ
			Ships.Push(tShip.GetComponent<ship>());									// ЗАПИХИВАНИЕ
		}
		pause = false;
		BaseTimeToNextSpawn = TimeToNextSpawn;
	}

	public void setShipPortList(List<ShipPort> shipPorts)
	{
		ShipPorts = shipPorts;
		foreach(ShipPort s in ShipPorts)
		{
			s.ChangeSprite(true);
			s.RefreshWay();
		}
	}
																				/// ПОДСОСЫ ///
	public void StatusGameChangedHandler (System.Enum values)						//ПОДПИСКА В МАНАГЕРЕ ИГРЫ НА СОБЫТИЕ ИЗМЕНЕНИЯ СТАТУСА ИГРЫ
	{
		switch ((GameStatus)values) 
		{
			case GameStatus.Start:
				StartGame ();
				break;
			case GameStatus.Stop:
				StopGame();
				break;
			case GameStatus.Restart:
				break; 
		}
	}

				// СТОП ИГРЫ 
	public void StopGame()
	{
		StopAllCoroutines ();													//ОСТАНОВКА КОРУТИНЫ
		iTween.Stop ();															// ОСТАНОВКА ПЕРЕМЕЩЕНИЯ	
		while (BusyShips.Count > 0) 												// ДЕАКТИВИРОВКА ВСЕХ КОРАБЛЕЙ
				{
						ship tship = BusyShips [0];
						ChangedTimeScaleEvent -= tship.TimeScaleChangedHandler;				//УДАЛЕНИЕ ИЗ СОБЫТИЯ
						tship.gameObject.SetActive (false);									//ДЕАКТИНИРОВАНИЕ
						BusyShips.Remove (tship);											//УДАЛЕНИЕ ИЗ СПИСКА ЗАНЯТЫХ
						Ships.Push (tship);													//ДОБАВЛЕНИЕ В СТЕК
				}
	}
				// СТАРТ ИГРЫ
	public void StartGame()
	{
		StartCoroutine (SpawnShips ());
	}
																		///ПОДСОСЫ///
	public void TimeScaleChangedHandler(bool value)
	{
		pause = value;
		if (pause)
			iTween.Pause ();
		else
			iTween.Resume ();
		if(ChangedTimeScaleEvent != null)
			ChangedTimeScaleEvent.Invoke(pause);
	}

			// КОРУТИНА СПАВНА 
	 IEnumerator SpawnShips()
	{
		WayShip randWay = null;										//ЛИНИЯ ДВИЖЕНИЯ КОРАБЛЯ
		bool ShipWillInfect  = false;					//ЯВЛЯЕТСЯ ЛИ КОРАБЛИ НОСИТЕЛЕМ ВИРУСА
		while(true)  												// БЕСКОНЕЧНЫЙ ЦИКЛ ПОРОЖДЕНИЙ
		{
			if(!pause)
			{
			if(Ships.Count > 0)											// ЕСЛИ ЕСТЬ СВОБОДНЫЕ КОРАБЛИ 
			{
					ShipPort ShipPortStart = ShipPorts[Random.Range(0, ShipPorts.Count)];		//СТАРАЯ ПОРТА С КОТОРОЙ НАЧНЕТСЯ ДВИЖЕНИЕ
					randWay = ShipPortStart.GetRandomWay();									//ПОЛУЧЕНИЕ СЛУЧАЙНОГО НАПРАВЛЕНИЯ
			if(ShipPortStart.GetStatus() == RegionStatus.Open && randWay != null && randWay.Finish.GetShipPort.GetStatus() == RegionStatus.Open)	//ПРОВЕРКА ОТКРЫТО ЛИ НАПРАВЛЕНИЕ
			{//ТЕПЕРЬ ВАЖНО ПРОВЕРИТЬ ЯВЛЯЕТСЯ ЛИ ПОРТ ЗАРАЖЕННЫМ
				ShipWillInfect = false;
				if(ShipPortStart.CountryInfected)	//ШАНС ЗАРАЖЕННОГО КОРАБЛЯ
				{
									decimal rand = 0;
									//ШАНС ЗАРАЖЕНИЯ
									rand = (decimal)Random.Range(0.0f,1.0f);										//СЛУЧАЙНОЕ ЧИСЛО НА ШАНС
									decimal randPer =  ShipPortStart.GetRandomBorder;	
									ShipWillInfect = rand < randPer;				//ЯВЛЯЕТСЯ ЛИ КОРАБЛЬ ЗАРАЖЕННЫМ
				}

				//ЕСЛИ ПРОИЗОШЁЛ ПРИЗНАК ИНФЕКЦИИ ТО КОРАБЛЬ ЯВЛЯЕТСЯ ИНФЕЦИРОВАННЫМ 
				ship Ship  = Ships.Pop();												//ИНИЦИАЛИЗАЦИЯ КОРАБЛЯ ИЗ ОЧЕРЕДИ
				BusyShips.Add(Ship);														//ДОБАВЛЕНИЕ В ЗАНЯТЫЕ
				ChangedTimeScaleEvent += Ship.TimeScaleChangedHandler;						//ДОПИСЫВАНИЕ В ПОДПИСКУ ИЗМЕНЕНИЯ СКОРОСТИ
				Ship.transform.position = randWay.path.nodes[0];						//СТАРТОВАЯ ПОЗИЦИЯ
				Ship.gameObject.SetActive(true);											// ВКЛЮЧЕНИЕ

			Ship.GetComponent<SpriteRenderer>().color = (ShipWillInfect)?Color.red : Color.white;	//ПОРКРАСКА ЕСЛИ ИНФИЦИРОВАН
					Hashtable param = new Hashtable();										//ПАССИНГ ЦЕЛЫХ ЗНАЧ
					param.Add("myBool", ShipWillInfect);							
					param.Add("myWay", randWay);
					param.Add("WhoHide", Ship);
					iTween.MoveTo(Ship.gameObject,iTween.Hash(	"path", iTweenPath.GetPath(randWay.path.pathName),
						                                             "speed", 9,
						                                             "easetype", iTween.EaseType.linear,
						                                             "oncomplete", "ENDFUNC",
						                                              "oncompletetarget", gameObject,
					                                              "oncompleteparams", param));
					decimal PerDead = StaticData.NowDead / StaticData.FullPopulation;
					TimeToNextSpawn = BaseTimeToNextSpawn + decimal.ToSingle(PerDead * 3);
					if(PerDead > 0.8M)
						break;
			}
			 }
			}
			else
				yield return null;
			yield return new WaitForSeconds(TimeToNextSpawn);
		}
	}

	public void ENDFUNC(object vals)
	{
		Hashtable param = (Hashtable)vals;
		bool infected = (bool)param ["myBool"];
		WayShip way = (WayShip)param["myWay"];															
		ship ship = (ship)param["WhoHide"];	
		ChangedTimeScaleEvent -= ship.TimeScaleChangedHandler;										//ОТПИСАТЬ ОТ СКОРОСТИ
		ship.gameObject.SetActive (false);															//ДЕАКТИВИРРОВАТЬ
		BusyShips.Remove (ship);																	// УДАЛИТЬ ИЗ ЗАНЯТЫХ
		Ships.Push (ship);																			// ДОБАВИТЬ В ОЧЕРЕДЬ
		if(infected)																						//ЕСЛИ КОРАБЛЬ ЗАРАЖЕННЫЙ
		{
			way.Finish.GetShipPort.Infecting();													//ЗАРАЗИТЬ ПОРТ		
		}
	}

	void OnDestroy()
	{
		iTweenPath.paths.Clear ();
	}
}
