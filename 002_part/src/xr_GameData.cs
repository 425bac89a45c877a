/*
 * Holds the shared state that the other scripts read and write through xr_GameData.instance, such
 * as the pause flag, main and next state, camera targets, UI step states, per-game values and
 * network float buffers. The instance getter first looks for an existing component in the scene.
 * If none is found, it creates a "GameData" object carrying one, and it caches the result in a
 * static field. OlympicKey_s pairs a frame number with six key flags.
 */
using UnityEngine;

/// <summary>
/// Only the constructor allocates the six false flags; a default-initialised struct leaves key
/// null.
/// </summary>
public struct OlympicKey_s
{
    public short frame;
    public bool[] key;

    public OlympicKey_s(short frame)
    {
        this.frame = frame;
        key = new bool[6];
        for (int i = 0; i < 6; i++)
        {
            key[i] = false;
        }
    }
}

public class xr_GameData : MonoBehaviour
{
    /// <summary>
    /// Compared with Unity's == in the getter, so a destroyed component counts as null and triggers
    /// a new lookup.
    /// </summary>
    private static xr_GameData s_Instance = null;

    public playerCharacter player;
    public playerCharacter npc;

    public float mainTimer;
    public float mainTimerMax;
    public MAINSTATE mainState;
    public MAINSTATE nextState;

    public int cameraType;
    /// <summary>
    /// cameraSpeed is the fraction of the remaining gap that xr_CameraMove closes per step when
    /// easing cameraPos toward a camera site.
    /// </summary>
    public float cameraSpeed = 0.1f;
    public bool cameraInit;
    public bool cameraMove = true;
    /// <summary>
    /// cameraMoveSpeed and cameraRotSpeed are per-step Lerp and Slerp fractions; cameraGap is an
    /// offset from the player, or an absolute position when cameraMove is false; cameraRot is a
    /// target in Euler degrees.
    /// </summary>
    public float cameraMoveSpeed = 1.0f;
    public float cameraRotSpeed = 0.1f;
    public Vector3 cameraGap = Vector3.zero;
    public Vector3 cameraRot = Vector3.zero;

    public SCENESTATE sceneState = SCENESTATE.sSCENE_ROPE;

    public UISTATE ready;
    public UISTATE completed;
    public UISTATE failed;
    public UISTATE timeOver;
    public UISTATE result;
    public UISTATE end;

    public RESULT win;

    public Vector3 mouseStart = Vector3.zero;
    public Vector3 mouseMove = Vector3.zero;

    public float ropeAngle;
    public int ropeSpeed;
    public int ropeDir;

    public bool mouseClick;

    public Vector3 resultPos = Vector3.zero;

    public bool readyRun;
    public bool jumpFlag;

    public int[] rhinoRecord = new int[2];
    public int[] rhinoRecord2 = new int[2];

    public int record;

    public int[] octoOrder = new int[5];
    public int[] randomOcto = new int[2];

    public int playerOrder;

    public int[] ArcadeMedal = new int[]{
	    //4~
	    6, 8,
	    10, 12, 13, 15, 17, 18,
	    19, 19,
	    20,    
	    21, 21, 21, 21, 21, 21, 
	    22, 22,	22,
	    23, 23, 23, 23, 23, 23, 23,
	    24, 24, 24,
	    25, 25, 25, 25, 25, 25, 25,
	    26, 26, 26,
	    27, 27, 27, 27, 27, 27, 27,
	    28, 28, 28,
	    29, 29, 29, 29, 29, 29, 29,
	    30, 30, 30,
	    31, 31, 31, 31, 31, 31, 31,
	    32, 32, 32,
	    33
    };

    public bool jumpReadyFlag;

    public int rhinoBtn1;
    public int rhinoBtn2;
    public int rhinoDone;

    public float accel;

    public float gorillaPos;

    public GORIL_STATE gorillaState;

    public float floorAngle;

    public int faceNumber1;
    public int faceNumber2;

    public byte sendAutoFlag;
    public byte receiveAutoFlag;
    /// <summary>
    /// Three parallel five-float buffers, alongside the auto flags, for values sent, received and
    /// held for network play.
    /// </summary>
    public float[] sendFData = new float[5];
    public float[] receiveFData = new float[5];
    public float[] networkFData = new float[5];
    public float networkDTime = 0.0f;

    /// <summary>
    /// Checked at the start of the update methods in the scripts here, which return early while it
    /// is set.
    /// </summary>
    public bool pause;

    public static xr_GameData instance
    {
        get
        {
            if (null == s_Instance)
            {
                s_Instance = FindObjectOfType(typeof(xr_GameData)) as xr_GameData;
            }

            if (null == s_Instance)
            {
                GameObject container = new GameObject("GameData");
                s_Instance = container.AddComponent(typeof(xr_GameData)) as xr_GameData;
            }

            return s_Instance;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Because playerCharacter is a struct, writing instance.player.field changes the shared data
    /// in place. Copying player into a local and editing the copy does not.
    /// </summary>
    public struct playerCharacter
    {
        public SPRISTATE state;
        public JUMPSTATE jState;
        public OCTOSTATE oState;
        public OCTOSTATE oStateTarget;
        public RHINSTATE rState;
        public BALASTATE bState;
        public Vector3 position;
        public float time;
        public float powerRate;
        public float speed;
        public int winCount;
        public float shootAngle;
        public float shootPower;
        public int stPower;
        public int stSpeed;
        public bool autoPlay;
    }
}
