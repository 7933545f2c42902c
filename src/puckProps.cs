/*
 * Moves one game piece along a per-colour list of squares, animating it one square at a time and
 * sending it back to its start square when it is killed. move builds the path list when the piece
 * leaves a start square, advances the index and the remaining-step count, then starts the movement
 * coroutine and syncs the move through gameController. movement steps through squarMoves and hands
 * the piece to the destination square's addPuck only at the end, which is where captures are
 * resolved. A capture comes back in as move(0), which runs moveToHouse backwards down the same
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static gamePlayUtilities;

public class puckProps : MonoBehaviour
{
    public AudioClip puckMoveAudio;            //used for puck movement
    public AudioClip puckdeath;                   //used when puck is killed
    public AudioClip puckSafeHouse;             //used when puck reaches safe house
    public possiblePlayers puckColor = default;     //puck color
    /// <summary>
    /// Equals the last index of squarMoves minus puckAtsquar, e.g. 74 at index -1 of a 74-entry
    /// list, and drops by the step count on every move.
    /// </summary>
    public int tillFort;                            //how many squares left until finished

    /// <summary>
    /// Index into squarMoves; it is -1 just before leaving a start square, so a roll of n lands on
    /// index n-1.
    /// </summary>
    public int puckAtsquar;                         //where in the square list it is currently

    public List<GameObject> squarMoves = new List<GameObject>();     //list of squars it can move

    public void move(int numberOfSquars, GameObject startingSquar)
    {
        //if the number of squars is 0, so the puck should die
        if (numberOfSquars == 0)
        {
            // Sync reads squarMoves[puckAtsquar] before moveToHouse decrements it; it records the
            // start square for the owner and sends nothing, as every device resolves the capture
            // itself. The square making the capture clears its own list after this call, so this
            // branch does not call removePuck.
            GameObject.Find("Canvas").GetComponent<AudioSource>().PlayOneShot(puckdeath);
            //record the puck's return to its start square
            GameObject.Find("Canvas").GetComponent<gameController>().movmentSync(this.gameObject, squarMoves[puckAtsquar], numberOfSquars);

            StartCoroutine(moveToHouse());
        }
        else
        {
            //remove this puck from it's current standing square
            startingSquar.GetComponent<squarProps>().removePuck(this.gameObject);
            //if starting square is a start square, build the list of squares and re-calculate tillFort              
            if (startingSquar.name.Contains("Start"))
            {
                // squarMoves is rebuilt on every departure from a start square, and the index
                // restarts at -1 for the new list.
                puckAtsquar = -1;
                squarMoves.Clear();

                //if the square is negitive, move backwords
                if (numberOfSquars == -1)
                {
                    // 84 counts 73 path squares, 8 re-inserted squares, the 2 inserted at this
                    // colour's special square when it is met once, and the fort, so tillFort again
                    // equals the steps to the last index.
                    tillFort = 84;

                    for (int i = 0; i <= 8 * 9; i++)
                    {
                        if (startingSquar.GetComponent<squarProps>().special == puckColor)
                        {
                            // On this colour's special square, next and then next.next are
                            // inserted straight after the first entry, ahead of the squares
                            // gathered so far, before the walk turns onto nextSpecial.
                            squarMoves.Insert(1, startingSquar.GetComponent<squarProps>().next.GetComponent<squarProps>().next);
                            squarMoves.Insert(1, startingSquar.GetComponent<squarProps>().next);
                        }

                        startingSquar =
                                        startingSquar.GetComponent<squarProps>().special == puckColor ?
                                        startingSquar.GetComponent<squarProps>().nextSpecial
                                        : startingSquar.GetComponent<squarProps>().next;

                        // Iterations 65 to 72 each push their square to the front, so the list
                        // opens with those eight in reverse; index 0 holds the square from i = 72,
                        // where a -1 move lands.
                        if (i > (8 * 9) - 8)
                        {
                            squarMoves.Insert(0, startingSquar);
                        }

                        squarMoves.Add(startingSquar);
                    }
                }
                else
                {
                    tillFort = 74;

                    // 73 steps, turning onto nextSpecial at this colour's special square, fill
                    // indices 0 to 72; the fort added below becomes index 73, matching tillFort =
                    // 74.
                    for (int i = 0; i <= 8 * 9; i++)
                    {
                        startingSquar =
                                        startingSquar.GetComponent<squarProps>().special == puckColor ?
                                        startingSquar.GetComponent<squarProps>().nextSpecial
                                        : startingSquar.GetComponent<squarProps>().next;

                        squarMoves.Add(startingSquar);
                    }
                }

                switch (puckColor)
                {
                    case possiblePlayers.red:
                        squarMoves.Add(GameObject.Find("fortRed")); break;
                    case possiblePlayers.yellow:
                        squarMoves.Add(GameObject.Find("fortYellow")); break;
                    case possiblePlayers.blue:
                        squarMoves.Add(GameObject.Find("fortBlue")); break;
                    case possiblePlayers.green:
                        squarMoves.Add(GameObject.Find("fortGreen")); break;
                }
            }

            // Abs turns the -1 start move into a one-step move to index 0 of the list built above.
            puckAtsquar += Mathf.Abs(numberOfSquars);
            tillFort -= Mathf.Abs(numberOfSquars);

            // from is the index before the move; movement pre-increments it, so every square up to
            // to is visited.
            StartCoroutine(movement(puckAtsquar - Mathf.Abs(numberOfSquars), puckAtsquar));

            //only sync if it is this player's puck, or if there is no network
            if (GameObject.Find("Canvas").GetComponent<gameController>().thisPlayer == puckColor ||
                !GameObject.Find("Canvas").GetComponent<gameController>().networkGame)
            {
                // Only the owning device, or a local game, sends the sync, so a device replaying
                // another colour's move does not send it again.
                GameObject.Find("Canvas").GetComponent<gameController>().movmentSync(this.gameObject, squarMoves[puckAtsquar], numberOfSquars);
            }
        }
    }

    //handels the movement from square to square and plays the sounds when finished
    IEnumerator movement(int from, int to)
    {
        GameObject.Find("Canvas").GetComponent<AudioSource>().PlayOneShot(puckMoveAudio);

        // The pre-increment places the piece one square further on each call.
        GetComponent<RectTransform>().position = squarMoves[++from].GetComponent<RectTransform>().position;

        //on puck win, show animation: the fort is the last square of either path (index 73, or 83
        //after a -1 start)
        if (from == squarMoves.Count - 1)
        {
            transform.GetChild(1).gameObject.GetComponent<Image>().enabled = true;
        }

        yield return new WaitForSeconds(0.13f);

        if (from < to)
        {
            // A new coroutine is started for each square, 0.13 seconds apart, until from reaches
            // to.
            StartCoroutine(movement(from, to));
        }
        else
        {
            if (squarMoves[puckAtsquar].GetComponent<squarProps>().safeHouse)
            {
                GameObject.Find("Canvas").GetComponent<AudioSource>().PlayOneShot(puckSafeHouse);
            }

            // The piece joins the destination only after the last step, so any capture in addPuck
            // happens once the animation ends.
            squarMoves[to].GetComponent<squarProps>().addPuck(this.gameObject);
        }
    }

    //handels what happend when the puck dies, and moves it to the start point
    IEnumerator moveToHouse()
    {
        // The pre-decrement walks back one square every 0.005 seconds until index 0, retracing the
        // path.
        GetComponent<RectTransform>().position = squarMoves[--puckAtsquar].GetComponent<RectTransform>().position;

        yield return new WaitForSeconds(0.005f);

        if (puckAtsquar > 0)
        {
            StartCoroutine(moveToHouse());
        }
        else
        {
            // Emptying the list forces the next start-square departure to rebuild it.
            squarMoves.Clear();
            switch (puckColor)
            {
                case possiblePlayers.red:
                    GetComponent<RectTransform>().position = GameObject.Find("redStart").GetComponent<RectTransform>().position;
                    GameObject.Find("redStart").GetComponent<squarProps>().addPuck(this.gameObject);
                    break;
                case possiblePlayers.blue:
                    GetComponent<RectTransform>().position = GameObject.Find("blueStart").GetComponent<RectTransform>().position;
                    GameObject.Find("blueStart").GetComponent<squarProps>().addPuck(this.gameObject);
                    break;
                case possiblePlayers.yellow:
                    GetComponent<RectTransform>().position = GameObject.Find("yellowStart").GetComponent<RectTransform>().position;
                    GameObject.Find("yellowStart").GetComponent<squarProps>().addPuck(this.gameObject);
                    break;
                case possiblePlayers.green:
                    GetComponent<RectTransform>().position = GameObject.Find("greenStart").GetComponent<RectTransform>().position;
                    GameObject.Find("greenStart").GetComponent<squarProps>().addPuck(this.gameObject);
                    break;
            }

            tillFort = 84;
        }

    }

}
