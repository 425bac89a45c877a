/*
 * Runs the same open/close slide as cOptionUI, but with three buttons, a slower rise and a
 * background whose height is not clamped, and it starts open rather than closed. Update reads the
 * option button only while open or closed. FixedUpdate animates only while opening or closing. The
 * Set methods switch the child buttons' animation and input components and the option button on
 * and off around each move.
 */
using UnityEngine;

public class cOptionUIInGame : MonoBehaviour {
	
	public GUITexture m_VibrationGT;
	public GUITexture m_BGMGT;
	public GUITexture m_EffectGT;
	public GUITexture m_BG;
	cInputButton m_OptionBtn;
	
	enum state_e
	{
		opening,
		open,
		closing,
		close
	}
	
	state_e m_State;
	/// <summary>
	/// The rise is 15 per fixed tick against a fall of 20, so opening takes more ticks than closing
	/// over the same distance.
	/// </summary>
	float m_UpSpeed = 15;
	float m_DownSpeed = 20;
	// Use this for initialization
	void Start () {
		m_OptionBtn = GetComponent<cInputButton>();
		// SetOpening then SetOpen leaves the panel open, with the child buttons live and
		// ResetInitRect called where the scene placed them.
		SetOpening();
		SetOpen();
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
		// Height is not clamped here, so it keeps whatever value the last slide left.
		m_BG.pixelInset = new Rect(m_BG.pixelInset.xMin, m_BG.pixelInset.yMin,
		                           m_BG.pixelInset.width, m_BG.pixelInset.height + m_UpSpeed);
		
		
		// Each button uses the same -155 visibility line for its bottom edge.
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
		
		if( m_BG.pixelInset.height > 0 )
		{
			m_BG.enabled = true;
		}
		else
		{
			m_BG.enabled = false;
		}
		
		
		// 다 돌아갔으면 버튼 ON
		if( m_BG.pixelInset.height >= 170 )
		{
			// Opening ends once the background height reaches 170: from -80 at 15 per tick it is
			// 160 after 16 ticks and 175 after 17, which calls SetOpen.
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
		m_VibrationGT.pixelInset = new Rect(m_VibrationGT.pixelInset.xMin, m_VibrationGT.pixelInset.yMin - m_DownSpeed,
		                                    m_VibrationGT.pixelInset.width, m_VibrationGT.pixelInset.height);
		m_BGMGT.pixelInset = new Rect(m_BGMGT.pixelInset.xMin, m_BGMGT.pixelInset.yMin - m_DownSpeed,
		                              m_BGMGT.pixelInset.width, m_BGMGT.pixelInset.height);
		m_EffectGT.pixelInset = new Rect(m_EffectGT.pixelInset.xMin, m_EffectGT.pixelInset.yMin - m_DownSpeed,
		                                 m_EffectGT.pixelInset.width, m_EffectGT.pixelInset.height);
		m_BG.pixelInset = new Rect(m_BG.pixelInset.xMin, m_BG.pixelInset.yMin,
		                           m_BG.pixelInset.width,  m_BG.pixelInset.height - m_DownSpeed);
		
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
		
		
		// The background is hidden as soon as its height is zero or less, but it only counts as
		// done at -70 or below, so closing runs for extra ticks: from 180 it hides after 9 ticks
		// and counts at -80 after 13.
		if( m_BG.pixelInset.height > -70 )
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
		if( cnt == 4 )
		{
			// Closing needs all three buttons below -155 and the background height at -70 or less.
			SetClose();
		}
	}
	
	void SetOpen()
	{
		// ResetInitRect is called on each button's cButtonAnimation at its slid-in position before
		// the component is enabled again.
		m_State = state_e.open;
		m_VibrationGT.GetComponent<cButtonAnimation>().ResetInitRect();
		m_BGMGT.GetComponent<cButtonAnimation>().ResetInitRect();
		m_EffectGT.GetComponent<cButtonAnimation>().ResetInitRect();
		
		m_VibrationGT.GetComponent<cButtonAnimation>().enabled = true;
		m_BGMGT.GetComponent<cButtonAnimation>().enabled = true;
		m_EffectGT.GetComponent<cButtonAnimation>().enabled = true;
		
		m_VibrationGT.GetComponent<cInputButton>().enabled = true;
		m_BGMGT.GetComponent<cInputButton>().enabled = true;
		m_EffectGT.GetComponent<cInputButton>().enabled = true;
		
		m_OptionBtn.enabled = true;
	}
	
	void SetOpening()
	{
		m_State = state_e.opening;
		// Only the option button is switched off; child inputs stay off from SetClosing.
		m_OptionBtn.enabled = false;
	}
	
	void SetClose()
	{
		m_State = state_e.close;
		m_VibrationGT.enabled = false;
		m_BGMGT.enabled = false;
		m_EffectGT.enabled = false;
		m_BG.enabled = false;
		// The next release of the option button starts opening.
		m_OptionBtn.enabled = true;
	}
	
	void SetClosing()
	{
		m_State = state_e.closing;
		m_VibrationGT.GetComponent<cButtonAnimation>().enabled = false;
		m_BGMGT.GetComponent<cButtonAnimation>().enabled = false;
		m_EffectGT.GetComponent<cButtonAnimation>().enabled = false;
		
		m_VibrationGT.GetComponent<cInputButton>().enabled = false;
		m_BGMGT.GetComponent<cInputButton>().enabled = false;
		m_EffectGT.GetComponent<cInputButton>().enabled = false;
		
		// The option button stays off until SetOpen or SetClose, so taps during the slide are
		// ignored.
		m_OptionBtn.enabled = false;
	}
}
