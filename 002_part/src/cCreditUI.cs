/*
 * Draws a scrolling credits list inside a fixed-size screen area that follows the object's
 * transform. The list auto-scrolls slowly and can be dragged with one finger. Start builds the
 * version label shown second in the list. Update moves the area, reads input, handles the terms
 * button and advances m_ScrollPosition, which wraps within (0, 1020]. OnGUI then lays the labels
 * out top to bottom in a scroll view with hidden scrollbars, at the position the latest Update
 * left in the shared fields.
 */
using UnityEngine;

public class cCreditUI : MonoBehaviour {
	
	/// <summary>
	/// Screen area of the scroll view; Update replaces x and y every frame but keeps the 342 by 194
	/// size.
	/// </summary>
	private Rect m_Rect = new Rect( 68, 58, 342, 194 );
	
	private bool m_ScrollView = false;
	
	private Vector2 m_MousePrevPos;
	private Vector2 m_ScrollPosition = Vector2.zero;
	/// <summary>
	/// Per-frame auto-scroll step in pixels; a drag sets it to the last drag step, and after
	/// release it eases back to m_ScrollSpeed.
	/// </summary>
	private float m_CurSpeed;
	private float m_ScrollSpeed = 0.4f;
	
	/// <summary>
	/// -1 while nothing is dragging; otherwise the finger whose input moves the list.
	/// </summary>
	private int m_ScrollFingerId = -1;
	
	/// <summary>
	/// Vertical advances OnGUI uses after a single line and after a paragraph.
	/// </summary>
	public float m_LineSpace = 18.0f;
	public float m_ParagraphSpace = 45.0f;
	
	public cInputButton m_TermsAgreeBtn = null;
	
	private string m_Version = null;
	
	// Use this for initialization
	void Start ()
	{
		m_CurSpeed = m_ScrollSpeed;
		
		// The label is VERSION_STRING, an underscore, "T" on the test server, then a two-letter
		// code per build variant; a variant not listed adds nothing, so a test-server build of the
		// second listed variant ends in "_TGP".
		m_Version = cClientInfo.VERSION_STRING;
		m_Version += "_";
		
		if ( GlobalDefine.USE_TEST_SERVER == true ) {
			m_Version += "T";
		}
		
		switch ( cClientInfo.OS_VERSION ) {
		case cClientInfo.VERSION.ANDROID_GOOGLE_FREE:
			m_Version += "GF";
			break;
		case cClientInfo.VERSION.ANDROID_GOOGLE_PAID:
			m_Version += "GP";
			break;
		case cClientInfo.VERSION.ANDROID_OLLEH_FREE:
			m_Version += "OF";
			break;
		case cClientInfo.VERSION.ANDROID_OLLEH_PAID:
			m_Version += "OP";
			break;
		case cClientInfo.VERSION.ANDROID_TSTORE_FREE:
			m_Version += "TF";
			break;
		case cClientInfo.VERSION.ANDROID_TSTORE_PAID:
			m_Version += "TP";
			break;
		case cClientInfo.VERSION.ANDROID_UPLUS_FREE:
			m_Version += "UF";
			break;
		case cClientInfo.VERSION.ANDROID_UPLUS_PAID:
			m_Version += "UP";
			break;
		case cClientInfo.VERSION.IOS_FREE:
			m_Version += "IF";
			break;
		case cClientInfo.VERSION.IOS_PAID:
			m_Version += "IP";
			break;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While any window is open the credits ignore input and stop scrolling, and the terms
		// button below is not checked.
		if ( cWindowManager.instance.WindowOn == true ) {
			return;
		}
		
		float xPos = this.transform.position.x;
		float yPos = this.transform.position.y;
		
		// Transform x and y act as fractions of the screen size, added to fixed offsets. With x at
		// 0.1 on an 800-wide screen the left edge is 148, and y is negated so a positive y moves
		// the area up.
		m_Rect = new Rect( (float)Screen.width * xPos + 68.0f, (float)-Screen.height * yPos + 58.0f, m_Rect.width, m_Rect.height );
	
		// GUI rectangles count y from the top, so the input hit test gets the same area with y
		// counted from the bottom; at height 480 the default area (yMax 252) becomes y 228.
		Rect tempRect = new Rect( m_Rect.x, Screen.height - m_Rect.yMax, m_Rect.width, m_Rect.height );
	
		cInputManager.InputState inputState = cInputManager.instance.GetInputState( tempRect );	

		cInputManager.InputState scrollState = cInputManager.instance.GetInputState( m_ScrollFingerId );
		
		// 약관 보기로 가능
		if ( m_TermsAgreeBtn.ButtonUp == true ) {
			Application.OpenURL("http://m.publisher.example/mobilepolicy2.c2s");
			
			m_TermsAgreeBtn.ResetUpDown();
		}

		// A press inside the area starts a drag only when no finger is already captured; that
		// frame records the start position and does not move the list.
		if ( inputState.Down == true && m_ScrollFingerId == -1 ) {
			m_MousePrevPos = inputState.Position;
			m_ScrollView = true;
			m_ScrollFingerId = inputState.FingerId;
		}
		else if ( m_ScrollView == true && scrollState.State == true ) {
			// Each held frame moves the list by the finger's movement since the last frame. A y
			// going from 100 to 110 gives delta.y of -10, so the scroll y rises by 10 and the
			// speed becomes 10.
			Vector2 delta = m_MousePrevPos - scrollState.Position;
			m_MousePrevPos = scrollState.Position;
			
			m_ScrollPosition += new Vector2( delta.x, -delta.y );
			m_CurSpeed = -delta.y;
			
			// Wrapping keeps y in (0, 1020], one step per frame: 1021 becomes 1 and -5 becomes
			// 1015.
			if ( m_ScrollPosition.y > 1020.0f ) {
				m_ScrollPosition.y = m_ScrollPosition.y - 1020.0f;
			}
			
			if ( m_ScrollPosition.y <= 0.0f ) {
				m_ScrollPosition.y = m_ScrollPosition.y + 1020.0f;
			}
		}
		else {
			// When not dragging, the speed moves 20% of the way toward m_ScrollSpeed each frame,
			// so 10 becomes 8.08, and the list keeps scrolling by it.
			m_CurSpeed = Mathf.Lerp( m_CurSpeed, m_ScrollSpeed, 0.2f );
			m_ScrollPosition.y += m_CurSpeed;
			
			if ( m_ScrollPosition.y > 1020.0f ) {
				m_ScrollPosition.y = m_ScrollPosition.y - 1020.0f;
			}
			
			if ( m_ScrollPosition.y <= 0.0f ) {
				m_ScrollPosition.y = m_ScrollPosition.y + 1020.0f;
			}
			
			// Any frame without a held, captured finger ends the drag, including the frame the
			// finger lifts.
			m_ScrollView = false;
			m_ScrollFingerId = -1;
		}
	}
	
	void OnGUI () 
	{
		float yPos = 10.0f;

		// A zero-width vertical scrollbar and a fully transparent GUI.color hide the view's own
		// scrollbars, and the colour is made opaque again before the labels. GUI.skin is shared,
		// so these settings and the label settings below stay in effect for later GUI code.
		GUI.skin.verticalScrollbar.fixedWidth = 0.0f;
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		// Content spans y -200 to 1000 and is 17 narrower than the view; the position comes only
		// from Update, and the value BeginScrollView returns is not stored.
		GUI.BeginScrollView( m_Rect, m_ScrollPosition, new Rect(0f, -200f, m_Rect.width-17f, 1200.0f) );
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
				
		GUI.skin.label.font = cFontManager.instance.Font14BoldEnglish;
		GUI.Label(new Rect(17.0f, yPos, m_Rect.width-34.0f, 60f), "Come on Baby!" );
		yPos += m_LineSpace;
		
		GUI.Label(new Rect(17.0f, yPos, m_Rect.width-34.0f, 60f), m_Version);
		yPos += m_ParagraphSpace;
		
		GUI.skin.label.font = cFontManager.instance.Font14English;
		GUI.Label(new Rect(17.0f, yPos, m_Rect.width-34.0f, 120f), "Copyright (c)2012 Lorbedor Corp." );
		yPos += m_LineSpace;
		GUI.Label(new Rect(17.0f, yPos, m_Rect.width-34.0f, 120f), "Developed by Lorbedor Corp." );
		yPos += m_LineSpace;
		GUI.Label(new Rect(17.0f, yPos, m_Rect.width-34.0f, 120f), "All rights reserved." );
		yPos += m_LineSpace;
		GUI.Label(new Rect(17.0f, yPos, m_Rect.width-34.0f, 120f), "Published by GalraRex." );
		yPos += m_ParagraphSpace;
		
		// Roles and names form two columns starting at the same y; tempYPos lets the names column
		// restart where the roles began.
		float tempYPos = yPos;
		
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		GUI.skin.label.normal.textColor = new Color( 180.0f/255.0f, 180.0f/255.0f, 180.0f/255.0f );
		GUI.skin.label.font = cFontManager.instance.Font14BoldEnglish;
		// Each role advances by the height of its names. Programmers has four names, so it gets
		// three line steps plus one paragraph, and it sits 108 below Producer by default, level
		// with its first name.
		GUI.Label ( new Rect(17.0f, yPos, 120.0f, 30.0f), "Producer" ); yPos += m_ParagraphSpace;
		GUI.Label ( new Rect(17.0f, yPos, 120.0f, 30.0f), "Game Designers" ); yPos += m_LineSpace+m_ParagraphSpace;
		GUI.Label ( new Rect(17.0f, yPos, 120.0f, 30.0f), "Programmers" ); yPos += m_LineSpace*3.0f+m_ParagraphSpace;
		GUI.Label ( new Rect(17.0f, yPos, 120.0f, 30.0f), "Graphic Artists" ); yPos += m_LineSpace*3.0f+m_ParagraphSpace;
		GUI.Label ( new Rect(17.0f, yPos, 120.0f, 30.0f), "Special Thanks" ); yPos += m_LineSpace*5.0f+m_ParagraphSpace;
		
		GUI.skin.label.normal.textColor = Color.black;
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.skin.label.font = cFontManager.instance.Font14English;
		
		// The roles column's final yPos is dropped here, so the end of the names column decides
		// where the closing lines go.
		yPos = tempYPos;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 30.0f), "Alex Morgan" ); yPos += m_ParagraphSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 60.0f), "Alex Morgan" ); yPos += m_LineSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 60.0f), "Chris Walker" ); yPos += m_ParagraphSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 60.0f), "Daniel Reed / Chief" ); yPos += m_LineSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 60.0f), "Eric Foster / Client" ); yPos += m_LineSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 60.0f), "Frank Hayes / Server" ); yPos += m_LineSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 60.0f), "Chris Walker / Server" ); yPos += m_ParagraphSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 70.0f), "George Bennett / 3D" ); yPos += m_LineSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 70.0f), "Henry Collins / 3D" ); yPos += m_LineSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 70.0f), "Ian Brooks / Illust" ); yPos += m_LineSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 70.0f), "Jack Turner / Animation" ); yPos += m_ParagraphSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 70.0f), "M.R. Stone" ); yPos += m_LineSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 70.0f), "Skyline" ); yPos += m_LineSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 70.0f), "Kevin Price" ); yPos += m_LineSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 70.0f), "Liam Gray" ); yPos += m_LineSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 70.0f), "Mia Howard" ); yPos += m_LineSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 70.0f), "Lucky Bean" ); yPos += m_LineSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 70.0f), "Nolan,AB,BLUEFOX,CD,EF" ); yPos += m_LineSpace;
		// This extra line step leaves a blank row before the last name.
		yPos += m_LineSpace;
		GUI.Label ( new Rect(160.0f, yPos, 250.0f, 70.0f), "and You !" ); yPos += m_ParagraphSpace;

		// The closing lines are centred across the full width again, below the last name.
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		
		GUI.Label(new Rect(17.0f, yPos, m_Rect.width-34.0f, 120f), "Presented by Lorbedor Corp." );
		yPos += m_LineSpace;
		GUI.Label(new Rect(17.0f, yPos, m_Rect.width-34.0f, 120f), "http://www.studio.example" );
		yPos += m_LineSpace;
		yPos += m_LineSpace;
		GUI.Label(new Rect(17.0f, yPos, m_Rect.width-34.0f, 120f), "http://www.game.example" );
		yPos += m_ParagraphSpace;
		
		GUI.EndScrollView();
	}
	
}
