using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SlotsCollection : MonoBehaviour 
{
	private const int AdType = 128;

	private const string LeaderboardId = "YOUR_LEADERBOARD_ID";

	public GameObject DefeatPanel;

	public static GameObject sDefeatPanel;

	public GameObject WinPanel;

	public static GameObject sWinPanel;

	// Карточки-слоты
	public List<GameObject> Slot= new List<GameObject>();

	// Картинки для слотов
	public List<Sprite> SlotImage = new List<Sprite>();

	// Карточка-слот по умолчанию
	public Sprite DefaultSlotImage;

	public static Sprite DefaultSlotSprite;

	// Спрайты миссий
	public List<Sprite> MissionBackground = new List<Sprite>();

	public Image Background;

	public Camera cam;

	public static int ClickedCount=0;

	public static List<Sprite> SlotSprite= new List<Sprite>();

	public static List<Sprite> MissionSprite = new List<Sprite>();

	public static Transform ActiveSlot1= null;

	public static Transform ActiveSlot2= null;



	public Text ScoreText;

	public AudioClip ClickSound;

	public AudioClip SovpodenieSound;

	public static AudioClip ClkSound;

	public static AudioClip SovpSound;

	public static AudioSource audio;

	public static int Score=0;

	public static Text ScrText;

	// Время
	public static float time=1000f;

	public static float maxtime = 1000f;

	// Время бонусов

	public static float[] BonusTime = new float[] {6f, 5f, 4f, 3f, 2f, 3f, 4f, 5f, 6f, 
		5f, 4f, 3f, 2f, 3f, 3f, 4f, 4f, 5f, 5f };

	public static bool MissionDefeat = false;
	public static bool MissionWins = false;

	// Стартовые значения слотов на игровом поле, выкладываем в таком порядке
	List<int> StartSlotValue = new List<int> { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 
		9, 10, 10, 11, 11, 12, 12, 13, 13, 14, 14, 15, 15, 16, 16, 17, 17, 18, 18,19,19}; 

	/// <summary>
	/// CurrentMission indexes BonusTime (19 entries), MissionBackground and TimeBar's maxtime (18
	/// entries), so it must be below 18.
	/// </summary>
	public static int CurrentMission=0;
	// Инициализация полей при старте миссии
	void Awake()
	{
		// Statics keep their values between scene loads, so each mission resets them here.
		ActiveSlot1 = null;

		ActiveSlot2 = null;

		MissionDefeat = false;

		MissionWins = false;

		ClickedCount = 0;

		Score = 0;

		CurrentMission = MissionData.SelectMission;

		sDefeatPanel = DefeatPanel;

		sWinPanel = WinPanel;

		Background.sprite = MissionBackground [CurrentMission];

		audio = cam.GetComponent<AudioSource>();

		ClkSound = ClickSound;

		SovpSound = SovpodenieSound;

		ScrText = ScoreText;

		MissionSprite = MissionBackground;

		SlotSprite = SlotImage;
		DefaultSlotSprite = DefaultSlotImage;

		

		// Slot must hold 40 cards: one per StartSlotValue entry, and TimeBar wins at Score 40,
		// which is 20 pairs × 2.
		int i = 0;

		// Для каждого слота в игровом поля 
		foreach (GameObject gmo in Slot) 
		{
			// Отключим видимость слота от камеры
			gmo.SetActive (false);

			// Изначальная установка тега для слота
			gmo.tag = "NoTag";

			SlotData sd = gmo.GetComponent<SlotData>();


			// Установим значение слота по порядку, парами от 0 до 19
			sd.SlotIndex = StartSlotValue [i];


			// Увеличим итератор
			i++;



		}

		// Each card swaps its value with a random card's; swaps keep exactly two cards per value.
		int tempValue;

		int randomIndex;

		// Для каждой карточки на игровом поле 
		foreach (GameObject go in Slot) 
		{
			SlotData sd = go.GetComponent<SlotData>();

			// получим значение слота
			tempValue = sd.SlotIndex;

			// получим случйный индекс слота для обмена в игровом поле
			randomIndex = Random.Range( 0, Slot.Count );

			GameObject randomSlot = Slot[randomIndex];

			SlotData rs = randomSlot.GetComponent<SlotData>();

			// из случайного слота взяли знчеие слота
			int randomSlotIndex = rs.SlotIndex;

			// присвоили его выбранному целевому слоту
			sd.SlotIndex = randomSlotIndex;

			// в случйном установили значение случайного
			rs.SlotIndex = tempValue;

			// случайные значения для текущих слотов установлены
		}

		// После установки значений слотов на игровом поле включим видимость слотов
		foreach (GameObject go in Slot) 
		{
			// Cards are hidden while values are set and shown only after shuffling.
			go.SetActive (true);	
		
		}

	}

	// Обработчик конца времени


	public static void Defeat()
	{
		// The ad shows only if already loaded; otherwise only the panel appears.
		sDefeatPanel.SetActive (true);
		if (AppodealAds.Unity.Api.Appodeal.isLoaded(AdType))
			{
			AppodealAds.Unity.Api.Appodeal.show(AdType);
			}
    }


   

	public static void Wins()
	{
		sWinPanel.SetActive (true);
		// Only raises the saved level: with lm 5, winning mission 2 leaves it at 5.
		if(PlayerPrefs.GetInt("lm", 0) < CurrentMission + 1)
		{
		MissionData.LastMission = (CurrentMission+1);

		PlayerPrefs.SetInt ("lm", CurrentMission + 1);

		PlayerPrefs.Save ();

		}

		if (AppodealAds.Unity.Api.Appodeal.isLoaded(AdType))
			{
			AppodealAds.Unity.Api.Appodeal.show(AdType);
			}

        if (Social.localUser.authenticated)
        {
            // Reports the number of unlocked levels, not the round score; the result is ignored.
            Social.ReportScore(MissionData.LastMission, LeaderboardId, success => { });
        }
    }
}
