/*
 * Shows either the quit prompt or the end-of-game result, and pays the local player's reward. In a
 * network game a winning local player gains MaxPlayers times the room's "coins" property as score,
 * plus 500 level. A losing local player in a network game is ranked by calculateWinner instead.
 * calculateWinner sums each counted colour's tillFort, orders the colours by that total and pays
 * 250, 125 or 25 level by place. When winner is none it ranks every colour and calls back into
 * showDialog for the leader. Each payout goes to PlayerPrefs first and is then pushed through
 * fireBaseManager.DataBaseInvoke on the "BGmusic" object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AppodealAds.Unity.Api;

public class Dialog : MonoBehaviour {
    public Image OK,Yes,No;
    public Text quit,win,loose;
    /// <summary>
    /// Set only when a result is shown, so showAds plays no video after a bare quit prompt.
    /// </summary>
    private bool gameFinished;
    /// <summary>
    /// Holds one total per colour in the order red, yellow, green, blue. -1 marks a colour that is
    /// not counted, such as the winner or a colour beyond MaxPlayers. A counted colour starts from
    /// -1 and adds each piece's tillFort.
    /// </summary>
    private int[] ToWin = new int[] { -1, -1, -1, -1 };
    
    public void showDialog(bool toquit,gamePlayUtilities.possiblePlayers winner)
    {
        // Turning the raycaster on lets the dialog's buttons receive clicks; reject turns it off
        // again.
        this.GetComponent<GraphicRaycaster>().enabled = true;
        if (toquit)
        {
            quit.enabled = true;
            Yes.enabled = true;
            No.enabled = true;
        }
        else
        {
            // A winner of none in a network game marks a network error and prefixes both texts.
            // Unless thisPlayer is none, the ranking branch below then runs calculateWinner. That
            // call may come back here with the leading colour as winner, and because that colour
            // is not none the prefix is added only once.
            if (winner == gamePlayUtilities.possiblePlayers.none && GameObject.Find("Canvas").GetComponent<gameController>().networkGame)//network error
            {
                win.text = "Network error\n" + win.text;
                loose.text = "Network error\n" + loose.text;
                // The ranking is left to the branch below, which runs for this case too; called
                // here as well, it paid the experience twice.
            }
            if (winner==GameObject.Find("Canvas").GetComponent<gameController>().thisPlayer)
            {

                if (GameObject.Find("Canvas").GetComponent<gameController>().networkGame)
                {
                    // Example: MaxPlayers 4 with "coins" 100 adds 400 to score, and 400 is
                    // appended to the win text before the experience note. The coins property must
                    // parse as an int.
                    PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + (PhotonNetwork.room.MaxPlayers * int.Parse((PhotonNetwork.room.CustomProperties["coins"]).ToString())));
                    PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 500);
                    win.enabled = true;
                    win.text += (PhotonNetwork.room.MaxPlayers * int.Parse((PhotonNetwork.room.CustomProperties["coins"]).ToString())).ToString() + "and 500 experience";
                    // These flags push level and score only, not name or avatar.
                    GameObject.Find("BGmusic").GetComponent<fireBaseManager>().DataBaseInvoke(false,true,true,false);
                }
                else
                {
                    win.enabled = true;
                }
                
            }
            else
            {
                if (GameObject.Find("Canvas").GetComponent<gameController>().networkGame)
                {
                    // An offline loss only shows the loss text, with no ranking and no payout.
                    calculateWinner(winner);
                }
                
                loose.enabled = true;
            }
            OK.enabled = true;

            gameFinished = true;
        }
       
        // Both the quit and the result paths end on the same "show" trigger.
        this.GetComponent<Animator>().SetTrigger("show");
    }
    public void showAds()
    {
        // Disconnects from Photon whichever dialog was shown.
        PhotonNetwork.Disconnect();
        if (gameFinished)
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }

    /// <summary>
    /// Ranks the colours still counted by total steps left, fewest first, and pays the local player
    /// by place.
    /// </summary>
    public void calculateWinner(gamePlayUtilities.possiblePlayers winner)
    {
        // Green is counted only in rooms of 3 or more players, and blue only in rooms of 4.
        if (winner != gamePlayUtilities.possiblePlayers.red)
        {
            foreach (GameObject puck in GameObject.Find("Canvas").GetComponent<gameController>().redPucks)
            {
                ToWin[0] += puck.GetComponent<puckProps>().tillFort;
            }
        }
        if (winner != gamePlayUtilities.possiblePlayers.yellow)
        {
            foreach (GameObject puck in GameObject.Find("Canvas").GetComponent<gameController>().yellowPucks)
            {
                ToWin[1] += puck.GetComponent<puckProps>().tillFort;
            }
        }
        if (winner != gamePlayUtilities.possiblePlayers.green && PhotonNetwork.room.MaxPlayers > 2)
        {
            foreach (GameObject puck in GameObject.Find("Canvas").GetComponent<gameController>().greenPucks)
            {
                ToWin[2] += puck.GetComponent<puckProps>().tillFort;
            }
        }
        if (winner != gamePlayUtilities.possiblePlayers.blue && PhotonNetwork.room.MaxPlayers > 3)
        {
            foreach (GameObject puck in GameObject.Find("Canvas").GetComponent<gameController>().bluePucks)
            {
                ToWin[3] += puck.GetComponent<puckProps>().tillFort;
            }
        }
         gamePlayUtilities.possiblePlayers[] players = new gamePlayUtilities.possiblePlayers[4];
         int[] sortedToWin = new int[] { -1, -1, -1, -1 };
        // An insertion sort by the steps still to go: the first comparer must exceed any sum of four
        // pieces (up to 4 x 84), and each slot of sortedToWin holds that slot's steps.
        int comparer = int.MaxValue;
        // Colours are visited in the order red, yellow, green, blue, up to MaxPlayers, and -1
        // totals are skipped. A new lowest total shifts slots down by one and takes slot 0. Any
        // other total takes the first later slot it beats, or else the first empty slot. Example
        // with red winning and totals yellow 30, green 10, blue 50: yellow takes slot 0, and
        // green's 10 pushes yellow to slot 1. Blue's 50 beats neither 30 nor slot 2's -1, but slot
        // 2 is empty, so the order is green, yellow, blue.
        for (int i = 0; i < PhotonNetwork.room.MaxPlayers; i++)
        {
            if (ToWin[i] > -1)
            {
                if(ToWin[i]<comparer)
                {
                    // Each shift is guarded by MaxPlayers, so no slot past the room size is
                    // written: slot 3 only with four players, slot 2 with three or more.
                    if (PhotonNetwork.room.MaxPlayers == 4)
                    {
                        if (players[2] != gamePlayUtilities.possiblePlayers.none)
                        {
                            players[3] = players[2];
                            sortedToWin[3] = sortedToWin[2];
                        }
                    }
                    if (PhotonNetwork.room.MaxPlayers >= 3)
                    {
                        if (players[1] != gamePlayUtilities.possiblePlayers.none)
                        {
                            players[2] = players[1];
                            sortedToWin[2] = sortedToWin[1];
                        }
                    }
                    if (players[0] != gamePlayUtilities.possiblePlayers.none)
                    {
                        players[1] = players[0];
                        sortedToWin[1] = sortedToWin[0];
                    }
                    comparer = ToWin[i];
                    sortedToWin[0] = ToWin[i];
                        switch (i)
                        {
                            case 0:
                                players[0] = gamePlayUtilities.possiblePlayers.red;
                                break;
                            case 1:
                                players[0] = gamePlayUtilities.possiblePlayers.yellow;
                                break;
                            case 2:
                                players[0] = gamePlayUtilities.possiblePlayers.green;
                                break;
                            case 3:
                                players[0] = gamePlayUtilities.possiblePlayers.blue;
                                break;
                        }
                   

                }
                else
                {
                    for (int ii = 1; ii < PhotonNetwork.room.MaxPlayers; ii++)
                    {
                        if (ToWin[i] < sortedToWin[ii])
                        {
                            // Shifts the slots below down, within the four slots.
                            if (PhotonNetwork.room.MaxPlayers == 4 && ii < 2)
                            {
                                players[ii + 2] = players[ii + 1];
                                sortedToWin[ii+2] = sortedToWin[ii+1];
                            }
                            if (PhotonNetwork.room.MaxPlayers >= 3 && ii < 3)
                            {
                                players[ii + 1] = players[ii];
                                sortedToWin[ii+1] = sortedToWin[ii];
                            }
                            sortedToWin[ii] = ToWin[i];
                            switch (i)
                            {
                                case 0:
                                    players[ii] = gamePlayUtilities.possiblePlayers.red;
                                    break;
                                case 1:
                                    players[ii] = gamePlayUtilities.possiblePlayers.yellow;
                                    break;
                                case 2:
                                    players[ii] = gamePlayUtilities.possiblePlayers.green;
                                    break;
                                case 3:
                                    players[ii] = gamePlayUtilities.possiblePlayers.blue;
                                    break;
                            }
                            // Breaking after one placement keeps a colour from being written into
                            // two slots.
                            break;
                        }
                        // Takes the first empty slot; a filled one it does not beat is passed over.
                        else if (sortedToWin[ii] == -1)
                        {
                            sortedToWin[ii] = ToWin[i];
                            switch (i)
                            {
                                case 0:
                                    players[ii] = gamePlayUtilities.possiblePlayers.red;
                                    break;
                                case 1:
                                    players[ii] = gamePlayUtilities.possiblePlayers.yellow;
                                    break;
                                case 2:
                                    players[ii] = gamePlayUtilities.possiblePlayers.green;
                                    break;
                                case 3:
                                    players[ii] = gamePlayUtilities.possiblePlayers.blue;
                                    break;
                            }
                            break;
                        }
                    }                    
                    
                }
            }
        }
       
        this.GetComponent<GraphicRaycaster>().enabled = true;
                   
        // With a real winner, the winner is left out of the ranking, so players[0] is second place
        // and each slot pays one place lower. With winner none, players[0] is handed to showDialog
        // as the winner and gets the winner's reward.
        if (GameObject.Find("Canvas").GetComponent<gameController>().thisPlayer == players[0])
        {            
            if (winner == gamePlayUtilities.possiblePlayers.none)
            {
                showDialog(false, players[0]);
            }
            else
            {
                loose.text += "You're second, you received 250 experience";
                loose.enabled = true;
                PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 250);
                // Only level changed, so only level is pushed.
                GameObject.Find("BGmusic").GetComponent<fireBaseManager>().DataBaseInvoke(false, true, false, false);
                this.GetComponent<Animator>().SetTrigger("show");
            }
        }
        if (GameObject.Find("Canvas").GetComponent<gameController>().thisPlayer == players[1])
        {
            if (winner == gamePlayUtilities.possiblePlayers.none)
            {
                loose.text += "You're second, you received 250 experience";
                loose.enabled = true;
                PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 250);
                GameObject.Find("BGmusic").GetComponent<fireBaseManager>().DataBaseInvoke(false, true, false, false);
                this.GetComponent<Animator>().SetTrigger("show");
            }
            else
            {
                loose.text += "You're third, you received 125 experience";
                loose.enabled = true;
                PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 125);
                GameObject.Find("BGmusic").GetComponent<fireBaseManager>().DataBaseInvoke(false, true, false, false);
                this.GetComponent<Animator>().SetTrigger("show");
            }
        }
        if (GameObject.Find("Canvas").GetComponent<gameController>().thisPlayer == players[2])
        {
            if (winner == gamePlayUtilities.possiblePlayers.none)
            {
                loose.text += "You're third, you received 125 experience";
                loose.enabled = true;
                PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 125);
                GameObject.Find("BGmusic").GetComponent<fireBaseManager>().DataBaseInvoke(false, true, false, false);
                this.GetComponent<Animator>().SetTrigger("show");
            }
            else
            {
                loose.text += "You're fourth, you received 25 experience";
                loose.enabled = true;
                PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 25);
                GameObject.Find("BGmusic").GetComponent<fireBaseManager>().DataBaseInvoke(false, true, false, false);
                this.GetComponent<Animator>().SetTrigger("show");                
            }
        }
        // Slot 3 pays only in the winner-none case; with a real winner, fourth place is paid from
        // slot 2 above.
        if (GameObject.Find("Canvas").GetComponent<gameController>().thisPlayer == players[3])
        {
            if (winner == gamePlayUtilities.possiblePlayers.none)
            {
                loose.text += "You're fourth, you received 25 experience";
                loose.enabled = true;
                PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 25);
                GameObject.Find("BGmusic").GetComponent<fireBaseManager>().DataBaseInvoke(false, true, false, false);
                this.GetComponent<Animator>().SetTrigger("show");                
            }
        }
    }
    public void accept()
    {
        PhotonNetwork.Disconnect();      
        // Disconnects from Photon, then loads scene index 2.
        SceneManager.LoadScene(2);

    }
    public void reject()
    {
        // Hides the dialog and turns off the prompt images, the OK image and the raycaster; the
        // win and loss texts keep their state.
        this.GetComponent<Animator>().SetTrigger("hide");
        this.GetComponent<GraphicRaycaster>().enabled = false;
        quit.enabled = false;
        Yes.enabled = false;
        No.enabled = false;
        OK.enabled = false;
    }

}
