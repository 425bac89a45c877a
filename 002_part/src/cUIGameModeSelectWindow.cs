/*
 * Presents six IMGUI buttons in two rows of three, each writing a mode number into
 * cGlobalManager.instance.GAME_MODE, and a label naming the current mode. The layout order does
 * not follow the numbers: in the second row, "Rhino" stores 4 and "Octopus" stores 3. FixedUpdate
 * runs its own slide state machine without calling base.FixedUpdate.
 */
using UnityEngine;

public class cUIGameModeSelectWindow : cUIOKWindow {

    public override void FixedUpdate()
    {
        switch (m_Type)
        {
            case processType_e.pt_in:
                processIn();
                break;
            case processType_e.pt_inEnd:
                break;
            case processType_e.pt_out:
                processOut();
                break;
            case processType_e.pt_outEnd:
                DestroyImmediate(this.gameObject);
                break;
        }

        ButtonFixedProcess();
    }

    public override void OnGUI() 
    {
        base.OnGUI();
        
        // Buttons are 80px wide, stepped by 95px, so the columns start at x-140, x-45 and x+50
        // with 15px gaps. The rows sit at y-100 and y-10.
        float xPos = m_Rect.x - 140;
        if (GUI.Button(new Rect(xPos, m_Rect.y-100, 80, 80), "Random"))
        {
            cGlobalManager.instance.GAME_MODE = 0;
        }

        xPos = xPos + 95;
        if (GUI.Button(new Rect(xPos, m_Rect.y-100, 80, 80), "Run"))
        {
            cGlobalManager.instance.GAME_MODE = 1;
        }

        xPos = xPos + 95;
        if (GUI.Button(new Rect(xPos, m_Rect.y-100, 80, 80), "JumpRope"))
        {
            cGlobalManager.instance.GAME_MODE = 2;
        }

        xPos = m_Rect.x - 140;
        if (GUI.Button(new Rect(xPos, m_Rect.y-10, 80, 80), "Rhino"))
        {
            cGlobalManager.instance.GAME_MODE = 4;
        }
        
        xPos = xPos + 95;
        if (GUI.Button(new Rect(xPos, m_Rect.y-10, 80, 80), "Octopus"))
        {
            cGlobalManager.instance.GAME_MODE = 3;
        }

        xPos = xPos + 95;
        if (GUI.Button(new Rect(xPos, m_Rect.y-10, 80, 80), "Balance"))
        {
            cGlobalManager.instance.GAME_MODE = 5;
        }

        string currentModeString = "Current : ";
        // Any GAME_MODE outside 0–5 leaves the label as "Current : " with no name.
        switch (cGlobalManager.instance.GAME_MODE)
        {
            case 0: currentModeString = currentModeString + "Random"; break;
            case 1: currentModeString = currentModeString + "Run"; break;
            case 2: currentModeString = currentModeString + "JumpRope"; break;
            case 3: currentModeString = currentModeString + "Octopus"; break;
            case 4: currentModeString = currentModeString + "Rhino"; break;
            case 5: currentModeString = currentModeString + "Balance"; break;
        }

        GUI.Label(new Rect(m_Rect.x-140, m_Rect.y+80, 300, 30), currentModeString);

    }
}
