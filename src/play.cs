using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class play : MonoBehaviour
{
	//the images that represent the six shells on the screen
	public GameObject[] images;
	//images of the seashells
	public Sprite openShell, closedShell;
	//text that hold the number of moves you're currently trying to make
	public Text move, specialMove;
	//GameObject that is used as an indicator for where the puck will land, to give users a chance to change their mind if they don't like the square the puck selected for them
	public GameObject landingAim;
	//int to hold the number of open seashells from a single flip
	public int flipResults;
	//int[2] that holds possible betting result for 'flipResults'
	private int[] movementResults;
	//int to hold which of the player's pucks is currently active
	private int activePuck;
	//int to hold the number of moves the player plans to make
	private int moveNB;
	//bool that indicates whether  the move will be from the main inner circle (false) or the fourth most inner circle
	private bool moveOut;
	//indicates whether the player has flipped the shells during his/hers turn 
	public bool flipped;
	//indicates the number of seconds that a player has spent while he/she is deciding which puck to move or move number to execute
	public float hasBeenWaitingFor;
	//AudioClips for the sounds effects the game uses in different situation
	public AudioClip clickSound, puckMoveSound, flipSound, timeRunningOutSound;
	//an array of struct that other scripts can use to see possible game situatin and the player's' pucks per iteration of play
	public gamePlayUtilities.squarContents[] playerpucks = new gamePlayUtilities.squarContents[4];


	/*
	 * Function 'flip_play()' is the main function of the game. Each time the player is trying to play their move, this function is activated to manages all the play states
	 * of the game. It decides if the flip button was pressed to execute a flip, or if the play button is pressed to execute a move
	 * Pre:		this function is done when the player hits the 'playButton'
	 * Post:	the shells have been flipped, or the selected move has been played
	 */
	public void flip_play()
	{
		//stop the coroutine that is the constantly checking for users initiative to change the puck that they want to manipulate
		GetComponent<gameController>().stopWaitingforFlip();
		//hide the pucks landing indicator
		landingAim.SetActive(false);
		//if the seahshells have been flipped already during the player's' move, hit 'play' to make the move
		if (flipped == true)
		{
			//execute the sound effect that is when the player hits the play button (they clicksound)
			GetComponent<AudioSource>().PlayOneShot(clickSound);
			//disable the ability for the player to switch puck again
			GameObject.Find("switch").GetComponent<Button>().interactable = false;
			//move the currently active puck to the selected square
			playMove();
			//if the player has clicked on the special move, make sure the moveNB int to is the int from the movementResults[1] so that the AI knows where it is allowed to move
			if (moveOut == true)
			{
				//sotres the zero value the results of the 'diameter' call to the currently active puck, when it moves in the inside circle
				movementResults[0] = 0;
				//disable the button that is used to select the special move, because the player has played, and cannot play twice in the same iteration
				specialMove.GetComponentInParent<Button>().interactable = false;
				//disable the function that told the player which move he selected
				specialMove.GetComponentInParent<Transform>().parent.gameObject.GetComponent<Outline>().enabled = false;

				//if the special player has chosen  to sit still, move to the next player after a simple delay (0.13 seconds)
				if (movementResults[1] == 0)
				{
					StartCoroutine(changeTurnAfterMove(0.13f));
				}
				//else if "AIMove" == true, it means it is still trying to opponent to move in the way that the player has chosen to, so reset the MOVE button is the the player can try again
				else if (GetComponent<AI>().AIMove(playerpucks, movementResults[1], false, false) != 0)
				{
					//enable the move button again
					move.GetComponentInParent<Button>().interactable = true;
					//self explanatory
					selectedMove(false);
					//enable the ability for the player to switch puck again
					GameObject.Find("switch").GetComponent<Button>().interactable = true;
				}
				//else if move contained in 'moveOut' and 'moveNB' where still valid, pass the turn to the next player after playing the move the player selected
				else
				{
					//self explanatory
					StartCoroutine(changeTurnAfterMove(0.13f));
				}
			}
			//if the player has initiated the normal move
			else
			{
				//reset the special move' value to '0' and disable the selection ability for the special move because the player has played, and can't play twice
				movementResults[1] = 0;
				move.GetComponentInParent<Button>().interactable = false;
				move.GetComponentInParent<Transform>().parent.gameObject.GetComponent<Outline>().enabled = false;

				//if the player didn't choose to move (movement result is '0'), then no need to make sure that the AI wouldn't block the player's move because it's not moving
				if (movementResults[0] == 0)
				{
					//if the play didn't chose to move (movementResult[0] == 0), and pass the turn to the next play after some delay
					StartCoroutine(changeTurnAfterMove(moveNB * 0.13f));
				}
				//else if the player is trying to move, check if movementResult[0] is still valid (i.e the AI hasn't blocked the player from playing the 'moveNB')
				else if (GetComponent<AI>().AIMove(playerpucks, movementResults[0], false, false) != 0)
				{
					//show the move selection button again so the player can try to play again
					specialMove.GetComponentInParent<Button>().interactable = true;
					//self explanatory
					selectedMove(true);
					//make sure the switch button is able to be pressed by the player
					GameObject.Find("switch").GetComponent<Button>().interactable = true;
				}
				//else, pass the turn to the next player after a moveNB * 0.13 seconds delay
				else
				{
					StartCoroutine(changeTurnAfterMove(moveNB * 0.13f));
				}
			}
		}
		//else if it is the players' initial flip of the turn, initiated the flip animaion and pass the turn
		else
		{
			//disable the pass button from being hit again during the waiting time for the flip
			GameObject.Find("flip").GetComponent<Button>().interactable = false;
			//update the bool that indicates whether the player has flipped the shell during the turn or not
			flipped = true;
			//reset the amount of time that the player has spent during the turn
			hasBeenWaitingFor = 0f;
			//execute the flip animation and play selections of a single turn
			StartCoroutine(randomflip(true));
		}
	}

	/*
	 * 'changeTurnAfterMove' is the game's engine to execute turn change. After a player has made their place, the game starts this coroutine that progresses through the move stage of the game
	 * and moves the turn to the next puck for the next player. When it finishes, it pass the turn to the next player by calling gameController's 'changeTurn()' function
	 * argument - lenght:		a float value that indicates the length of the queue during the move of the pucks from square to square (and from shell to shell potentially ie when the pucks switch from mini circle to outer circle) 
	 * Pre:		when player has completed their move
	 * Post:	will have changed the turn to the next player
	 */
	public IEnumerator changeTurnAfterMove(float lenght)
	{
		//stop any processes that are still waiting for input to execute
		StopCoroutine("waitForInput");
		//reset the flipped bool becase it the player has played, and the flip button is available again
		flipped = false;
		//disable the switch button
		GameObject.Find("switch").GetComponent<Button>().interactable = false;
		//disable the flip button during the animation
		GameObject.Find("flip").GetComponent<Button>().interactable = false;
		//reset the flip button text
		GameObject.Find("flip").GetComponentInChildren<Text>().text = "Flip";
		//make sure the puck arrow is hidden away under the puck again
		playerpucks[activePuck].puck.transform.GetChild(0).gameObject.SetActive(false);
		//hide the puck landing aim
		landingAim.SetActive(false);
		//stop the in-game timer
		timerSet(true, 0);
		//hide the mid timer
		GameObject.Find("midTimer").GetComponent<Text>().enabled = false;
		//wait until the animation for the move if completed
		yield return new WaitForSeconds(lenght + 0.13f);
		//execute 'changeTurn()' from the script that manages the turns
		//if the player didn't earn an extra turn, change turn
		if (flipResults != 5 && flipResults != 1 && flipResults != 0 && flipResults != 6)
		{
			GetComponent<gameController>().changeTurn();
		}
		//if the player earns an extra turn, add an extra timer to the counter and reset the flip button to allow for flipping again  (unless somebody has won, in which case the checkWinningCondition function will manage the preparation for the next game play)
		else if (GetComponent<gameController>().checkWinningCondition() == false)
		{
			GameObject.Find("flip").GetComponent<Button>().interactable = true;
		}
	}


	/*
	 * 'waitForInput()' is a coroutine that is begun by a human player after the flip is executed. Because there is no input from the player, or at this point from the network information, the process is
	 * waiting for input from the user. Every 0.5 seconds, this function relenters itself, and checks if the 20 seconds allowed for the turn have elapsed (the played started 'hasBeenWaitingFor' to '0'). If
	 * the player does not respond within 20 seconds, end the waiting by calling the AIcoodinator woich plays the puck moves based on the custom function described in 'AIcordinator()' script.
	 * * PRE:	passed into the script every other 0.5 seconds, after a flip as occured and whil the player need to decide on thier next move
	 * * POST:	the players turn will have ended unless the player moves in the 20 allowed seconds
	 */
	public IEnumerator waitForInput()
	{
		//check if the puck with the arrow is blocked totally and as to be switched with another puck
		//if AIMove for one of the 2 move numbers is true, and the aim the landing square of the switchable puck is on the pucks own square
		if ((GetComponent<AI>().AIMove(playerpucks, moveNB, false, false) != 0) && (GetComponent<AI>().planningMove(playerpucks[activePuck], moveNB, moveOut) == playerpucks[activePuck].squar))
		{
			//switch to the next puck
			switchPuck();
		}
		//add 0.5 seconds to the count of time that the onscreen timer has been executed
		hasBeenWaitingFor += 0.5f;
		//count the onscreen timer down from 20 seconds
		timerSet(true, 20 - (Mathf.FloorToInt(hasBeenWaitingFor)));
		//wait for half a second before executing this function again
		yield return new WaitForSecondsRealtime(0.5f);
		//if the player as reached 18 seconds in the timer then plat a sound indicator
		if (hasBeenWaitingFor >= 17.75f && hasBeenWaitingFor <= 18.25f)
		{
			GetComponent<AudioSource>().PlayOneShot(timeRunningOutSound);
		}
		//if the player's time has expired (20)
		if ((hasBeenWaitingFor > 20))
		{
			//pass the turn to an AIdecided on play
			StartCoroutine(AICoordinator(playerpucks));
			//set the flip/play button's test back to play
			GameObject.Find("flip").GetComponentInChildren<Text>().text = "Flip";
			//keep the pass/play button off while the automatic move plays; the next turn's waitForFlip turns it on
			GameObject.Find("flip").GetComponent<Button>().interactable = false;
		}
		else
		{
			StartCoroutine("waitForInput");
		}
	}

	/*
	 * 'AICoordinator (gamePlayUtilities.squarContents[] playWith)' is the function that takes a random puck and tries to place it in the selected square. In this current version of the game, if the players
	 * timer runs out, the game decides the play, but doesn't initial the flip. Even if the shells are not flipped.
	 * ARGUMENT * 'playWith' : the puck that the AI will play with
	 * PRE:	with 'playWith' with an int of the puck the AI will play with. Called when players time has expired
	 * POST: the player's turn has ended, and the next player is currently playing
	 */
	public IEnumerator AICoordinator(gamePlayUtilities.squarContents[] playeWith)
	{
		//reset the flip buttons text to indicate to the player (they arent actually able to flip anymore)
		GameObject.Find("flip").GetComponentInChildren<Text>().text = "Flip";
		//make sure none too quick and that the player can't hit flip still
		GameObject.Find("flip").GetComponent<Button>().interactable = false;
		//disable the ability to switch pucks after the aicordinator has been initiated
		GameObject.Find("switch").GetComponent<Button>().interactable = false;
		//reset the direction arrow on the active puck
		playerpucks[activePuck].puck.transform.GetChild(0).gameObject.SetActive(false);
		//sotp the coroutine that had been controlling the start of the cordinator because is already here
		StopCoroutine("waitForInput");
		//indicate that the shell have no longer beens flipped for the player's turn
		flipped = false;
		//check if the player can play with his/here opener move movement result value
		if (movementResults[0] != 0)
		{
			//simulate a default-style selection for the "SpecialMove" (the move on the outside circle)
			selectedMove(true);
			//disable the moves arrow indicator (because no longer need one)
			landingAim.SetActive(false);
			//if there is a movement available
			if (GetComponent<AI>().AIMove(playeWith, moveNB, false, false) != 0)
			{
				//attempt to pia the 'move'
				GetComponent<AI>().AIMove(playeWith, moveNB, true, false);
			}
			//else if there is no move of the 'move' type available to the player
			else
			{
				//indite that the noumber of moves available to the player is '0' and skip the 'move' option
				movementResults[0] = 0;
			}
			//disable the 'move' button because no need t move again in the same turn
			specialMove.GetComponentInParent<Button>().interactable = false;
			//de-select the option 
			specialMove.GetComponentInParent<Transform>().parent.gameObject.GetComponent<Outline>().enabled = false;
		}
		//wait a moment before playing the next move
		yield return new WaitForSeconds(0.2f);
		//check if the player can play with his/here inside move movement result value
		if (movementResults[1] != 0)
		{
			//simulate a default-style selection for the "Move" (the main move on the inside three circles)
			selectedMove(false);
			//disable the moves arrow indicator (because no longer need one)
			landingAim.SetActive(false);
			//if the flip did not earn an extra turn, play the 'move' and pass the turn
			if ((flipResults != 5) && (flipResults != 1) && (flipResults != 0) && (flipResults != 6))
			{
				//pia the 'move
				if (GetComponent<AI>().AIMove(playeWith, moveNB, true, true) == 0)
				{
					//indicate that there no available options for the 'move'
					movementResults[1] = 0;
				}
			}
			//else the flip earned an extra turn, so the same player continues after the 'move'
			else
			{
				//play the 'move'
				if (GetComponent<AI>().AIMove(playeWith, moveNB, true, false) == 0)
				{
					//indicate that there no available options for the 'move'
					movementResults[1] = 0;
				}
				//intialized false so conitnie to 'any' the AI
				flipped = false;
				//if nobody has won yet, continue the game
				if (GetComponent<gameController>().checkWinningCondition() == false )
				{
                    //check if the game is under one of the human settings. If not, change turn to next ai player after a delay
                    if (!GetComponent<gameController>().networkGame && playeWith[0].puck.GetComponent<puckProps>().puckColor != gamePlayUtilities.possiblePlayers.red)
                    {
                        yield return new WaitForSeconds(moveNB * 0.131f);
						
						//pass the turn to the next AI actor
						StartCoroutine(GetComponent<gameController>().AIMover());
                    }
                    //if the game is under one of the human seetings , wait for their flip and pass the turn
                    else
                    {
						//wait for the player to flip
						StartCoroutine(GetComponent<gameController>().waitForFlip ());
                    }
                }
			}
			//stop the timer
			timerSet(true, 0);
			//disable the move button to indicate that you have played this turn
			move.GetComponentInParent<Button>().interactable = false;
			//disable the move selection tag indicator
			move.GetComponentInParent<Transform>().parent.gameObject.GetComponent<Outline>().enabled = false;
		}

	}
	
	
	
	/*
	 * 'switchPuck()' cycle through the pucks allows that a player can had, and moves to the next puck. It also might have to search directly for the next viable puck to 
	 * keep from 'locking' onto a puck that cant move. It is called when a puck is blocked or when a human player 
	 * presses 'switch' to turn to the next puck because they cant a use it for anything. 
	 * PRE:		'switch' is hit, or the active puck cannot move
	 * POST:	the next puck that can move is the active puck and the landing aim is shown over its landing square
	 */
	public void switchPuck()
	{
		//play the switcho noise for the click sound
		GetComponent<AudioSource>().PlayOneShot(clickSound);
		//disable the aiming helper
		landingAim.SetActive(false);
		//deselect current puck (deselect = disable the tag showing the player the puck that they are going to move around the board)
		playerpucks[activePuck].puck.transform.GetChild(0).gameObject.SetActive(false);
		//if there are pucks left
		if (activePuck != playerpucks.Length - 1)
		{
			//increment the iterator to move to the next array value
			activePuck++;
		}
		else
		{
			//reset the 'iterator' to '0' so that the switch can simulate a onto-to-the-other switch
			activePuck = 0;
		}
		//mvove the landingAim to the new Pucks position that is rotationally above the current to the active 'arrowaim'
		landingAim.transform.position = GetComponent<AI>().planningMove(playerpucks[activePuck], moveNB, moveOut).transform.position;
		//make the 'landingAim' visible again after moving it to the new puck position
		landingAim.SetActive(true);
		//activate the direction indicator in the switched-to 'aimingpucks.puck' child tag
		playerpucks[activePuck].puck.transform.GetChild(0).gameObject.SetActive(true);
		//if the chosen aus arrowpuck has no move options that the player can make, pass to the next puck, and re-center the aim marker over it
		if (GetComponent<AI>().planningMove(playerpucks[activePuck], moveNB, moveOut) == playerpucks[activePuck].squar)
		{
			//switch to the next puck
			switchPuck();
		}
	}

	/*
	 * 'selectedMove(bool special)' indicates the move the human/online players selected for the nummber of movers they want a puck to move, either in special
	 * mode (all the way around the board) or in the normal mind = more circle moves. It is called after each flip, and each time the player
	 * selects an option for the execution of their next move.
	 * PRE:		Initiated after a flip, and by human player when they select the move they want their active colored puck to move 
	 * POST:	the 'move' indicator is moved over the currently chosen move for the player, and the landing aim indicator is placed over the landing square
	 */
	public void selectedMove(bool special)
	{
		//if you selected to make a movement in 'special' mode
		if (special == true)
		{
			move.GetComponentInParent<Transform>().parent.gameObject.GetComponent<Outline>().enabled = false;
			specialMove.GetComponentInParent<Transform>().parent.gameObject.GetComponent<Outline>().enabled = true;
		}
		//otherwise box in the 'inside box' move mods standards
		else
		{
			move.GetComponentInParent<Transform>().parent.gameObject.GetComponent<Outline>().enabled = true;
			specialMove.GetComponentInParent<Transform>().parent.gameObject.GetComponent<Outline>().enabled = false;
		}
		//yse a sound effect associated with the puck being moved around the board
		GetComponent<AudioSource>().PlayOneShot(clickSound);
		//show the 'moveaim' target icon
		landingAim.SetActive(true);
		//store the type of the move that is returned
		moveOut = special;
		//store the number of 'moveOut' moves in the spcial exterior track of the move on for the concentric inner rings
		moveNB = special ? (movementResults[0]) : (movementResults[1]);
		//move the landingAim to the new Pucks position that is rotationally above the current to the active 'arrowaim'
		landingAim.transform.position = GetComponent<AI>().planningMove(playerpucks[activePuck], moveNB, moveOut).transform.position;

	}
	
	
	/*
	 * 'flipMoveNumber(int openShells)' assigns move values based on the number of open shells from a flip. It is executed by the 
	 * 'randomFlip' and 'netWorkFlip' functions.
	 * pre:		'int openShells' is the result (between 0-6) of the flip just executed
	 * post:	 the 'movementResults[2]' array contains the move values of the 'shellFlip' for the 'special move' in the "[0]" spot of the array, and the normal move in the "[1]" spot of the array
	 */
	public void flipMoveNumber(int openShells)
	{
		//if all the shells are open, apply a 0/6 option to the array 'MovementResult[]'
		if (openShells == 6)
		{
			movementResults = new int[] { 0, 6 };
		}
		//apply different array values based on the number of SHLs in the flip
		else if (openShells == 5)
		{
			movementResults = new int[] { -1, 10 };
		}
		else if (openShells == 4)
		{
			movementResults = new int[] { 0, 2 };
		}
		else if (openShells == 3)
		{
			movementResults = new int[] { 0, 3 };
		}
		else if (openShells == 2)
		{
			movementResults = new int[] { 0, 4 };
		}
		else if (openShells == 1)
		{
			movementResults = new int[] { -1, 25 };
		}
		else
		{
			movementResults = new int[] { 0, 12 };
		}
	}
	
	
	
	/*
	 * 'netWorkFlip()' is used by the game to reproduce one player's flips to the other player's in a game. Hit when the 'playerOne' has hit flip, netWorkFlip mimics the result of
	 * the flIp so that 'playerTwo' can see the equivelnat number of open shells and how many moves the player can make
	 * PRE:	a bool flip info and a bool[6] array with the shells that were true for the opened shells
	 * POST: the 'flipResults' int contains the number of shells, and the 'moveResults' contains the move result for the flIp
	 */
	public void netWorkFlip(bool flip, bool[] faces)
	{
		flipResults = 0;
		//if the bool flip is equal to 'true', play the flip animation, else just open/close the 'SHLs' according to the
		//results of the flip
		if (flip == true)
		{
			//play the flip noise
			GetComponent<AudioSource>().PlayOneShot(flipSound);
			//start the laying down of the ral shells
			foreach (GameObject flips in images)
			{
				flips.GetComponent<Animator>().enabled = true;
				//play the flip on the shells
				flips.GetComponent<Animator>().SetTrigger("flip");
			}
		}
		//else show the results of the flip
		else
		{
			//for all the shells visible on the screen
			for (int imageNB = 0; imageNB <= 5; imageNB++)
			{
				//stop the animation for the seashell at the end of the animation
				images[imageNB].GetComponent<Animator>().enabled = false;
				//if the bool result at the specified position of the array is true, increment the flip result int and open the visible shell
				if (faces[imageNB] == true)
				{
					flipResults += 1;
					images[imageNB].GetComponent<Image>().sprite = openShell;
				}
				//if the result is false, show the closed shell
				else
				{
					images[imageNB].GetComponent<Image>().sprite = closedShell;
				}
			}
			//apply the shell flip result so the move buttons get their values
			flipMoveNumber(flipResults);
			move.text = movementResults[1].ToString();
			specialMove.text = Mathf.Abs(movementResults[0]).ToString();

		}
	}
	
	
	/*
	 * 'randomFlip (bool human)' executes a random flip of the shells. The flip can be initiated by an
	 * AI actor or a human actor, and the 'bool human' decides if the selection of the move is also activated by the 'randomFlip()' function
	 * ARGUMENTS: bool [human] indicates if the flip was initiated by an AI (false) or by a actor playing in front of the screen
	 * PRE:		is activated by hitting 'playerButton' and the boolean value sent into the function indicates if the placer is a human
	 * POST:	a shell-flip has occurred and the move values are stored in 'movementResult[2]' so that the next function can apply the move section of the game
	 */
	public IEnumerator randomflip(bool human)
	{
		//turn off the coroutine that was checking for to see if a player had taken too long to make a move because flip will only activate on the players turn
		StopCoroutine("waitForInput");
		//set the flip result to 0 
		flipResults = 0;
		//reset the time waisted in the game play engine
		hasBeenWaitingFor = 0;
		//simulate the flippyy sound
		GetComponent<AudioSource>().PlayOneShot(flipSound);
		//activateanimation
		GetComponent<gameController>().seaShellSide(true, false);
		//start the laying down of the ral shells
		foreach (GameObject flips in images)
		{
			flips.GetComponent<Animator>().enabled = true;
			//play the flip on the shells
			flips.GetComponent<Animator>().SetTrigger("flip");
		}
		//wait for the flip animation to finish
		yield return new WaitForSecondsRealtime(1);
		// for all the shells visible on the screen
		for (int imageNB = 0; imageNB <= 5; imageNB++)
		{
			//stop the animation for the seashell at the end of the animation
			images[imageNB].GetComponent<Animator>().enabled = false;
			//if you are able to fliph them over, set some shells to be open
			if (UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f)
			{
				//increment the flip move result
				flipResults++;
				GetComponent<gameController>().seaShellSide(false, true);
				//visually flip the shell horizontally to simulate the open shell
				images[imageNB].GetComponent<Image>().sprite = openShell;
			}
			//otherwise leave the shell closed
			else
			{
				GetComponent<gameController>().seaShellSide(false, false);
				//visually set the shell to the closed seashell position that it starts at the beginin of the animation
				images[imageNB].GetComponent<Image>().sprite = closedShell;
			}
			//set the seashell back to its vertical rotation start point
			images[imageNB].GetComponent<RectTransform>().rotation = new Quaternion(0, 0, 0, 0);
		}
		//values for the flip to the play arrays
		flipMoveNumber(flipResults);

		//give the human player a single move to click on by default values for AI or human based on the outcomes of whier the open squars can be reached
		move.text = movementResults[1].ToString();

		//if the flip is for a human player and the random move size is determined to be possible, automatically assign and select this move to be the move that the player makes
		if ((human == true) && (movementResults[1] != 0) && (GetComponent<AI>().AIMove (playerpucks, movementResults[1], false, false) != 0))
		{
			move.GetComponentInParent<Button>().interactable = true;
			selectedMove(false);
		}
		//give the human player a single move too click on by default values for AI or human based on the outcomes of whier the open squars can be reached
		specialMove.text = Mathf.Abs(movementResults[0]).ToString();

		//if the flip is for a human player and the move size is determined to be possible occoring in the way the player chose, automatically assign and select this move to be the move that the player makes
		if ((human == true) && (movementResults[0] != 0))
		{
			specialMove.GetComponentInParent<Button>().interactable = true;
			if (GetComponent<AI>().AIMove(playerpucks, movementResults[0], false, false) != 0)
			{
				selectedMove(true);
			}
		}
		//wait for the player to select a move from the possibilities given to them
		if (human == true)
		{
			//if all the pucks cant move for the special and the main move
			if ((GetComponent<AI>().AIMove(playerpucks, movementResults[0], false, false) == 0) && (GetComponent<AI>().AIMove(playerpucks, movementResults[1], false, false) == 0))
			{
				StartCoroutine(AICoordinator(playerpucks));
			}
			//else means there must be an area that this move can move to with a puck, so show the indicator on the active puck
			else
			{
				//make sure the hand is at the pucks position used to indicate the puck to move
				playerpucks[activePuck].puck.transform.GetChild(0).gameObject.SetActive(true);
				//enable the play button so the player can make the move
				GameObject.Find("flip").GetComponent<Button>().interactable = true;
				//enable the switch button back so that the human can play again
				GameObject.Find("switch").GetComponent<Button>().interactable = true;
				//restart the script that check how long the player has been waiting for an input
				StartCoroutine("waitForInput");
				//move the landingAim to the new Pucks position that is rotationally above the current to the active 'arrowaim'
				landingAim.transform.position = GetComponent<AI>().planningMove(playerpucks[activePuck], moveNB, moveOut).transform.position;
				//make the 'landingAim' visible again after moving it to the new puck position
				landingAim.SetActive(true);
				//indicate to the player by the play button that they can play a turn now
				GameObject.Find("flip").GetComponentInChildren<Text>().text = "Play";

			}
		}

	}

	/*
	 * 'timerSet(bool tosend, int timeLeft)' is the function that the 'play.cs' script uses to pass the players timer info
	 * that represents their 20 seconds of gameplay turn time inside the turn. Only send the timer to the network scirpt if the game is over the netork, but display the mid timer
	 * everytime so that the player in front of the screen can see their time running out.
	 * PRE: called by the game in intervals of 0.5 seconds while a player is deciding, and with 0 when the turn ends
	 * POST: the mid timer shows 'timeLeft', and is hidden when 'timeLeft' is 0
	 */
	public void timerSet(bool tosend, int timeLeft)
	{
		//if this game is a network game, send the timer to the opponant so they can see it
		if ((tosend == true) && (GetComponent<gameController>().networkGame == true))
		{
			GetComponent<gameController>().syncTimer(timeLeft);
		}

		//display the mid game timer
		if (timeLeft > 3)
		{
			GameObject.Find("midTimer").GetComponent<Text>().enabled = true;
		}
		//hide the midgame
		if (timeLeft == 0)
		{
			GameObject.Find("midTimer").GetComponent<Text>().enabled = false;
		}
		//update the text of the mid-game clock timer
		GameObject.Find("midTimer").GetComponent<Text>().text = timeLeft.ToString();
	}


	/*
	 * 'playMove' is the function that Physically move the pucks when a player in front of the board, singular o double/online, is ready to make a physical turn on the board.
	 * IS called when a human player presses the play button after the flip has transpired on the screen and the play button becames 'play'
	 */
	public void playMove()
	{
		playerpucks[activePuck].puck.GetComponent<puckProps>().move(moveNB, playerpucks[activePuck].squar);
	}
}
