using UnityEngine;

/// <summary>
/// Loads scene 1 when its own collider is clicked.
/// </summary>
public class ButtonNewGame : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			bool flag=collider2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
			if(flag){
				Application.LoadLevel(1);
			}
		}
	}
}
