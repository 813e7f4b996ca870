/*
 * Holds mission progress in statics: each Awake reloads LastMission from the "lm" PlayerPrefs key
 * and resets SelectMission to 0, keeping the first instance alive across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionData : MonoBehaviour 
{
	public static MissionData instance;
	public static int SelectMission = 0;
	public static int LastMission = 0;

	void Awake()
	{
		if (instance == null) 
		{
			instance = this;
		}
			else		if (instance != this) 
			{
		Destroy (gameObject);
			}

		DontDestroyOnLoad (gameObject);

		InitializeManager ();
	
	}

	// Инициализация данных миссий
	void InitializeManager()
	{
		LastMission = PlayerPrefs.GetInt ("lm", 0);
		SelectMission = 0;
	}
}
