/*
 * Holds one board square's links and the pieces standing on it, and resolves what happens when a
 * piece lands there. A piece calls addPuck once its movement ends; a later arrival either sends
 * every piece of another colour home with move(0) or joins them, and then the pieces are spread
 * out. next and nextSpecial are the links that pieces follow to build their path lists, with
 * special choosing which colour takes nextSpecial.
 */
using System.Collections.Generic;
using UnityEngine;
using static gamePlayUtilities;

public class squarProps : MonoBehaviour
{
    public possiblePlayers special = default;
    public bool safeHouse;
    public GameObject next;
    public GameObject nextSpecial;

    public List<GameObject> pucks;

    //add a puck to a square and deal with collisions by calling multi pucks.
    public void addPuck(GameObject puck)
    {
        if (pucks.Count < 1)
        {
            pucks.Add(puck);
        }
        else
        {
            multiPucks(puck);
        }
    }
    //handel colloisions  by either killing current pucks, or re-arranging the pucks and adding a new one.
    void multiPucks(GameObject puck)
    {
        //if not safe house, and the colors are diffrent, kill the current pucks
        if (!safeHouse && puck.GetComponent<puckProps>().puckColor != pucks[0].GetComponent<puckProps>().puckColor)
        {
            // Each piece is looked up again by name, so piece names must be unique; move(0) leaves
            // the list alone, which is why it is cleared afterwards.
            foreach (var p in pucks)
            {
                GameObject.Find(p.name).GetComponent<puckProps>().move(0, this.gameObject);
            }
            pucks.Clear();
        }

        //add puck to list of pucks and arrange the pucks
        pucks.Add(puck);
        if (pucks.Count > 1)
        {
            ArrangePucks();
        }
    }
    //re-arange all the pucks in the square in a straight line
    void ArrangePucks()
    {
        float squareSpan = 0.15f;                                                     //the diffrence betwake the position of the pucks in the line
        bool X;                                                                     //are the squares width longer than the height, or the reverse

        //check which is longer, and save it
        if (GetComponent<RectTransform>().rect.width > GetComponent<RectTransform>().rect.height)
        {
            X = true;
        }
        else
        {
            X = false;
        }


        // Integer division gives offsets of 0, -1, +1, -2, +2 spans for i = 0 to 4; for example, i
        // = 3 gives -(4)/2 = -2, or -0.3 along the longer side.
        for (int i = 0; i < pucks.Count; i++)
        {
            //start at the middle of the square, then shift alternately to each side by the distance between each puck         
            pucks[i].GetComponent<RectTransform>().position = new Vector3(

                //shift along the width
                GetComponent<RectTransform>().position.x + ((i % 2 == 0 ? i / 2 : (-(i + 1) / 2)) * (X ? +squareSpan : 0))

                //shift along the height
                , GetComponent<RectTransform>().position.y + ((i % 2 == 0 ? i / 2 : (-(i + 1) / 2)) * (!X ? +squareSpan : 0))

                , GetComponent<RectTransform>().position.z

                 );
        }
    }

    //find and remove the puck
    public bool removePuck(GameObject puck)
    {
        for (int i = 0; i < pucks.Count; i++)
        {
            if (pucks[i] == puck)
            {
                pucks.RemoveAt(i);
                ArrangePucks();
                return true;
            }
        }

        // Returns false when the piece is not on this square; when it was, the pieces left are
        // spread out again.
        return false;
    }

    //if it's a starting square, re-arange it's pucks
    void Start()
    {
        if (name.Contains("Start"))
        {
            ArrangePucks();
        }
    }

}
