using UnityEngine;

public class cInputButton2 : cInputButton {
	// Update is called once per frame
	public override void Update () {
        base.Update();
		// This replaces the base texture choice, so only ForceDown decides the look and touch
		// presses are not shown.
		if (ForceDown) {
			GT.texture = m_DownTexture;
		} else {
			GT.texture = m_UpTexture;
		}
	}	
}
