/*
 * Passes presses of the avoid and attack on-screen buttons to the punch player while the controls
 * are shown and processing is on. It also shows, hides or fades both buttons together.
 */
using UnityEngine;

public class cPunchControlUI : MonoBehaviour
{
	public cInputButtonMulti m_AvoidBtn = null;
	public cInputButtonMulti m_AttackBtn = null;
	public cPunchPlayer m_Player = null;
	private bool m_ShowUI = false;
	private bool m_Process= false;
	// Use this for initialization
	void Start ()
	{
		ShowUI = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(false == m_ShowUI)
			return;

		if(false == m_Process)
			return;

		// Avoid takes priority when both buttons are down in the same frame. Only the handled
		// button's flags are reset, so the attack press is handled on the next frame.
		if(m_AvoidBtn.ButtonDown) {
				m_Player.AvoidKeyDown();
				m_AvoidBtn.ResetUpDown();
		} else if(m_AttackBtn.ButtonDown) {
				m_Player.AttackKeyDown();
				m_AttackBtn.ResetUpDown();
		}
	}

	public bool ShowUI {
		get{return m_ShowUI;}
		set{
			m_ShowUI = value;
			m_AvoidBtn.ShowUI = m_ShowUI;
			m_AttackBtn.ShowUI = m_ShowUI;
		}
	}

	public bool Process {
		get{return m_Process;}
		set{m_Process = value;}
	}


	public void FadeIn() {
		this.StartCoroutine(m_AvoidBtn.FadeIn());
		this.StartCoroutine(m_AttackBtn.FadeIn());
	}

	public void FadeOut() {
		this.StartCoroutine(m_AvoidBtn.FadeOut());
		this.StartCoroutine(m_AttackBtn.FadeOut());
	}


}
