/*
 * Pause panel: a click on backtomenu loads scene 0, and a click on resume hides this panel. Hit
 * tests use this object's own camera.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

	public Transform backtomenu,resume;

	Vector3 worldPos;
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			worldPos=camera.ScreenToWorldPoint(Input.mousePosition);
			if (backtomenu.collider2D.OverlapPoint(worldPos)) {
				Application.LoadLevel (0);
			} else if (resume.collider2D.OverlapPoint (worldPos)) {
				gameObject.SetActive(false);
			}
		}
	}
}
