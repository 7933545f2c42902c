/*
 * Runs turn order, countdowns, win checks and piece-position records for a board game played
 * either locally against a computer opponent or over Photon with two to four players. Awake picks
 * the mode from a saved preference, and Start then gives this device its color and pieces, removes
 * the unused colors, and either fills the opponent panel and starts the local countdown or calls
 * StartGame to fill the panels from room properties. The play component on the same object holds
 * the local player's pieces, which movmentSync keeps current and winningConditions inspects. A
 * turn ends through changeTurn, which stops the countdown, checks for a win and advances lastTurn;
 * over the network the master client picks the next color and broadcasts playerTurn, which
 * restarts waitForFlip only on the device that owns that color.
 */
using System.Collections;
using System.Collections.Generic;
using Photon;
using UnityEngine;
using UnityEngine.UI;
using static gamePlayUtilities;


public class gameController : Photon.MonoBehaviour
{
    /// <summary>
    /// Color played on this device; in network games it comes from the networkCount preference in
    /// Start, and in local games it is red.
    /// </summary>
    public possiblePlayers thisPlayer;
    /// <summary>
    /// In local games this selects which piece array is checked for a win and who moves next. In
    /// network games only the master client's copy is advanced, inside changeTurn.
    /// </summary>
    public possiblePlayers lastTurn = possiblePlayers.red;

    /// <summary>
    /// The computer opponent's pieces and their current squares, filled with the yellow pieces at
    /// yellowStart in Start, so yellowPucks must hold no more than four entries; movmentSync
    /// updates them and AIMover passes them to AICoordinator.
    /// </summary>
    public squarContents[] AIPucks = new squarContents[4];
    public bool networkGame;
    // puks and starting points
    public GameObject[] redPucks;
    public GameObject[] yellowPucks;
    public GameObject[] bluePucks;
    public GameObject[] greenPucks;
    public GameObject redStart;
    public GameObject yellowStart;
    public GameObject blueStart;
    public GameObject greenStart;
    public int numberofPlayer;

    /// <summary>
    /// Sprites indexed by the stored avatar number, read from room properties in StartGame and from
    /// preferences in a local Start.
    /// </summary>
    public Sprite[] possibleAvatar;

    public GameObject redTimer;
    public GameObject yellowTimer;
    public GameObject greenTimer;
    public GameObject blueTimer;

    /// <summary>
    /// Seconds already counted in the current countdown; it is reset to 0 before each new countdown
    /// so the display starts at 5.
    /// </summary>
    int flipTimer = 0;
    int connectedready;

    /// <summary>
    /// Collects the six face results of one flip so they can be sent in a single RPC; it is cleared
    /// when a new flip starts.
    /// </summary>
    List<bool> flipResults = new List<bool>();
    /// <summary>
    /// Display names for the computer opponent, one picked at random in Start.
    /// </summary>
    string[] nameDic = { "AMIR", "LAMA", "ABBEY", "JERI", "RALF", "SAM", "RENE", "SALLY", "MARK", "SHADI" };

    /// <summary>
    /// Plays the computer's turn in a local game: after one real-time second it starts the play
    /// component's flip, waits another 1.8 seconds, then hands AIPucks to AICoordinator. changeTurn
    /// starts it when the turn passes from red to yellow.
    /// </summary>
    public IEnumerator AIMover()
    {
        yield return new WaitForSecondsRealtime(1);

        StartCoroutine(GetComponent<play>().randomflip(false));

        yield return new WaitForSecondsRealtime(1.8f);

        StartCoroutine(GetComponent<play>().AICoordinator(AIPucks));

    }

    /// <summary>
    /// Returns true and shows the result when a win is found. Over the network only this device's
    /// pieces are checked and the result is sent AllBuffered; locally, lastTurn red checks
    /// play.playerpucks and names red, while any other value checks AIPucks and names yellow.
    /// </summary>
    public bool checkWinningCondition()
    {
        if (networkGame && winningConditions(GetComponent<play>().playerpucks))
        {
            photonView.RPC("winningConditionsSync", PhotonTargets.AllBuffered, thisPlayer);
            return true;
        }

        if (!networkGame)
        {
            if (winningConditions(lastTurn == possiblePlayers.red ? GetComponent<play>().playerpucks : AIPucks))
            {
                winningConditionsSync(lastTurn == possiblePlayers.red ? possiblePlayers.red : possiblePlayers.yellow);
                return true;
            }
        }

        return false;
    }

    // Use this for initialization
    void Awake()
    {
        // Awake runs before Start, so the mode is settled before Start branches on it; a missing
        // preference counts as 0, a local game.
        if (PlayerPrefs.GetInt("netWorkGame", 0) == 0)
        {
            networkGame = false;
        } else
        {
            // Turns Photon's incoming message processing back on so RPCs reach this scene.
            PhotonNetwork.isMessageQueueRunning = true;
            networkGame = true;
        }
    }

    /// <summary>
    /// Fills each colored panel from the room's player properties, mapping playerNB 1, 2, 3 and 4
    /// to red, yellow, green and blue, the same numbering Start uses. A player whose playerNB is
    /// outside 1 to 4 is not shown. The closing playerTurn(red) runs locally on every device, so
    /// each one begins on red's turn.
    /// </summary>
    public void StartGame()
    {

        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            if (PhotonNetwork.playerList[i].CustomProperties["playerNB"].ToString() == "1")
            {
                GameObject.Find("RedName").GetComponentInChildren<Text>().text = PhotonNetwork.playerList[i].CustomProperties["playerName"].ToString();
                GameObject.Find("playerRedStar").GetComponentInChildren<Text>().text = PhotonNetwork.playerList[i].CustomProperties["playerLevel"].ToString();
                showAvatar("playerRed", PhotonNetwork.playerList[i].CustomProperties["UserAvatar"]);
            }
            if (PhotonNetwork.playerList[i].CustomProperties["playerNB"].ToString() == "2")
            {
                GameObject.Find("YellowName").GetComponentInChildren<Text>().text = PhotonNetwork.playerList[i].CustomProperties["playerName"].ToString();
                GameObject.Find("playerYellowStar").GetComponentInChildren<Text>().text = PhotonNetwork.playerList[i].CustomProperties["playerLevel"].ToString();
                showAvatar("playerYellow", PhotonNetwork.playerList[i].CustomProperties["UserAvatar"]);
            }
            if (PhotonNetwork.playerList[i].CustomProperties["playerNB"].ToString() == "3")
            {
                GameObject.Find("GreenName").GetComponentInChildren<Text>().text = PhotonNetwork.playerList[i].CustomProperties["playerName"].ToString();
                GameObject.Find("playerGreenStar").GetComponentInChildren<Text>().text = PhotonNetwork.playerList[i].CustomProperties["playerLevel"].ToString();
                showAvatar("playerGreen", PhotonNetwork.playerList[i].CustomProperties["UserAvatar"]);
            }
            if (PhotonNetwork.playerList[i].CustomProperties["playerNB"].ToString() == "4")
            {
                GameObject.Find("BlueName").GetComponentInChildren<Text>().text = PhotonNetwork.playerList[i].CustomProperties["playerName"].ToString();
                GameObject.Find("playerBlueStar").GetComponentInChildren<Text>().text = PhotonNetwork.playerList[i].CustomProperties["playerLevel"].ToString();
                showAvatar("playerBlue", PhotonNetwork.playerList[i].CustomProperties["UserAvatar"]);
            }
        }
        GameObject.Find("splash").GetComponent<Animator>().SetTrigger("unsplash");
        playerTurn(possiblePlayers.red);

    }

    /// <summary>
    /// Sets the panel's avatar only when the property parses as an index inside possibleAvatar;
    /// with five sprites "3" shows sprite 3, while "7", text or null leave the panel unchanged.
    /// </summary>
    private void showAvatar(string playerImage, object avatarProperty)
    {
        int avatar;
        if (avatarProperty != null && int.TryParse(avatarProperty.ToString(), out avatar)
            && avatar >= 0 && avatar < possibleAvatar.Length)
        {
            GameObject.Find(playerImage).GetComponent<Image>().sprite = possibleAvatar[avatar];
        }
    }

    void Start()
    {

        // i walks play.playerpucks and j walks AIPucks as the pieces are paired with their start
        // squares.
        int i = 0, j = 0;

        if (networkGame)
        {

            // Maps this device's number to its color and pieces, 1 to 4 as red, yellow, green,
            // blue; any other value leaves thisPlayer and the piece array unchanged.
            switch (PlayerPrefs.GetInt("networkCount"))
            {
                case 1:

                    thisPlayer = possiblePlayers.red;

                    foreach (var puck in redPucks)
                        GetComponent<play>().playerpucks[i++] = new squarContents(puck, redStart);

                    break;

                case 2:

                    thisPlayer = possiblePlayers.yellow;

                    foreach (var puck in yellowPucks)
                        GetComponent<play>().playerpucks[i++] = new squarContents(puck, yellowStart);

                    break;

                case 3:

                    thisPlayer = possiblePlayers.green;

                    foreach (var puck in greenPucks)
                        GetComponent<play>().playerpucks[i++] = new squarContents(puck, greenStart);

                    break;

                case 4:

                    thisPlayer = possiblePlayers.blue;

                    foreach (var puck in bluePucks)
                        GetComponent<play>().playerpucks[i++] = new squarContents(puck, blueStart);

                    break;

            }

            // Removes the pieces and panels of seats no one holds: two players keep red and
            // yellow, three add green, and four keep every color. changeTurn's rotation and
            // playerTurn's highlighting follow the same seating.
            switch (PhotonNetwork.room.PlayerCount)
            {
                case 2:

                    foreach (GameObject puck in greenPucks)
                    {
                        Destroy(puck);
                    }
                    Destroy(GameObject.Find("playerGreen"));
                    Destroy(GameObject.Find("playerGreenStar"));
                    Destroy(GameObject.Find("GreenName"));

                    foreach (GameObject puck in bluePucks)
                    {
                        Destroy(puck);
                    }

                    Destroy(GameObject.Find("playerBlue"));
                    Destroy(GameObject.Find("playerBlueStar"));
                    Destroy(GameObject.Find("BlueName"));
                    break;

                case 3:

                    foreach (GameObject puck in bluePucks)
                    {
                        Destroy(puck);
                    }

                    Destroy(GameObject.Find("playerBlue"));
                    Destroy(GameObject.Find("playerBlueStar"));
                    Destroy(GameObject.Find("BlueName"));

                    break;


            }

            StartGame();

        }
        else
        {

            SetTimerPosition(thisPlayer);

            // set the UI data dynamiclly
            GameObject.Find("playerRed").GetComponent<Image>().sprite

                = possibleAvatar[PlayerPrefs.GetInt("UserAvatar")];

            GameObject.Find("RedName").GetComponentInChildren<Text>().text
                = PlayerPrefs.GetString("UserName");
            GameObject.Find("splash").GetComponent<Animator>().SetTrigger("unsplash");

            // calculate the star rating for the player
            int r = 0;

            // Counts how many doublings of 1000 the level reaches; level 500 gives 0, 1500 gives
            // 1, and 5000 passes 1000, 2000 and 4000 but not 8000, giving 3.
            for (; PlayerPrefs.GetInt("level") >= (Mathf.Pow(2, r) * 1000); r++) ;

            GameObject.Find("playerRedStar").GetComponentInChildren<Text>().text = r.ToString();

            // to highlight the timer
            GameObject.Find("playerRed").transform.GetChild(0).gameObject.SetActive(true);

            thisPlayer = possiblePlayers.red;

            foreach (var puck in redPucks)
                GetComponent<play>().playerpucks[i++] = new squarContents(puck, redStart);

            // Random.Range with integers excludes its upper bound, so every index into nameDic is
            // valid.
            GameObject.Find("YellowName").GetComponentInChildren<Text>().text = nameDic[Random.Range(0, nameDic.Length)];
            GameObject.Find("playerYellowStar").GetComponentInChildren<Text>().text = "0";
            GameObject.Find("playerYellow").GetComponent<Image>().sprite
                = possibleAvatar[Random.Range(0, possibleAvatar.Length)];

            foreach (var puck in yellowPucks)
                AIPucks[j++] = new squarContents(puck, yellowStart);

            foreach (GameObject puck in bluePucks)
            {
                Destroy(puck);
            }

            Destroy(GameObject.Find("BlueName"));
            Destroy(GameObject.Find("playerBlue"));
            Destroy(GameObject.Find("playerBlueStar"));

            foreach (GameObject puck in greenPucks)
            {
                Destroy(puck);
            }

            Destroy(GameObject.Find("GreenName"));
            Destroy(GameObject.Find("playerGreen"));
            Destroy(GameObject.Find("playerGreenStar"));

            // The human, red, moves first; lastTurn already starts as red, so the first changeTurn
            // hands play to the computer.
            flipTimer = 0;
            StartCoroutine("waitForFlip");

        }
        // set default music level
        GameObject.Find("BGmusic").GetComponent<AudioSource>().volume = 0;
        // Music starts muted on every scene load, and the slider is set to match.
        GameObject.Find("musicSlider").GetComponent<Slider>().value = 0;

    }

    /// <summary>
    /// Opens the shared dialog in its true mode with no winner, whereas winningConditionsSync uses
    /// the false mode.
    /// </summary>
    public void back()
    {
        GameObject.Find("dialog").GetComponent<Dialog>().showDialog(true, possiblePlayers.none);
    }

    /// <summary>
    /// Runs one tick of the five-second countdown and schedules the next by starting itself again
    /// by name, so StopCoroutine("waitForFlip") cancels the pending tick. Runs with flipTimer 0 to
    /// 4 display 5, 4, 3, 2, 1; after the fifth wait flipTimer is 5, so 0 is shown and a flip is
    /// forced if the player has not flipped yet.
    /// </summary>
    public IEnumerator waitForFlip()
    {

        // The win check happens only on the first tick, at the start of each countdown.
        if (flipTimer < 1)
        {
            if (networkGame && winningConditions(GetComponent<play>().playerpucks))
            {
                photonView.RPC("winningConditionsSync", PhotonTargets.AllBuffered, thisPlayer);
            }
            else if (!networkGame)
            {
                if (winningConditions(lastTurn == possiblePlayers.red ? GetComponent<play>().playerpucks : AIPucks))
                {
                    winningConditionsSync(lastTurn == possiblePlayers.red ? possiblePlayers.red : possiblePlayers.yellow);
                }
            }

        }

        int leftTime = 5;

        // Shows the value first and then increments, so the first tick displays 5.
        syncTimer(leftTime - flipTimer++);

        GameObject.Find("flip").GetComponent<Button>().interactable = true;

        yield return new WaitForSecondsRealtime(1);

        if (flipTimer >= leftTime)
        {

            syncTimer(leftTime - flipTimer);

            // A flip already made during the countdown is not repeated.
            if (!(GetComponent<play>().flipped))
            {
                GetComponent<play>().flip_play();
            }

            flipTimer = 0;

        }
        else
        {
            StartCoroutine("waitForFlip");
        }

    }

    /// <summary>
    /// Cancels the running countdown and resets its count so the next countdown starts from 5.
    /// </summary>
    public void stopWaitingforFlip()
    {

        flipTimer = 0;
        StopCoroutine("waitForFlip");

    }

    /// <summary>
    /// Over the network, setTimer goes to every device including this one, so all screens show the
    /// active player's countdown; locally it is applied directly.
    /// </summary>
    public void syncTimer(int leftSeconds)
    {
        if (networkGame)
        {
            photonView.RPC("setTimer", PhotonTargets.All, leftSeconds);
        }
        else
        {
            setTimer(leftSeconds);
        }
    }

    /// <summary>
    /// Shows or hides the first child of a color's panel; none has no case and does nothing. The
    /// green and blue panels may already be destroyed, which is why playerTurn checks the player
    /// count first.
    /// </summary>
    void highlightPlayer(possiblePlayers color, bool highligh)
    {

        switch (color)
        {
            case possiblePlayers.red:
                GameObject.Find("playerRed").transform.GetChild(0).gameObject.SetActive(highligh);

                break;

            case possiblePlayers.blue:
                GameObject.Find("playerBlue").transform.GetChild(0).gameObject.SetActive(highligh);

                break;

            case possiblePlayers.yellow:

                GameObject.Find("playerYellow").transform.GetChild(0).gameObject.SetActive(highligh);
                break;

            case possiblePlayers.green:
                GameObject.Find("playerGreen").transform.GetChild(0).gameObject.SetActive(highligh);

                break;

        }

    }

    /// <summary>
    /// Hides the midTimer text and moves it onto the anchor of the given color; with none it is
    /// only hidden.
    /// </summary>
    private void SetTimerPosition(possiblePlayers color)
    {
        GameObject.Find("midTimer").GetComponent<Text>().enabled = false;

        switch (color)
        {
            case possiblePlayers.red:

                GameObject.Find("midTimer").GetComponent<RectTransform>().position
                    = GameObject.Find("TimerRed").GetComponent<RectTransform>().position;
                break;

            case possiblePlayers.blue:

                GameObject.Find("midTimer").GetComponent<RectTransform>().position
                    = GameObject.Find("TimerBlue").GetComponent<RectTransform>().position;
                break;

            case possiblePlayers.yellow:

                GameObject.Find("midTimer").GetComponent<RectTransform>().position
                    = GameObject.Find("TimerYellow").GetComponent<RectTransform>().position;
                break;

            case possiblePlayers.green:

                GameObject.Find("midTimer").GetComponent<RectTransform>().position
                    = GameObject.Find("TimerGreen").GetComponent<RectTransform>().position;
                break;
        }

    }

    /// <summary>
    /// Also a Photon RPC, because a non-master device forwards the call to the master. Stopping the
    /// countdown first keeps a pending tick from forcing a flip after the turn has ended.
    /// </summary>
    [PunRPC]
    public void changeTurn()
    {
        flipTimer = 0;

        StopCoroutine("waitForFlip");

        if (networkGame && winningConditions(GetComponent<play>().playerpucks))
        {
            photonView.RPC("winningConditionsSync", PhotonTargets.AllBuffered, thisPlayer);
        }
        else if (!networkGame)
        {
            if (winningConditions(lastTurn == possiblePlayers.red ? GetComponent<play>().playerpucks : AIPucks))
            {
                winningConditionsSync(lastTurn == possiblePlayers.red ? possiblePlayers.red : possiblePlayers.yellow);
            }

            else
            {
                // Local play alternates red and yellow: red's end starts AIMover, and yellow's end
                // moves the timer back to red and restarts the human's countdown.
                switch (lastTurn)
                {
                    case possiblePlayers.red:

                        this.highlightPlayer(possiblePlayers.red, false);
                        lastTurn = possiblePlayers.yellow;
                        this.highlightPlayer(possiblePlayers.yellow, true);
                        StartCoroutine("AIMover");
                        break;

                    case possiblePlayers.yellow:

                        highlightPlayer(possiblePlayers.yellow, false);
                        lastTurn = possiblePlayers.red;
                        SetTimerPosition(lastTurn);
                        this.highlightPlayer(possiblePlayers.red, true);
                        flipTimer = 0;
                        StartCoroutine("waitForFlip");

                        break;

                    default:

                        break;

                }
            }
        }
        else
        {
            // The master decides the order. With 2 players it is red, yellow; with 3 it is red,
            // yellow, green; with 4 it is red, blue, yellow, green, then back to red.
            if (PhotonNetwork.isMasterClient)
            {
                if (lastTurn == possiblePlayers.red)
                {


                    if (PhotonNetwork.room.PlayerCount == 4)
                    {
                        lastTurn = possiblePlayers.blue;
                    }

                    else
                    {
                        lastTurn = possiblePlayers.yellow;
                    }



                }
                else if (lastTurn == possiblePlayers.yellow)
                {

                    if (PhotonNetwork.room.PlayerCount == 2)
                    {
                        lastTurn = possiblePlayers.red;
                    }

                    else
                    {
                        lastTurn = possiblePlayers.green;
                    }


                }
                else if (lastTurn == possiblePlayers.green)
                {
                    lastTurn = possiblePlayers.red;
                }

                else if (lastTurn == possiblePlayers.blue)
                {
                    lastTurn = possiblePlayers.yellow;
                }

                // Buffered so a device that joins later replays the turn changes; every device,
                // this one included, runs playerTurn.
                photonView.RPC("playerTurn", PhotonTargets.AllBuffered, lastTurn);

            }
            else
            {
                // Other devices forward the turn change, so the rotation runs only on the master.
                photonView.RPC("changeTurn", PhotonTargets.MasterClient);
            }

        }


    }

    /// <summary>
    /// True when every piece's square name contains "fort". With four pieces and three on such
    /// squares, the count stops at 1 and the result is false; an empty array gives true. Every
    /// entry needs a square assigned.
    /// </summary>
    bool winningConditions(squarContents[] pucks)
    {

        int winingNumber = pucks.Length;

        for (int i = 0; i < pucks.Length; i++)
        {
            if (pucks[i].squar.name.Contains("fort"))
                winingNumber--;
        }

        if (winingNumber == 0)
            return true;
        else
            return false;

    }

    /// <summary>
    /// Looks the start square up by its scene object name; none returns null.
    /// </summary>
    private GameObject startingSquar(possiblePlayers puckColor)
    {
        switch (puckColor)
        {

            case possiblePlayers.red:
                return GameObject.Find("redStart");
            case possiblePlayers.yellow:
                return GameObject.Find("yellowStart");
            case possiblePlayers.blue:
                return GameObject.Find("blueStart");
            case possiblePlayers.green:
                return GameObject.Find("greenStart");
            default:
                return null;
        }

    }

    /// <summary>
    /// Records the square a piece ended on, where 0 squares means the piece went back to its start.
    /// Pieces are matched by GameObject name, so names must be unique. The loop length comes from
    /// this object's play component, but its entries come from the object named Canvas, so this
    /// controller must sit on that object.
    /// </summary>
    public void movmentSync(GameObject puck, GameObject Squar, int numbersquars)
    {
        if (!networkGame)
        {
            // In a local game the pieces of thisPlayer's color live in play.playerpucks, and every
            // other piece lives in AIPucks.
            if (puck.GetComponent<puckProps>().puckColor == thisPlayer)
            {
                for (int i = 0; i < GetComponent<play>().playerpucks.Length; i++)
                {
                    if (GameObject.Find("Canvas").GetComponent<play>().playerpucks[i].puck.name == puck.name)
                    {
                        GameObject.Find("Canvas").GetComponent<play>().playerpucks[i].squar =
                            (numbersquars == 0) ? GameObject.Find("redStart") : Squar;
                    }
                }
            }
            else
            {
                for (int i = 0; i < AIPucks.Length; i++)
                {
                    if (AIPucks[i].puck.name == puck.name)
                    {
                        AIPucks[i].squar = (numbersquars == 0) ? GameObject.Find("yellowStart") : Squar;
                    }
                }

            }
        }
        else
        {


            for (int i = 0; i < GetComponent<play>().playerpucks.Length; i++)
            {
                if (GameObject.Find("Canvas").GetComponent<play>().playerpucks[i].puck.name == puck.name)
                {
                    // Over the network the start square depends on the piece's own color.
                    GameObject.Find("Canvas").GetComponent<play>().playerpucks[i].squar =
                        (numbersquars == 0) ? startingSquar(puck.GetComponent<puckProps>().puckColor) : Squar;
                }
            }

            // A capture (0) is not sent: every device replays the capturing move and sends the
            // piece home itself, and a second move(0) ran it home twice.
            if (numbersquars != 0)
                photonView.RPC("Networkmove", PhotonTargets.OthersBuffered, puck.name, numbersquars);
        }
    }

    /// <summary>
    /// Sends flip results to the other devices in network games and does nothing locally. A call
    /// with flip true starts a flip: it clears the list and sends placeholder faces. Each call with
    /// flip false adds one face, and the sixth sends all six together; further calls before the
    /// next clear send nothing.
    /// </summary>
    public void seaShellSide(bool flip, bool open)
    {

        if (networkGame)
        {
            if (flip)
            {
                flipResults.Clear();
                photonView.RPC("seaShellFlip", PhotonTargets.OthersBuffered, flip, false, false, false, false, false, false);
            }
            else
            {
                flipResults.Add(open);
                if (flipResults.Count == 6)
                {
                    photonView.RPC("seaShellFlip", PhotonTargets.OthersBuffered, flip, flipResults[0], flipResults[1], flipResults[2], flipResults[3], flipResults[4], flipResults[5]);
                }

            }
        }
    }


    /// <summary>
    /// Receiving end of seaShellSide: packs the six faces into an array, in order, for
    /// play.netWorkFlip.
    /// </summary>
    [PunRPC]
    public void seaShellFlip(bool flip, bool faceone, bool facetwo, bool facethree, bool facefour, bool facefive, bool facesix)
    {

        GetComponent<play>().netWorkFlip(flip, new bool[] { faceone, facetwo, facethree, facefour, facefive, facesix });
    }

    /// <summary>
    /// Runs on every device. Only the device that owns playerColor starts its countdown, but all of
    /// them move the timer and highlight only the active color. Green and blue are touched only
    /// when the room has enough players for their panels to exist.
    /// </summary>
    [PunRPC]
    public void playerTurn(possiblePlayers playerColor)
    {
        if (playerColor == thisPlayer)
        {
            flipTimer = 0;
            StartCoroutine("waitForFlip");

        }

        SetTimerPosition(playerColor);

        highlightPlayer(possiblePlayers.red, playerColor == possiblePlayers.red ? true : false);
        highlightPlayer(possiblePlayers.yellow, playerColor == possiblePlayers.yellow ? true : false);
        if (PhotonNetwork.room.PlayerCount >= 3)
            highlightPlayer(possiblePlayers.green, playerColor == possiblePlayers.green ? true : false);
        if (PhotonNetwork.room.PlayerCount == 4)
            highlightPlayer(possiblePlayers.blue, playerColor == possiblePlayers.blue ? true : false);


    }

    /// <summary>
    /// Replays another device's move. A piece with no recorded squares starts from its color's
    /// start square; otherwise it starts from squarMoves at puckAtsquar. The piece is found by
    /// name, so the scenes on all devices must name pieces the same way.
    /// </summary>
    [PunRPC]
    public void Networkmove(string movingPuck, int NumberOfSquars)
    {

        GameObject currentSquar;

        if (GameObject.Find(movingPuck).GetComponent<puckProps>().squarMoves.Count == 0)
        {
            currentSquar = startingSquar(GameObject.Find(movingPuck).GetComponent<puckProps>().puckColor);
        }
        else
        {
            currentSquar = GameObject.Find(movingPuck).GetComponent<puckProps>().squarMoves[GameObject.Find(movingPuck).GetComponent<puckProps>().puckAtsquar];
        }

        GameObject.Find(movingPuck).GetComponent<puckProps>().move(NumberOfSquars, currentSquar);

    }

    /// <summary>
    /// Shows the result dialog for the given winner; none is used when a player has left.
    /// </summary>
    [PunRPC]
    public void winningConditionsSync(possiblePlayers winner)
    {
        // Once a result is shown, Update no longer checks for players leaving.
        enabled = false;
        GameObject.Find("dialog").GetComponent<Dialog>().showDialog(false, winner);
    }

    /// <summary>
    /// Target of syncTimer; hands the seconds left to play.timerSet.
    /// </summary>
    [PunRPC]
    public void setTimer(int SecondsLeft)

    {
        GetComponent<play>().timerSet(false, SecondsLeft);
    }

    /// <summary>
    /// Plays the show animation on the settings canvas assigned below.
    /// </summary>
    public void showSettings()
    {
        settings.gameObject.GetComponent<Animator>().SetTrigger("show");
    }

    // Update is called once per frame
    void Update()
    {
        // In network games, a ping above 3000 ms leaves the room and loads scene 2. The game also
        // needs a full room: any player count below MaxPlayers is treated as a departure.
        if (networkGame)
        {
            if (PhotonNetwork.GetPing() > 3000)
            {
                PhotonNetwork.LeaveRoom();
                UnityEngine.SceneManagement.SceneManager.LoadScene(2);
            }
            if (PhotonNetwork.playerList.Length < PhotonNetwork.room.MaxPlayers)
            {
                // Every device still in the room sees the departure itself and shows its own
                // network-error result; sent to the others, it reached nobody in a two-player
                // room and was sent again every frame.
                winningConditionsSync(possiblePlayers.none);
            }

        }


    }

    /// <summary>
    /// Canvas whose Animator showSettings triggers; assigned in the inspector.
    /// </summary>
    public Canvas settings;
}
