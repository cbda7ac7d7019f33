/*
 * Escape opens AbortMenu. Yes ends the app by killing the current process through
 * System.Diagnostics, and No hides the dialog only while the Menu scene is loaded.
 */
using UnityEngine;
using System.Diagnostics;


public class AndroidMenuMainExit : MonoBehaviour {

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
		System.Diagnostics.Process.GetCurrentProcess().Kill();

			
	}
	
	public void NoButton() {
		if ( Application.loadedLevelName == "Menu" ) {
			AbortMenu.SetActive(false);
		}

	}
	
}
