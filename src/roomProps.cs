/*
 * Holds the coin stake a room button charges, read by roomPressed.
 */
using UnityEngine;

public class roomProps : MonoBehaviour {
	public int roomCoins;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
