using UnityEngine;

using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GPGSButton : MonoBehaviour {

  //GPGS лидерборд

  private const string leaderboardID = "YOUR_LEADERBOARD_ID";

          public void ShowLiderBoard()
  {
      // Both UI calls do nothing until the user has signed in, here or at startup.
      if (Social.localUser.authenticated)
      {
       
        PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
     
      }
  }
  
  public void ShowAchiv()
  {
      if (Social.localUser.authenticated)
      {
          Social.ShowAchievementsUI();
      }
  }




   // вход в игровой аккаунт
   
   public void Aunth()
   {
       // Same setup as in ApoAds; skipped once signed in, so pressing again does not reinitialize.
       if (!Social.localUser.authenticated)
        {
            // builder pattern 
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .Build();

            // инициализация игровой платформы
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            // After Activate, Social calls go through Play Games.
            PlayGamesPlatform.Activate();
                   // здесь мы проверяем, что играющий с вами пользователь вошел
                    // в свой гугл-плей-аккаунт. Если это не так, мы попросим его войти.
   
                Authenticate();
            
         }
   }
   
   

    void Authenticate()
    {
        // вход в систему гугл-плей-аккаунта пользователя
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                string user =
                  "Username: " + Social.localUser.userName +
                  "\nUser ID: " + Social.localUser.id +
                  "\nIsUnderage: " + Social.localUser.underage;
            }
            else
            {
                // A failed sign-in is only logged; the user may press again to retry.
                Debug.Log("Authentication failed");
            }
        });
    }
   
}
