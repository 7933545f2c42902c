/*
 * Runs the main menu. Start fills in the avatar, name, coins and level from PlayerPrefs, and the
 * buttons start an offline game, online play, a rewarded video, Facebook invites, logout or quit.
 * Online play has two parts: chooseRoom locks the other buttons and connects to Photon, and Update
 * loads scene 3 once the client is connected and ready. If that hasn't happened after 5 seconds,
 * the connecting coroutine restores the buttons. The netWorkGame pref tells the next scene which
 * mode was chosen, 0 for offline and 1 for online. Rewarded-video results arrive through the
 * IRewardedVideoAdListener callbacks and credit the score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Firebase.Auth;
using UnityEngine.SceneManagement;
using AppodealAds;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class dashboard : Photon.MonoBehaviour, IRewardedVideoAdListener
{
    public Sprite[] possibleAvatar;
    public Canvas settings, info;
    public GameObject NameTXT, playerAvatar;
    public Text coins, level;
    public string GameVersion, appURI;
    public void showSettings()
    {
        settings.gameObject.GetComponent<Animator>().SetTrigger("show");
    }
    public void showInfo()
    {
        info.gameObject.GetComponent<Animator>().SetTrigger("show");
    }
    public void logout()
    {
        // Signs out of Firebase, and of Facebook when logged in there. It then clears every stored
        // pref before returning to scene 0.
        PlayerPrefs.SetString("loginType", "loggedOut");
        FirebaseAuth auth = FirebaseAuth.DefaultInstance;
        auth.SignOut();
        if (FB.IsLoggedIn)
            FB.LogOut();
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene(0);
    }
    public void PlayVsAI()
    {
        GameObject.Find("splash").GetComponent<Animator>().SetTrigger("resplash");


        //variables needed for game play
        PlayerPrefs.SetInt("netWorkGame", 0);
        GameObject.Find("playFriends").GetComponent<Button>().interactable = false;
        GameObject.Find("playOnline").GetComponent<Button>().interactable = false;
        SceneManager.LoadScene(4);
    }
    public void rewardedVideo()
    {
        Appodeal.show(Appodeal.REWARDED_VIDEO);
        // The callbacks are registered on each call; onRewardedVideoFinished is where the reward
        // is credited.
        Appodeal.setRewardedVideoCallbacks(this);
    }
    public void onRewardedVideoLoaded()
    {
        print("Video loaded");
    }

    public void onRewardedVideoFailedToLoad()
    {
        print("Video failed");
    }

    public void onRewardedVideoShown()
    {
        print("Video shown");
    }

    public void onRewardedVideoClosed()
    {
        print("Video closed");

    }
    public void onRewardedVideoFinished(int amount, string name)
    {
        //here you give your reward to the player 
        PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + amount);
        // Only the score is pushed, and the coins text is then refreshed from the updated pref.
        GameObject.Find("BGmusic").GetComponent<fireBaseManager>().DataBaseInvoke(false, false, true, false);
        coins.text = PlayerPrefs.GetInt("score").ToString();


    }
    public void chooseRoom()
    {

        GameObject.Find("playAI").GetComponent<Button>().interactable = false;
        GameObject.Find("playFriends").GetComponent<Button>().interactable = false;

        GameObject.Find("playOnline").GetComponent<Image>().enabled = false;
        GameObject.Find("connecting").GetComponent<Text>().enabled = true;
        GameObject.Find("connecting").GetComponent<Animator>().enabled = true;

        // Photon matches only clients that connect with the same GameVersion string.
        PhotonNetwork.ConnectUsingSettings(GameVersion);

        // After 5 real-time seconds, which timeScale does not affect, connecting undoes these UI
        // changes if the client is not ready.
        StartCoroutine(connecting(5.0f));

    }
    public void exit()
    {
        Application.Quit();
    }
    public void facebookSendInvites()
    {
        // Sends an app request carrying only the message: recipients and filters are null, and
        // data and title are empty.
        FB.AppRequest(
        "Come play this great game with me",
        null,
        null,
        null,
        null,
        "",
        "",
        null
    );
    }
    void Start()
    {
        // Invites are offered only to Facebook logins.
        if (PlayerPrefs.GetString("loginType") == "facebook")
        {
            GameObject.Find("inviteFriends").GetComponent<Button>().interactable = true;
        }
        GameObject.Find("splash").GetComponent<Animator>().SetTrigger("unsplash");
        // The UserAvatar pref must be a valid index into possibleAvatar.
        playerAvatar.GetComponent<Image>().sprite = possibleAvatar[PlayerPrefs.GetInt("UserAvatar")];
        NameTXT.GetComponent<Text>().text = PlayerPrefs.GetString("UserName");

        coins.text = PlayerPrefs.GetInt("score").ToString();
        int levelAux = 0;
        // The shown level counts how many of the thresholds 1000, 2000, 4000 and so on the "level"
        // pref reaches. Example: 2500 passes 1000 and 2000 but not 4000, so it shows 2; any value
        // under 1000 shows 0.
        while (PlayerPrefs.GetInt("level") >= Mathf.Pow(2f, levelAux) * 1000f)
        {
            levelAux++;
        }
        level.text = levelAux.ToString();

    }

    IEnumerator connecting(float waitBeforeFail)
    {
        yield return new WaitForSecondsRealtime(waitBeforeFail);
        if (!PhotonNetwork.connectedAndReady)
        {
            GameObject.Find("playAI").GetComponent<Button>().interactable = true;
            GameObject.Find("playFriends").GetComponent<Button>().interactable = true;

            GameObject.Find("playOnline").GetComponent<Image>().enabled = true;
            GameObject.Find("connecting").GetComponent<Text>().enabled = false;
            GameObject.Find("connecting").GetComponent<Animator>().enabled = false;
        }
    }
    void Update()
    {

        // Checked every frame, so the scene also loads if the connection completes after
        // connecting's timeout. LoadScene takes effect at the end of the frame, so playerName is
        // still set.
        if (PhotonNetwork.connectedAndReady)
        {
            PlayerPrefs.SetInt("netWorkGame", 1);
            SceneManager.LoadScene(3);
            PhotonNetwork.playerName = PlayerPrefs.GetString("UserName");

        }
    }
}
