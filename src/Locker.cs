/*
 * Four-digit combination panel. Each click on a digit's collider raises that digit by one,
 * wrapping 9 to 0, and every change compares all four digits with password1 to password4. A full
 * match fires the opening animation on orilocker and the destroy animation on this panel.
 */
using UnityEngine;

public class Locker : MonoBehaviour {

	public int password1;
	public int password2;
	public int password3;
	public int password4;

	public TextMesh text1,text2,text3,text4;
	public Transform orilocker;

	public Collider2D closebutton;

	private bool _isFinished;
	public bool IsFinished{get{return _isFinished;} set{_isFinished=value;}}

	int counter1,counter2,counter3,counter4;
	Vector3 worldpos;

	/// <summary>
	/// Values above 9 wrap to 0, so clicking a 9 gives 0; the digit text is refreshed before the
	/// check.
	/// </summary>
	void setCounter1(int counter){
		if (counter > 9) {
			counter=0;
		}
		this.counter1=counter;
		text1.text=counter1.ToString();
		checkIt();
	}

	void setCounter2(int counter){
		if (counter > 9) {
			counter=0;
		}
		this.counter2=counter;
		text2.text=counter2.ToString();
		checkIt();
	}

	void setCounter3(int counter){
		if (counter > 9) {
			counter=0;
		}
		this.counter3=counter;
		text3.text=counter3.ToString();
		checkIt();
	}

	void setCounter4(int counter){
		if (counter > 9) {
			counter=0;
		}
		this.counter4=counter;
		text4.text=counter4.ToString();
		checkIt();
	}

	void checkIt(){
		bool isOpen = true;
		if (counter1 != password1) {
			isOpen=false;
		}
		if (counter2 != password2) {
			isOpen=false;
		}
		if (counter3 != password3) {
			isOpen=false;
		}
		if (counter4 != password4) {
			isOpen=false;
		}

		if (isOpen) {
			// The triggers fire on every change that leaves all four digits matching.
			orilocker.GetComponent<Animator>().SetTrigger("buka");
			GetComponent<Animator>().SetTrigger("destroy");
		}
	}

	void destroyself(){
		gameObject.SetActive (false);
	}


	void Start () {
		// Start shows 0 on every digit and runs the check once per digit.
		IsFinished = false;

		setCounter1 (0);
		setCounter2 (0);
		setCounter3 (0);
		setCounter4 (0);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			worldpos = camera.ScreenToWorldPoint (Input.mousePosition);
			// The close button is tested first and the chain is else-if, so a click changes at
			// most one digit.
			if (closebutton.OverlapPoint(worldpos)) {
				gameObject.SetActive(false);
			}else if (text1.transform.collider2D.OverlapPoint (worldpos)) {
				setCounter1 (counter1 + 1);
			} else if (text2.transform.collider2D.OverlapPoint (worldpos)) {
				setCounter2 (counter2 +1);
			} else if (text3.transform.collider2D.OverlapPoint (worldpos)) {
				setCounter3 (counter3 +1);
			} else if (text4.transform.collider2D.OverlapPoint (worldpos)) {
				setCounter4 (counter4 +1);
			}
		}
	}
}
