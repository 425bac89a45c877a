/*
 * Shows win, lose or draw banners for both sides and ends the result phase on a timer. FixedUpdate
 * counts fixed steps while result is sUI_PROCESS and sets it to sUI_DONE once the count passes
 * 200. Update maps the outcome onto left and right textures according to the local user's slot,
 * and OnGUI draws them during the process phase.
 */
using UnityEngine;

public class xr_uiResult : MonoBehaviour
{
	int frameCnt;
	void Start ()
	{

	}

	public Texture2D m_Win;
	public Texture2D m_Lose;
	public Texture2D m_Draw;
	Texture2D resultL, resultR;
	void FixedUpdate()
	{
		if (xr_GameData.instance.pause)	return;

		// Resets while waiting, so each result phase counts from zero.
		if (xr_GameData.instance.result == UISTATE.sUI_WAIT)
		{
			frameCnt = 0;
		}

		if (xr_GameData.instance.result == UISTATE.sUI_PROCESS)
		{
			frameCnt++;
		}

		if(frameCnt > 200)
		{
			xr_GameData.instance.result = UISTATE.sUI_DONE;
		}
	}

	void Update()
	{
		if (xr_GameData.instance.pause)	return;

		if (xr_GameData.instance.win == RESULT.sRESULT_DRAW)
		{
			resultL = m_Draw;
			resultR = m_Draw;
		}
		else if (xr_GameData.instance.win == RESULT.sRESULT_LOSE)
		{
			// The result is from the local user's view. In slot 0 (left), a loss puts Lose on the
			// left; otherwise Lose goes on the right.
			if (cGlobalManager.instance.ActiveUserIndex == 0)
			{
				resultL = m_Lose;
				resultR = m_Win;
			}
			else
			{
				resultL = m_Win;
				resultR = m_Lose;
			}
		}
		else
		{
			// Any result other than draw or lose is treated as a win.
			if (cGlobalManager.instance.ActiveUserIndex == 0)
			{
				resultL = m_Win;
				resultR = m_Lose;
			}
			else
			{
				resultL = m_Lose;
				resultR = m_Win;
			}
		}
	}
	
	void OnGUI ()
	{
		if (Event.current.type != EventType.Repaint)
			return;

		if (xr_GameData.instance.result != UISTATE.sUI_PROCESS)
			return;
	
		Vector2 mWinerPos = new Vector2(-110, -60);
		Vector2 mLoserPos = new Vector2(110, -60);
		Vector2 mScale = new Vector2(180, 54);

		if (xr_GameData.instance.win == RESULT.sRESULT_DRAW)
			mScale = new Vector2(179, 45);

		// The banners are centred 110 px left and right of screen centre and 60 px above it. A
		// draw uses a 179x45 size instead of 180x54.
		Rect mResult = new Rect(Screen.width/2 + mWinerPos.x - mScale.x/2, Screen.height/2 + mWinerPos.y - mScale.y/2, mScale.x, mScale.y);
		Graphics.DrawTexture(mResult, resultL);

		mResult = new Rect(Screen.width/2 + mLoserPos.x - mScale.x/2, Screen.height/2 + mLoserPos.y - mScale.y/2, mScale.x, mScale.y);
		Graphics.DrawTexture(mResult, resultR);
	}
}
