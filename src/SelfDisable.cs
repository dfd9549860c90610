/*
 * Deactivates its own GameObject when DisableMe is called.
 */
using UnityEngine;

public class SelfDisable : MonoBehaviour {

	public void DisableMe(){
		gameObject.SetActive(false);
	}
}
