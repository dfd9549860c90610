using UnityEngine;

/// <summary>
/// Closes itself when its close collider is clicked.
/// </summary>
public class SettingScreen : MonoBehaviour {


	public Collider2D buttonClose;
	
	Vector3 worldpos;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			worldpos=camera.ScreenToWorldPoint(Input.mousePosition);
			if (buttonClose.collider2D.OverlapPoint(worldpos)) {
				gameObject.SetActive(false);
			}
		}
	}
}
