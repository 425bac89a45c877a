/*
 * Shows the arcade loss panel. SetLoseResult writes the score and stage into two GUIText labels
 * and activates the whole object tree, and Start colours both labels black.
 */
using UnityEngine;

public class cArcadeLoseResult : MonoBehaviour {
	public GUIText m_Score;
	public GUIText m_Stage;
	
	private void Start()
	{
		m_Score.material.color = Color.black;
		m_Stage.material.color = Color.black;
	}

	public void SetLoseResult(int score, int stage) {
		m_Score.text = score.ToString();
		m_Stage.text = stage.ToString();
		
		gameObject.SetActiveRecursively(true);
	}
}
