/*
 * Blinks a hint texture centred on screen, showing or hiding it every 0.3 s. It destroys its
 * GameObject after 5 s, or once the device is turned to the orientation the hint asks for or laid
 * flat. The Vertical setter picks the portrait or the landscape hint, and Start chooses variant 1
 * or 2 of each from the screen orientation at that moment.
 */
using UnityEngine;

public class cOrientationUI : MonoBehaviour {

	Texture2D m_VerticalTexture;
	public Texture2D m_VerticalTexture1;
	public Texture2D m_VerticalTexture2;
	Texture2D m_HorizontalTexture;
	public Texture2D m_HorizontalTexture1;
	public Texture2D m_HorizontalTexture2;
	bool m_Vertical;
	bool m_Show = true;
	float m_TimeCnt;
	float m_TotalTime;

	// Use this for initialization
	void Start () {
		m_VerticalTexture = m_VerticalTexture2;
		m_HorizontalTexture = m_HorizontalTexture2;

		// Variant 1 of the portrait hint is used only when the screen is Portrait, and variant 1
		// of the landscape hint only when it is LandscapeLeft.
		if (Screen.orientation == ScreenOrientation.Portrait)
		{
			m_VerticalTexture = m_VerticalTexture1;
		}

		if (Screen.orientation == ScreenOrientation.LandscapeLeft)
		{
			m_HorizontalTexture = m_HorizontalTexture1;
		}
	}
	
	// Update is called once per frame
	void Update () {
		m_TimeCnt += Time.deltaTime;
		m_TotalTime += Time.deltaTime;

		if (m_TimeCnt > 0.3f)
		{
			// Resetting to zero drops any overshoot past 0.3 s, so each half-blink runs slightly
			// long.
			m_TimeCnt = 0;
			m_Show = !m_Show;
		}

		// 꺼졌을 때 - iOS에서는 시간 정해준 다음 사라짐
		if( m_TotalTime > 5)
		{
			DestroyObject(this.gameObject);
		}

		// 방향 바뀌었음
		if( m_Vertical )
		{
			if (Input.deviceOrientation == DeviceOrientation .Portrait || 
			    Input.deviceOrientation == DeviceOrientation .PortraitUpsideDown || 
			    Input.deviceOrientation == DeviceOrientation.FaceUp ||
			    Input.deviceOrientation == DeviceOrientation.FaceDown)
			{
				DestroyObject(this.gameObject);
			}
		}
		else
		{
			if (Input.deviceOrientation == DeviceOrientation .LandscapeLeft || 
			    Input.deviceOrientation == DeviceOrientation .LandscapeRight || 
			    Input.deviceOrientation == DeviceOrientation.FaceUp ||
			    Input.deviceOrientation == DeviceOrientation.FaceDown)
			{
				DestroyObject(this.gameObject);
			}
		}
	}

	void OnGUI()
	{
		if( m_Show  )
		{
			// A depth of -999 draws this over OnGUI output that has a higher depth.
			GUI.depth = -999;
			// 세로방향
			if( m_Vertical)
			{
				GUI.DrawTexture(new Rect(Screen.width*0.5f-m_VerticalTexture.width*0.5f, Screen.height*0.5f-m_VerticalTexture.height*0.5f,
				                         m_VerticalTexture.width, m_VerticalTexture.height), m_VerticalTexture);
			}
			else
			{
				GUI.DrawTexture(new Rect(Screen.width*0.5f-m_HorizontalTexture.width*0.5f, Screen.height*0.5f-m_HorizontalTexture.height*0.5f,
				                         m_HorizontalTexture.width, m_HorizontalTexture.height), m_HorizontalTexture);
			}
		}
	}

	public bool Vertical
	{
		set {m_Vertical = value;}
	}
}
