/*
 * Fills the win panel's text fields and draws the "con" value as digit textures. SetWinResult sets
 * the texts, counts the digits of con and turns on m_Show; OnGUI draws nothing until that has
 * happened. FixedUpdate cycles the double-bonus icon through its frames and makes the added-score
 * text blink.
 */
using UnityEngine;


public class cArcadeWinResult : MonoBehaviour
{
	public GUIText m_TotalScore;
	public GUIText m_Score;
	public GUIText m_StageBonus;
	public GUIText m_WinBonus;
	public GUIText m_Attack;
	public GUIText m_Dodge;
	public GUIText m_Time;
	public GUIText m_Health;

	public GUITexture m_Double;
	public Texture2D[] m_DoubleTextures;
	
	public Vector2 m_ConPos = new Vector2(240, 50);

	public int m_Con;
	
	/// <summary>
	/// Number of decimal digits in m_Con, which OnGUI draws.
	/// </summary>
	int m_Cipher;
	
	bool m_Show;
	public bool m_isDouble;
	
	Texture2D m_ConTexture;
	Texture2D[] m_ConNumTextures;

	int m_FrameCnt;
	int m_CurIndex;
	int m_ScoreFrameCnt;
	void Awake()
	{
		// The added score is red; every other field is black.
		m_TotalScore.material.color = Color.black;
		m_Score.material.color = Color.red;
		m_StageBonus.material.color = Color.black;
		m_WinBonus.material.color = Color.black;
		m_Attack.material.color = Color.black;
		m_Dodge.material.color = Color.black;
		m_Time.material.color = Color.black;
		m_Health.material.color = Color.black;
		
		// Entry i of m_ConNumTextures holds the texture for digit i, so a digit value indexes it
		// directly.
		m_ConTexture = cResourcesManager.getConTexture();
		m_ConNumTextures = new Texture2D[10];
		for (int i = 0; i < 10; ++i)
		{
			m_ConNumTextures[i] = cResourcesManager.getConNumTextures(i);
		}
	}
	
	void FixedUpdate()
	{
		if (m_isDouble)
		{
			++m_FrameCnt;
			
			// The frame advances when the counter passes 4, which is every fifth fixed step, and
			// the modulo wraps it back to the first texture.
			if (m_FrameCnt > 4)
			{
				m_Double.texture = m_DoubleTextures[(m_CurIndex++) % m_DoubleTextures.Length];
				m_FrameCnt = 0;
			}
			
		}

		++m_ScoreFrameCnt;
		// The score text toggles on or off every sixteenth fixed step.
		if(m_ScoreFrameCnt > 15)
		{
			m_Score.enabled = !m_Score.enabled;
			m_ScoreFrameCnt = 0;
		}
	}
	
	void OnGUI()
	{
		if (!m_Show)
			return;
		
		if (Event.current.type != EventType.repaint)
			return;
		
		
		// Turns the transform position into GUI pixels: x is shifted by half the screen, y is
		// flipped, and the icon is placed 110 px higher.
		m_ConPos = new Vector2(Screen.width * (transform.position.x + 0.5f) ,
								Screen.height * (0.5f - transform.position.y) - 110);
		
		Graphics.DrawTexture(new Rect(m_ConPos.x, m_ConPos.y, 16, 15), m_ConTexture);
		
		int num;
		float sum = 18;
		for (int i = 0; i < m_Cipher; ++i)
		{
			// Takes the digits from most significant to least. For m_Con 305 and m_Cipher 3:
			// 305/100%10=3, then 305/10%10=0, then 305%10=5.
			num = (m_Con / (int)Mathf.Pow(10, (m_Cipher - i -1)) %10);
			// Digits are drawn at 75% of their texture size, starting 18 px right of the icon, and
			// each moves the next one along by its own scaled width.
			Graphics.DrawTexture(new Rect(sum + m_ConPos.x, m_ConPos.y + 1, 0.75f * m_ConNumTextures[num].width, 0.75f * m_ConNumTextures[num].height), m_ConNumTextures[num]);
			sum += m_ConNumTextures[num].width * 0.75f;
		}
	}
	
	public void SetWinResult(int totalScore, int score, bool isDouble,
		int con, int stageBonus, int winBonus, int attack, int dodge,
		int time, int health)
	{
		m_TotalScore.text = totalScore.ToString();
		m_Score.text = "+" + score.ToString();
		m_StageBonus.text = stageBonus.ToString();
		m_WinBonus.text = winBonus.ToString();
		m_Attack.text = attack.ToString();
		m_Dodge.text = dodge.ToString();
		m_Time.text = time.ToString();
		m_Health.text = health.ToString();
		
		m_Con = con;
		
		// The integer part of Log10, plus one, is the digit count: 305 gives 2.48, which becomes 2
		// and then 3. Zero is special-cased because Log10(0) is negative infinity, and it is drawn
		// as a single digit.
		if (m_Con != 0)
			m_Cipher = (int)Mathf.Log10(m_Con);
		else
			m_Cipher = 0;
		++m_Cipher;
		
		m_isDouble = isDouble;
		m_Double.enabled = m_isDouble;
		
		// Activates this object and all its children before drawing starts.
		gameObject.SetActiveRecursively(true);
		
		m_Show = true;
	}
}
