/*
 * Shows one of two textures on the cInputButton of the same object, for both the pressed and the
 * released state, according to the binding's login status. Start applies this once. Update applies
 * it again only when the status differs from the cached m_PrevLoginStatus, so the textures change
 * on the frame the status flips.
 */
using UnityEngine;

public class cFacebookButton : MonoBehaviour {

	public Texture2D m_BeforeLoginTexture = null;
	public Texture2D m_AfterLoginTexture = null;
	
	cInputButton m_InputButton = null;
	
	bool m_PrevLoginStatus = false;
	// Use this for initialization
	void Start ()
	{
		m_InputButton = this.GetComponent<cInputButton>();
		
		if ( GalraRexBinding.isLoginFacebook() == false ) {
			m_InputButton.m_UpTexture = m_BeforeLoginTexture;
			m_InputButton.m_DownTexture = m_BeforeLoginTexture;
			m_PrevLoginStatus = false;
		}
		else {
			m_InputButton.m_UpTexture = m_AfterLoginTexture;
			m_InputButton.m_DownTexture = m_AfterLoginTexture;
			m_PrevLoginStatus = true;	
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( m_PrevLoginStatus != GalraRexBinding.isLoginFacebook() ) {
			
			if ( GalraRexBinding.isLoginFacebook() == false ) {
				m_InputButton.m_UpTexture = m_BeforeLoginTexture;
				m_InputButton.m_DownTexture = m_BeforeLoginTexture;
				m_PrevLoginStatus = false;
			}
			else {
				m_InputButton.m_UpTexture = m_AfterLoginTexture;
				m_InputButton.m_DownTexture = m_AfterLoginTexture;
				m_PrevLoginStatus = true;	
			}
		}
	}
}
