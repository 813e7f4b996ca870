/*
 * Hides the button while saved progress is below Dostup; on click records the mission, shows the
 * loading panel and loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MissionButton : MonoBehaviour 
{
	public int Dostup = 0;

	void Start()
	{
		if (MissionData.LastMission < Dostup)
		{
		Button MissButton = GetComponent<Button> ();
		MissButton.gameObject.SetActive (false);
		}
	}

	public void MissionStart( int MissionIndex)
	{
		MissionData.SelectMission = MissionIndex;
		LoadingStarter.StartLoading ();
		SceneManager.LoadSceneAsync (1);
	}
}
