/*
 * Signs the player in to Google Play Games and keeps the log-in and log-out buttons, name label
 * and avatar in step with the result. Awake activates the platform before the first authentication
 * request, and Start asks again if the user is still not authenticated. A successful sign-in
 * starts a coroutine that copies the name and image several times, and LogOut stops it before
 * resetting the display.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class PlayservicesScript : MonoBehaviour {

    public GameObject LogInButton;
    public GameObject LogOutButton;
    public GameObject UserImg;
    public Text UserName;
    public Texture defaultUserIcon;
    static string leaderboardID;
    public RawImage settingsIcon;

    void Awake(){

        // Activation comes before LogIn so that the Social calls go through the Play Games
        // platform.
        PlayGamesPlatform.Activate();
        LogIn();
    }

    void Start(){

        if(!Social.localUser.authenticated){

            //If the session has expired, login again.
            PlayGamesPlatform.Instance.Authenticate((bool success) => {
                
                if(success){

                    LogInButton.SetActive(false);
                    LogOutButton.SetActive(true);
                    StartCoroutine(UpdateProfilePicture());
                } else{
                    
                    LogInButton.SetActive(true);
                    LogOutButton.SetActive(false);
                    UserImg.GetComponent<RawImage>().texture = defaultUserIcon;
                    UserName.text = "Log In";
                }
                   
            }, true);
        }
    }

    public void LogIn(){
        
        Social.localUser.Authenticate((bool success) =>{
            
            if(success){                
                
                LogInButton.SetActive(false);
                LogOutButton.SetActive(true);
                StartCoroutine(UpdateProfilePicture());
            } else{
                
                LogInButton.SetActive(true);
                LogOutButton.SetActive(false);
            }
        });
    }

    public void LogOut(){

        // Stops the running profile update, so it cannot overwrite "Log In".
        StopAllCoroutines();
        PlayGamesPlatform.Instance.SignOut();
        LogInButton.SetActive(true);
        LogOutButton.SetActive(false);
        UserImg.GetComponent<RawImage>().texture = defaultUserIcon;
        UserName.text = "Log In";
        settingsIcon.texture = defaultUserIcon;
    }

    //Show a default image, then to avoid null reference error when profile picture is not loaded yet, wait to load it.
    IEnumerator UpdateProfilePicture(){

        // Five passes, half a second apart, refresh the name and image for about 2.5 seconds,
        // which picks up an image that arrives late.
        int increment = 0;

        while(increment < 5){

            increment += 1;
            UserName.text = Social.localUser.userName;
            UserImg.GetComponent<RawImage>().texture = Social.localUser.image;
            yield return new WaitForSeconds(.5f);
        }
    }

    /// <summary>
    /// Copies whatever the avatar shows at that moment, so after a log-out the settings icon gets
    /// the default icon.
    /// </summary>
    public void GetIconForSettingsMenu(){

        settingsIcon.texture = UserImg.GetComponent<RawImage>().texture;
    }

    public void ShowLeaderboard(){

        PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
    }
}
