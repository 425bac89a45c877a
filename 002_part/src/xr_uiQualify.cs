/*
 * Draws a qualifying readout at the top centre of the screen: two pieces cut from m_Qualify and
 * three digits of mainTimerMax taken from a ten-cell number strip. Update advances a wrapping
 * frame counter, which OnGUI uses to blink the readout outside the play, restart and result
 * states.
 */
using UnityEngine;


public class xr_uiQualify : MonoBehaviour 
{
	void Start ()
	{

	}

	void Update()
	{
		if (xr_GameData.instance.pause)	return;

		// Counts only unpaused frames. It wraps by 10000, a multiple of 40, so the blink phase
		// carries on unchanged.
		frameCnt++;
		if (frameCnt > 10000)
			frameCnt -= 10000;
	}

	public Texture2D m_Qualify;
	public Texture2D m_NumberTexture;

	int frameCnt;
	void OnGUI()
	{
		if (Event.current.type != EventType.Repaint)
			return;

		if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY &&
			xr_GameData.instance.mainState != MAINSTATE.sMAIN_RESTART &&
			xr_GameData.instance.mainState != MAINSTATE.sMAIN_RESULT)
		{
			// Blinks 20 frames hidden, 20 shown. For example, frameCnt 25 gives 1, which is odd,
			// so the readout draws.
			if (frameCnt/20 % 2 == 0)	return;
		}

		if (xr_GameData.instance.mainState	== MAINSTATE.sMAIN_END)	return;

		// print timer
		int timer = Mathf.FloorToInt(xr_GameData.instance.mainTimerMax);
		Graphics.DrawTexture(new Rect(Screen.width/2 - 30, 7, 62.32f,  20.9f ), m_Qualify, new Rect(0.32f, 0, 0.4f, 1), 0, 0, 0, 0);
		Graphics.DrawTexture(new Rect(Screen.width/2 + 14, 28, 16.4f,  22 ), m_Qualify, new Rect(0.22f, 0, 0.1f, 1), 0, 0, 0, 0);

		// The source x is the digit divided by 10 on a ten-cell strip. For example, 75 gives
		// hundreds 0, tens 7 and ones 5.
		Graphics.DrawTexture(new Rect(Screen.width/2 - 28, 23, 17, 17.85f), m_NumberTexture, new Rect(timer/100%10 / 10f, 0, 0.1f, 1), 0, 0, 0, 0);
		Graphics.DrawTexture(new Rect(Screen.width/2 - 14, 23, 17, 17.85f), m_NumberTexture, new Rect(timer/10%10 / 10f, 0, 0.1f, 1), 0, 0, 0, 0);
		Graphics.DrawTexture(new Rect(Screen.width/2, 23, 17, 17.85f), m_NumberTexture, new Rect(timer%10 / 10f, 0, 0.1f, 1), 0, 0, 0, 0);
	}
}
