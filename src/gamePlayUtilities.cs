using System;
using UnityEngine;
using UnityEngine.UI;

public class gamePlayUtilities
{

    public enum possiblePlayers { none, red, blue, green, yellow }
    [Serializable]    // To make these objects available to Unity inspector
    public class squarContents
    {
        public GameObject squar;
        public GameObject puck;

        // Constructor to make it easy to create new instances from already existing variables
        public squarContents(GameObject _puck, GameObject _squar)  // Constructor
        {
            this.puck = _puck;
            this.squar = _squar;
        }
    }
}
