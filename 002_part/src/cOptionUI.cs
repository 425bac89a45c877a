/*
 * Slides a four-button options panel, with a background that grows and shrinks, in and out when
 * the option button on this GameObject is released. Update reads that button only in the resting
 * open and close states. FixedUpdate moves the textures one step per fixed tick only in opening
 * and closing. The Set methods switch the state and turn the child buttons' animation and input
 * components and the option button on or off, so no taps are taken while the panel moves.
 */
using UnityEngine;

public class cOptionUI : MonoBehaviour {

	public GUITexture m_VibrationGT;
	public GUITexture m_BGMGT;
	public GUITexture m_EffectGT;
	public GUITexture m_CreditGT;
	public GUITexture m_BG;
	cInputButton m_OptionBtn;

	public enum state_e
	{
		opening,
		open,
		closing,
		close
		}

	state_e m_State;
	/// <summary>
	/// Pixels per fixed tick, added to each button's y and to the background's height.
	/// </summary>
	float m_UpSpeed = 20;
	float m_DownSpeed = 20;
	// Use this for initialization
	void Start () {
		m_OptionBtn = GetComponent<cInputButton>();
		// SetClosing runs first so the child buttons' animation and input components are switched
		// off; SetClose alone only hides the textures, so together they leave the panel closed and
		// inert.
		SetClosing();
		SetClose();
	}
	
	// Update is called once per frame
	void Update () {
		switch(m_State)
		{
		case state_e.open:
			UpdateOpen();
			break;
		case state_e.opening:
			break;
		case state_e.close:
			UpdateClose();
			break;
		case state_e.closing:
			break;
		}
	}

	void FixedUpdate()
	{
		switch(m_State)
		{
		case state_e.open:
			break;
		case state_e.opening:
			FixedUpdateOpening();
			break;
		case state_e.close:
			break;
		case state_e.closing:
			FixedUpdateClosing();
			break;
		}
	}

	void UpdateOpen()
	{
		// The option button is disabled during opening and closing, so a release is only read here
		// and in UpdateClose.
		if( m_OptionBtn.ButtonUp )
		{
			SetClosing();
			cSoundManager.instance.PlayButtonSound();			// 사운드 재생.
			m_OptionBtn.ResetUpDown();
		}
	}

	void FixedUpdateOpening()
	{
		// 차례로 UP
		m_VibrationGT.pixelInset = new Rect(m_VibrationGT.pixelInset.xMin, m_VibrationGT.pixelInset.yMin + m_UpSpeed,
			m_VibrationGT.pixelInset.width, m_VibrationGT.pixelInset.height);
		m_BGMGT.pixelInset = new Rect(m_BGMGT.pixelInset.xMin, m_BGMGT.pixelInset.yMin + m_UpSpeed,
			m_BGMGT.pixelInset.width, m_BGMGT.pixelInset.height);
		m_EffectGT.pixelInset = new Rect(m_EffectGT.pixelInset.xMin, m_EffectGT.pixelInset.yMin + m_UpSpeed,
			m_EffectGT.pixelInset.width, m_EffectGT.pixelInset.height);
		m_CreditGT.pixelInset = new Rect(m_CreditGT.pixelInset.xMin, m_CreditGT.pixelInset.yMin + m_UpSpeed,
			m_CreditGT.pixelInset.width, m_CreditGT.pixelInset.height);
		// The background grows in height rather than moving, and the clamp keeps it within -20 to
		// 250.
		m_BG.pixelInset = new Rect(m_BG.pixelInset.xMin, m_BG.pixelInset.yMin,
			m_BG.pixelInset.width, Mathf .Clamp(m_BG.pixelInset.height + m_UpSpeed, -20, 250));


		// Each texture is drawn only while its bottom edge is above -155, so each button appears
		// as it climbs past that line.
		if( m_VibrationGT.pixelInset.y > -155 )
		{
			m_VibrationGT.enabled = true;
		}
		else
		{
			m_VibrationGT.enabled = false;
		}
		
		if( m_BGMGT.pixelInset.y > -155 )
		{
			m_BGMGT.enabled = true;
		}
		else
		{
			m_BGMGT.enabled = false;
		}

		if( m_EffectGT.pixelInset.y > -155 )
		{
			m_EffectGT.enabled = true;
		}
		else
		{
			m_EffectGT.enabled = false;
		}

		if( m_CreditGT.pixelInset.y > -155 )
		{
			m_CreditGT.enabled = true;
		}
		else
		{
			m_CreditGT.enabled = false;
		}

		if( m_BG.pixelInset.height > 0 )
		{
			m_BG.enabled = true;
		}
		else
		{
			m_BG.enabled = false;
		}


		// 다 돌아갔으면 버튼 ON
		if( m_BG.pixelInset.height >= 210 )
		{
			// Opening ends on the background height, not on button positions: from height 0 at 20
			// per tick it reads 200 after ten ticks and 220 after eleven, so the eleventh tick
			// calls SetOpen.
			SetOpen();
		}
	}

	void UpdateClose()
	{
		if( m_OptionBtn.ButtonUp )
		{
			SetOpening();
			cSoundManager.instance.PlayButtonSound();			// 사운드 재생.
			m_OptionBtn.ResetUpDown();
		}
	}

	void FixedUpdateClosing()
	{
		// 차례로 down
		int cnt = 0;
		// cnt counts the elements already hidden on this tick; it starts at zero on every call.
		m_VibrationGT.pixelInset = new Rect(m_VibrationGT.pixelInset.xMin, m_VibrationGT.pixelInset.yMin - m_DownSpeed,
			m_VibrationGT.pixelInset.width, m_VibrationGT.pixelInset.height);
		m_BGMGT.pixelInset = new Rect(m_BGMGT.pixelInset.xMin, m_BGMGT.pixelInset.yMin - m_DownSpeed,
			m_BGMGT.pixelInset.width, m_BGMGT.pixelInset.height);
		m_EffectGT.pixelInset = new Rect(m_EffectGT.pixelInset.xMin, m_EffectGT.pixelInset.yMin - m_DownSpeed,
			m_EffectGT.pixelInset.width, m_EffectGT.pixelInset.height);
		m_CreditGT.pixelInset = new Rect(m_CreditGT.pixelInset.xMin, m_CreditGT.pixelInset.yMin - m_DownSpeed,
			m_CreditGT.pixelInset.width, m_CreditGT.pixelInset.height);
		// The -20 floor lets the height reach zero or below, which the check further down needs to
		// count the background as done, and stops it from falling further.
		m_BG.pixelInset = new Rect(m_BG.pixelInset.xMin, m_BG.pixelInset.yMin,
			m_BG.pixelInset.width, Mathf.Clamp(m_BG.pixelInset.height - m_DownSpeed, -20, 250));

		if( m_VibrationGT.pixelInset.y > -155 )
		{
			m_VibrationGT.enabled = true;
		}
		else
		{
			m_VibrationGT.enabled = false;
			cnt ++;
		}
		
		if( m_BGMGT.pixelInset.y > -155 )
		{
			m_BGMGT.enabled = true;
		}
		else
		{
			m_BGMGT.enabled = false;
			cnt ++;
		}

		if( m_EffectGT.pixelInset.y > -155 )
		{
			m_EffectGT.enabled = true;
		}
		else
		{
			m_EffectGT.enabled = false;
			cnt ++;
		}
		
		if( m_CreditGT.pixelInset.y > -155 )
		{
			m_CreditGT.enabled = true;
		}
		else
		{
			m_CreditGT.enabled = false;
			cnt ++;
		}

		if( m_BG.pixelInset.height > 0 )
		{
			if (m_BG.pixelInset.height > 0)
			{
				m_BG.enabled = true;
			}
			else
			{
				m_BG.enabled = false;
			}
		}
		else
		{
			m_BG.enabled = false;
			cnt ++;
		}

		// 다 돌아갔으면 버튼 ON
		if( cnt == 5 )
		{
			// Closing finishes only when all four buttons are below -155 and the background height
			// is at most zero, so cnt reaches 5.
			SetClose();
		}
	}

	void SetOpen()
	{
		m_State = state_e.open;
		// Each button's cButtonAnimation gets ResetInitRect at the slid-in position before the
		// component is enabled again.
		m_VibrationGT.GetComponent<cButtonAnimation>().ResetInitRect();
		m_BGMGT.GetComponent<cButtonAnimation>().ResetInitRect();
		m_EffectGT.GetComponent<cButtonAnimation>().ResetInitRect();
		m_CreditGT.GetComponent<cButtonAnimation>().ResetInitRect();

		m_VibrationGT.GetComponent<cButtonAnimation>().enabled = true;
		m_BGMGT.GetComponent<cButtonAnimation>().enabled = true;
		m_EffectGT.GetComponent<cButtonAnimation>().enabled = true;
		m_CreditGT.GetComponent<cButtonAnimation>().enabled = true;

		m_VibrationGT.GetComponent<cInputButton>().enabled = true;
		m_BGMGT.GetComponent<cInputButton>().enabled = true;
		m_EffectGT.GetComponent<cInputButton>().enabled = true;
		m_CreditGT.GetComponent<cInputButton>().enabled = true;

		m_OptionBtn.enabled = true;
	}

	void SetOpening()
	{
		// Only the option button is turned off; the child buttons stay off from SetClosing until
		// SetOpen.
		m_State = state_e.opening;
		m_OptionBtn.enabled = false;
	}

	void SetClose()
	{
		m_State = state_e.close;
		m_VibrationGT.enabled = false;
		m_BGMGT.enabled = false;
		m_EffectGT.enabled = false;
		m_CreditGT.enabled = false;
		m_BG.enabled = false;
		// Re-enabling the option button lets the next release start opening.
		m_OptionBtn.enabled = true;
	}

	void SetClosing()
	{
		m_State = state_e.closing;
		m_VibrationGT.GetComponent<cButtonAnimation>().enabled = false;
		m_BGMGT.GetComponent<cButtonAnimation>().enabled = false;
		m_EffectGT.GetComponent<cButtonAnimation>().enabled = false;
		m_CreditGT.GetComponent<cButtonAnimation>().enabled = false;
		m_VibrationGT.GetComponent<cInputButton>().enabled = false;
		m_BGMGT.GetComponent<cInputButton>().enabled = false;
		m_EffectGT.GetComponent<cInputButton>().enabled = false;
		m_CreditGT.GetComponent<cInputButton>().enabled = false;

		m_OptionBtn.enabled = false;
	}

	/// <summary>
	/// Exposes the current state to other scripts, with no setter.
	/// </summary>
	public state_e State { get { return m_State; } }
}
