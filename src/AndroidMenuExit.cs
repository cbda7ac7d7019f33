/*
 * Escape opens AbortMenu. Yes quits from the Menu scene or loads levelName from the Level scene,
 * and No closes the dialog only in Level.
 */
using UnityEngine;

public class AndroidMenuExit : MonoBehaviour {

	public GameObject AbortMenu;
	public string levelName = "Menu";
	
	void Start () {
	
	}
	

	void Update () {

		if ( Input.GetKeyDown(KeyCode.Escape) ) {
			AbortMenu.SetActive(true);
		
		}
	
	}
		
	public void YesButton() {
		
		// game exit onscreen button works in an APK build. 
		if ( Application.loadedLevelName == "Menu" ) {
			Application.Quit();
		}
		
		if ( Application.loadedLevelName == "Level" ) {
			Application.LoadLevel(levelName);
		}
	
	
	}
	
	public void NoButton() {
		if ( Application.loadedLevelName == "Level" ) {
			AbortMenu.SetActive(false);
		}

	}
	
}
