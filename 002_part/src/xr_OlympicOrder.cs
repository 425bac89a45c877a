/*
 * Picks which minigame scene to load next for single-player stages, network matches and tutorials,
 * and keeps itself alive across scene loads. sceneName maps indices 0 to 5 to scene names;
 * sceneOrder is a fixed 48-entry stage sequence, and sceneOrderNetwork is a per-match shuffle of
 * the six indices walked by sceneOrderCurr. setOlympicNetwork resets the shuffle and counter that
 * changeOlympicNetwork then reads. GAME_MODE 0 follows the sequences, while modes 1 to 5 each load
 * one fixed scene.
 */
using UnityEngine;

public class xr_OlympicOrder : MonoBehaviour
{

    private static xr_OlympicOrder s_Instance = null;

    public static xr_OlympicOrder instance
    {
        get
        {
            if (null == s_Instance)
                s_Instance = (xr_OlympicOrder)FindObjectOfType(typeof(xr_OlympicOrder));
            if (null == s_Instance)
            {
                GameObject obj = new GameObject("OlympicOrder");
                s_Instance = (xr_OlympicOrder)obj.AddComponent(typeof(xr_OlympicOrder));
            }
            return s_Instance;
        }
    }
    /// <summary>
    /// Index 2 is G4_Rhino and 3 is G3_Octopus, so indices do not follow the G-number order.
    /// </summary>
    public string[] sceneName = new string[6] { "G1_Sprint", "G2_JumpRope", "G4_Rhino", "G3_Octopus", "G5_Balance", "cheekStadium" };
    /// <summary>
    /// Stage sequence for GAME_MODE 0; each block of six entries holds every index once, e.g. entry
    /// 6 is 2, loading G4_Rhino.
    /// </summary>
    public int[] sceneOrder = new int[48]{
		0,1,2,3,4,5,2,0,4,1,5,3,4,1,3,2,0,5,1,5,0,4,3,2,3,4,1,5,2,0,5,3,2,0,1,4,0,2,5,4,3,1,3,4,0,5,1,
		2
	}
	;


    /// <summary>
    /// Shuffled by setOlympicNetwork; sceneOrderCurr indexes it modulo 6.
    /// </summary>
    public int[] sceneOrderNetwork = new int[6] { 0, 1, 2, 3, 4, 5 };
    public int sceneOrderCurr = 0;

    // Use this for initialization
    void Start()
    {
        // Keeps this object, and with it sceneOrderCurr and the shuffle, alive across LoadLevel
        // calls.
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Resets the counter and the first five send and receive floats, then swaps each slot with a
    /// random slot 0..5, e.g. i=0 with randomIndex 3 turns 0,1,2,3,4,5 into 3,1,2,0,4,5.
    /// </summary>
    public void setOlympicNetwork()
    {
        sceneOrderCurr = 0;
        xr_GameData.instance.sendFData[0] = 0.0f;
        xr_GameData.instance.sendFData[1] = 0.0f;
        xr_GameData.instance.sendFData[2] = 0.0f;
        xr_GameData.instance.sendFData[3] = 0.0f;
        xr_GameData.instance.sendFData[4] = 0.0f;
        xr_GameData.instance.receiveFData[0] = 0.0f;
        xr_GameData.instance.receiveFData[1] = 0.0f;
        xr_GameData.instance.receiveFData[2] = 0.0f;
        xr_GameData.instance.receiveFData[3] = 0.0f;
        xr_GameData.instance.receiveFData[4] = 0.0f;

        int randomIndex = 0;
        int tempValue = 0;
        for(int i = 0; i < 6; ++i)
        {
            randomIndex = UnityEngine.Random.Range(0, 6);
            tempValue = sceneOrderNetwork[i];
            sceneOrderNetwork[i] = sceneOrderNetwork[randomIndex];
            sceneOrderNetwork[randomIndex] = tempValue;

        }


    }


    /// <summary>
    /// Clears both ready flags and AllReady so readiness starts over, then advances the counter
    /// before use: the first call after setOlympicNetwork loads sceneOrderNetwork[1], and the
    /// seventh wraps to [1] again.
    /// </summary>
    public void changeOlympicNetwork()
    {
        cGlobalManager.instance.AllReady = false;
        cGlobalManager.instance.setReady(0, false);
        cGlobalManager.instance.setReady(1, false);

        sceneOrderCurr += 1;

        switch (cGlobalManager.instance.GAME_MODE)
        {
            case 0:
                cSceneManager.instance.LoadLevel(sceneName[sceneOrderNetwork[(sceneOrderCurr) % 6]]);
                break;
            case 1:
                cSceneManager.instance.LoadLevel("G1_Sprint");
                break;
            case 2:
                cSceneManager.instance.LoadLevel("G2_JumpRope");
                break;
            case 3:
                cSceneManager.instance.LoadLevel("G3_Octopus");
                break;
            case 4:
                cSceneManager.instance.LoadLevel("G4_Rhino");
                break;
            case 5:
                cSceneManager.instance.LoadLevel("G5_Balance");
                break;
            default:
                CobDebug.Log("ERROR");
                break;
        }
    }

    /// <summary>
    /// Tutorial mode takes priority and returns after its switch; other tutorial states load
    /// nothing.
    /// </summary>
    public void changeOlympicGame()
    {
        if (cTutorialManager.instance.TutorialMode)
        {
            switch (cTutorialManager.instance.State)
            {
                case cTutorialManager.TutorialState.ArcadeStage1:
                    cSceneManager.instance.LoadLevel("G1_Sprint");
                    break;
                case cTutorialManager.TutorialState.ArcadeStage2:
                    cSceneManager.instance.LoadLevel("G4_Rhino");
                    break;
                case cTutorialManager.TutorialState.ArcadeStage3:
                    cSceneManager.instance.LoadLevel("cheekStadium");
                    break;
                default:
                    break; ;
            }
            return;
        }

        switch (cGlobalManager.instance.GAME_MODE)
        {
            case 0:
                // SportsCurStage is counted from 1 here: stage 1 reads sceneOrder[0] (G1_Sprint),
                // and stage 49 wraps back to entry 0.
                cSceneManager.instance.LoadLevel(sceneName[sceneOrder[(cClientInfo.instance.SportsCurStage - 1) % 48]]);
                break;
            case 1:
                cSceneManager.instance.LoadLevel("G1_Sprint");
                break;
            case 2:
                cSceneManager.instance.LoadLevel("G2_JumpRope");
                break;
            case 3:
                cSceneManager.instance.LoadLevel("G3_Octopus");
                break;
            case 4:
                cSceneManager.instance.LoadLevel("G4_Rhino");
                break;
            case 5:
                cSceneManager.instance.LoadLevel("G5_Balance");
                break;
            default:
                CobDebug.Log("ERROR");
                break;
        }
    }
}
