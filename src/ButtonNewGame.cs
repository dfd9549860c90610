using UnityEngine;

/// <summary>
/// Loads scene 1 when its own collider is clicked.
/// </summary>
public class ButtonNewGame : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			if(collider2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition))){
				Application.LoadLevel(1);
			}
		}
	}
}
