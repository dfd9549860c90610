using UnityEngine;

/// <summary>
/// The menu scene. It opens the about and settings panels, or loads scene 2.
/// </summary>
public class MainMenu : MonoBehaviour {

	public Transform buttonNew,buttonAbout,buttonSetting;
	public Transform aboutScreen,settingScreen;
	Vector3 worldPos;

	// Use this for initialization
	void Start () {
		// Forces 1280x720 fullscreen each time this scene starts.
		Screen.SetResolution(1280,720,true);
	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyDown is true only on the frame the key goes down, so each press closes at most one
		// panel, with about checked before settings.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(aboutScreen.gameObject.activeSelf){
				aboutScreen.gameObject.SetActive(false);
			}else if(settingScreen.gameObject.activeSelf){
				settingScreen.gameObject.SetActive(false);
			}
		}

		if (Input.GetMouseButtonDown (0)) {
			worldPos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// The menu buttons still react while a panel is open.
			if(buttonNew.collider2D.OverlapPoint(worldPos)){
				Application.LoadLevel(2);
			}else if(buttonAbout.collider2D.OverlapPoint(worldPos)){
				aboutScreen.gameObject.SetActive(true);
			}else if(buttonSetting.collider2D.OverlapPoint(worldPos)){
				settingScreen.gameObject.SetActive(true);
			}
		}
	}
}
