/*
 * Lets the player pick an unlocked stake room and a player count, then joins or creates a Photon
 * room tagged with that stake. Start unlocks rooms by the saved coin balance, roomPressed records
 * the selection and its stake, and Play matchmakes. OnJoinedRoom publishes player properties and
 * starts a polling coroutine that, once the room is full, deducts the stake and loads the match
 * scene. ChoosenRoom, coinsToUse and roomPlayers carry state between these steps, so a room must
 * be pressed before Play does anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class ChooseRoom : MonoBehaviour {
	public GameObject[] allRooms;
	public Sprite unchosen, chosen;
	public Text coinCount;
	public Canvas settings;


	public int coins;
	private int coinsToUse;
	private GameObject ChoosenRoom;
	/// <summary>
	/// Stays two until NumberofPlayers sets another count.
	/// </summary>
	private int roomPlayers = 2;

	public void roomPressed(GameObject pressedGO)
	{
		// Selection is frozen once this client is inside a room.
		if (!PhotonNetwork.inRoom)
		{
			// Set even when the press deselects, so coinsToUse always holds the stake of the last
			// room pressed.
			coinsToUse = pressedGO.GetComponent<roomProps>().roomCoins;
			// Pressing the selected room again clears the selection; pressing another selects it.
			if (pressedGO != ChoosenRoom)
			{
				ChoosenRoom = pressedGO;
				ChoosenRoom.transform.FindChild("check").GetComponent<Image>().sprite = chosen;
			}
			else
			{
				ChoosenRoom = null;
			}
			// Resets every other check sprite, so at most one room shows as chosen.
			foreach (GameObject go in allRooms)
			{
				if (go != ChoosenRoom)
					go.transform.FindChild("check").GetComponent<Image>().sprite = unchosen;
			}
		}
	}

	public void showSettings()
	{
		settings.gameObject.GetComponent<Animator>().SetTrigger("show");
	}

	public void NumberofPlayers(int numberOfplayers)
	{
		roomPlayers = numberOfplayers;
	}

	public void Play()
	{
		if (ChoosenRoom!= null)
		{
			// Disables the player-count toggles, found by the names "2", "3" and "4", so the count
			// cannot change once matchmaking starts.
			for (int i=2; i<=4; i++)
			{
				GameObject.Find(i.ToString()).GetComponent<Toggle>().interactable = false;
			}

			// With no rooms listed, matching is skipped and a room is created directly.
			if (PhotonNetwork.countOfRooms == 0)
			{
				// Listing "coins" for the lobby lets other clients' JoinRandomRoom filter on this
				// stake.
				RoomOptions opt = new RoomOptions() { MaxPlayers = (byte)roomPlayers, PlayerTtl = 2500, IsVisible = true, IsOpen = true, CustomRoomPropertiesForLobby = new string[] { "coins" } };
				Hashtable _customProp = new Hashtable();
				_customProp.Add("coins", coinsToUse);
				opt.CustomRoomProperties = _customProp;

				PhotonNetwork.CreateRoom(null, opt, null);
                
                ChoosenRoom.transform.FindChild("room").GetComponent<Text>().text = "creating Room";
            }
			else
			{
                Hashtable expectedCustomRoomProperties = new Hashtable();
				expectedCustomRoomProperties.Add("coins", coinsToUse);

				// Filters on both stake and max player count. This call returns false only when the
				// request cannot be sent; one that finds no room comes back in OnPhotonRandomJoinFailed.
				if (!PhotonNetwork.JoinRandomRoom(expectedCustomRoomProperties, (byte)roomPlayers))
				{
                    RoomOptions opt = new RoomOptions() { MaxPlayers = (byte)roomPlayers, PlayerTtl = 2500, IsVisible = true, IsOpen = true, CustomRoomPropertiesForLobby = new string[] { "coins" } };
					Hashtable _customProp = new Hashtable();
					_customProp.Add("coins", coinsToUse);
					opt.CustomRoomProperties = _customProp;
                    
					PhotonNetwork.CreateRoom(null, opt, null);
                    
                    ChoosenRoom.transform.FindChild("room").GetComponent<Text>().text = "creating Room";
				}
			}
		}
	}
	// No open room matched the stake and player count, so one is created as above.
	private void OnPhotonRandomJoinFailed()
	{
		RoomOptions opt = new RoomOptions() { MaxPlayers = (byte)roomPlayers, PlayerTtl = 2500, IsVisible = true, IsOpen = true, CustomRoomPropertiesForLobby = new string[] { "coins" } };
		Hashtable _customProp = new Hashtable();
		_customProp.Add("coins", coinsToUse);
		opt.CustomRoomProperties = _customProp;

		PhotonNetwork.CreateRoom(null, opt, null);

		ChoosenRoom.transform.FindChild("room").GetComponent<Text>().text = "creating Room";
	}
	private void OnJoinedRoom()
	{
		GameObject.Find("Connected").GetComponent<Text>().enabled = true;
        PlayerPrefs.SetInt("networkCount", PhotonNetwork.room.PlayerCount);


        Hashtable _customProp = new Hashtable();
        // PlayerCount at join time, e.g. the second player to enter gets 2.
        _customProp.Add("playerNB", PhotonNetwork.room.PlayerCount);
        _customProp.Add("playerName", PlayerPrefs.GetString("UserName"));

        // Counts doublings: level is the smallest n with the saved value below 2^n*1000, e.g. 999
        // gives 0, 1000 gives 1, 5000 gives 3.
        int level = 0;
        while (PlayerPrefs.GetInt("level") >= Mathf.Pow(2, level) * 1000)
        {
            level++;
        }


        _customProp.Add("playerLevel", level);
        _customProp.Add("UserAvatar", PlayerPrefs.GetInt("UserAvatar"));
        PhotonNetwork.player.SetCustomProperties(_customProp, null, false);
        
        	StartCoroutine("waitingForPlayers");
    }


	IEnumerator waitingForPlayers()
	{
		ChoosenRoom.transform.FindChild("room").GetComponent<Text>().text = "waiting for player " + PhotonNetwork.room.PlayerCount + "/" + roomPlayers;
		// Polls every 0.8 seconds of real time, so timeScale does not slow it.
		yield return new WaitForSecondsRealtime(0.8f);
		// Compares against the local roomPlayers, which the join filter and create options both
		// tie to the room's MaxPlayers.
		if (PhotonNetwork.room.PlayerCount == roomPlayers)
		{
            
            // The stake leaves the saved balance only once the room fills; leaving earlier costs
            // nothing.
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") - coinsToUse);
            GameObject.Find("BGmusic").GetComponent<fireBaseManager>().DataBaseInvoke(false, false, true, false);           
            // Saved so the match scene knows the stake.
            PlayerPrefs.SetInt("coinsInRoom",coinsToUse);
            GameObject.Find("splash").GetComponent<Animator>().SetTrigger("resplash");
			// The pause lets the splash animation play before scene 4 loads.
			yield return new WaitForSecondsRealtime(1);
			SceneManager.LoadScene(4);
		}
		else
		{
			// Each poll starts a fresh coroutine rather than looping.
			StartCoroutine("waitingForPlayers");
		}
	}

	public void back()
	{
		// Leaving drops the Photon connection entirely, not just the room.
		PhotonNetwork.Disconnect();
		SceneManager.LoadScene(2);
	}

	// Use this for initialization
	void Start () {
		coins = PlayerPrefs.GetInt("score");
		coinCount.text = coins.ToString();
		// Thresholds ascend, so unlocks are cumulative, e.g. 7500 coins opens rooms 0 to 2; the
		// Lock child is destroyed, not hidden.
		if (coins >= 1000)
		{
			allRooms[0].GetComponent<Button>().interactable = true;
			Destroy(allRooms[0].transform.FindChild("Lock").gameObject);
		}
		if (coins >= 2000)
		{
			allRooms[1].GetComponent<Button>().interactable = true;
			Destroy(allRooms[1].transform.FindChild("Lock").gameObject);
		}
		if (coins >= 5000)
		{
			allRooms[2].GetComponent<Button>().interactable = true;
			Destroy(allRooms[2].transform.FindChild("Lock").gameObject);
		}
		if (coins >= 10000)
		{
			allRooms[3].GetComponent<Button>().interactable = true;
			Destroy(allRooms[3].transform.FindChild("Lock").gameObject);
		}
		if (coins >= 20000)
		{
			allRooms[4].GetComponent<Button>().interactable = true;
			Destroy(allRooms[4].transform.FindChild("Lock").gameObject);
		}
		if (coins >= 50000)
		{
			allRooms[5].GetComponent<Button>().interactable = true;
			Destroy(allRooms[5].transform.FindChild("Lock").gameObject);
		}
		if (coins >= 100000)
		{
			allRooms[6].GetComponent<Button>().interactable = true;
			Destroy(allRooms[6].transform.FindChild("Lock").gameObject);
		}
		if (coins >= 200000)
		{
			allRooms[7].GetComponent<Button>().interactable = true;
			Destroy(allRooms[7].transform.FindChild("Lock").gameObject);
		}
		if (coins >= 500000)
		{
			allRooms[8].GetComponent<Button>().interactable = true;
			Destroy(allRooms[8].transform.FindChild("Lock").gameObject);
		}
		if (coins >= 1000000)
		{
			allRooms[9].GetComponent<Button>().interactable = true;
			Destroy(allRooms[9].transform.FindChild("Lock").gameObject);
		}
    }
}
