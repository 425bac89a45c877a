/*
 * Runs the menu scene that sits around the stage background. Start hides every panel, reads the
 * saved Olympic flag and stage index from PlayerPrefs, sets up the background, and picks the first
 * screen from the network connection, the rematch flag, the tutorial state and one-time gift or
 * event popups. It then builds the shop lobby and friend list buttons. Each frame, Update returns
 * while the scene fades and otherwise dispatches on m_Type, then rotates the character, updates
 * the snow and random stage cycling, and moves the shop lobby buttons while their animation runs.
 * FixedUpdate and OnGUI dispatch on the same m_Type.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class cStageButtons : MonoBehaviour
{
	/// <summary>
	/// Screen currently shown. Update, FixedUpdate and OnGUI each switch on it, so a value with no
	/// case there gets no per-frame work from those methods.
	/// </summary>
	private uiType_e					m_Type;				// 현재 UI 타입
	public cShopCamera					m_ShopCam;
	public cInputButton					m_BackBtn;
	public cInputButton2				m_ItemBtn;
	public cInputButton					m_SceneBtn;
	public cInputButton					m_FreeMedalSlappingBtn;
	public cInputButton					m_FreeMedalSportsBtn;
	public cInputButton					m_HelpBtn;			// 도움말 버튼(조심이는 나중에 등장^^)
	public cInputButton					m_SceneMatchupBtn;
	/// <summary>
	/// Its length bounds the random stage pick in UpdateRandomScene, so every index the client can
	/// unlock must have an entry here.
	/// </summary>
	public GameObject[]					m_StageObject;
	public GameObject					m_OlympicStage;
	/// <summary>
	/// Set in Start from PlayerPrefs and forced to -1 unless the client's MapList contains it.
	/// UpdateSnow treats 3 and 4 as snowy and UpdateRandomScene only cycles when this is -1.
	/// </summary>
	private int							m_StageIndex;		// -1:무작위, 그 외:선택한 무대 인덱스
	private GameObject					m_Stage;
	/// <summary>
	/// Read from PlayerPrefs in Start. When true, the Olympic stage replaces the normal one, snow
	/// stays off and random stage cycling is skipped.
	/// </summary>
	public bool							m_OlympicMode;		// 올림픽 모드(아케이드 모드 off)
	// 캐릭터
	public GameObject[]					m_CharacterPrefab;
	public Transform					m_CharacterPositionLeft;
	public Transform					m_CharacterPositionRight;
	private GameObject					m_Character;
	private GameObject					m_CharacterNetwork;




	// 아이템상점
	private int							m_MatchupMaxPage=7;
	private int							m_AddedPage;					// 드래그로 넘어간 페이지 증가값
	private float						m_DistY;						// 현재 드래그한 픽셀수
	/// <summary>
	/// Separate copy of the current baby's equip list taken in Start, so changes made here leave
	/// the client info list unchanged.
	/// </summary>
	public List<int>					m_TempEquipList;
	private int							m_TempBabyWho;
	private int							m_MatchupCurPage;				// 배열타입. 0이 1페이지이다. 1이면 2페이지.
	public float						m_MatchupOnePage=152;			// 한 페이지에 몇 픽셀인지
	private Vector2						m_MousePrevPos;
	private bool						m_ScrollView;
	private Vector2						m_ScrollSpeed;
	private float						m_ScrollBarAlpha;
	public float						m_SkyboxScrollSpeed=0.003f;		// 스카이박스 스크롤 스피드.클수록 빠름.

	public Texture2D					m_BlackTexture;

	// 조명
	public GameObject					m_Light;

	// 애니메이션(위치)
	public cGUIAnimation				m_ClientInfoAnimation;
	public cGUIAnimation				m_GameSelectAnimation;
	public cGUIAnimation				m_ShopLobbyAnimation;
	public cGUIAnimation				m_ShopPartsAnimation;
	public cGUIAnimation				m_ShopItemInfoAnimation;
	public cGUIAnimation				m_OnlineUpAnimation;
	public cGUIAnimation				m_FriendListAnimation;
	public cGUIAnimation				m_ConInfoAnimation;
	public cGUIAnimation				m_ConBuyBtnAnimation;
	public cGUIAnimation				m_BackBtnAnimation;
	public cGUIAnimation				m_ItemAnimation;
	public cGUIAnimation				m_SceneAnimation;
	public cGUIAnimation				m_FreeMedalSlappingAnimation;
	public cGUIAnimation				m_FreeMedalSportsAnimation;
	public cGUIAnimation				m_HelpAnimation;
	public cGUIAnimation				m_SceneMatchupAnimation;
	public cGUIAnimation				m_ProfileAnimation;
	public cGUIAnimation				m_GameRoomReadyAnimation;
	public cGUIAnimation				m_GameRoomExitAnimation;
	public cGUIAnimation				m_GameRoomClientInfoAnimation;
	public cGUIAnimation				m_GameRoomNetworkInfoAnimation;
	public cGUIAnimation				m_GameRoomVSAnimation;
	public cGUIAnimation				m_LeftReadyAnimation;
	public cGUIAnimation				m_RightReadyAnimation;
	public cGUIAnimation				m_LocalMatchAnimation;

	// 배경 효과
	public ParticleEmitter				m_SnowEffect;
	/// <summary>
	/// Static, so the snow timers and on/off state last across instances of this component. The
	/// first toggle comes after 35 seconds and each later one after a new random 30 to 40 seconds.
	/// </summary>
	static float						s_SnowTimeLimit=35;
	static float						s_SnowTimeCnt=0;
	static bool							s_ShowSnow=false;		// 눈이 내리는 씬에 들어왔을 때 눈을 재생(on/off) 할지 여부.default는 false.

	/// <summary>
	/// Compared against m_RandomSceneTimeCnt, which grows by Time.deltaTime each frame while random
	/// mode is active.
	/// </summary>
	private float						m_RandomSceneTimeLimit=10;	// 무작위모드일 경우 씬이 바뀌기 까지의 간격. default는 10초.
	private float						m_RandomSceneTimeCnt;
	/// <summary>
	/// Starts at -1 so that the first random pick may land on any unlocked stage. After that it
	/// stops the same stage from being picked twice in a row.
	/// </summary>
	private int							m_RandomStageIndex=-1;		// 현재 무작위로 선택된 씬 인덱스.

	public cInputButton					m_OlympicBtn;
	public cInputButton					m_SlappingBtn;
	public cInputButton					m_ModeChangeBtn;		// 게임모드(아케이드<->대공전)
	public cInputButton					m_OnlineBtn;
	public cInputButton					m_OnlineSlapBtn;
	public cInputButton					m_ArcadeBtn;
	public cInputButton					m_TrainingBtn;
	public cInputButton					m_ChallengeBtn;
	public cInputButton					m_GameModeBtn;			// 게임모드(아케이드<->대공전)

	private bool						m_SendMatchUp;
	private bool						m_SendRoulette;
	static public bool					s_CashEventWindowOn=false;

	// 아이템 구입 상점
	private Vector2						m_ShopScrollPosition=new Vector2(0,0);
	private List<cPartsInfo>			m_ShopItems=new List<cPartsInfo>();
	private int							m_ShopMaxPage=3;
	private int							m_ShopCurPage;			// 아이템상점 현재 보여지는 페이지 index. [주의]_다른 곳에 사용하나 다른 index 체계이므로 주의할것.
	private float						m_ShopOnePage=180;		// 한페이지에 드래그한 픽셀양.
	/// <summary>
	/// m_SelectedBabyIndex, m_SelectedMedalIndex, m_SelectedPackageIndex and
	/// m_SelectedSpecialItemIndex also start at -2.
	/// </summary>
	private int							m_SelectedItemIndex=-2; // -2:아이템 선택한 곳이 없음, -1:'취소', 나머지 0이상의 값을 갖으면 선택한 부품의 인덱스를 의미.
	private List<cCobButton>			m_ShopButtons=new List<cCobButton>();
	private List<cCobButton>			m_ShopLobbyButtons=new List<cCobButton>();
	private bool						m_EnableShopButton = true;
	private shopType_e					m_ShopType;
	private int							m_ShopScrollFingerId = -1;
	private int							m_SelectedBabyIndex=-2;			// 아기캐릭터 중 선택한 부품의 인덱스.
	private int							m_SelectedMedalIndex=-2;		// 메달 중 선택한 부품의 인덱스.
	public Texture2D					m_ShopButtonUp;
	public Texture2D					m_ShopButtonDown;
	public Texture2D					m_BabyTex;
	public Texture2D					m_PackageTex;
	public Texture2D					m_MedalTex;
	public Texture2D					m_HairTex;
	public Texture2D					m_ShirtsTex;
	public Texture2D					m_PantsTex;
	public Texture2D					m_ShoesTex;
	public Texture2D					m_GlovesTex;
	public Texture2D					m_AccssoriesTex;
	public Texture2D					m_SpecialTex;
	private Texture2D					m_ChargeTex;
	public GUITexture					m_ItemInfoGT;
	/// <summary>
	/// Origin of the shop lobby grid of 58-pixel buttons with 2-pixel gaps, so the columns start at
	/// x 250, 310 and 370.
	/// </summary>
	private Rect						m_ShopLobbyPos=new Rect(250,110,217,180);
	private float						m_ItemBtnSize=58;
	private float						m_ItemGapX=2;
	private float						m_ItemGapY=2;
	private bool						m_HotNewBlink=true;
	private bool						m_2xBlink=true;

	// 아이템 상점_부품얻기
	private Rect						m_ItemPos=new Rect(245,115,195,180);
	public GUITexture					m_PartsNameGT;
	public Texture2D					m_BabyPartsText;
	public Texture2D					m_HairPartsTex;
	public Texture2D					m_ShirtsPartsTex;
	public Texture2D					m_PantsPartsTex;
	public Texture2D					m_ShoesPartsTex;
	public Texture2D					m_GlovesPartsTex;
	public Texture2D					m_AccessoriesPartsTex;
	public Texture2D					m_PackagePartsTex;
	public Texture2D					m_MedalPartsTex;
	public Texture2D					m_SpecialPartsTex;
	public Texture2D					m_CantEquipMark;
	public GUISkin						m_ShopSkin;
	private bool						m_SendCashpoint;
	private int							m_SelectedPackageIndex=-2;		// 패키지 중 선택한 부품의 인덱스.
	private int							m_SelectedSpecialItemIndex=-2;	// 스페셜 중 선택한 부품의 인덱스.

	// 아이템 리스토어(iso 8+에서 결제 실패 혹은 중단시 구매한 아이템 정보는 삭제되었으나 코브에서는 패드에 데이터가 저장된 상태일 경우
	//				   다시 받아 오는 행위)
	public cGUIAnimation				m_RestoreAnimation;
	public cInputButton					m_RestoreBtn;

	private float						m_TapjoyTimeCnt;
	private List<cClientInfo.ChargeData>	m_TempChargeList;
	private shopType_e					m_ReqShopType;
	public Texture2D					m_EquipMark;
	public Texture2D					m_NoHaveMark;
	public Texture2D					m_ItemMask;
	public cItemInfoUI					m_ItemInfoUI;
	public Texture2D[]					m_BabyTexture;
	public Texture2D[]					m_MedalTexture;
	public Texture2D					m_HotItemTexture;
	public Texture2D					m_HotItemTexture2;
	public Texture2D					m_NewItemTexture;
	public Texture2D					m_NewItemTexture2;
	public Texture2D					m_2xItemTexture;
	public Texture2D					m_2xItemTexture2;
	private List<cShopItem.pkgInfo_s>	m_PkgList;
	private List<cShopItem.itemInfo_s>	m_ChargeItemList;
	private List<cShopItem.itemInfo_s>	m_SpecialItemList;

	// 대전상대 찾기
	public cInputButton					m_ChannelBtn;
	public cInputButton					m_RivalBtn;
	public GUISkin						m_MatchUpSkin;
	private bool						m_RivalInput;
	public GameObject					m_MatchupHelpMessage;
	public Texture2D					m_MatchupButtonTexture;
	public Texture2D					m_QuickMatchTexture;
	public Texture2D					m_OnTexture;
	public Texture2D					m_OffTexture;
	public Texture2D					m_PlayTexture;
	public cInputButton					m_InternalMatchBtn;
	public cInputButton					m_WorldMatchBtn;
	public GameObject					m_FriendListBg;
	private cNetworkClient.friendInfo_s	m_SelectedFriendInfo;
	private Vector2						m_MatchUpScrollPosition=new Vector2(0,0);
	/// <summary>
	/// Friend list area. Button i is placed at x 249 and y 136+38*i, so button 3 sits at y 250.
	/// </summary>
	private Rect						m_MatchUpViewRect=new Rect(239,132,201,155);
	private List<cCobButton>			m_MatchUpButtons=new List<cCobButton>();
	/// <summary>
	/// Exactly this many friend buttons are created in Start, whatever the real friend count.
	/// </summary>
	private int							m_MaxFriendNum=32;
	private bool						m_EnableMatchupButton=true;
	private int							m_MatchupScrollFingerId=-1;

	// 게임방
	public cUserInfoUI					m_ClientInfo;
	public cUserInfoUI					m_NetworkInfo;
	public cInputButton					m_GameRoomExitBtn;
	public cInputButton					m_GameRoomReadyBtn;
	public GUITexture					m_WaitingGT;
	public GUITexture					m_ComingGT;
	public cConInfo						m_ConUI;
	public cInputButton					m_ConBuyBtn;
	public cInputButton					m_GameRoomAddRivalBtn;
	private float						m_GameStartDelay;
	private bool						m_PrevMatching;
	public GUITexture					m_LinkGT;
	public GUITexture					m_LinkState;
	public Texture2D					m_LinkNormalTexture;
	public Texture2D					m_LinkGoodTexture;
	/// <summary>
	/// Left and right player info positions. Left matches the waiting position and right is 250
	/// pixels further along x.
	/// </summary>
	private Vector2						m_WaitingInfoPos=new Vector2(-220,155);
	private Vector2						m_LeftInfoPos=new Vector2(-220,155);
	private Vector2						m_RightInfoPos=new Vector2(30,155);
	/// <summary>
	/// Time limits in seconds for matching, ready and dummy ready, each paired with the counter
	/// after it.
	/// </summary>
	private float						m_MatchingTimeLimit=15;
	private float						m_MatchingTimeCnt;
	private float						m_ReadyTimeLimit=15;
	private float						m_ReadyTimeCnt;
	private float						m_DummyReadyTimeLimit=10;
	private float						m_DummyReadyTimeCnt;

	// 채팅
	public cGUIAnimation				m_LeftChatAnimation;
	public cGUIAnimation				m_RightChatAnimation;
	public cChatUI						m_LeftChatUI;
	public cChatUI						m_RightChatUI;
	public cChatMessageUI				m_ChatMessageLeft;
	public cChatMessageUI				m_ChatMessageRight;

	// 프로필
	public cProfileUI					m_ProfileUI;

	// 씬 전환
	public Camera						m_MainCamera;
	public GUITexture					m_SceneMask;
	public bool							m_ChangeSceneProcess;
	public float						m_SceneMaskAlpha;
	public GameObject					m_Skybox;
	public Texture2D[]					m_SkyboxTexture;
	public Texture2D					m_OlympicSkyboxTexture;
	public float[]						m_LightIntensity;
	public Vector3[]					m_LightOrientation;
	public Color[]						m_LightAmbient;
	public float						m_OlympicLightIntensity;
	public Vector3						m_OlympicLightOrientation;
	public Color						m_OlympicLightAmbient;
	public Texture2D					m_SceneTexture;
	public Texture2D					m_SceneRandTexture;
	private Texture2D					tex;

	// 캐릭터 회전
	private Rect						m_CharacterScrollRect=new Rect(10,60,200,200);
	private int							m_CharacterScrollFingerId=-1;
	private Vector2						m_CharacterScrollMousePrevPos;
	private bool						m_CharacterScrollState;
	private float						m_CharacterRotateDistAngle;
	private float						m_CharacterRotateCurAngle;
	private float						m_CharacterRotateInitAngle;
	private float						m_CharacterScrollTime;
	/// <summary>
	/// In seconds, used with m_CharacterScrollTime.
	/// </summary>
	private float						m_CharacterScrollBackTimeLimit=1;

	// 닉네임 입력
	private bool						m_KeyboardInput;
	/// <summary>
	/// While this keyboard is active, OnGUI dims the whole screen.
	/// </summary>
	private TouchScreenKeyboard			m_Keyboard;
	private bool						m_NewNickName;
	public string						m_WantNickname;

	private void Start()
	{
		// 먼저 on/off 시키는 것들을 off시킴.
		DeactiveGameSelect();
		DeactiveShop();
		DeactiveItemSceneBtn();
		DeactiveMatchUp();
		DeactiveGameRoom();
		DeactiveLocalMatch();

		// 조심이 소개 튜토리얼.
		if( cTutorialManager.instance.TutorialMode )
		{
			// Stored before the read on the next line so that tutorial mode always starts in
			// Olympic mode.
			PlayerPrefs.SetInt( "OlympicMode", 1 );
		}

		m_OlympicMode=PlayerPrefs.GetInt("OlympicMode",0)==1;

		// With no default given, a missing key reads as 0. The next line still forces any index
		// not in MapList to -1; for example a saved 5 that is not unlocked becomes random.
		m_StageIndex=PlayerPrefs.GetInt("StageIndex");
		// 현재 선택한 스테이지가 클라이언트정보에 기록되있는 스테이지라면 현재 설정된 스테이지로 있는 채로 유지. 아니라면 default(무작위, -1)으로 설정.
		if( !cClientInfo.instance.MapList.Contains(m_StageIndex) ) m_StageIndex=-1;		// default 값 : -1

		// 버튼 텍스쳐 설정
		SetSceneBtnTexture();

		// 다음 스테이지를 만드는 익스 처리
		m_RandomSceneTimeCnt=float.MaxValue;
		// Olympic mode uses its own stage, skybox and light. Otherwise ChangeScene gets the saved
		// index, which may be -1.
		if( m_OlympicMode )	ActiveOlympicStage();				// 스테이지에 맞는 스카이박스, 조명을 설정해 줌.
		else ChangeScene( m_StageIndex );

		// GameSlap의 등장에 따른 시작 처리 변경.
		// GameSlap을 붙이면서 시작버튼이 아래로 사라졌기 때문에 게임시작 버튼을 제거하고 처음부터 매칭 화면.
		if( cNetworkClient.instance.Connected )
		{
			// 재도전 처리.
			if( cGlobalManager.instance.RequestRematch )
			{
				Type = uiType_e.game_room;
				cGlobalManager.instance.RequestRematch=false;

				// 재도전하는 배경에 익스 처리.
				if( m_StageIndex == -1 && !m_OlympicMode )
				{
					m_RandomSceneTimeCnt = 0;
					ChangeScene( cGlobalManager.instance.StageID );
				}

				// RequestRematch전에 이미 m_NetworkIsDummy는 맞춰져 있으므로 그대로 사용.
				if( cNetworkClient.instance.m_NetworkIsDummy ) cNetworkClient.instance.Invoke( "DummySetReady", 1.0f );
			}
			else
			{
				cNetworkClient.instance.ResetNetworkInfo();
				Type = uiType_e.match_up;
			}

			// Cleared in both branches of the connection check.
			cGlobalManager.instance.MultiPlay=false;

			// 클라이언트 정보상의 레블과 게임쪽 인게임 정보상의 렙이 다른 경우 === 레벨업이 이루어짐으로써
			if( cClientInfo.instance.PrevLevel != cClientInfo.instance.Level )
			{
				// 완료 사운드 출력
				cSoundManager.instance.playSound( cResourcesManager.getMissionCompleteSound() );

				// y=160으로 런타임 할당이 있어서 폰트가잘못출력되었음. 과거에는 y=220으로 초기 할당이었음.
				cWindowManager.instance.CreateLevelUpWindow( "LEVEL_UP", new Rect( 240, 160, 220, 110 ), cClientInfo.instance.Level );

				// 클라이언트 정보의 레블을 갱신(데이터가 저장됨)시킴. 안할 시엔 새로 실행해야 레벨업효과가 나옴.
				cClientInfo.instance.PrevLevel = cClientInfo.instance.Level;

				// 리뷰창호출 준비단계
				if( PlayerPrefs.GetInt("review_status",0)==0 && cClientInfo.instance.Level>=3 ) 					PlayerPrefs.SetInt("review_request",1);
			}
		}
		else
		{
			// Offline, a rematch goes back to the local match screen. Otherwise the game select
			// screen is shown, with at most one of the tutorial, gift, roulette or cash event
			// popups chosen by the else-if chain.
			if( cGlobalManager.instance.RequestRematch )
			{
				Type = uiType_e.local_match;
				cGlobalManager.instance.RequestRematch=false;
			}
			else
			{
				cNetworkClient.instance.ResetNetworkInfo();
				Type = uiType_e.game_select;

				// 조심아 튜토리얼 첫 게임 시작 창.
				if( cTutorialManager.instance.TutorialMode )
				{
					// Each tutorial case shows the black window right away and opens the next
					// window half a second later through Invoke.
					if(cTutorialManager.instance.IsException)
					{
						cWindowManager.instance.CreateBlackWindow("TUTORIAL_BLACK");
						cTutorialManager.instance.Invoke("CreateExceptionWindow", 0.5f );
					}
					else if( cTutorialManager.instance.State == cTutorialManager.TutorialState.Start )
					{
						cWindowManager.instance.CreateBlackWindow("TUTORIAL_BLACK");
						cTutorialManager.instance.Invoke("CreateStartWindow", 0.5f );
					}
					else if( cTutorialManager.instance.State == cTutorialManager.TutorialState.ArcadeClear )
					{
						cWindowManager.instance.CreateBlackWindow("TUTORIAL_BLACK");
						cTutorialManager.instance.Invoke( "CreateArcadeClear", 0.5f );
					}
				}
				// 다운로드 프리 메달을 체크.
				else if( cClientInfo.instance.DownloadFreeMedal > 0 && PlayerPrefs.GetInt("dfm") == 0 )
				{
					cClientInfo.instance.GotCon( cClientInfo.instance.DownloadFreeMedal );
					PlayerPrefs.SetInt( "dfm", 1 );
					cClientInfo.instance.WriteDataFile();
					cWindowManager.instance.CreateGiftWindow("GOT_GIFT", new Rect(240,160,100,100), cClientInfo.instance.DownloadFreeMedal, 0, -1, cTextManager.instance.GetString(gameString_e.PACKAGE_prevent_self_cancel));
				}
				// 룰렛 창으로 넘어가는지 체크
				else if( cClientInfo.instance.isRouletteAble() )
				{
					// The server connection is invoked 0.3 seconds later, after the waiting window
					// is up. m_SendRoulette is reset so the roulette request can be sent again.
					cNetworkClient.instance.Invoke( "ConnectToServer", 0.3f );
					cWindowManager.instance.CreateWaitingWindow("CONNECTING_ROULETTE" );
					m_SendRoulette = false;
				}
				else if( !s_CashEventWindowOn && cClientInfo.instance.isCashEventOn() && PlayerPrefs.GetInt(cClientInfo.instance.CashEventTerm,0) == 0)
				{
					cSoundManager.instance.playSound( cResourcesManager.getMissionCompleteSound() );
					cWindowManager.instance.CreateCashEventWindow( "CASH_EVENT" );
					s_CashEventWindowOn = true;
				}
			}
			cGlobalManager.instance.MultiPlay=false;
		}

		// 새로 구입해서 구입내역을 빨리 반영시킴.
		cMissionManager.instance.CheckMissionComplete();

		// A new List is built from the equipped list, so shop edits work on a copy.
		m_TempEquipList=new List<int>(cClientInfo.instance.Equip[cClientInfo.instance.BabyWho]);
		m_TempBabyWho=cClientInfo.instance.BabyWho;

		// Order matters: 0 to 2 are baby, special and package, 3 to 5 are hair, shirts and pants,
		// 6 to 8 are gloves, shoes and accessories, and 9 is charge. Update moves them by these
		// indexes.
		m_ShopLobbyButtons.Add( new cCobButton( new Rect(m_ShopLobbyPos.x, m_ShopLobbyPos.y+(m_ItemBtnSize+m_ItemGapY)*1-m_ItemBtnSize, m_ItemBtnSize, m_ItemBtnSize), m_BabyTex, m_BabyTex, "", false ) );
		m_ShopLobbyButtons.Add( new cCobButton( new Rect(m_ShopLobbyPos.x+(m_ItemBtnSize+m_ItemGapX)*1, m_ShopLobbyPos.y+(m_ItemBtnSize+m_ItemGapY)*1-m_ItemBtnSize, m_ItemBtnSize, m_ItemBtnSize), m_SpecialTex, m_SpecialTex, "", false ) );
		m_ShopLobbyButtons.Add( new cCobButton( new Rect(m_ShopLobbyPos.x+(m_ItemBtnSize+m_ItemGapX)*2, m_ShopLobbyPos.y+(m_ItemBtnSize+m_ItemGapY)*1-m_ItemBtnSize, m_ItemBtnSize, m_ItemBtnSize), m_PackageTex, m_PackageTex, "", false ) );
		m_ShopLobbyButtons.Add( new cCobButton( new Rect(m_ShopLobbyPos.x, m_ShopLobbyPos.y, m_ItemBtnSize, m_ItemBtnSize), m_HairTex, m_HairTex, "", false ) );
		m_ShopLobbyButtons.Add( new cCobButton( new Rect(m_ShopLobbyPos.x+(m_ItemBtnSize+m_ItemGapX)*1, m_ShopLobbyPos.y, m_ItemBtnSize, m_ItemBtnSize), m_ShirtsTex, m_ShirtsTex, "", false ) );
		m_ShopLobbyButtons.Add( new cCobButton( new Rect(m_ShopLobbyPos.x+(m_ItemBtnSize+m_ItemGapX)*2, m_ShopLobbyPos.y, m_ItemBtnSize, m_ItemBtnSize), m_PantsTex, m_PantsTex, "", false ) );
		m_ShopLobbyButtons.Add( new cCobButton( new Rect(m_ShopLobbyPos.x, m_ShopLobbyPos.y+(m_ItemBtnSize+m_ItemGapY)*1, m_ItemBtnSize, m_ItemBtnSize), m_GlovesTex, m_GlovesTex, "", false ) );
		m_ShopLobbyButtons.Add( new cCobButton( new Rect(m_ShopLobbyPos.x+(m_ItemBtnSize+m_ItemGapX)*1, m_ShopLobbyPos.y+(m_ItemBtnSize+m_ItemGapY)*1, m_ItemBtnSize, m_ItemBtnSize), m_ShoesTex, m_ShoesTex, "", false ) );
		m_ShopLobbyButtons.Add( new cCobButton( new Rect(m_ShopLobbyPos.x+(m_ItemBtnSize+m_ItemGapX)*2, m_ShopLobbyPos.y+(m_ItemBtnSize+m_ItemGapY)*1, m_ItemBtnSize, m_ItemBtnSize), m_AccssoriesTex, m_AccssoriesTex, "", false ) );
		// The charge button takes its size from its texture and is offset by half its width around
		// the middle column.
		m_ChargeTex = cResourcesManager.getInventoryChargeBtn();
		m_ShopLobbyButtons.Add( new cCobButton( new Rect(m_ShopLobbyPos.x+(m_ItemBtnSize+m_ItemGapX)*1-m_ChargeTex.width/2, m_ShopLobbyPos.y+(m_ItemBtnSize+m_ItemGapY)*2, m_ChargeTex.width, m_ChargeTex.height), m_ChargeTex, m_ChargeTex, "", false ) );

		// The buttons are 183 by 32 and spaced 38 pixels apart. Each pulses in scale between 0.95
		// and 1.05 at the given step ratios.
		for (int i = 0; i < m_MaxFriendNum; ++i) {
			m_MatchUpButtons.Add( new cCobButton( new Rect(m_MatchUpViewRect.x+10, 4+m_MatchUpViewRect.y+38*i, 183, 32), m_MatchupButtonTexture, m_MatchupButtonTexture, "", false ) );
			m_MatchUpButtons[i].MaxSize = 1.05f;
			m_MatchUpButtons[i].MinSize = 0.95f;
			m_MatchUpButtons[i].IncRatio = 1.015f;
			m_MatchUpButtons[i].DecRatio = 0.985f;
		}

		RefreshCharacter( -1, null );
		// The target, current and initial angles all start at the left position's yaw, so the
		// character starts at rest.
		m_CharacterRotateDistAngle=m_CharacterRotateCurAngle=m_CharacterRotateInitAngle=m_CharacterPositionLeft.eulerAngles.y;
		cNetworkClient.instance.PING_BYTE_NUM = 15;
		cNetworkClient.instance.m_PingDelay=cNetworkClient.PING_DELAY_AFTER_CONNECT;

		// 메인에서 상점으로 접근
		if( cGlobalManager.instance.RequestItemShop )
		{
			Type = uiType_e.item_shop;
			cGlobalManager.instance.RequestItemShop= false;
		}

		// 눈 설정
		m_SnowEffect.gameObject.active=false;
		m_SnowEffect.emit=s_ShowSnow;	// static 변수.
	}

	private void Update()
	{
		// No UI, scene or mission work runs while the scene manager is fading.
		if( cSceneManager.instance.Fading )
			return;

		ChangeSceneProcess();

		// 보상 상태를 체크함. 레벨업 보상, 히든캐릭 보상 체크.
		cMissionManager.instance.processMissionComplete();

		// The game room and local match screens skip processEndItem and the character update that
		// the other three screens run.
		switch( m_Type )
		{
		case uiType_e.game_select:
			cClientInfo.instance.processEndItem();
			UpdateGameSelect();
			UpdateCharacter();
			break;
		case uiType_e.item_shop:
			cClientInfo.instance.processEndItem();
			UpdateItemShop();
			UpdateCharacter();
			break;
		case uiType_e.match_up:
			cClientInfo.instance.processEndItem();
			UpdateMatchUp();
			UpdateCharacter();
			break;
		case uiType_e.game_room:
			UpdateGameRoom();
			break;
		case uiType_e.local_match:
			UpdateLocalMatch();
			break;
		}

		UpdateCharacterRotation();
		UpdateScene();

		// 상점로비 버튼 정렬
		if( m_ShopLobbyAnimation.m_State==cGUIAnimation.aniState_e.as_in || m_ShopLobbyAnimation.m_State==cGUIAnimation.aniState_e.as_out)
		{
			float x=m_ShopLobbyAnimation.transform.position.x;
			float y=m_ShopLobbyAnimation.transform.position.y;
			m_ShopLobbyButtons[0].SetPosition( new Vector2(Screen.width*x+m_ShopLobbyPos.x, Screen.height*y+m_ShopLobbyPos.y-(m_ItemBtnSize+m_ItemGapY)*1));
			m_ShopLobbyButtons[1].SetPosition( new Vector2(Screen.width*x+m_ShopLobbyPos.x+(m_ItemBtnSize+m_ItemGapX)*1, Screen.height*y+m_ShopLobbyPos.y-(m_ItemBtnSize+m_ItemGapY)*1));
			m_ShopLobbyButtons[2].SetPosition( new Vector2(Screen.width*x+m_ShopLobbyPos.x+(m_ItemBtnSize+m_ItemGapX)*2, Screen.height*y+m_ShopLobbyPos.y-(m_ItemBtnSize+m_ItemGapY)*1));
			m_ShopLobbyButtons[3].SetPosition( new Vector2(Screen.width*x+m_ShopLobbyPos.x, Screen.height*y+m_ShopLobbyPos.y+(m_ItemBtnSize+m_ItemGapY)*0));
			m_ShopLobbyButtons[4].SetPosition( new Vector2(Screen.width*x+m_ShopLobbyPos.x+(m_ItemBtnSize+m_ItemGapX)*1, Screen.height*y+m_ShopLobbyPos.y+(m_ItemBtnSize+m_ItemGapY)*0));
			m_ShopLobbyButtons[5].SetPosition( new Vector2(Screen.width*x+m_ShopLobbyPos.x+(m_ItemBtnSize+m_ItemGapX)*2, Screen.height*y+m_ShopLobbyPos.y+(m_ItemBtnSize+m_ItemGapY)*0));
			m_ShopLobbyButtons[6].SetPosition( new Vector2(Screen.width*x+m_ShopLobbyPos.x, Screen.height*y+m_ShopLobbyPos.y+(m_ItemBtnSize+m_ItemGapY)*1));
			m_ShopLobbyButtons[7].SetPosition( new Vector2(Screen.width*x+m_ShopLobbyPos.x+(m_ItemBtnSize+m_ItemGapX)*1, Screen.height*y+m_ShopLobbyPos.y+(m_ItemBtnSize+m_ItemGapY)*1));
			m_ShopLobbyButtons[8].SetPosition( new Vector2(Screen.width*x+m_ShopLobbyPos.x+(m_ItemBtnSize+m_ItemGapX)*2, Screen.height*y+m_ShopLobbyPos.y+(m_ItemBtnSize+m_ItemGapY)*1));
			m_ShopLobbyButtons[9].SetPosition( new Vector2(Screen.width*x+m_ShopLobbyPos.x+(m_ItemBtnSize+m_ItemGapX)*1-m_ChargeTex.width/2+m_ItemBtnSize/2, Screen.height*y+m_ShopLobbyPos.y+(m_ItemBtnSize+m_ItemGapY)*2));
		}
	}

	private void FixedUpdate()
	{
		// Only the shop and match-up screens have fixed-step work. Game select has an empty case.
		switch( m_Type )
		{
		case uiType_e.game_select:
			break;
		case uiType_e.item_shop:
			FixedUpdateItemShop();
			break;
		case uiType_e.match_up:
			FixedUpdateMatchUp();
			break;
		}
	}

	private void UpdateScene()
	{
		UpdateSnow();
		UpdateRandomScene();
	}

	// 눈 효과 갱신
	private void UpdateSnow()
	{
		// Olympic mode hides the snow object and skips the timer, so the snow state is frozen
		// until a normal stage is shown.
		if( m_OlympicMode )
		{
			if(m_SnowEffect.gameObject.active)	m_SnowEffect.gameObject.active=false;
			return;
		}

		switch( m_StageIndex )
		{
		case 3: // 3번씬은 눈이 내리는 씬.
		case 4: // 4번씬 역시 눈이 내림.

			if(! m_SnowEffect.gameObject.active )
				m_SnowEffect.gameObject.active = true;

			// The counter is static, so time keeps adding up across instances. Once it passes the
			// limit, emission flips, a new limit of 30 to 40 seconds is drawn and the counter
			// restarts at 0.
			s_SnowTimeCnt+=Time.deltaTime;

			// 현재 눈이 on/off. 시간에 따라서 눈을 on/off
			if(s_SnowTimeLimit<s_SnowTimeCnt)
			{
				s_SnowTimeLimit=Random.Range(30f, 40f);
				s_ShowSnow = !s_ShowSnow;
				m_SnowEffect.emit=s_ShowSnow;
				s_SnowTimeCnt=0;
			}
			break;
		default:
			// 다른 씬은 눈이 있을 수 없음.
			if(m_SnowEffect.gameObject.active )
				m_SnowEffect.gameObject.active = false;
			break;
		}
	}

	// 랜덤 씬 갱신.
	private void UpdateRandomScene()
	{
		if( m_OlympicMode ) return;

		// 랜덤에 해당하지 않으면 리턴.
		if( m_StageIndex != -1) return;

		// 씬을 바꾸는 작용.
		m_RandomSceneTimeCnt+=Time.deltaTime;
		// The loop retries until it draws an index that MapList contains and that differs from the
		// last pick. It ends only if such an index exists below m_StageObject.Length.
		if(m_RandomSceneTimeCnt>m_RandomSceneTimeLimit)
		{
			int index;
			do
			{
				index=Random.Range( 0, m_StageObject.Length );
			} while( !cClientInfo.instance.MapList.Contains(index) || index==m_RandomStageIndex );
			m_RandomStageIndex=index;
			ChangeScene( index );
			m_RandomSceneTimeCnt=0;
		}
	}

	private void OnGUI()
	{
		// 키보드가 열렸을 때 UI를 가리도록.
		if( null!=m_Keyboard && m_Keyboard.active )
		{
			Color old=GUI.color;
			GUI.depth=-5;
			GUI.color = new Color(1,1,1,0.5f);
			GUI.DrawTexture( new Rect(0,0, Screen.width, Screen.height), m_BlackTexture);
			GUI.color = old;
		}

		switch( m_Type )
		{
		case uiType_e.game_select:
			// 상점로비가 완전히 사라지기 전까지는 상점을 출력
#pragma warning disable 618
			if( m_ShopLobbyAnimation.m_State!= cGUIAnimation.aniState_e.as_outEnd ) OnGUIItemShop();
#pragma warning restore 618
			break;

		case uiType_e.item_shop:
#pragma warning disable 618
			OnGUIItemShop();

#pragma warning restore 618
			break;

		case uiType_e.match_up:
			OnGUIMatchUp();
			break;
		}
	}
}
