/*
 * Runs a scripted two-speaker dialogue one line at a time. showMessage starts a run at an index,
 * and Update keeps calling it with curIndex every frame. openMessage writes the text into the blue
 * or pink bubble and advances curIndex only when neither bubble is active, so each line waits
 * until the previous bubble has been deactivated. A case that only clears IsMessageBegin ends a
 * run. FixedUpdate opens the first run after a delay and, once case 105 arms its counter, loads
 * scene 1.
 */
using UnityEngine;

public class ConversationHandler : MonoBehaviour {

	/// <summary>
	/// Activated by case 62, in the same step that ends that run.
	/// </summary>
	public Transform Locker;
	/// <summary>
	/// Blue bubble, used when openMessage gets isJeff true; its two TextMesh lines are written
	/// before it is activated.
	/// </summary>
	public GameObject textblue;
	public TextMesh textblueline1;
	public TextMesh textblueline2;

	/// <summary>
	/// Pink bubble, used when isJeff is false.
	/// </summary>
	public GameObject textpink;
	public TextMesh textpinkline1;
	public TextMesh textpinkline2;

	/// <summary>
	/// True while a run is in progress; Update drives showMessage only while it is set.
	/// </summary>
	private bool _ismessagebegin;
	/// <summary>
	/// Set in Start and cleared when the opening run reaches case 117.
	/// </summary>
	private bool _isfirstconversation;

	public bool IsFirstConversation { get{ return _isfirstconversation;} set{_isfirstconversation=value;}}
	public bool IsMessageBegin { get{ return _ismessagebegin;} set{_ismessagebegin=value;}}

	/// <summary>
	/// Fixed steps left before the opening line is shown.
	/// </summary>
	private int firstCounter;
	/// <summary>
	/// Fixed steps left before scene 1 loads, where zero means not armed; case 105 sets it to 250.
	/// </summary>
	int endingcounter;
	/// <summary>
	/// Index of the next line in the current run; openMessage increments it after each line it
	/// shows.
	/// </summary>
	int curIndex;

	// Use this for initialization
	void Start () {
		// Start arms the opening delay, and FixedUpdate counts firstCounter down from 100.
		endingcounter = 0;
		IsFirstConversation = true;
		firstCounter = 100;
	}

	/// <summary>
	/// Does nothing while either bubble is active, so calling it every frame is harmless: the line
	/// is shown once, on the frame both bubbles are inactive, and curIndex moves on then. An empty
	/// line2 leaves the second TextMesh blank.
	/// </summary>
	void openMessage(bool isJeff, string line1, string line2){
		if (!textpink.gameObject.activeSelf && !textblue.gameObject.activeSelf) {
			if (isJeff) {
				textblueline1.text = line1;
				textblueline2.text = line2;
				textblue.gameObject.SetActive (true);
			} else {
				textpinkline1.text = line1;
				textpinkline2.text = line2;
				textpink.gameObject.SetActive (true);
			}

			curIndex++;
		}
	}

	public void showMessage(int index){
		if (!IsMessageBegin) {
			curIndex=index;
			IsMessageBegin=true;
		}

		// Always true after the block above, so the switch runs both for a fresh start and for a
		// continuing run.
		if (IsMessageBegin) {
			switch (index) {
			case 0:
				openMessage (true, "why is the light out? :(", string.Empty);
				break;
			case 1:
				openMessage (false, "oh, yeah :(", string.Empty);
				break;
			case 2:
				openMessage (true, "What Do We Do Now?", string.Empty);
				break;
			case 3:
				openMessage (true, "What if we go out then?", string.Empty);
				break;
			case 4:
				openMessage (false, "OK, That’s good idea!", string.Empty);
				break;
			case 5:
				openMessage (true, "oh shit! ","Where is my home key?!");
				break;
			case 6:
				openMessage (true, "I'll looking for it,","wait a minute!");
				break;
			case 7:
				openMessage (false, "Yeah, I’m always waiting","for you:)");
				break;
			case 8:
				openMessage (false, "Look carefully,","no need to hurry");
				break;
			case 9:
				openMessage (true, "OK. I’ll try",string.Empty);
				break;
			case 10:
				// Clearing IsMessageBegin first makes the recursive call treat 113 as a new start,
				// so this run jumps from 9 to 113 and continues to 117.
				IsMessageBegin = false;
				showMessage (113);
				break;
			case 11:
				openMessage (false, "You cannot leave the","house!");
				break;
			case 12:
				openMessage (false, "You have to find","the key");
				break;
			// Ends the run; curIndex stays at 13 until the next showMessage call starts another.
			case 13:
				IsMessageBegin = false;
				break;
			// Cases from here on form shorter runs, each begun when showMessage is called with its
			// first index and ended by the next case that clears IsMessageBegin.
			case 14:
				openMessage (true, "The living room door is ","locked. What should I do?");
				break;
			case 15:
				openMessage (false, "Find the silver key!",string.Empty);
				break;
			case 16:
				IsMessageBegin = false;
				break;
			case 17:
				openMessage (true, "I found the silver key",string.Empty);
				break;
			case 18:
				IsMessageBegin = false;
				break;
			case 19:
				openMessage (true, "I’ve walked into the","living room");
				break;
			case 20:
				IsMessageBegin = false;
				break;
			case 21:
				openMessage (true, "I found the orange key!",string.Empty);
				break;
			case 22:
				IsMessageBegin = false;
				break;
			case 23:
				openMessage (true, "I’m now in the 2nd floor",string.Empty);
				break;
			case 24:
				IsMessageBegin = false;
				break;
			case 25:
				openMessage (true, "The kitchen door is","locked, how is this?");
				break;
			case 26:
				openMessage (false, "The kitchen key","is orange.");
				break;
			case 27:
				IsMessageBegin = false;
				break;
			case 28:
				openMessage (true, "wow,I found a fish,","who got it?");
				break;
			case 29:
				openMessage (false, "Do you have a pet?",string.Empty);
				break;
			case 30:
				openMessage (true, "yeah, it seems",string.Empty);
				break;
			case 31:
				IsMessageBegin = false;
				break;
			case 32:
				openMessage (true, "why the bathroom should","also be locked? :@");
				break;
			case 33:
				openMessage (false, "Did you forget the key?",string.Empty);
				break;
			case 34:
				IsMessageBegin = false;
				break;
			case 35:
				openMessage (false, "jeff, I just remembered.",string.Empty);
				break;
			case 36:
				openMessage (false, "Can you bring","a rubber duck for me?");
				break;
			case 37:
				openMessage (true, "since when you like","a duck?");
				break;
			case 38:
				openMessage (false, "yeah, since today :p",string.Empty);
				break;
			case 39:
				IsMessageBegin = false;
				break;
			case 40:
				openMessage (true, "yeay,I found the duck","that you want :D");
				break;
			case 41:
				IsMessageBegin = false;
				break;
			case 42:
				openMessage (true, "I’m now in the 3rd floor",string.Empty);
				break;
			case 43:
				openMessage (false, "the weather is cold","outside");
				break;
			case 44:
				openMessage (false, "can you bring","a jacket for me??");
				break;
			case 45:
				openMessage (true, "yes, of course, why not",string.Empty);
				break;
			case 46:
				openMessage (false, "thanks jeff :*",string.Empty);
				break;
			case 47:
				IsMessageBegin = false;
				break;
			case 48:
				openMessage (true, "oh God, my own is also","locked");
				break;
			case 49:
				openMessage (false, "I remember,","your room key is brown");
				break;
			case 50:
				IsMessageBegin = false;
				break;
			case 51:
				openMessage (true, "I’ve been able to","get into my room.");
				break;
			case 52:
				openMessage (true, "I’ll bring a jacket","for you");
				break;
			case 53:
				openMessage (false, "thanks jeff :*",string.Empty);
				break;
			case 54:
				IsMessageBegin = false;
				break;
			case 55:
				openMessage (true, "This cat is very cute.",string.Empty);
				break;
			case 56:
				openMessage (true, "It looks like she", "is hungry :/");
				break;
			case 57:
				openMessage (false, "Don’t forget to feed", "your pet");
				break;
			case 58:
				IsMessageBegin = false;
				break;
			case 59:
				openMessage (true, "I found the locker",string.Empty);
				break;
			case 60:
				openMessage (true, "but I forgot the password,","do you remember?");
				break;
			case 61:
				openMessage (false, "sorry,","but I never know");
				break;
			case 62:
				// Opens the lock panel as the run ends.
				Locker.gameObject.SetActive(true);
				IsMessageBegin = false;
				break;
			case 63:
				openMessage (true, "I’m now in the garden.",string.Empty);
				break;
			case 64:
				openMessage (true, "The beautiful moon,","just like you :3 <3");
				break;
			case 65:
				openMessage (false, "jeff,can you bring me","a flower?");
				break;
			case 66:
				openMessage (true, "sure",string.Empty);
				break;
			case 67:
				IsMessageBegin = false;
				break;
			case 68:
				openMessage (true, "I’ve been on the","top floor.");
				break;
			case 69:
				openMessage (true, "Maybe the key is here",string.Empty);
				break;
			case 70:
				openMessage (false, "just maybe,","you’re a forgetful.");
				break;
			case 71:
				IsMessageBegin = false;
				break;
			case 72:
				openMessage (true, "the back door is locked.","I need to find the key");
				break;
			case 73:
				openMessage (false, "It seems there is a","secret room in your house");
				break;
			case 74:
				openMessage (true, "yes, but I forgot where","the location is, hehe");
				break;
			case 75:
				IsMessageBegin = false;
				break;
			case 76:
				openMessage (true, "I found the room",string.Empty);
				break;
			case 77:
				IsMessageBegin = false;
				break;
			case 78:
				openMessage (true, "It seems to be the key","for the back door.");
				break;
			case 79:
				openMessage (false, "perhaps",string.Empty);
				break;
			case 80:
				IsMessageBegin = false;
				break;
			case 81:
				openMessage (true, "I finally found","the last key");
				break;
			case 82:
				openMessage (false, "yey :D I’m impatient","waiting for you");
				break;

			case 83:
				IsMessageBegin = false;
				break;
			case 84:
				openMessage (false, "jeff, don’t forget","to bring me a jacket");
				break;
			case 85:
				openMessage (true, "oh yes, I’ll find it for you","Wait a minute");
				break;

			case 86:
				IsMessageBegin = false;
				break;

			case 87:
				openMessage (false, "jeff,","had you find the duck?");
				break;
			case 88:
				openMessage (true, "oh yes, I’ll find it for you","Wait a minute");
				break;
			case 89:
				IsMessageBegin = false;
				break;

			case 90:
				openMessage (false, "jeff, I would love","to see a flower");
				break;
			case 91:
				openMessage (true, "oh yes, I’ll find it for you","Wait a minute");
				break;
			case 92:
				IsMessageBegin = false;
				break;

			case 93:
				openMessage (true,"hi, what's wrong?",string.Empty);
				break;
			case 94:
				openMessage (false, "jeff,","what happened with you?");
				break;
			case 95:
				openMessage (true,"why i cant see anything?",string.Empty);
				break;
			case 96:
				openMessage (false, "keep calm jeff",string.Empty);
				break;
			case 97:
				openMessage (false, "You've been exit from","your house");
				break;
			case 98:
				openMessage (false, "You've been completed","your mission.");
				break;
			case 99:
				openMessage (true, "then, why?",string.Empty);
				break;
			case 100:
				openMessage (false, "the developer of this game ","not finished with next chapter.");
				break;
			case 101:
				openMessage (false, "you can play again","when the update later");
				break;
			case 102:
				openMessage (true, "what? !@#)$(*&$%^+-=_",string.Empty);
				break;
			case 103:
				openMessage (false, "haha,","see you later jeff.");
				break;
			case 104:
				openMessage (false, "you are my super hero :*",string.Empty);
				break;
			case 105:
				// Arms the ending countdown, so FixedUpdate loads scene 1 after 250 fixed steps.
				endingcounter=250;
				IsMessageBegin=false;
				break;
			case 106:
				openMessage (true, "you can jump on an object",string.Empty);
				break;

			case 107:
				openMessage (true, "you can jump again",string.Empty);
				break;
			case 108:
				IsMessageBegin = false;
				break;

			case 109:
				openMessage (true, "I’ve walked into the","living room");
				break;
			case 110:
				IsMessageBegin = false;
				break;

			case 111:
				openMessage (true, "yey","I found the Brown key");
				break;
			case 112:
				IsMessageBegin = false;
				break;

			case 113:
				openMessage (false, "Jeff,","I want to tell you");
				break;
			
			case 114:
				openMessage (false, "Read and Understand","all the messages from me");
				break;
			case 115:
				openMessage (false, "maybe","it will give you clue :)");
				break;
			case 116:
				openMessage (true, "okay my Future :*","thanks");
				break;
			case 117:
				IsMessageBegin=false;
				// Ends the opening run, which began at 0 and jumped here through case 10.
				IsFirstConversation=false;
				break;
			case 118:
				openMessage (true, "I finally found","a flower for you");
				break;
			case 119:
				openMessage (false, "yey,",  " thanks my boy :*");
				break;
			case 120:
				IsMessageBegin=false;
				break;
			}
		}
	}

	/// <summary>
	/// Runs on the fixed timestep. The else-if means the ending countdown only ticks after
	/// firstCounter has reached zero, and each counter fires its action once, on the step where it
	/// goes from 1 to 0.
	/// </summary>
	void FixedUpdate(){
		if (firstCounter > 0) {
			firstCounter--;
			if(firstCounter==0){
				showMessage (0);
			}
		}else if (endingcounter > 0) {
			endingcounter--;
			if(endingcounter==0){
				Application.LoadLevel(1);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// Re-entering showMessage each frame is how a run advances. An index with no case shows
		// nothing and leaves IsMessageBegin set, so Update keeps calling with that index without
		// effect.
		if (IsMessageBegin) {
			showMessage(curIndex);
		}
	}
}
