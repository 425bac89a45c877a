/*
 * Draws a row of gameNum win markers near the top of the screen, beside the centre, and fills them
 * from the win counts in xr_GameData. Start sizes the marker array. Each unpaused Update resets
 * every slot to blank and then, only in the G4_Rhino and G3_Octopus levels, marks the first
 * winCount slots of the player or the npc. OnGUI draws the array on Repaint. isLeft sets which way
 * the row runs and, in G3_Octopus, whose wins it shows.
 */
using UnityEngine;

public class xr_uiGameCount : MonoBehaviour {

	public bool			isLeft;
	public Texture2D	counterBlank;
	public Texture2D	counterOn;
	public Texture2D	counterOff;
	Texture2D[]			counter;
	public int			gameNum = 5;

	Vector2				counterOffset	= new Vector2(-49.5f, -114f);
	Vector2				counterSize		= new Vector2(19, 22f);

	//	==============================================================================================================
	void Start () {

		// The array length is fixed here from gameNum, and every loop below indexes it directly,
		// so a winCount above that length runs past its end.
		counter = new Texture2D[gameNum];
		for (int i = 0; i < gameNum; i++)	counter[i] = counterBlank;
	}

	//	==============================================================================================================
	void Update () {

		// check pause
		if (xr_GameData.instance.pause)	return;

		// Resetting every frame lets a lower win count clear its markers and leaves all slots
		// blank in the other levels.
		for (int i = 0; i < gameNum; i++)	counter[i] = counterBlank;
		if (Application.loadedLevelName == "G4_Rhino") {
			// playerOrder 0 shows the player's wins; any other value shows the npc's.
			if (xr_GameData.instance.playerOrder == 0) {
				for (int i = 0; i < xr_GameData.instance.player.winCount; i++)	counter[i] = counterOn;
			} else {
				for (int i = 0; i < xr_GameData.instance.npc.winCount; i++)		counter[i] = counterOn;
			}
		}
		if (Application.loadedLevelName == "G3_Octopus") {
			if (isLeft) {
				// The left row shows the player when ActiveUserIndex is 0 and the npc when it is
				// 1; the right row swaps them. Any other index leaves the row blank.
				if (cGlobalManager.instance.ActiveUserIndex == 0) {
					for (int i = 0; i < xr_GameData.instance.player.winCount; i++)	counter[i] = counterOn;
				} else if (cGlobalManager.instance.ActiveUserIndex == 1) {
					for (int i = 0; i < xr_GameData.instance.npc.winCount; i++)		counter[i] = counterOn;
				}
			} else {
				if (cGlobalManager.instance.ActiveUserIndex == 0) {
					for (int i = 0; i < xr_GameData.instance.npc.winCount; i++)		counter[i] = counterOn;
				} else if (cGlobalManager.instance.ActiveUserIndex == 1) {
					for (int i = 0; i < xr_GameData.instance.player.winCount; i++)	counter[i] = counterOn;
				}
			}
		}
	}

	//	==============================================================================================================
	void OnGUI () {

		// check rendering event
		if (Event.current.type != EventType.Repaint)					return;
		if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_INTRO)	return;
		if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_END)		return;
		// In G3_Octopus, ActiveUserIndex 2 hides both rows entirely.
		if (Application.loadedLevelName == "G3_Octopus" && cGlobalManager.instance.ActiveUserIndex == 2)		return;

		// show game count
		if (isLeft) {
			for (int i = 0; i < gameNum; i++) {
				// Slots step 21 px leftward and are 19 px wide, leaving a 2 px gap. On a 480x320
				// screen, slot 0 starts at x 240-49.5-9.5 = 181 and slot 1 at 160, both at y
				// 160-114-11 = 35.
				Rect screenRect = new Rect(Screen.width / 2 + counterOffset.x - i * 21f - (counterSize.x / 2), Screen.height / 2 + counterOffset.y - (counterSize.y / 2), counterSize.x, counterSize.y);
				Graphics.DrawTexture (screenRect, counter[i]);
			}
		} else {
			for (int i = 0; i < gameNum; i++) {
				// The mirror of the left row: on a 480-wide screen, slot 0 starts at x
				// 240+49.5-9.5 = 280 and each next slot sits 21 px further right.
				Rect screenRect = new Rect(Screen.width / 2 - counterOffset.x + i * 21f - (counterSize.x / 2), Screen.height / 2 + counterOffset.y - (counterSize.y / 2), counterSize.x, counterSize.y);
				Graphics.DrawTexture (screenRect, counter[i]);
			}
		}
	}

}
