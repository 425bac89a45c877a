/*
 * Slides in an end panel during the end phase and shows a fixed score and a stage number.
 */
using UnityEngine;

public class xr_uiResultLose : MonoBehaviour
{
	void Start()
	{
		m_Score.material.color = Color.black;
		m_Stage.material.color = Color.black;

		// Hides all children but keeps the root active, so FixedUpdate still runs.
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
	}
	
	public GUIText m_Score;
	public GUIText m_Stage;

	Vector3 downTexture = new Vector3(0, 0.5f, 0);
	void FixedUpdate()
	{
		if (xr_GameData.instance.end != UISTATE.sUI_PROCESS)	return;
		
		transform.localPosition = new Vector3(0, 0.2f, 0) + downTexture;
		// The offset eases toward zero by 30% per step (0.5, 0.35, 0.245) and snaps to zero once
		// within 0.001.
		if ((new Vector3(0, 0, 0) - downTexture).magnitude > 0.001f)
			downTexture = Vector3.Lerp(downTexture, new Vector3(0, 0, 0), 0.3f);
		else
			downTexture = new Vector3(0, 0, 0);

		m_Score.text = "50";
		// Shows the stage number one below SportsCurStage.
		m_Stage.text = (cClientInfo.instance.SportsCurStage - 1).ToString();
		
		gameObject.SetActiveRecursively(true);
	}
}
