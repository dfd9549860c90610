/*
 * Holds the stairs' side flag and its up and down buttons.
 */
using UnityEngine;

public class Stairs : MonoBehaviour {

	public bool isOnLeft;
	public Transform buttonUp;
	public Transform buttonDown;
}
