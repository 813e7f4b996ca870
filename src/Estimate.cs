using UnityEngine;

public class Estimate : MonoBehaviour 
{
	// Estimate в маркете кнопка
	public void EstimateClick()
	{
		// Opens the Play Store page of this app by its package name.
		Application.OpenURL("market://details?id=" + Application.identifier);
	}
}
