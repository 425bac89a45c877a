/*
 * Times each side's run in three levels and shows the running times as digits. Update picks the
 * local user's slot (1 when ActiveUserIndex is 1, otherwise 0) and the opponent's slot. For each
 * level it adds frame time to each slot until that side finishes, then copies the value into
 * player.time or npc.time. For a networked opponent the flow reverses and the slot is read from
 * npc.time. Update then splits both slots into hundredths digits and lays out rects for OnGUI,
 * which draws slot 0 in the left layout and slot 1 in the right.
 */
using UnityEngine;


public class xr_uiRecordTimer : MonoBehaviour
{
	Vector2 m_TimerOffset = new Vector2(30f, 40f);
	Vector2 m_TimerROffset = new Vector2(-108f, 40f);
	Vector2 m_TimerSize	= new Vector2(21f, 14f);
	
	/// <summary>
	/// Elapsed seconds for each slot, capped at mainTimerMax.
	/// </summary>
	float[]	m_CurrTime = new float[2];

	void Start()
	{
		
	}

	void Update()
	{
		if (xr_GameData.instance.pause)	return;

		int index = 0;
		int otherIndex = 1;

		if (cGlobalManager.instance.ActiveUserIndex == 1)
		{
			index = 1;
			otherIndex = 0;
		}

		if (Application.loadedLevelName == "G1_Sprint")
		{
			if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_PLAY)
			{
				// Reaching z below -265 ends the local run. The slot stops counting, and its value
				// is written to player.time every frame.
				if (xr_GameData.instance.player.position.z < -265)
				{
					xr_GameData.instance.player.time = m_CurrTime[index];
				}
				else
				{
					m_CurrTime[index] += Time.deltaTime;
					m_CurrTime[index] = Mathf.Clamp(m_CurrTime[index], 0, xr_GameData.instance.mainTimerMax);
				}

				if (xr_GameData.instance.npc.position.z < -265)
				{
					if (xr_GameData.instance.player.position.z < -265)
					{
						// When both sides have finished with equal times, the opponent's slot
						// gains one more frame, so the two results differ.
						if (m_CurrTime[index] == m_CurrTime[otherIndex])
						{
							m_CurrTime[otherIndex] += Time.deltaTime;
						}
					}
					// With a real network peer, the opponent's slot comes from npc.time. Otherwise
					// the local count is the source and is written out.
					if (cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy)
					{
						m_CurrTime[otherIndex] = xr_GameData.instance.npc.time;
					}
					else
					{
						xr_GameData.instance.npc.time = m_CurrTime[otherIndex];
					}
				}
				else
				{
					m_CurrTime[otherIndex] += Time.deltaTime;
					m_CurrTime[otherIndex] = Mathf.Clamp(m_CurrTime[otherIndex], 0, xr_GameData.instance.mainTimerMax);
				}
			}
		}
		else if (Application.loadedLevelName == "G3_Octopus")
		{
			// Skipped for ActiveUserIndex 2. A side finishes at five wins. Reaching the cap also
			// records the time, while counting continues under the clamp.
			if (cGlobalManager.instance.ActiveUserIndex != 2 && xr_GameData.instance.mainState == MAINSTATE.sMAIN_PLAY)
			{
				if (xr_GameData.instance.player.winCount == 5)
				{
					xr_GameData.instance.player.time = m_CurrTime[index];
				}
				else
				{
					m_CurrTime[index] += Time.deltaTime;
					m_CurrTime[index] = Mathf.Clamp(m_CurrTime[index], 0, xr_GameData.instance.mainTimerMax);
					if (m_CurrTime[index] == xr_GameData.instance.mainTimerMax)
					{
						xr_GameData.instance.player.time = m_CurrTime[index];
					}
				}

				if (xr_GameData.instance.npc.winCount == 5)
				{
					if (cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy)
					{
						m_CurrTime[otherIndex] = xr_GameData.instance.npc.time;
					}
					else
					{
						xr_GameData.instance.npc.time = m_CurrTime[otherIndex];
					}
				}
				else
				{
					m_CurrTime[otherIndex] += Time.deltaTime;
					m_CurrTime[otherIndex] = Mathf.Clamp(m_CurrTime[otherIndex], 0, xr_GameData.instance.mainTimerMax);
					if (m_CurrTime[otherIndex] == xr_GameData.instance.mainTimerMax)
					{
						xr_GameData.instance.npc.time = m_CurrTime[otherIndex];
					}
				}
			}
		}
		else if (Application.loadedLevelName == "G5_Balance")
		{
			if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_PLAY)
			{
				// A side finishes once its balance state is fall or end.
				if (xr_GameData.instance.player.bState == BALASTATE.sBALA_FALL ||
				    xr_GameData.instance.player.bState == BALASTATE.sBALA_END)
				{
					xr_GameData.instance.player.time = m_CurrTime[index];
				}
				else
				{
					m_CurrTime[index] += Time.deltaTime;
					m_CurrTime[index] = Mathf.Clamp(m_CurrTime[index], 0, xr_GameData.instance.mainTimerMax);
					
					if (m_CurrTime[index] == xr_GameData.instance.mainTimerMax)
					{
						xr_GameData.instance.player.time = m_CurrTime[index];
					}
				}
				
				if (xr_GameData.instance.npc.bState == BALASTATE.sBALA_FALL ||
				    xr_GameData.instance.npc.bState == BALASTATE.sBALA_END)
				{
					if (cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy)
					{
						m_CurrTime[otherIndex] = xr_GameData.instance.npc.time;
					}
					else
					{
						xr_GameData.instance.npc.time = m_CurrTime[otherIndex];
					}
				}
				else
				{
					m_CurrTime[otherIndex] += Time.deltaTime;
					m_CurrTime[otherIndex] = Mathf.Clamp(m_CurrTime[otherIndex], 0, xr_GameData.instance.mainTimerMax);
					if (m_CurrTime[otherIndex] == xr_GameData.instance.mainTimerMax)
					{
						xr_GameData.instance.npc.time = m_CurrTime[otherIndex];
					}
				}
			}
		}
		else
		{
			// Any other level pauses the Unity Editor.
			Debug.Break();
		}

		count = 0;
		// Times are split into hundredths, lowest digit first. For example, 12.345 s becomes
		// 1234.5, the ceiling is 1235, and it is stored as 5, 3, 2, 1. Slots 0 and 1 hold the
		// fraction, and slot 2 onward whole seconds.
		quotient = Mathf.CeilToInt(m_CurrTime[0] * 100);
		while (true)
		{
			remainder1[count++] = quotient%10;
			quotient = quotient/10;
			if (quotient == 0)
				break;
		}

		count = 0;
		quotient = Mathf.CeilToInt(m_CurrTime[1] * 100);
		while (true)
		{
			remainder2[count++] = quotient%10;
			quotient = quotient/10;
			if (quotient == 0)
				break;
		}


		// The two fraction digits use smaller rects 8 px apart, and the whole-second digits larger
		// ones 12 px apart. For example, the screenRect1 x values are 180, 172, 155, 143 and 131.
		// screenRect2 is the single large layout for ActiveUserIndex 2.
		for (int i=0; i<5; i++)
		{
			if (i < 2)
			{
				screenRect1[i] = new Rect(180 - i*8, 35, 11.2f, 16.800001f);
				screenRect2[i] = new Rect(405 - i*21, 14, 26.4f, 34.4f);
				
				screenRect3[i] = new Rect(312 - i*8, 35, 11.2f, 16.800001f);
			}
			else
			{
				screenRect1[i] = new Rect(179 - i*12, 33, 14, 21);
				screenRect2[i] = new Rect(391 - i*26, 5, 33, 43);
				screenRect3[i] = new Rect(311 - i*12, 33, 14, 21);
			}
		}

		screenRect1_1 = new Rect(Screen.width/2 - m_TimerOffset.x - m_TimerSize.x, m_TimerOffset.y, m_TimerSize.x, m_TimerSize.y);
		sourceRect1_1 = new Rect(0, 0, 0.75f, 1);
		screenRect1_2 = new Rect(Screen.width/2 - m_TimerOffset.x - m_TimerSize.x - 23, m_TimerOffset.y, m_TimerSize.x, m_TimerSize.y);
		sourceRect1_2 = new Rect(0.75f, 0, 1, 1);

		screenRect2_1 = new Rect(368, 30, 18, 18);
		sourceRect2_1 = new Rect(0, 0, 0.3f, 1);
		screenRect2_2 = new Rect(426, 30, 42, 18);
		sourceRect2_2 = new Rect(0.3f, 0, 0.7f, 1);

		screenRect3_1 = new Rect(Screen.width/2 - m_TimerROffset.x - m_TimerSize.x - 5, m_TimerROffset.y, m_TimerSize.x, m_TimerSize.y);
		sourceRect3_1 = new Rect(0, 0, 0.75f, 1);
		screenRect3_2 = new Rect(Screen.width/2 - m_TimerROffset.x - m_TimerSize.x - 29, m_TimerROffset.y, m_TimerSize.x, m_TimerSize.y);
		sourceRect3_2 = new Rect(0.75f, 0, 1, 1);
	}
	
	public Texture2D m_SecPoint;
	public Texture2D[] m_NumberTexture;
	
	int count = 0;
	int quotient = 0;
	int[] remainder1 = new int[10];
	int[] remainder2 = new int[10];
	
	Rect[] screenRect1 = new Rect[5];
	Rect screenRect1_1;
	Rect sourceRect1_1;
	Rect screenRect1_2;
	Rect sourceRect1_2;
	Rect[] screenRect2 = new Rect[5];
	Rect screenRect2_1;
	Rect sourceRect2_1;
	Rect screenRect2_2;
	Rect sourceRect2_2;
	Rect[] screenRect3 = new Rect[5];
	Rect screenRect3_1;
	Rect sourceRect3_1;
	Rect screenRect3_2;
	Rect sourceRect3_2;
	
	public Texture2D m_SecPointS;
	public Texture2D m_NumberTextureS;
	
	void OnGUI()
	{
		if (Event.current.type != EventType.Repaint)
			return;

		if(xr_GameData.instance.mainState == MAINSTATE.sMAIN_INTRO)
			return;
		
		if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_END)	return;

		// No digits are drawn in the octopus level, and in the balance level they appear only for
		// ActiveUserIndex 2.
		if (Application.loadedLevelName == "G3_Octopus")
			return;
		if (Application.loadedLevelName == "G5_Balance") {
			if (cGlobalManager.instance.ActiveUserIndex != 2)
				return;
		}

		if (cGlobalManager.instance.ActiveUserIndex != 2)
		{
			for (int i=0; i<5; i++)
			{
				// All five slots are read whatever count is. The two fraction digits and the ones
				// of seconds always draw. The tens digit draws when it is nonzero or when slot 4
				// is nonzero. For example, 5.07 s draws 7, 0, 5.
				if (remainder1[i]!=0 || i < 3 || remainder1[4] != 0)
					Graphics.DrawTexture(screenRect1[i], m_NumberTexture[remainder1[i]]);
			}
		}
		else
		{
			// ActiveUserIndex 2 shows only slot 0, in the large layout from a ten-cell strip, and
			// returns before the right-hand timer.
			for (int i=0; i<5; i++)
			{
				if (remainder1[i]!=0 || i < 3 || remainder1[4] != 0)
					Graphics.DrawTexture(screenRect2[i], m_NumberTextureS, new Rect(remainder1[i] * 0.1f, 0, 0.1f, 1), 0, 0, 0, 0);
			}

			return;
		}

		if (cGlobalManager.instance.ActiveUserIndex == 2) return;

		// The right-hand timer comes from slot 1, with each digit choosing its own texture from
		// the array.
		for (int i=0; i<5; i++)
		{
			if (remainder2[i]!=0 || i < 3 || remainder2[4] !=0)
				Graphics.DrawTexture(screenRect3[i], m_NumberTexture[remainder2[i]]);
		}
	}
}
