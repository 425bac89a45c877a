/*
 * For ActiveUserIndex 2 only, shows xr_GameData.record as digits near the top right. Update splits
 * the value into digits and positions them, and OnGUI draws them from a ten-cell strip.
 */
using UnityEngine;

public class xr_uiRecordRope : MonoBehaviour
{
	void Start()
	{
		
	}
	
	void Update()
	{
		if (xr_GameData.instance.pause)	return;

		if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_END)	return;
		if (cGlobalManager.instance.ActiveUserIndex != 2) return;

		count = 0;
		
		int combo = xr_GameData.instance.record;
		// Clamping to 9999 keeps the count at four digits or fewer. Digits are stored lowest
		// first: 345 gives 5, 4, 3 at x 370, 342, 314, so the ones digit is rightmost. A value of
		// 0 still yields one digit.
		combo = Mathf.Clamp(combo, 0, 9999);
		
		while(true)
		{
			remainder[count++] = combo%10;
			combo = combo/10;
			if (combo == 0)
				break;
		}
		
		for (int i=0; i<count; i++)
		{
			Vector2 pos = new Vector2(370-i*28, 14);
			screenRect[i] = new Rect(pos.x, pos.y, 35, 43);
		}
	}

	int count = 0;
	int[] remainder = new int[10];

	public Texture2D m_Number;
	public Texture2D m_Times;

	Rect[] screenRect = new Rect[10];
	void OnGUI()
	{
		if (Event.current.type != EventType.Repaint)
			return;

		if(xr_GameData.instance.mainState == MAINSTATE.sMAIN_INTRO)
			return;
		
		if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_END)	return;

		if (cGlobalManager.instance.ActiveUserIndex != 2) return;

		for (int i=0; i<count; i++)
			Graphics.DrawTexture(screenRect[i], m_Number, new Rect(remainder[i] * 0.1f, 0, 0.1f, 1), 0, 0, 0, 0);
	}
}
