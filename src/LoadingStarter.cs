/*
 * Exposes the inspector-assigned loading panel statically, set in Start, so StartLoading works
 * from anywhere.
 */
using UnityEngine;

public class LoadingStarter : MonoBehaviour 
{
	public GameObject LoadingPanel;

	public static GameObject sLoadingPanel;

	// Use this for initialization
	void Start () 
	{
		sLoadingPanel = LoadingPanel;
	}

	public static void StartLoading()
	{
		sLoadingPanel.SetActive (true);
	}
}
