using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Static, so Appodeal is initialized once per app run even when this object is created again in a
/// later scene.
/// </summary>
public class ApoAds : MonoBehaviour
{

    private const string appKey = "YOUR_APPODEAL_APP_KEY";
    private const int adType = 128;
    public static bool IsInit = false;



    void Start()
    {
        AdsInit();
    }

    void AdsInit()
    {
      if (!IsInit)
        {
            // Отключение нетворк
            AppodealAds.Unity.Api.Appodeal.disableNetwork("inmobi");
            // Отключение проверки прав пользователя
            AppodealAds.Unity.Api.Appodeal.disableLocationPermissionCheck();

            // Called after the network and permission settings above so they apply to this
            // initialization.
            AppodealAds.Unity.Api.Appodeal.initialize(appKey, adType);

            IsInit = true;
        }


        if (!Social.localUser.authenticated)
        {
        // builder pattern 
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .Build();
    
// инициализация игровой платформы
    PlayGamesPlatform.InitializeInstance(config);
    PlayGamesPlatform.DebugLogEnabled = true;
    // Activate makes Play Games the Social platform, so Social.localUser below talks to it.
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
                UnityEngine.Debug.Log("Authentication failed");
            }
        });
    }


}
