using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class TimeBar : MonoBehaviour 
{
	// Таблица времени для этапов

	float[] maxtime = new float[]{100f,95f, 90f,85f,80f,75f,70f, 
		65f,60f,55f,50f,45f,40f,35f,30f, 25f,20f, 15f };

	// Начальное время
	float time=100f;

	Image timebar;

	// Текст на экране
	public Text txt;

	// Start is called before the first frame update
	void Start()
	{
		timebar = GetComponent<Image>();

		timebar.fillAmount = 1;

		// Вычислим предельное время и время для текущего этапа
		time = maxtime[SlotsCollection.CurrentMission];

		SlotsCollection.time = time;

		SlotsCollection.maxtime = maxtime [SlotsCollection.CurrentMission];

		SlotsCollection.time = SlotsCollection.maxtime;
	}

	// Обновление кадра
	void Update () {

		// 40 points means every pair is matched, 20 × 2.
		if (SlotsCollection.Score < 40) 
		{

			if (SlotsCollection.time > 0) 
			{
				
				SlotsCollection.time -= Time.deltaTime;

				// Example: 45 left of 90 fills half the bar.
				timebar.fillAmount = SlotsCollection.time / SlotsCollection.maxtime;

				// Rounds to nearest, so the last half second can show 0.
				txt.text = System.Convert.ToInt32 (SlotsCollection.time).ToString();

			}
			else if (SlotsCollection.time <= 0 & SlotsCollection.MissionDefeat == false) 
			{
				// The flags make Defeat and Wins run only once per round.
				SlotsCollection.MissionDefeat = true;

				SlotsCollection.Defeat ();

			}
		} else if (SlotsCollection.Score >= 40 & SlotsCollection.MissionWins == false) 
		{
			SlotsCollection.MissionWins = true;
			SlotsCollection.Wins ();
		
		}
	}
}
