/*
 * Displays a win result: the total score and the added score as GUIText, plus a "con" count drawn
 * digit by digit from textures in OnGUI. Awake loads the digit textures. SetWinResult fills the
 * texts, counts the digits of the con value, activates the object and turns drawing on.
 * FixedUpdate makes the added score blink.
 */
using UnityEngine;

public class cMiniGameWinResult : MonoBehaviour {

	public GUIText m_TotalScore;
	public GUIText m_Score;

	public int m_Con;
	
	/// position of CON image. default value of x = 150, y = 90
	public Vector2 m_ConPos = new Vector2(150, 90);
	private int m_Cipher;

	private bool m_Show;
	
	private Texture2D m_ConTexture;
	private Texture2D[] m_ConNumTextures;

	private int m_ScoreFrameCnt = 0;

	void Awake()
	{
		m_ConTexture = cResourcesManager.getConTexture();
		m_ConNumTextures = new Texture2D[10];

		for(int i=0; i<10; i++){
			m_ConNumTextures[i] = cResourcesManager.getConNumTextures(i);
		}
	}

	void Start () 
	{
		m_TotalScore.material.color = Color.black;
		m_Score.material.color = Color.red;
	}
	
	void FixedUpdate () {
	
		// The counter hits 16 every 16 fixed steps, which toggles the added score's visibility.
		m_ScoreFrameCnt++;
		if(m_ScoreFrameCnt > 15)
		{
			m_Score.enabled = !m_Score.enabled;
			m_ScoreFrameCnt= 0;
		}

	}

	void OnGUI()
	{
		if(!m_Show)
			return;

		// OnGUI runs for several event types each frame, so textures are drawn only during
		// Repaint.
		if(Event.current.type != EventType.Repaint)
			return;
		
		// The position is recomputed on every repaint from the transform, read as a screen
		// fraction offset by 0.5. This overwrites the field's initial value.
		m_ConPos = new Vector2(Screen.width*(transform.position.x + 0.5f) - 10, Screen.height*(transform.position.y + 0.5f) -138);

		Graphics.DrawTexture(new Rect(m_ConPos.x,m_ConPos.y, 16, 15), m_ConTexture);
		// con 넘버...
		float num = 18;
		for(int i = 0 ; i < m_Cipher; i++)
		{
			// Takes the digit for place m_Cipher-i-1, most significant first. For example, with
			// m_Con 305 and m_Cipher 3 the loop yields 305/100%10=3, then 305/10%10=0, then
			// 305%10=5.
			int num2 = (m_Con / (int)Mathf.Pow(10,(m_Cipher-i-1))) % 10;
			
			Graphics.DrawTexture(new Rect(num + m_ConPos.x ,m_ConPos.y + 1, 0.75f*m_ConNumTextures[num2].width, 0.75f*m_ConNumTextures[num2].height), 
                              m_ConNumTextures[num2]);
			
			// Moves the x cursor along by the width of the digit just drawn, scaled to 0.75.
			num = num + m_ConNumTextures[num2].width * 0.75f;
		}
	}

	public void SetWinResult(int totalScore, int score, int con, int stage)
	{
		m_TotalScore.text = totalScore.ToString();
		m_Score.text = "+" + score.ToString();

		
		m_Con = con;
		
		// Digit count is floor(log10)+1. For example, 305 gives log10 ≈ 2.48, so 2, then 3 after
		// the increment below. Zero is treated as one digit, so a single "0" is drawn.
		if(m_Con != 0)
			m_Cipher = (int)Mathf.Log10(m_Con);
		else
			m_Cipher = 0;
		
		m_Cipher++;

		gameObject.SetActiveRecursively(true);
		m_Show = true;
	}
}
