/*
 * Shows the loading panel, signs out of Play Games, then quits.
 */
using UnityEngine;
using GooglePlayGames;

public class ExitGame : MonoBehaviour {

    public void ExitTheGame()
    {
        LoadingStarter.StartLoading();
        PlayGamesPlatform.Instance.SignOut();
        Application.Quit();

    }

}
