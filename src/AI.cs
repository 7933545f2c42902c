/*
 * Chooses which of the current player's pieces an automated player moves for a roll of moveNB, by
 * scoring each candidate and moving the highest-scoring one. AIMove scores every entry and calls
 * planningMove to predict the square a piece would land on. It can then move the chosen piece
 * through puckProps.move and hand the turn to gameController. planningMove changes no state; a
 * result equal to the piece's current square means the piece has nowhere to go.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI : MonoBehaviour {

    /// <summary>
    /// Scores run from 0, meaning no move, to 10, meaning the piece exactly reaches the fort; the
    /// returned value is the best score found.
    /// </summary>
    public int AIMove(gamePlayUtilities.squarContents[] movePucks, int moveNB,bool act,bool changeTurn)
    {
        int[] scors = new int[movePucks.Length];
        for (int i = 0; i < movePucks.Length; i++)
        {            

            // A piece already in the fort scores 0. A piece at the start scores 4 only on a roll
            // of magnitude 1, and a roll of 0 leaves its default 0.
            if (movePucks[i].squar.name.Contains("fort"))
            {
                scors[i] = 0;
            }
            else if (movePucks[i].squar.name.Contains("Start"))
            {
                if (Mathf.Abs(moveNB) == 1)
                {
                    scors[i] = 4;


                }
                else if (moveNB != 0)
                {
                    scors[i] = 0;
                }
            }
            else
            {
                // Each later check overwrites the earlier ones, so the last rule that matches
                // wins. Example: tillFort 5 with a roll of 5 scores 9, then 10. It drops to 8 if
                // the landing square is a safe house, and to 0 if another colour holds that safe
                // house, because planningMove then returns the current square.
                if (Mathf.Abs(moveNB) > 1)
                {
                    scors[i] = 2;
                }
                if (movePucks[i].squar.GetComponent<squarProps>().safeHouse)
                {
                    scors[i] = 1;
                }
                if (movePucks[i].puck.GetComponent<puckProps>().tillFort - Mathf.Abs(moveNB) <= 7)
                {
                    scors[i] = 9;
                }
                if (movePucks[i].puck.GetComponent<puckProps>().tillFort - Mathf.Abs(moveNB) == 0)
                {
                    scors[i] = 10;
                }
                // moveOut is false here, so planningMove applies only the board-path rules and
                // never the leave-start rules.
                if (planningMove(movePucks[i], Mathf.Abs(moveNB),false).GetComponent<squarProps>().safeHouse)
                {
                    scors[i] = 8;
                }
                // Example: tillFort 3 with a roll of 6 first scores 9, since 3 - 6 <= 7. This
                // check then resets it to 0 because the roll overshoots the fort.
                if (Mathf.Abs(moveNB) > movePucks[i].puck.GetComponent<puckProps>().tillFort)
                {
                    scors[i] = 0;
                }
                if (planningMove(movePucks[i], moveNB, false) == movePucks[i].squar)
                {
                    scors[i] = 0;
                }



            }

        }

        // The strict comparison keeps the earliest index on ties, and keeps index 0 when every
        // score is 0. The array must hold at least one entry for scors[0] to exist.
        int bestPuckId = 0;
        for (int i = 0; i < movePucks.Length; i++)
        {
            if (scors[i] > scors[bestPuckId])
                bestPuckId = i;
        }
        if (act)
        {

            // A best score of 0 means no piece can move, so nothing moves and the turn passes at
            // once.
            if (scors[bestPuckId] == 0)
            {
                if (changeTurn)
                {
                    this.GetComponent<gameController>().changeTurn();
                }

            }
            else
            {
                movePucks[bestPuckId].puck.GetComponent<puckProps>().move(moveNB, movePucks[bestPuckId].squar);
                if (changeTurn)
                {
                    // The delay grows by 0.131 s per step of the roll, so a roll of 6 waits 0.786
                    // s before the turn changes.
                    StartCoroutine(changeTurnAfterMove(moveNB * 0.131f));
                }

            }
        }
        // Returning the score lets a caller pass act as false to learn whether any move exists
        // without moving anything.
        return scors[bestPuckId];
            

    }
    public IEnumerator changeTurnAfterMove(float lenght)
    {
        yield return new WaitForSeconds(lenght);
        this.GetComponent<gameController>().changeTurn();

    }
    /// <summary>
    /// A fort piece stays where it is. A start piece leaves only when moveOut is set. A board piece
    /// advances along its own squarMoves path.
    /// </summary>
    public GameObject planningMove(gamePlayUtilities.squarContents puck, int numberOfMoves, bool moveOut)
    {
        GameObject resoultSquar = puck.squar;
        if (puck.squar.name.Contains("fort"))
        {
            resoultSquar = puck.squar;
        }
        else if (moveOut && puck.squar.name.Contains("Start"))
        {
            if (numberOfMoves < 0)//out of bounders
            {
                // A negative count walks 73 squares, as i runs from 0 to 72. It takes nextSpecial
                // wherever the square's special matches the piece's colour, and next elsewhere. A
                // count of 2 steps one square; any other count keeps the piece at the start.
                for (int i = 0; i <= 72; i++)
                {
                    resoultSquar = resoultSquar.GetComponent<squarProps>().special == puck.puck.GetComponent<puckProps>().puckColor ? resoultSquar.GetComponent<squarProps>().nextSpecial : resoultSquar.GetComponent<squarProps>().next;
                }
            }
            else if (numberOfMoves == 2)
            {
                resoultSquar = resoultSquar.GetComponent<squarProps>().next; 
            }

        }
        else if (!puck.squar.name.Contains("Start") && Mathf.Abs(numberOfMoves) > 0)
        {
            
           
            // The target is squarMoves[puckAtsquar + |n|]. A roll larger than tillFort keeps the
            // piece where it is.
            if (Mathf.Abs(numberOfMoves) <= puck.puck.GetComponent<puckProps>().tillFort)
            {
                // A safe house can be entered only when it is empty or its first piece has the
                // moving piece's colour; otherwise the piece stays put.
                if (puck.puck.GetComponent<puckProps>().squarMoves[puck.puck.GetComponent<puckProps>().puckAtsquar + Mathf.Abs(numberOfMoves)].GetComponent<squarProps>().safeHouse)
                {
                    //if( safe have puck or puck of the same player
                    if (puck.puck.GetComponent<puckProps>().squarMoves[puck.puck.GetComponent<puckProps>().puckAtsquar + Mathf.Abs(numberOfMoves)].GetComponent<squarProps>().pucks.Count==0||puck.puck.GetComponent<puckProps>().squarMoves[puck.puck.GetComponent<puckProps>().puckAtsquar + Mathf.Abs(numberOfMoves)].GetComponent<squarProps>().pucks[0].GetComponent<puckProps>().puckColor==puck.puck.GetComponent<puckProps>().puckColor)
                        resoultSquar = puck.puck.GetComponent<puckProps>().squarMoves[puck.puck.GetComponent<puckProps>().puckAtsquar + Mathf.Abs(numberOfMoves)];
                    else
                        resoultSquar = puck.squar;
                }
                else
                {
                    resoultSquar = puck.puck.GetComponent<puckProps>().squarMoves[puck.puck.GetComponent<puckProps>().puckAtsquar + Mathf.Abs(numberOfMoves)];
                }
            }
            else
            {
                resoultSquar = puck.squar;
            }


        }
        return resoultSquar;
       
    }
}
