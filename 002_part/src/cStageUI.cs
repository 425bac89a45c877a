/*
 * Shows a stage label, the stage number as up to three digit images and an optional animated boss
 * badge. Stage and Boss must be set before Start, which picks the layout from them once.
 * FixedUpdate then eases the label in from the left and the digits in from the right, and cycles
 * the boss frames.
 */
using UnityEngine;

public class cStageUI : MonoBehaviour
{
	private int m_Stage;
	private bool m_Boss;
	public Vector2 m_Position;
	private float m_LeftX;
	private float m_RightX;

	public GUITexture m_StageText;
	public GUITexture m_StageNum100;
	public GUITexture m_StageNum10;
	public GUITexture m_StageNum1;
	public GUITexture m_BossStage;
	
	public Texture2D[] m_NumTextures;
	public Texture2D[] m_BossTexture;

	private int m_FrameCnt = 0;
	private int m_CurIndex = 0;

	// Use this for initialization
	void Start ()
	{
		if (m_Boss == false)
			m_BossStage.enabled = false;

		// Each branch shifts the base x by 20 per extra digit to keep the group centred. The label
		// starts 200 left and the digits 200 right of their resting x. For stage 5: base -110,
		// label at -310, digit at -110+175+200 = 265.
		if (100 <= m_Stage) // three digits : 100
		{
			m_Position = new Vector2(-150f, 30f);
			m_LeftX = m_Position.x - 200f;
			m_RightX = m_Position.x + 175f + 200f;
			m_StageText.pixelInset = new Rect(m_LeftX, m_Position.y, 165f, 44f);
			m_StageNum100.pixelInset = new Rect(m_RightX, m_Position.y, 37f, 42f);
			m_StageNum10.pixelInset = new Rect(m_RightX + 30f, m_Position.y, 37f, 42f);
			m_StageNum1.pixelInset = new Rect(m_RightX + 60f, m_Position.y, 37f, 42f);
			m_BossStage.pixelInset = new Rect(m_RightX + 60f, m_Position.y + 10f, 74f, 67f);
			// Digits come from integer division then modulo 10, so stage 123 gives 1, 2, 3;
			// m_NumTextures is indexed by digit value 0 to 9.
			m_StageNum100.texture = m_NumTextures[(m_Stage / 100) % 10];
			m_StageNum10.texture = m_NumTextures[(m_Stage / 10) % 10];
			m_StageNum1.texture = m_NumTextures[m_Stage  % 10];
		}
		else if (10 <= m_Stage) // two digits : 10 ~ 99
		{
			m_Position = new Vector2(-130f, 30f);
			m_LeftX = m_Position.x - 200f;
			m_RightX = m_Position.x + 175f + 200f;
			m_StageText.pixelInset = new Rect(m_LeftX, m_Position.y, 165f, 44f);
			m_StageNum10.pixelInset = new Rect(m_RightX, m_Position.y, 37f, 42f);
			m_StageNum1.pixelInset = new Rect(m_RightX + 30f, m_Position.y, 37f, 42f);
			m_BossStage.pixelInset = new Rect(m_RightX + 30f, m_Position.y + 10f, 74f, 67f);
			m_StageNum10.texture = m_NumTextures[(m_Stage / 10) % 10];
			m_StageNum1.texture = m_NumTextures[m_Stage % 10];
			m_StageNum100.enabled = false;
		}
		else	// one digit : ~9
		{
			m_Position = new Vector2(-110f, 30f);
			m_LeftX = m_Position.x - 200f;
			m_RightX = m_Position.x + 175f + 200f;
			m_StageText.pixelInset = new Rect(m_LeftX, m_Position.y, 165f, 42f);
			m_StageNum1.pixelInset = new Rect(m_RightX, m_Position.y, 37f, 42f);
			m_BossStage.pixelInset = new Rect(m_RightX, m_Position.y + 10f, 74f, 67f);
			m_StageNum1.texture = m_NumTextures[m_Stage % 10];
			
			m_StageNum100.enabled = false;
			m_StageNum10.enabled = false;
		}
	}
	
	void FixedUpdate ()
	{
		m_FrameCnt++;
		// The boss frame advances every fifth fixed step, because the counter must exceed 4 before
		// it resets.
		if (m_FrameCnt > 4)
		{
			m_BossStage.texture = m_BossTexture[m_CurIndex++ % m_BossTexture.Length];
			m_FrameCnt = 0;
		}

		// A Lerp of 0.2 closes a fifth of the remaining gap each step, so the sides approach their
		// resting x gradually; the clamps keep them from passing it.
		m_LeftX = Mathf.Lerp(m_LeftX, m_Position.x, 0.2f);
		m_RightX = Mathf.Lerp(m_RightX, m_Position.x + 175f, 0.2f);
		if (m_LeftX >= m_Position.x)
			m_LeftX = m_Position.x;
		if (m_RightX <= m_Position.x + 175f)
			m_RightX = m_Position.x + 175f;

		// This repeats Start's per-digit layouts with the moving x values. The boss offsets here
		// (55, 25, -5) differ from Start's (60, 30, 0).
		if (100 <= m_Stage)
		{
			m_StageText.pixelInset = new Rect(m_LeftX, m_Position.y, 165f, 44f);
			m_StageNum100.pixelInset = new Rect(m_RightX, m_Position.y, 37f, 42f);
			m_StageNum10.pixelInset = new Rect(m_RightX + 30f, m_Position.y, 37f, 42f);
			m_StageNum1.pixelInset = new Rect(m_RightX + 60f, m_Position.y, 37f, 42f);
			m_BossStage.pixelInset = new Rect(m_RightX + 55f, m_Position.y + 10f, 74f, 67f);
		}
		else if (10 <= m_Stage)
		{
			m_StageText.pixelInset = new Rect(m_LeftX, m_Position.y, 165f, 44f);
			m_StageNum10.pixelInset = new Rect(m_RightX, m_Position.y, 37f, 42f);
			m_StageNum1.pixelInset = new Rect(m_RightX + 30f, m_Position.y, 37f, 42f);
			m_BossStage.pixelInset = new Rect(m_RightX + 25f, m_Position.y + 10f, 74f, 67f);
		}
		else
		{
			m_StageText.pixelInset = new Rect(m_LeftX, m_Position.y, 165f, 42f);
			m_StageNum1.pixelInset = new Rect(m_RightX, m_Position.y, 37f, 42f);
			m_BossStage.pixelInset = new Rect(m_RightX - 5f, m_Position.y + 10f, 74f, 67f);
		}
	}

	public int Stage
	{
		set { m_Stage = value; }
	}

	public bool Boss
	{
		set { m_Boss = value; }
	}
}
