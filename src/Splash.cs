/*
 * Counts down once per fixed step and loads scene 1 at zero.
 */
using UnityEngine;

public class Splash : MonoBehaviour {

	public int counter;
	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate(){
		counter--;

		if (counter == 0) {
			Application.LoadLevel(1);	
		}
	}
}
