/*
 * Builds the two fighters for a match and, for each side, three extra head-only copies whose
 * head-mounted cameras draw into render textures. Start takes each side's character index and
 * equipment list from the local user, the network opponent or the CPU. It spawns the full
 * character under that side's player object and records which parts belong on the head. It then
 * calls CreateFaceLeft and CreateFaceRight to spawn the copies. Update later finishes each side
 * once, swapping eye and mouth textures on the hit and taunt copies when they are ready and then
 * destroying all three copies.
 */
using UnityEngine;
using System.Collections.Generic;

public class cCheekPlayerCreator : MonoBehaviour {
    /// <summary>
    /// Character prefabs indexed by the who value picked in Start; every CreateCharacter call uses
    /// m_CobChar[who], so the array needs an entry for each value that can occur.
    /// </summary>
    public GameObject[] m_CobChar;
    public GameObject m_LeftPlayer;
    public GameObject m_RightPlayer;

    Transform m_LeftChar;
    Transform m_RightChar;

    /// <summary>
    /// Head-only copies of each side, built by the face builders and destroyed by Update; the Hit
    /// and Taunt copies get swapped eye and mouth textures, while the plain copy keeps its own
    /// face.
    /// </summary>
    Transform m_LeftCharHead;
    Transform m_RightCharHead;
    Transform m_LeftCharHeadHit;
    Transform m_RightCharHeadHit;
    Transform m_LeftCharHeadTaunt;
    Transform m_RightCharHeadTaunt;

    /// <summary>
    /// One camera per copy, parented to that copy's head bone, each writing into the matching
    /// render texture below.
    /// </summary>
    Camera m_LeftHeadCam;
    Camera m_RightHeadCam;
    Camera m_LeftHeadHitCam;
    Camera m_RightHeadHitCam;
    Camera m_LeftHeadTauntCam;
    Camera m_RightHeadTauntCam;

    /// <summary>
    /// Targets for the head cameras; any left unassigned in the Inspector is created in code as
    /// 512x512 ARGB32 with a 24-bit depth buffer. They are fields of this component, not children
    /// of the copies, so they outlive the copies.
    /// </summary>
    public RenderTexture m_LeftTexture;
    public RenderTexture m_RightTexture;

    public RenderTexture m_LeftTextureHit;
    public RenderTexture m_RightTextureHit;

    public RenderTexture m_LeftTextureTaunt;
    public RenderTexture m_RightTextureTaunt;

    /// <summary>
    /// Indexed by the side's who value, like m_CobChar; m_TauntTexture supplies both the eye and
    /// the mouth image of the taunt copy.
    /// </summary>
    public Texture2D[] m_HitEyeTexture;
    public Texture2D[] m_HitMouthTexture;
    public Texture2D[] m_TauntTexture;

    /// <summary>
    /// Set at the end of each side's setup in Start; the face builders and Update index prefabs and
    /// textures with these.
    /// </summary>
    public int m_LeftBabyWho;
    public int m_RightBabyWho;

    /// <summary>
    /// Same length as the side's equipment list; only head-type slots are filled and the rest stay
    /// null, and the head copies are built from these arrays.
    /// </summary>
    private GameObject[] m_LeftPartsHead;
    private cStringHolder[] m_LeftHolderHead;
    private GameObject[] m_RightPartsHead;
    private cStringHolder[] m_RightHolderHead;

    /// <summary>
    /// True when the side wears a HAT part; Update then destroys that side's copies without
    /// swapping any texture.
    /// </summary>
    bool m_LeftHasHelmet;
    bool m_RightHasHelmet;

    int m_FrameCnt = 0;

    /// <summary>
    /// Become true once Update has finished a side; when both are true, Update returns at once.
    /// </summary>
    bool m_CreateHeadImageLeft = false;
    bool m_CreateHeadImageRight = false;
	// Use this for initialization

	void Start () {
        //create component head that has helmet
        int _who;
        List<int> _equip;
        GameObject[] _parts;
        cStringHolder[] _holder;

        //create left player
        if (cGlobalManager.instance.ActiveUserIndex == 0) {
            _who = cClientInfo.instance.BabyWho;
            _equip = cClientInfo.instance.Equip[_who];
            // The head arrays are sized like the full part arrays so that a part keeps the same
            // slot index in both.
            _parts = new GameObject[_equip.Count];
            _holder = new cStringHolder[_equip.Count];
            m_LeftPartsHead = new GameObject[_equip.Count];
            m_LeftHolderHead = new cStringHolder[_equip.Count];
        }
        else if (cGlobalManager.instance.MultiPlay) {
            _who = cNetworkClient.instance.m_NetworkBabyWho;
            _equip = cNetworkClient.instance.m_NetworkEquip;
            _parts = new GameObject[_equip.Count];
            _holder = new cStringHolder[_equip.Count];
            m_LeftPartsHead = new GameObject[_equip.Count];
            m_LeftHolderHead = new cStringHolder[_equip.Count];
        }
        else {
            _who = (int)cArcadeManager.instance.CpuBabyWho;
            _equip = cArcadeManager.instance.CpuEquip;
            _parts = new GameObject[_equip.Count];
            _holder = new cStringHolder[_equip.Count];
            m_LeftPartsHead = new GameObject[_equip.Count];
            m_LeftHolderHead = new cStringHolder[_equip.Count];
        }

        // Each equipped item yields a part object and its bone holder; only parts of the five head
        // types are also copied into the head arrays.
        for ( int i=0;i<_equip.Count;i++ ) {
            _parts[i] = cShopItem.instance.GetPartsObject( _who, _equip[i] );
            _holder[i] = cShopItem.instance.GetPartsBoneHolder( _who, _equip[i] );

            partsType_e _type = cShopItem.instance.GetPartsInfo( _who, _equip[i] ).type;
            if ( _type == partsType_e.HAT 
                || _type == partsType_e.FACE 
                || _type == partsType_e.HAIR
                || _type == partsType_e.GLASSES
                || _type == partsType_e.EYES ) {
                m_LeftPartsHead[i] = _parts[i];
                m_LeftHolderHead[i] = _holder[i];
                // Helmet here means a HAT part; it makes Update skip the face-texture swap for
                // that side.
                if ( _type == partsType_e.HAT ) {
                    m_LeftHasHelmet = true;
                }
            }
        }

        // Full character from all parts, parented to the side's player object with zeroed local
        // position and rotation and a uniform scale of 3.25.
        m_LeftChar = cCharacterGenerator.CreateCharacter( m_CobChar[_who], _parts, _holder ).transform;

        m_LeftChar.transform.parent = m_LeftPlayer.transform;
        m_LeftChar.transform.localPosition = Vector3.zero;
        m_LeftChar.transform.localRotation = Quaternion.identity;
        m_LeftChar.transform.localScale = Vector3.one * 3.25f;

        // Big head applies only for the local user's equipped item, or for the network flag in
        // multiplayer; a CPU side keeps the default head scale.
        if ( cGlobalManager.instance.ActiveUserIndex == 0 ) {
            if ( cClientInfo.instance.isEquippedItem( ItemType.big_head ) ) {
                m_LeftChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
            }
        }
        else if ( cGlobalManager.instance.MultiPlay ) {
            if ( cNetworkClient.instance.m_NetworkHasBigHead ) {
                m_LeftChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
            }
        }

        // Stored now because _who is reused for the right side; the face builders read it later.
        m_LeftBabyWho = _who;

        //create right player
        if (cGlobalManager.instance.ActiveUserIndex == 1) {
            _who = cClientInfo.instance.BabyWho;
            _equip = cClientInfo.instance.Equip[_who];
            _parts = new GameObject[_equip.Count];
            _holder = new cStringHolder[_equip.Count];
            m_RightPartsHead = new GameObject[_equip.Count];
            m_RightHolderHead = new cStringHolder[_equip.Count];
        }
        else if (cGlobalManager.instance.MultiPlay) {
            _who = cNetworkClient.instance.m_NetworkBabyWho;
            _equip = cNetworkClient.instance.m_NetworkEquip;
            _parts = new GameObject[_equip.Count];
            _holder = new cStringHolder[_equip.Count];
            m_RightPartsHead = new GameObject[_equip.Count];
            m_RightHolderHead = new cStringHolder[_equip.Count];
        }
        else {
            _who = (int)cArcadeManager.instance.CpuBabyWho;
            _equip = cArcadeManager.instance.CpuEquip;
            _parts = new GameObject[_equip.Count];
            _holder = new cStringHolder[_equip.Count];
            m_RightPartsHead = new GameObject[_equip.Count];
            m_RightHolderHead = new cStringHolder[_equip.Count];
        }

        for (int i = 0; i < _equip.Count; i++) {
            _parts[i] = cShopItem.instance.GetPartsObject(_who, _equip[i]);
            _holder[i] = cShopItem.instance.GetPartsBoneHolder(_who, _equip[i]);

            partsType_e _type = cShopItem.instance.GetPartsInfo( _who, _equip[i] ).type;

            if (_type == partsType_e.HAT
                || _type == partsType_e.FACE
                || _type == partsType_e.HAIR
                || _type == partsType_e.GLASSES
                || _type == partsType_e.EYES ) {
                m_RightPartsHead[i] = _parts[i];
                m_RightHolderHead[i] = _holder[i];
                if (_type == partsType_e.HAT) {
                    m_RightHasHelmet = true;
                }
            }
        }

        // Same steps as the left side, using the right player object and the right head arrays.
        m_RightChar = cCharacterGenerator.CreateCharacter(m_CobChar[_who], _parts, _holder).transform;

        m_RightChar.transform.parent = m_RightPlayer.transform;
        m_RightChar.transform.localPosition = Vector3.zero;
        m_RightChar.transform.localRotation = Quaternion.identity;
        m_RightChar.transform.localScale = Vector3.one * 3.25f;
        
        if ( cGlobalManager.instance.ActiveUserIndex == 1 ) {
            if ( cClientInfo.instance.isEquippedItem( ItemType.big_head ) ) {
                m_RightChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
            }
        }
        else if ( cGlobalManager.instance.MultiPlay ) {
            if ( cNetworkClient.instance.m_NetworkHasBigHead ) {
                m_RightChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
            }
        }

        m_RightBabyWho = _who;

        // Must run after both sides are set up, because the face builders read the who values and
        // head arrays filled above.
        CreateFaceLeft();
        CreateFaceRight();
    }

    /// <summary>
    /// Spawns three head-only copies of the left character (plain, hit and taunt). Each stands at
    /// its own far position, has its cCheekPlayerAnimation disabled and carries a camera on its
    /// head bone that draws into the matching left texture. It ends by clearing
    /// m_CreateHeadImageLeft so that Update still processes this side.
    /// </summary>
    void CreateFaceLeft() {
        //face
        m_LeftCharHead = cCharacterGenerator.CreateCharacter(m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead).transform;
        // Each copy stands at its own point, here (-300,0,-300), with the hit copy at
        // (-500,0,-500) and the taunt copy at (-700,0,-500), so the copies stay apart from one
        // another.
        m_LeftCharHead.position = new Vector3( -300, 0, -300 );

        cCharacterBoneController _bone = m_LeftCharHead.GetComponent<cCharacterBoneController>();
        m_LeftCharHead.GetComponent<cCheekPlayerAnimation>().enabled = false;
        GameObject _camObject = new GameObject( "HEAD_CAMERA" );
        // Parenting to the head bone makes the camera move with the head; the local offset and
        // angles fix how the face is framed.
        _camObject.transform.parent = _bone.m_Head;
        _camObject.transform.localPosition = new Vector3( -0.016f, 0.07f, -0.015f );
        _camObject.transform.localEulerAngles = new Vector3( 80, 343, 73 );
        m_LeftHeadCam = _camObject.AddComponent( typeof( Camera ) ) as Camera;

        // An Inspector-assigned texture is reused; only a missing one is created here.
        if ( null == m_LeftTexture ) {
            m_LeftTexture = new RenderTexture( 512, 512, 24, RenderTextureFormat.ARGB32 );
            m_LeftTexture.Create();
        }

        m_LeftHeadCam.fov = 45;
        m_LeftHeadCam.nearClipPlane = 0.001f;
        // 1 << 8 is 256, a mask that selects layer 8 alone, so this camera ignores objects on
        // every other layer.
        m_LeftHeadCam.cullingMask = 1 << 8;
        m_LeftHeadCam.targetTexture = m_LeftTexture;
        // Clearing to the colour (0,0,0,0) leaves every pixel that nothing covers fully
        // transparent in the texture.
        m_LeftHeadCam.clearFlags = CameraClearFlags.SolidColor;
        m_LeftHeadCam.backgroundColor = new Color( 0f, 0f, 0f, 0f );

        //hit face
        m_LeftCharHeadHit = cCharacterGenerator.CreateCharacter(m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead).transform;
        m_LeftCharHeadHit.position = new Vector3(-500, 0, -500);

        _bone = m_LeftCharHeadHit.GetComponent<cCharacterBoneController>();
        m_LeftCharHeadHit.GetComponent<cCheekPlayerAnimation>().enabled = false;
        _camObject = new GameObject("HEAD_CAMERA");
        _camObject.transform.parent = _bone.m_Head;
        _camObject.transform.localPosition = new Vector3(-0.016f, 0.07f, -0.015f);
        _camObject.transform.localEulerAngles = new Vector3(80, 343, 73);
        m_LeftHeadHitCam = _camObject.AddComponent(typeof(Camera)) as Camera;

        if (null == m_LeftTextureHit) {
            m_LeftTextureHit = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
            m_LeftTextureHit.Create();
        }

        m_LeftHeadHitCam.fov = 45;
        m_LeftHeadHitCam.nearClipPlane = 0.001f;
        m_LeftHeadHitCam.cullingMask = 1 << 8;
        m_LeftHeadHitCam.targetTexture = m_LeftTextureHit;
        m_LeftHeadHitCam.clearFlags = CameraClearFlags.SolidColor;
        m_LeftHeadHitCam.backgroundColor = new Color(0f, 0f, 0f, 0f);

        //taunt face
        m_LeftCharHeadTaunt = cCharacterGenerator.CreateCharacter(m_CobChar[m_LeftBabyWho], m_LeftPartsHead, m_LeftHolderHead).transform;
        m_LeftCharHeadTaunt.position = new Vector3(-700, 0, -500);
        
        _bone = m_LeftCharHeadTaunt.GetComponent<cCharacterBoneController>();
        m_LeftCharHeadTaunt.GetComponent<cCheekPlayerAnimation>().enabled = false;
        _camObject = new GameObject("HEAD_CAMERA");
        _camObject.transform.parent = _bone.m_Head;
        _camObject.transform.localPosition = new Vector3(-0.016f, 0.07f, -0.015f);
        _camObject.transform.localEulerAngles = new Vector3(80, 343, 73);
        m_LeftHeadTauntCam = _camObject.AddComponent(typeof(Camera)) as Camera;

        if (null == m_LeftTextureTaunt) {
            m_LeftTextureTaunt = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
            m_LeftTextureTaunt.Create();
        }

        m_LeftHeadTauntCam.fov = 45;
        m_LeftHeadTauntCam.nearClipPlane = 0.001f;
        m_LeftHeadTauntCam.cullingMask = 1 << 8;
        m_LeftHeadTauntCam.targetTexture = m_LeftTextureTaunt;
        m_LeftHeadTauntCam.clearFlags = CameraClearFlags.SolidColor;
        m_LeftHeadTauntCam.backgroundColor = new Color(0f, 0f, 0f, 0f);

        // Cleared so that Update treats this side as not yet finished.
        m_CreateHeadImageLeft = false;
    }

    /// <summary>
    /// Same as CreateFaceLeft for the right side, with positive world positions and a camera offset
    /// and angles that differ from the left side's.
    /// </summary>
    void CreateFaceRight() {
        //face
        m_RightCharHead = cCharacterGenerator.CreateCharacter(m_CobChar[m_RightBabyWho], m_RightPartsHead, m_RightHolderHead).transform;
        m_RightCharHead.position = new Vector3( 300, 0, 300 );

        cCharacterBoneController _bone = m_RightCharHead.GetComponent<cCharacterBoneController>();
        m_RightCharHead.GetComponent<cCheekPlayerAnimation>().enabled = false;
        GameObject _camObject = new GameObject( "HEAD_CAMERA" );
        _camObject.transform.parent = _bone.m_Head;
        _camObject.transform.localPosition = new Vector3( -0.016f, 0.07f, 0.015f );
        _camObject.transform.localEulerAngles = new Vector3( 80, 197, 286 );
        m_RightHeadCam = _camObject.AddComponent( typeof( Camera ) ) as Camera;

        if ( null == m_RightTexture ) {
            m_RightTexture = new RenderTexture( 512, 512, 24, RenderTextureFormat.ARGB32 );
            m_RightTexture.Create();
        }

        m_RightHeadCam.fov = 45;
        m_RightHeadCam.nearClipPlane = 0.001f;
        m_RightHeadCam.cullingMask = 1 << 8;
        m_RightHeadCam.targetTexture = m_RightTexture;
        m_RightHeadCam.clearFlags = CameraClearFlags.SolidColor;
        m_RightHeadCam.backgroundColor = new Color( 0f, 0f, 0f, 0f );

        //hit face
        m_RightCharHeadHit = cCharacterGenerator.CreateCharacter(m_CobChar[m_RightBabyWho], m_RightPartsHead, m_RightHolderHead).transform;
        m_RightCharHeadHit.position = new Vector3(500, 0, 500);

        _bone = m_RightCharHeadHit.GetComponent<cCharacterBoneController>();
        m_RightCharHeadHit.GetComponent<cCheekPlayerAnimation>().enabled = false;
        _camObject = new GameObject("HEAD_CAMERA");
        _camObject.transform.parent = _bone.m_Head;
        _camObject.transform.localPosition = new Vector3(-0.016f, 0.07f, 0.015f);
        _camObject.transform.localEulerAngles = new Vector3(80, 197, 286);
        m_RightHeadHitCam = _camObject.AddComponent(typeof(Camera)) as Camera;

        if (null == m_RightTextureHit) {
            m_RightTextureHit = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
            m_RightTextureHit.Create();
        }

        m_RightHeadHitCam.fov = 45;
        m_RightHeadHitCam.nearClipPlane = 0.001f;
        m_RightHeadHitCam.cullingMask = 1 << 8;
        m_RightHeadHitCam.targetTexture = m_RightTextureHit;
        m_RightHeadHitCam.clearFlags = CameraClearFlags.SolidColor;
        m_RightHeadHitCam.backgroundColor = new Color(0f, 0f, 0f, 0f);

        //taunt face
        m_RightCharHeadTaunt = cCharacterGenerator.CreateCharacter(m_CobChar[m_RightBabyWho], m_RightPartsHead, m_RightHolderHead).transform;
        m_RightCharHeadTaunt.position = new Vector3(700, 0, 500);

        _bone = m_RightCharHeadTaunt.GetComponent<cCharacterBoneController>();
        m_RightCharHeadTaunt.GetComponent<cCheekPlayerAnimation>().enabled = false;
        _camObject = new GameObject("HEAD_CAMERA");
        _camObject.transform.parent = _bone.m_Head;
        _camObject.transform.localPosition = new Vector3(-0.016f, 0.07f, 0.015f);
        _camObject.transform.localEulerAngles = new Vector3(80, 197, 286);
        m_RightHeadTauntCam = _camObject.AddComponent(typeof(Camera)) as Camera;

        if (null == m_RightTextureTaunt) {
            m_RightTextureTaunt = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
            m_RightTextureTaunt.Create();
        }

        m_RightHeadTauntCam.fov = 45;
        m_RightHeadTauntCam.nearClipPlane = 0.001f;
        m_RightHeadTauntCam.cullingMask = 1 << 8;
        m_RightHeadTauntCam.targetTexture = m_RightTextureTaunt;
        m_RightHeadTauntCam.clearFlags = CameraClearFlags.SolidColor;
        m_RightHeadTauntCam.backgroundColor = new Color(0f, 0f, 0f, 0f);

        // Cleared so that Update treats the right side as not yet finished.
        m_CreateHeadImageRight = false;
    }
	
	// Update is called once per frame
	void Update () {
        // Nothing is left to do once both sides are finished.
        if ( m_CreateHeadImageLeft && m_CreateHeadImageRight ) {
            return;
        }

        // All face work waits until the screen is exactly 480 pixels wide; at any other width
        // Update returns here every frame, and the copies and their cameras stay in place.
        if (Screen.width != 480) {
            return;
        }

        // A side already finished is skipped; its copies are gone.
        if ( m_CreateHeadImageLeft ) {
        }
        //no need to create head image (all equipment use traditional way)
        else if ( m_LeftHasHelmet ) {
            // With a HAT equipped, the copies are dropped without any texture swap.
            m_LeftCharHead.animation.enabled = false;
            m_LeftCharHeadHit.animation.enabled = false;
            m_LeftCharHeadTaunt.animation.enabled = false;
            // Destroying after 0.1 s rather than at once leaves the copies and their cameras alive
            // briefly; their animation was stopped just above, so the pose holds still meanwhile.
            GameObject.DestroyObject( m_LeftCharHead.gameObject, 0.1f );
            GameObject.DestroyObject( m_LeftCharHeadHit.gameObject, 0.1f );
            GameObject.DestroyObject( m_LeftCharHeadTaunt.gameObject, 0.1f );
            m_CreateHeadImageLeft = true;
        }
        else {
            // The hit and taunt copies must both report that their eye and mouth materials are
            // initialised before any swap; until then this branch does nothing and runs again next
            // frame.
            cCommonAnimationEvents _hit = m_LeftCharHeadHit.GetComponent<cCommonAnimationEvents>();
            cCommonAnimationEvents _taunt = m_LeftCharHeadTaunt.GetComponent<cCommonAnimationEvents>();

            if (_hit.initEyeMat && _hit.initMouthMat && _taunt.initEyeMat && _taunt.initMouthMat ) {
                // Textures are picked by the side's who value; the hit copy gets separate eye and
                // mouth images, the taunt copy one image for both, and the plain copy is left
                // unchanged.
                _hit.changeEye( m_HitEyeTexture[m_LeftBabyWho] );
                _hit.changeMouth( m_HitMouthTexture[m_LeftBabyWho] );
                _taunt.changeEye( m_TauntTexture[m_LeftBabyWho] );
                _taunt.changeMouth( m_TauntTexture[m_LeftBabyWho] );
                m_LeftCharHead.animation.enabled = false;
                m_LeftCharHeadHit.animation.enabled = false;
                m_LeftCharHeadTaunt.animation.enabled = false;
                // The head cameras keep drawing the swapped faces into the hit and taunt textures
                // during the short delay before the copies are removed.
                GameObject.DestroyObject( m_LeftCharHead.gameObject, 0.1f );
                GameObject.DestroyObject( m_LeftCharHeadHit.gameObject, 0.1f );
                GameObject.DestroyObject( m_LeftCharHeadTaunt.gameObject, 0.1f );
                // Set only after the swap, so a side still waiting on its materials keeps
                // retrying.
                m_CreateHeadImageLeft = true;
            }
        }

        // The right side goes through the same three cases, independently of the left.
        if ( m_CreateHeadImageRight ) {
        }
        else if (m_RightHasHelmet) {
            m_RightCharHead.animation.enabled = false;
            m_RightCharHeadHit.animation.enabled = false;
            m_RightCharHeadTaunt.animation.enabled = false;
            GameObject.DestroyObject( m_RightCharHead.gameObject, 0.1f );
            GameObject.DestroyObject( m_RightCharHeadHit.gameObject, 0.1f );
            GameObject.DestroyObject( m_RightCharHeadTaunt.gameObject, 0.1f );
            m_CreateHeadImageRight = true;
        }
        else {
            cCommonAnimationEvents _hit = m_RightCharHeadHit.GetComponent<cCommonAnimationEvents>();
            cCommonAnimationEvents _taunt = m_RightCharHeadTaunt.GetComponent<cCommonAnimationEvents>();
            
            if (_hit.initEyeMat && _hit.initMouthMat && _taunt.initEyeMat && _taunt.initMouthMat) {
                _hit.changeEye( m_HitEyeTexture[m_RightBabyWho] );
                _hit.changeMouth( m_HitMouthTexture[m_RightBabyWho] );
                _taunt.changeEye( m_TauntTexture[m_RightBabyWho] );
                _taunt.changeMouth( m_TauntTexture[m_RightBabyWho] );
                m_RightCharHead.animation.enabled = false;
                m_RightCharHeadHit.animation.enabled = false;
                m_RightCharHeadTaunt.animation.enabled = false;
                GameObject.DestroyObject( m_RightCharHead.gameObject, 0.1f );
                GameObject.DestroyObject( m_RightCharHeadHit.gameObject, 0.1f );
                GameObject.DestroyObject( m_RightCharHeadTaunt.gameObject, 0.1f );
                m_CreateHeadImageRight = true;
            }
        }
	}

    void OnApplicationPause(bool pasue) {
        if (pasue == false) {
        }
    }
}
