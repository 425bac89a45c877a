/*
 * Draws two fixed-position buttons that call GotCon(10) and UseCon(10) on cClientInfo.
 */
using UnityEngine;

public class cStartMenuGUI : MonoBehaviour {
		
	void Start()
	{
		if(!playedMovie) {
			playedMovie = true;
		}
	}
	static bool playedMovie = false;
	
	void OnGUI() {
		if( GUI.Button(new Rect(200, 200, 100, 50), "Add Con")) {
			cClientInfo.instance.GotCon(10);
		}

		if ( GUI.Button(new Rect(200, 250, 100, 50), "Use Con")) {
			cClientInfo.instance.UseCon(10);
		} 
	}
}
