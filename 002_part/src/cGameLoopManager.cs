/*
 * After each scene load, looks up that scene's main loop component by scene name and stores it in
 * the static s_CurLoop so other code can reach it.
 */
using UnityEngine;

public class cGameLoopManager : MonoBehaviour
{
    public static MonoBehaviour s_CurLoop;

    void OnLevelWasLoaded(int level)
    {
        // A scene that is not listed leaves s_CurLoop unchanged. If a listed scene lacks its
        // component, FindObjectOfType gives null.
        switch (Application.loadedLevelName)
        {
            case "stageScene":
                s_CurLoop = FindObjectOfType(typeof(cStageButtons)) as cStageButtons;
                break;
            case "StartMenu2":
                s_CurLoop = FindObjectOfType(typeof(cMainButtons)) as cMainButtons;
                break;
            case "cheekStadium":
                s_CurLoop = FindObjectOfType(typeof(cCheekLoop)) as cCheekLoop;
                break;
            case "matchupResult":
                s_CurLoop = FindObjectOfType(typeof(cMatchUpResult)) as cMatchUpResult;
                break;
            case "punchScene":
                s_CurLoop = FindObjectOfType(typeof(cPunchLoop)) as cPunchLoop;
                break;
        }
    }
}
