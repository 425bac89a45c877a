// The scene table: what each scene the game loads by name holds (its root objects with the game's
// components, and the values only a scene file would give them). No scene files or art exist, so
// every reference a scene would fill in the inspector gets a blank placeholder (see Placeholders.cs).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SceneTable
{
	static readonly Dictionary<string, Action<SceneBuild>> s_Scenes = new Dictionary<string, Action<SceneBuild>>();

	/// <summary>Every scene in the table, the first build scene first.</summary>
	public static IEnumerable<string> Names { get { return s_Scenes.Keys; } }

	static SceneTable()
	{
		// What the game's scripts GetComponent on their own object (cf. RequireComponent).
		Type[] gt = { typeof(GUITexture) };
		Type[] button = { typeof(GUITexture), typeof(cInputButton) };
		foreach (Type t in new[] { typeof(cInputButton), typeof(cInputButtonMulti), typeof(cClientInfoUI), typeof(cGUIBlinkAnimation),
			typeof(cGUITextureAnimation), typeof(cItemInfoUI), typeof(cPauseUI), typeof(cTrainingTextureChange), typeof(cUIBlinkAnimation),
			typeof(cUIOpacityAnimation), typeof(cUIScaleAnimation), typeof(GUITextureToGUI) })
		{
			SceneBuild.Needs[t] = gt;
		}
		foreach (Type t in new[] { typeof(cButtonAnimation), typeof(cButtonDownTextureAni), typeof(cButtonTextureAnimation),
			typeof(cFreePaidDiffButton), typeof(cLocalizedButton), typeof(cOptionUI), typeof(cOptionUIInGame), typeof(cToggleButton) })
		{
			SceneBuild.Needs[t] = button;
		}
		SceneBuild.Needs[typeof(cLocalizedButtonTextureAnimation)] = new[] { typeof(GUITexture), typeof(cInputButton), typeof(cButtonTextureAnimation) };
		SceneBuild.Needs[typeof(SetGUITextFont)] = new[] { typeof(GUIText) };
		SceneBuild.Needs[typeof(cSoundController)] = new[] { typeof(AudioSource) };
		SceneBuild.Needs[typeof(cSoundManager)] = new[] { typeof(AudioSource) };
		SceneBuild.Needs[typeof(PlaySound)] = new[] { typeof(AudioSource) };
		SceneBuild.Needs[typeof(cRenderCharacter)] = new[] { typeof(Camera) };
		SceneBuild.Needs[typeof(cCheekCpuController)] = new[] { typeof(cCheekPlayer) };
		foreach (Type t in new[] { typeof(cAutoStopEmit), typeof(cEffectBombParticle), typeof(cEffectSpark) })
		{
			SceneBuild.Needs[t] = new[] { typeof(ParticleEmitter) };
		}
		foreach (Type t in new[] { typeof(cEffectOpacityAnimation), typeof(cOpacityAnimation), typeof(cSequenceAnimation), typeof(cUVScrollAnimation), typeof(xr_ShadowControl) })
		{
			SceneBuild.Needs[t] = new[] { typeof(MeshRenderer) };
		}
		foreach (Type t in new[] { typeof(cAnimationSpeedControl), typeof(cCheekPlayerAnimation), typeof(cPunchPlayerAnimation), typeof(cShopPlayerAnimation),
			typeof(cPunchObjectBomb), typeof(cPunchObjectNormal), typeof(cPunchObjectPunch), typeof(cPunchObjectPunch2),
			typeof(xr_bCharControl), typeof(xr_bGorillaControl), typeof(xr_jCharControl), typeof(xr_oCharControl), typeof(xr_rCharControl),
			typeof(xr_rRhinoControl), typeof(xr_sCharControl) })
		{
			SceneBuild.Needs[t] = new[] { typeof(Animation) };
		}

		s_Scenes[HostRunner.FirstScene] = StartScene;
		s_Scenes["StartMenu2"] = StartMenu2;
		s_Scenes["stageScene"] = StageScene;
		s_Scenes["cheekStadium"] = CheekStadium;
		s_Scenes["punchScene"] = PunchScene;
		s_Scenes["G1_Sprint"] = b => { Sports(b, typeof(xr_sGameMain), typeof(xr_sGameControl), typeof(xr_sPlayerCreator), typeof(xr_sCharControl), typeof(xr_uiFaceSprint), typeof(xr_uiRecordTimer)); Sprint(b); };
		s_Scenes["G2_JumpRope"] = b => Sports(b, typeof(xr_jGameMain), typeof(xr_jRopeControl), typeof(xr_jPlayerCreator), typeof(xr_jCharControl), typeof(xr_uiFaceJumpRope), typeof(xr_uiJumpArrow), typeof(xr_uiRecordRope));
		s_Scenes["G3_Octopus"] = b => Sports(b, typeof(xr_oGameMain), typeof(xr_oGameControl), typeof(xr_oPlayerCreator), typeof(xr_oCharControl), typeof(xr_uiFaceOcto), typeof(xr_uiGameCount), typeof(xr_uiRecordTimer));
		s_Scenes["G4_Rhino"] = b => { Sports(b, typeof(xr_rGameMain), typeof(xr_rGameControl), typeof(xr_rPlayerCreator), typeof(xr_rCharControl), typeof(xr_uiFaceRhino), typeof(xr_uiDistance), typeof(xr_uiShootButton), typeof(xr_uiGameCount)); Rhino(b); };
		s_Scenes["G5_Balance"] = b => { Sports(b, typeof(xr_bGameMain), typeof(xr_bGameControl), typeof(xr_bPlayerCreator), typeof(xr_bCharControl), typeof(xr_uiFaceBalance), typeof(xr_uiRecordTimer), typeof(xr_bGorillaControl)); Balance(b); };
		s_Scenes["matchupResult"] = MatchupResult;
		s_Scenes["emptyScene"] = EmptyScene;
	}

	/// <summary>
	/// Engine.SceneBuilder: makes the named scene's root objects and returns false for a name that is
	/// not in the table.
	/// </summary>
	public static bool Build(string name)
	{
		Action<SceneBuild> build;
		if (!s_Scenes.TryGetValue(name, out build)) return false;
		SceneBuild b = new SceneBuild(name);
		CommonSpecs(b);
		build(b);
		b.Finish();
		return true;
	}

	// ---- pieces every scene uses ----

	/// <summary>
	/// Array lengths the code indexes, for fields that mean the same in every scene: one entry per
	/// baby (babyWho 0-5), per stage (StageID_e 0-4), per digit, per letter, or per frame.
	/// </summary>
	static void CommonSpecs(SceneBuild b)
	{
		foreach (string f in new[] { "m_CobChar", "m_CharacterPrefab", "m_CharacterPrefabs", "m_CharPrefab", "m_BabyPrefab", "m_BabyTexture",
			"m_HitEyeTexture", "m_HitMouthTexture", "m_TauntTexture", "m_RunTexture", "m_RunTextureEye", "m_RunTextureMouth",
			"m_FallTextureEye", "m_FallTextureMouth", "m_StuckTextureEye", "m_StuckTextureMouth", "m_WinTextureEye", "m_WinTextureMouth",
			"m_MoveTextureEye", "m_MoveTextureMouth", "m_PullTexture",
			"cShopCamera.m_DefaultPos", "cShopCamera.m_HeadPos", "cShopCamera.m_ShirtsPos", "cShopCamera.m_PantsPos",
			"cShopCamera.m_GlovesPos", "cShopCamera.m_ShoesPos", "cShopCamera.m_AccesPos", "cGameIntroUI.m_GameImageTexture" })
		{
			b.Length[f] = 6;
		}
		foreach (string f in new[] { "m_StagePrefab", "m_StageObject", "m_SkyboxTexture", "m_LightIntensity", "m_LightAmbient", "m_LightOrientation", "m_CameraNear" })
		{
			b.Length[f] = 5;
		}
		foreach (string f in new[] { "m_NumTex", "m_NumTextures", "m_NumberTexture", "m_Numbers", "m_CashPointNumTex", "cClientInfoUI.m_WhiteText",
			"cPopTimeUI.m_Textures", "cItemInfoUI.m_CashpointNumText" })
		{
			b.Length[f] = 10;
		}
		b.Length["cItemInfoUI.m_WhiteText"] = 13;			// digits, then signs at 10-12
		b.Length["cItemInfoUI.m_YellowText"] = 11;
		b.Length["cItemInfoUI.m_BlueText"] = 11;
		b.Length["cItemInfoUI.m_ConText"] = 11;
		b.Length["cItemInfoUI.m_DisableInMedal"] = 2;
		b.Length["m_LowerCase"] = 26;
		b.Length["m_UpperCase"] = 26;
		b.Length["cWinCountUI.m_WinCountTextures"] = 3;		// no win, one, two
		b.Length["cToggleButton.m_Textures"] = 2;			// off / on, indexed by cClientInfo.BGM etc.
		b.Length["cRankUIOlympic.m_Select"] = 5;				// one per sports event
		b.Length["cMissionUI.m_Lines"] = 4;
		b.Length["xr_oCharControl.materialOcto"] = 4;
		b.Length["xr_uiTurboAir.m_TurboImg"] = 2;
		b.Length["cPunchObjectManager.m_PunchObjectPrefabsBall"] = b.Length["cPunchObjectManager.m_PunchObjectPrefabsChick"] =
			b.Length["cPunchObjectManager.m_PunchObjectPrefabsOcto"] = b.Length["cPunchObjectManager.m_PunchObjectPrefabsRhino"] =
			b.Length["cPunchObjectManager.m_PunchObjectPrefabsGorilla"] = 4;	// one per PunchType_e
		// Animations: two frames each, shown for ten steps.
		foreach (string f in new[] { "m_Texture", "m_EnTexture", "m_KoTexture", "m_Scale", "m_DoubleTextures", "m_NewRecordTextures",
			"m_BossTexture", "m_BossStageTextures", "xr_uiEnd.m_Next", "xr_uiEnd.m_Retry" })
		{
			b.Length[f] = 2;
		}
		b.Value["m_Frame"] = _ => new[] { 10, 10 };
		b.Value["m_LightIntensity"] = _ => new[] { 1f, 1f, 1f, 1f, 1f };
		b.Value["m_CameraNear"] = _ => new[] { 0.3f, 0.3f, 0.3f, 0.3f, 0.3f };
		b.Value["m_LightAmbient"] = _ => new[] { Ambient, Ambient, Ambient, Ambient, Ambient };
		// Objects whose component the code reaches through the field.
		b.With["xr_oCharControl.octoSkin"] = new[] { typeof(Animation) };
		b.With["xr_bCharControl.shadow"] = new[] { typeof(MeshRenderer) };
		b.With["xr_jRopeControl.pointLight"] = new[] { typeof(Light) };
		b.With["xr_rRhinoControl.waterWave"] = new[] { typeof(MeshRenderer) };
		b.With["xr_rGameMain.rhino"] = new[] { typeof(Animation), typeof(xr_rRhinoControl) };	// the beetle
		b.With["xr_bPlayerCreator.Floor"] = new[] { typeof(xr_bFloorControl) };					// the see-saw
		// Declared, never used by the code: left hidden.
		b.Inactive.Add("xr_uiResultOlympic.m_GameOver");
		b.Inactive.Add("cArcadeResultUI.m_GameOver");
		b.With["cUserResultInfo.m_ArrowGT"] = new[] { typeof(cInputButton), typeof(cButtonAnimation) };
		b.Same["cUserResultInfo.m_ArrowBtn"] = "m_ArrowGT";
		// Fields named as prefabs: assets the code instantiates.
		foreach (string f in new[] { "SC_GlobalManager", "m_SnowEffect", "m_SparkParticle", "m_MatchupHelpMessage", "m_ArcadeHelpMessage" })
		{
			b.Prefabs.Add(f);
		}
	}

	/// <summary>"Main Camera": the camera GUITextures draw through, with the star fade cSceneManager drives.</summary>
	static Camera MainCamera(SceneBuild b)
	{
		GameObject go = b.Root("Main Camera");
		Camera cam = b.Add<Camera>(go);
		b.Add<GUILayer>(go);
		b.Add<cCameraCommonScript>(go);
		return cam;
	}

	/// <summary>A GUITexture object at a given pixel inset.</summary>
	static GUITexture Texture(SceneBuild b, GameObject parent, string name, Rect inset)
	{
		GameObject go = null == parent ? b.Root(name) : b.Child(parent, name);
		GUITexture gt = b.Add<GUITexture>(go);
		gt.pixelInset = inset;
		return gt;
	}

	static readonly Rect FullScreen = new Rect(0, 0, 480, 320);
	static readonly Color Ambient = new Color(0.5f, 0.5f, 0.5f, 1f);

	static void Out(params cGUIAnimation[] animations)
	{
		foreach (cGUIAnimation a in animations) a.m_State = cGUIAnimation.aniState_e.as_outEnd;
	}

	static void Under(SceneBuild b, string parentField, params string[] fields)
	{
		foreach (string f in fields) b.Parent[f] = parentField;
	}

	// ---- the first build scene: the splash ----

	/// <summary>
	/// The splash: StartSceneScript with its logo and white background, and the objects that live for
	/// the whole run (their scripts call DontDestroyOnLoad): the global manager's object, which also
	/// holds the scene manager, the network client and the tutorial manager so they survive every load,
	/// and the sound manager.
	/// </summary>
	static void StartScene(SceneBuild b)
	{
		MainCamera(b);

		GameObject global = b.Root("GlobalManager");
		b.Add<cGlobalManager>(global);
		cSceneManager scenes = b.Add<cSceneManager>(global);
		b.Add<cNetworkClient>(global);
		// The tutorial's mode and step live for the whole run: only a start with the mode still on
		// counts as an interrupted tutorial (cTutorialManager.Awake).
		b.Add<cTutorialManager>(global);
		// Keeps the loaded scene's driver in s_CurLoop for the network client (OnLevelWasLoaded).
		b.Add<cGameLoopManager>(global);
		// The loading picture emptyScene shows, and the turn-the-device prompt.
		scenes.m_LoadingUIPrefab = b.Prefab("LoadingUI", typeof(GUITexture));
		scenes.m_LoadingUIPrefab.GetComponent<GUITexture>().pixelInset = new Rect(180, 130, 120, 60);
		scenes.m_OrientationUIPrefab = b.Prefab("OrientationUI", typeof(cOrientationUI));

		// The arcade's boss list and CPU costume, made in its Start, kept from here on.
		b.Place<cArcadeManager>("ArcadeManager");

		GameObject sound = b.Root("cSoundManager");
		cSoundManager sm = b.Add<cSoundManager>(sound);
		sm.m_PlaySoundPrefab = b.Prefab("PlaySound", typeof(AudioSource), typeof(PlaySound));

		StartSceneScript splash = b.Place<StartSceneScript>("StartScene");
		splash.m_WhiteBG = Texture(b, splash.gameObject, "WhiteBG", FullScreen);
		splash.m_Logo = Texture(b, splash.gameObject, "Logo", new Rect(140, 85, 200, 150));
		splash.m_Lorbedor = Placeholders.Texture("Lorbedor");
	}

	/// <summary>The transit scene cSceneManager loads between two scenes; it holds only a camera.</summary>
	static void EmptyScene(SceneBuild b)
	{
		GameObject go = b.Root("Main Camera");
		b.Add<Camera>(go);
		b.Add<GUILayer>(go);
	}

	// ---- StartMenu2: the main menu ----

	static void StartMenu2(SceneBuild b)
	{
		MainCamera(b);
		MissionManager(b);
		CreateCharacter(b, "MakeCharCamera");

		b.Length["cMainButtons.m_BabyTexture"] = 6;
		b.Length["cToggleButton.m_Textures"] = 2;			// off / on, indexed by cClientInfo.BGM etc.
		b.Length["cRankUIOlympic.m_Select"] = 5;				// one per sports event
		b.Length["cMissionUI.m_Lines"] = 4;
		b.Length["cItemInfoUI.m_WhiteText"] = 13;			// digits, then signs at 10-12
		b.Length["cItemInfoUI.m_YellowText"] = 11;
		b.Length["cItemInfoUI.m_BlueText"] = 11;
		b.Length["cItemInfoUI.m_ConText"] = 11;
		b.Length["cItemInfoUI.m_CashpointNumText"] = 10;
		b.Length["cItemInfoUI.m_DisableInMedal"] = 2;

		// The panels the menu slides in and out, and what sits on each.
		Under(b, "m_StartSceneUp", "cMainButtons.m_RankBtn", "cMainButtons.m_MissionBtn");
		Under(b, "m_StartSceneDown", "cMainButtons.m_CreditBtn", "cMainButtons.m_SyncBtn");
		Under(b, "m_StartSceneLeftDown", "cMainButtons.m_BgmBtn", "cMainButtons.m_EffectBtn", "cMainButtons.m_VibrationBtn");
		Under(b, "m_BackBtnAnimation", "cMainButtons.m_BackBtn");
		Under(b, "m_MakeCharUpAnimation", "cMainButtons.m_ItemInfoUI");
		Under(b, "m_MakeCharRightAnimation", "cMainButtons.m_SelectBaby");
		Under(b, "m_MakeCharDownAnimation", "cMainButtons.m_BabyOkBtn");
		Under(b, "m_MakeCharDescriotipnAnimation", "cMainButtons.m_BabyDescriptionUp", "cMainButtons.m_BabyDescriptionDown");
		Under(b, "m_RankAnimation", "cMainButtons.m_RankUI", "cMainButtons.m_MatchupBtn", "cMainButtons.m_ArcadeBtn", "cMainButtons.m_TrainingBtn");
		Under(b, "m_RankOlympicAnimation", "cMainButtons.m_RankUIOlympic", "cMainButtons.m_MatchupOlympicBtn", "cMainButtons.m_ArcadeOlympicBtn", "cMainButtons.m_ChallengeOlympicBtn");
		Under(b, "m_MissionAnimation", "cMainButtons.m_MissionUI", "cMainButtons.m_CommonBtn", "cMainButtons.m_SlappingBtn", "cMainButtons.m_SportsBtn");
		Under(b, "m_CreditAnimation", "cMainButtons.m_CreditUI");
		Under(b, "m_DetailAni", "cRankUI.m_DetailBtn", "cRankUIOlympic.m_DetailBtn", "cMissionUI.m_DetailBtn");
		// The agreement pages are never shown, and the dark cover only behind panels.
		foreach (string f in new[] { "m_AgreeBg", "m_AgreePage1", "m_AgreePage2", "m_AgreeBtn", "m_AgreeLeftBtn", "m_AgreeRightBtn", "m_Black" })
		{
			b.Inactive.Add("cMainButtons." + f);
		}
		// The buttons of character creation, clear of the six baby buttons the menu draws at
		// GUI (245,120)-(462,300).
		b.Inset["cMainButtons.m_BackBtn"] = new Rect(5, 280, 60, 34);
		b.Inset["cMainButtons.m_BabyOkBtn"] = new Rect(150, 5, 80, 34);
		// The slap ranking's tabs, top right, clear of the back button.
		b.Inset["cMainButtons.m_MatchupBtn"] = new Rect(361, 301, 38, 18);
		b.Inset["cMainButtons.m_ArcadeBtn"] = new Rect(401, 301, 38, 18);
		b.Inset["cMainButtons.m_TrainingBtn"] = new Rect(441, 301, 38, 18);
		// The start screen: the logo over the start button, the menus at the sides, the sound
		// toggles top left; the loading bar under the logo.
		b.Inset["cMainButtons.m_Logo"] = new Rect(90, 150, 300, 120);
		b.Inset["cMainButtons.m_StartBtn"] = new Rect(180, 40, 120, 40);
		b.Inset["cMainButtons.m_Copyright"] = new Rect(140, 2, 200, 12);
		b.Inset["cMainButtons.m_LoadingBar"] = new Rect(140, 60, 200, 16);
		b.Inset["cMainButtons.m_LoadingDot1"] = new Rect(345, 64, 8, 8);
		b.Inset["cMainButtons.m_LoadingDot2"] = new Rect(357, 64, 8, 8);
		b.Inset["cMainButtons.m_LoadingDot3"] = new Rect(369, 64, 8, 8);
		b.Inset["cMainButtons.m_RankBtn"] = new Rect(10, 110, 64, 40);
		b.Inset["cMainButtons.m_MissionBtn"] = new Rect(10, 60, 64, 40);
		b.Inset["cMainButtons.m_SyncBtn"] = new Rect(406, 110, 64, 40);
		b.Inset["cMainButtons.m_CreditBtn"] = new Rect(406, 60, 64, 40);
		b.Inset["cMainButtons.m_BgmBtn"] = new Rect(10, 280, 32, 32);
		b.Inset["cMainButtons.m_EffectBtn"] = new Rect(46, 280, 32, 32);
		b.Inset["cMainButtons.m_VibrationBtn"] = new Rect(82, 280, 32, 32);
		b.Inset["cMainButtons.m_HubBtn"] = new Rect(440, 280, 32, 32);
		b.Inset["cMainButtons.m_GameGradeIcon"] = new Rect(406, 200, 64, 64);
		b.Inset["cMainButtons.m_Black"] = FullScreen;
		b.With["cOptionUI.m_VibrationGT"] = b.With["cOptionUI.m_BGMGT"] = b.With["cOptionUI.m_EffectGT"] = b.With["cOptionUI.m_CreditGT"] =
			new[] { typeof(cInputButton), typeof(cButtonAnimation) };

		cMainButtons main = b.Place<cMainButtons>("MainButtons");
		b.Fill(main);
		Out(main.m_RankAnimation, main.m_RankOlympicAnimation, main.m_MissionAnimation, main.m_CreditAnimation,
			main.m_MakeCharUpAnimation, main.m_MakeCharRightAnimation, main.m_MakeCharDownAnimation, main.m_MakeCharDescriotipnAnimation,
			main.m_DetailMissionAnimation, main.m_DetailRankAnimation, main.m_FacebookPostAnimation);
		// One detail panel each for the rankings and the missions.
		main.m_RankUI.m_DetailAni = main.m_DetailRankAnimation;
		main.m_RankUIOlympic.m_DetailAni = main.m_DetailRankAnimation;
		main.m_MissionUI.m_DetailAni = main.m_DetailMissionAnimation;
	}

	// ---- stageScene: the lobby (game select, shop, match-up, game room) ----

	static void StageScene(SceneBuild b)
	{
		Camera cam = MainCamera(b);
		MissionManager(b);
		CreateCharacter(b, "ShopCharacterCamera");

		b.Prefabs.Add("cStageButtons.m_CharacterPrefab");
		b.With["cStageButtons.m_Skybox"] = new[] { typeof(MeshRenderer) };
		b.With["cStageButtons.m_Light"] = new[] { typeof(Light) };
		b.Inactive.Add("cStageButtons.m_StageObject");
		b.With["cStageButtons.m_MatchupHelpMessage"] = new[] { typeof(GUITexture), typeof(cHelpMessageUI) };
		b.Inactive.Add("cStageButtons.m_MatchupHelpMessage");
		b.With["cUserInfoUI.m_AddRival"] = new[] { typeof(cInputButton), typeof(cButtonAnimation) };
		b.With["cStageButtons.m_LinkState"] = new[] { typeof(cGUIBlinkAnimation) };
		b.With["cProfileUI.m_MakeNameHelpMessage"] = b.With["cProfileUI.m_ShowInfoHelpMessage"] = new[] { typeof(GUITexture), typeof(cHelpMessageUI) };
		b.Inset["cStageButtons.m_SceneMask"] = FullScreen;
		// The panels the lobby slides in and out, and what sits on each.
		Under(b, "m_GameSelectAnimation", "cStageButtons.m_ArcadeBtn", "cStageButtons.m_TrainingBtn", "cStageButtons.m_ChallengeBtn",
			"cStageButtons.m_OnlineBtn", "cStageButtons.m_OnlineSlapBtn", "cStageButtons.m_OlympicBtn", "cStageButtons.m_SlappingBtn",
			"cStageButtons.m_ModeChangeBtn", "cStageButtons.m_GameModeBtn");
		Under(b, "m_ItemAnimation", "cStageButtons.m_ItemBtn");
		Under(b, "m_SceneAnimation", "cStageButtons.m_SceneBtn");
		Under(b, "m_SceneMatchupAnimation", "cStageButtons.m_SceneMatchupBtn");
		Under(b, "m_BackBtnAnimation", "cStageButtons.m_BackBtn");
		Under(b, "m_HelpAnimation", "cStageButtons.m_HelpBtn");
		Under(b, "m_FreeMedalSlappingAnimation", "cStageButtons.m_FreeMedalSlappingBtn");
		Under(b, "m_FreeMedalSportsAnimation", "cStageButtons.m_FreeMedalSportsBtn");
		Under(b, "m_ConInfoAnimation", "cStageButtons.m_ConUI");
		Under(b, "m_ConBuyBtnAnimation", "cStageButtons.m_ConBuyBtn");
		Under(b, "m_ProfileAnimation", "cStageButtons.m_ProfileUI");
		Under(b, "m_ShopPartsAnimation", "cStageButtons.m_PartsNameGT");
		Under(b, "m_ShopItemInfoAnimation", "cStageButtons.m_ItemInfoUI", "cStageButtons.m_ItemInfoGT");
		Under(b, "m_RestoreAnimation", "cStageButtons.m_RestoreBtn");
		Under(b, "m_OnlineUpAnimation", "cStageButtons.m_ChannelBtn", "cStageButtons.m_RivalBtn", "cStageButtons.m_InternalMatchBtn", "cStageButtons.m_WorldMatchBtn");
		Under(b, "m_FriendListAnimation", "cStageButtons.m_FriendListBg");
		Under(b, "m_GameRoomClientInfoAnimation", "cStageButtons.m_ClientInfo");
		Under(b, "m_GameRoomNetworkInfoAnimation", "cStageButtons.m_NetworkInfo", "cStageButtons.m_GameRoomAddRivalBtn");
		Under(b, "m_GameRoomVSAnimation", "cStageButtons.m_LinkGT", "cStageButtons.m_LinkState");
		Under(b, "m_GameRoomReadyAnimation", "cStageButtons.m_GameRoomReadyBtn");
		Under(b, "m_GameRoomExitAnimation", "cStageButtons.m_GameRoomExitBtn");
		Under(b, "m_LeftChatAnimation", "cStageButtons.m_LeftChatUI", "cStageButtons.m_ChatMessageLeft");
		Under(b, "m_RightChatAnimation", "cStageButtons.m_RightChatUI", "cStageButtons.m_ChatMessageRight");
		b.Inactive.Add("cStageButtons.m_WaitingGT");
		b.Inactive.Add("cStageButtons.m_ComingGT");
		// The profile's records, shown only while it is open: the common ones, then slap's and sports'.
		Under(b, "m_OnOpenObjs", "cProfileUI.m_Level", "cProfileUI.m_Point", "cProfileUI.m_NeedPoint", "cProfileUI.m_LevelInfoIcon",
			"cProfileUI.m_LevelInfoText", "cProfileUI.m_LevelLeftBtn", "cProfileUI.m_LevelRightBtn", "cProfileUI.m_EditName",
			"cProfileUI.m_MatchUpRanking", "cProfileUI.m_MatchupRankingNone", "cProfileUI.m_Win", "cProfileUI.m_WinRatio",
			"cProfileUI.m_ArcadeRank", "cProfileUI.m_ArcadeRankNone", "cProfileUI.m_Stage");
		Under(b, "m_OnOpenObjsSlap", "cProfileUI.m_TrainingRank", "cProfileUI.m_TrainingRankNone", "cProfileUI.m_TrainingStage");
		Under(b, "m_OnOpenObjsSports", "cProfileUI.m_GameModeBtn", "cProfileUI.m_CountGT", "cProfileUI.m_DistanceGT", "cProfileUI.m_TimeGT",
			"cProfileUI.m_GameModeIcon", "cProfileUI.m_GameModeRank", "cProfileUI.m_GameModeRankNone", "cProfileUI.m_GameModeResult");
		// The buttons the tutorial lifts above its black overlay: drawn again through GUI only then.
		b.With["cStageButtons.m_ArcadeBtn"] = b.With["cStageButtons.m_ItemBtn"] = b.With["cStageButtons.m_BackBtn"] =
			new[] { typeof(GUITextureToGUI), typeof(cButtonAnimation) };
		b.AfterFill.Add(() => { foreach (GUITextureToGUI g in b.All<GUITextureToGUI>()) g.enabled = false; });

		cStageButtons lobby = b.Place<cStageButtons>("StageButtons");
		lobby.m_MainCamera = cam;
		lobby.m_CharacterPrefab = Babies(b, "LobbyBaby", typeof(cCharacterBoneController), typeof(cShopPlayerAnimation));
		// A baby model's root has no renderer: cCharacterGenerator adds the one made of the worn parts.
		foreach (GameObject baby in lobby.m_CharacterPrefab) UnityEngine.Object.DestroyImmediate(baby.GetComponent<SkinnedMeshRenderer>());
		b.Fill(lobby);
		// The panels the lobby's Start does not slide out itself start out.
		Out(lobby.m_ShopPartsAnimation, lobby.m_ShopItemInfoAnimation, lobby.m_RestoreAnimation, lobby.m_LocalMatchAnimation);
		// The chosen baby's name and stats, on the panel the game select slides in.
		b.Add<cClientInfoUI>(b.Child(lobby.m_ClientInfoAnimation.gameObject, "ClientInfoUI")).GetComponent<GUITexture>().pixelInset = new Rect(10, 250, 170, 60);
		HelpMessages(b);
	}

	// ---- cheekStadium: the slap duel ----

	static void CheekStadium(SceneBuild b)
	{
		Camera cam = MainCamera(b);
		MissionManager(b);

		// Stage, then the builder of the fighters, then the fighters' anchors: the stage is made in
		// Awake and the fighters in the builder's Start, before the fighters' and the loop's Start
		// look for them.
		cCheekStageCreator stage = b.Place<cCheekStageCreator>("StageCreator");
		stage.m_Skybox = Skybox(b, stage.gameObject);
		stage.m_Light = SceneLight(b, stage.gameObject);
		b.Prefabs.Add("cCheekStageCreator.m_SnowEffect");

		cCheekPlayerCreator creator = b.Place<cCheekPlayerCreator>("PlayerCreator");
		creator.m_CobChar = Babies(b, "CheekBaby", typeof(cCharacterBoneController), typeof(cCheekPlayerAnimation), typeof(cCommonAnimationEvents));

		GameObject left = b.Root("LeftPlayer");
		GameObject right = b.Root("RightPlayer");
		creator.m_LeftPlayer = left;
		creator.m_RightPlayer = right;
		cCheekPlayer leftPlayer = b.Add<cCheekPlayer>(left);
		cCheekPlayer rightPlayer = b.Add<cCheekPlayer>(right);
		foreach (GameObject p in new[] { left, right })
		{
			b.Add<cCheekPlayerController>(p).enabled = false;
			b.Add<cCheekCpuController>(p).enabled = false;
		}
		leftPlayer.m_isLeft = true;
		leftPlayer.m_EnemyPlayer = rightPlayer;
		rightPlayer.m_EnemyPlayer = leftPlayer;
		// A fighter's "left" move adds to x (cCheekPlayer.UpdateState): the left fighter stands on the +x side.
		left.transform.position = new Vector3(1.0f, 0f, 0f);
		right.transform.position = new Vector3(-1.0f, 0f, 0f);
		right.transform.eulerAngles = new Vector3(0f, 180f, 0f);

		b.Place<xr_uiSpecialItem>("SpecialItem");
		b.Place<cTimerUI>("TimerUI");
		cCheekUIManager ui = b.Place<cCheekUIManager>("UIManager");
		cCheekLoop loop = b.Place<cCheekLoop>("CheekLoop");
		loop.m_LeftPlayer = leftPlayer;
		loop.m_RightPlayer = rightPlayer;
		loop.m_GameCamera = cam.transform;
		loop.m_Light = stage.m_Light.transform;
		loop.m_DoorPrefab = b.Prefab("Door", typeof(MeshRenderer));
		// Where the fighters walk in from, start each round and stand for the result (the wall is at 1.5).
		Func<string, float, Transform> spot = (name, x) => { Transform t = b.Child(loop.gameObject, name).transform; t.position = new Vector3(x, 0f, 0f); return t; };
		loop.m_EnterLocationLeft = spot("EnterLocationLeft", 1.3f);
		loop.m_EnterLocationRight = spot("EnterLocationRight", -1.3f);
		loop.m_StartLocationLeft = spot("StartLocationLeft", 0.6f);
		loop.m_StartLocationRight = spot("StartLocationRight", -0.6f);
		loop.m_EndLocationLeft = spot("EndLocationLeft", 0.5f);
		loop.m_EndLocationRight = spot("EndLocationRight", -0.5f);

		// Lockstep input for a network match, between the two fighters' controllers.
		cCheekNetworkManager net = b.Place<cCheekNetworkManager>("CheekNetworkManager");
		net.m_LeftController = left.GetComponent<cCheekPlayerController>();
		net.m_RightController = right.GetComponent<cCheekPlayerController>();

		// The banners the UI manager instantiates.
		b.With["cCheekUIManager.m_ReadyUIPrefab"] = new[] { typeof(cReadyUI) };
		b.With["cCheekUIManager.m_ResultUIPrefab"] = new[] { typeof(cResultUI) };
		b.With["cCheekUIManager.m_StageUIPrefab"] = new[] { typeof(cStageUI) };
		b.With["cCheekUIManager.m_TimeOverUIPrefab"] = new[] { typeof(cUIScaleAnimation) };
		b.With["cCheekUIManager.m_PerfectUIPrefab"] = new[] { typeof(cUIBlinkAnimation) };
		b.With["cCheekUIManager.m_HurryUpUIPrefab"] = new[] { typeof(cUIBlinkAnimation) };
		IntroCharacters(b);
		PauseMenu(b, new Rect(440, 280, 36, 36), 320);
		// The pads: move left/right at the bottom left, avoid/attack at the bottom right (the taunt
		// button's inset is set by cCheekControlUI.Start).
		b.Inset["cCheekControlUI.m_LeftButton"] = new Rect(10, 10, 70, 70);
		b.Inset["cCheekControlUI.m_RightButton"] = new Rect(90, 10, 70, 70);
		b.Inset["cCheekControlUI.m_AvoidButton"] = new Rect(320, 10, 70, 70);
		b.Inset["cCheekControlUI.m_AttackButton"] = new Rect(400, 10, 70, 70);
		// The two result panels: each part slides in from out of sight when the result is known.
		foreach (string panel in new[] { "xr_uiResultOlympic", "cArcadeResultUI" })
		{
			Under(b, "m_NextAnimation", panel + ".m_NextBtn");
			Under(b, "m_RetryAnimation", panel + ".m_RetryBtn");
			Under(b, "m_ExitAnimation", panel + ".m_ExitBtn");
			Under(b, "m_FacebookAnimation", panel + ".m_FacebookBtn");
			Under(b, "m_ItemAnimation", panel + ".m_ItemBtn");
			Under(b, "m_WinAnimation", panel + ".m_WinResult");
			Under(b, "m_LoseAnimation", panel + ".m_LoseResult", panel + ".m_GameOver");
			b.Inset[panel + ".m_NextBtn"] = b.Inset[panel + ".m_RetryBtn"] = new Rect(370, 100, 90, 40);
			b.Inset[panel + ".m_ExitBtn"] = new Rect(20, 100, 90, 40);
			b.Inset[panel + ".m_FacebookBtn"] = new Rect(130, 100, 90, 40);
			b.Inset[panel + ".m_ItemBtn"] = new Rect(250, 100, 90, 40);
		}
		Under(b, "m_ChallengeAnimation", "xr_uiResultOlympic.m_ChallengeResult");
		// The boss's speech bubble is shown (activated) only on a boss stage, by cBossTalkUI.Show.
		b.Inactive.Add("cCheekUIManager.m_BossTalkUI");
		b.Inactive.Add("cBossTalkUI.m_BG");
		b.Inactive.Add("cBossTalkUI.m_Text");
		b.Skip.Add("cCheekHealthBar.m_TargetPlayer");
		b.Fill(ui);
		ui.m_HealthBarLeft.m_TargetPlayer = leftPlayer;
		ui.m_HealthBarLeft.m_isLeft = true;
		ui.m_HealthBarRight.m_TargetPlayer = rightPlayer;
		HelpMessages(b);
		b.AfterFill.Add(() =>
		{
			// The taunt button's insets (cCheekControlUI.Start) are from the screen's top centre: the
			// player's own portrait corner.
			ui.m_ControlUI.m_TauntButton.transform.position = new Vector3(0.5f, 0f, 0f);
			// "Perfect" and "hurry up" blink a few times and go.
			foreach (GameObject banner in new[] { ui.m_PerfectUIPrefab, ui.m_HurryUpUIPrefab })
			{
				cUIBlinkAnimation blink = banner.GetComponent<cUIBlinkAnimation>();
				blink.m_ShowTime = 0.3f;
				blink.m_HideTime = 0.2f;
				blink.m_BlinkCount = 3;
			}
			xr_uiResultOlympic o = ui.m_OlympicResultUI;
			cArcadeResultUI a = ui.m_ArcadeResultUI;
			// The win card shows no ranking refresh or new-record badge (only the challenge card does).
			o.m_WinResult.m_Update.enabled = o.m_WinResult.m_UpdateBtn.guiTexture.enabled = o.m_WinResult.m_NewRecord.enabled = false;
			Out(o.m_NextAnimation, o.m_RetryAnimation, o.m_ExitAnimation, o.m_FacebookAnimation, o.m_ItemAnimation, o.m_WinAnimation, o.m_LoseAnimation, o.m_ChallengeAnimation,
				a.m_NextAnimation, a.m_RetryAnimation, a.m_ExitAnimation, a.m_FacebookAnimation, a.m_ItemAnimation, a.m_WinAnimation, a.m_LoseAnimation);
		});
	}

	/// <summary>The models cIntroUI shows the two contestants with before a round.</summary>
	static void IntroCharacters(SceneBuild b)
	{
		b.Value["cIntroUI.m_CharacterPrefab"] = x => Babies(x, "IntroBaby", typeof(cCharacterBoneController), typeof(cCommonAnimationEvents), typeof(cShopPlayerAnimation));
	}

	// ---- punchScene: training ----

	static void PunchScene(SceneBuild b)
	{
		Camera cam = MainCamera(b);
		MissionManager(b);
		b.Place<cPunchDifficulty>("PunchDifficulty");

		cPunchStageCreator stage = b.Place<cPunchStageCreator>("StageCreator");
		stage.m_Skybox = Skybox(b, stage.gameObject);
		stage.m_Light = SceneLight(b, stage.gameObject);
		b.Prefabs.Add("cPunchStageCreator.m_SnowEffect");

		cPunchPlayerCreator creator = b.Place<cPunchPlayerCreator>("PlayerCreator");
		creator.m_CobChar = Babies(b, "PunchBaby", typeof(cCharacterBoneController), typeof(cPunchPlayerAnimation), typeof(cCommonAnimationEvents));
		cPunchPlayer player = b.Place<cPunchPlayer>("Player");
		creator.m_LeftPlayer = player.gameObject;

		// The targets (one prefab per PunchType_e, for each of the five kinds) and effects.
		foreach (string kind in new[] { "Ball", "Chick", "Octo", "Rhino", "Gorilla" })
		{
			b.With["cPunchObjectManager.m_PunchObjectPrefabs" + kind] = new[] { typeof(Animation) };
		}
		b.Place<cPunchObjectManager>("PunchObjectManager");
		b.With["cPunchUIManager.m_ReadyUIPrefab"] = new[] { typeof(cReadyUI) };
		b.With["cPunchUIManager.m_StageUIPrefab"] = b.With["cPunchUIManager.m_LevelUIPrefab"] = new[] { typeof(cStageUI) };
		b.With["cPunchUIManager.m_PopMessagePrefab"] = new[] { typeof(cPopMessageUI) };
		b.With["cPunchUIManager.m_PopTimePrefab"] = new[] { typeof(cPopTimeUI) };
		b.With["cPunchUIManager.m_PerfectUIPrefab"] = new[] { typeof(cUIBlinkAnimation) };
		b.Length["cPopTimeUI.m_Textures"] = 12;				// digits, then the point and the unit
		// One life counter, read by the loop (through the UI manager) and by the object manager.
		b.Place<cPunchScoreUI>("ScoreUI");
		// The portrait screen (320x480): the two pads at the bottom, the banners in the middle.
		b.Inset["cPunchControlUI.m_AvoidBtn"] = new Rect(10, 10, 120, 120);
		b.Inset["cPunchControlUI.m_AttackBtn"] = new Rect(190, 10, 120, 120);
		b.Inset["cPunchUIManager.m_CompletedUI"] = b.Inset["cPunchUIManager.m_GameOverUI"] = new Rect(60, 280, 200, 80);
		// The result panel: each part slides in from out of sight when the result is known.
		Under(b, "m_NextAnimation", "cMiniGameResultUI.m_NextBtn");
		Under(b, "m_RetryAnimation", "cMiniGameResultUI.m_RetryBtn");
		Under(b, "m_ExitAnimation", "cMiniGameResultUI.m_ExitBtn");
		Under(b, "m_FacebookAnimation", "cMiniGameResultUI.m_FacebookBtn");
		Under(b, "m_WinAnimation", "cMiniGameResultUI.m_WinResult");
		Under(b, "m_LoseAnimation", "cMiniGameResultUI.m_LoseResult", "cMiniGameResultUI.m_ItemBtn");
		b.Inset["cMiniGameResultUI.m_NextBtn"] = b.Inset["cMiniGameResultUI.m_RetryBtn"] = new Rect(210, 40, 90, 40);
		b.Inset["cMiniGameResultUI.m_ExitBtn"] = new Rect(20, 40, 90, 40);
		b.Inset["cMiniGameResultUI.m_FacebookBtn"] = new Rect(115, 40, 90, 40);
		b.Inset["cMiniGameResultUI.m_ItemBtn"] = new Rect(115, 90, 90, 40);
		PauseMenu(b, new Rect(280, 440, 36, 36), 480);
		cPunchUIManager ui = b.Place<cPunchUIManager>("UIManager");
		cPunchLoop loop = b.Place<cPunchLoop>("PunchLoop");
		loop.m_GameCamera = cam.transform;
		HelpMessages(b);
		b.AfterFill.Add(() =>
		{
			ui.m_CompletedUI.enabled = false;
			ui.m_GameOverUI.enabled = false;
			cMiniGameResultUI result = ui.m_MiniGameResultUI;
			Out(result.m_NextAnimation, result.m_RetryAnimation, result.m_ExitAnimation, result.m_FacebookAnimation, result.m_WinAnimation, result.m_LoseAnimation);
		});
	}

	// ---- G1-G5: the sports events ----

	/// <summary>
	/// A sports event: the shared game data, the event's driver, input and character builder, its
	/// characters (models with the event's character script), and the banners and faces it shows.
	/// </summary>
	static void Sports(SceneBuild b, Type main, Type control, Type creator, Type charControl, params Type[] ui)
	{
		// The frame's touch snapshot (cInputManager.Update) is taken before the scripts that read it
		// together with Input's mouse state in the same frame (xr_jCharControl).
		b.Place<cInputManager>("cInputManager");
		Camera cam = MainCamera(b);
		IntroCharacters(b);
		MissionManager(b);
		b.Place<xr_GameData>("GameData");
		// Set only by a slap duel's loop (cCheekLoop.Start); null tells the item bar it is a sports event.
		b.Skip.Add("xr_uiSpecialItem.m_CheekLoop");
		b.Place<xr_uiSpecialItem>("SpecialItem");

		b.With["pauseUI"] = new[] { typeof(GUITexture), typeof(cPauseUI) };
		b.Inset["pauseUI"] = new Rect(440, 280, 36, 36);
		PauseMenu(b, new Rect(440, 280, 36, 36), 320);

		// The character's sound sources carry the volume control its script looks up on them.
		foreach (System.Reflection.FieldInfo f in charControl.GetFields())
		{
			if (typeof(AudioSource) == f.FieldType) b.With[charControl.Name + "." + f.Name] = new[] { typeof(cSoundController) };
		}
		Component builder = b.Add(b.Root("PlayerCreator"), creator);
		b.Share(builder);
		System.Reflection.FieldInfo cob = creator.GetField("m_CobChar");
		cob.SetValue(builder, Babies(b, creator.Name.Substring(3, 1).ToUpper() + "Baby", typeof(cCharacterBoneController), charControl, typeof(cCommonAnimationEvents)));

		Component driver = b.Add(b.Root(main.Name.Substring(3)), main);
		b.Share(driver);
		System.Reflection.FieldInfo camField = main.GetField("mainCamera");
		if (null != camField) camField.SetValue(driver, cam);

		if (null != control && control != main) b.Share(b.Add(b.Root(control.Name.Substring(3)), control));
		foreach (Type t in new[] { typeof(xr_uiReady), typeof(xr_uiCompleted), typeof(xr_uiFailed), typeof(xr_uiTimeOver), typeof(xr_uiResult),
			typeof(xr_uiMainTimer), typeof(xr_uiHealthBar), typeof(xr_uiQualify) })
		{
			b.Share(b.Add(b.Root(t.Name.Substring(3)), t));
		}
		foreach (Type t in ui)
		{
			b.Share(b.Add(b.Root(t.Name.Substring(3)), t));
		}
		// The result panel: each part starts out of sight and slides in, half-way up the left
		// edge, when the result is known; the buttons sit where xr_uiResultOlympic.ShowUI puts them.
		Under(b, "m_NextAnimation", "xr_uiResultOlympic.m_NextBtn");
		Under(b, "m_RetryAnimation", "xr_uiResultOlympic.m_RetryBtn");
		Under(b, "m_ExitAnimation", "xr_uiResultOlympic.m_ExitBtn");
		Under(b, "m_ItemAnimation", "xr_uiResultOlympic.m_ItemBtn");
		Under(b, "m_FacebookAnimation", "xr_uiResultOlympic.m_FacebookBtn");
		Under(b, "m_WinAnimation", "xr_uiResultOlympic.m_WinResult");
		Under(b, "m_LoseAnimation", "xr_uiResultOlympic.m_LoseResult");
		Under(b, "m_ChallengeAnimation", "xr_uiResultOlympic.m_ChallengeResult");
		b.Inset["xr_uiResultOlympic.m_NextBtn"] = b.Inset["xr_uiResultOlympic.m_RetryBtn"] = new Rect(30, -100, 90, 90);
		b.Inset["xr_uiResultOlympic.m_ExitBtn"] = new Rect(30, -150, 90, 49);
		b.Inset["xr_uiResultOlympic.m_ItemBtn"] = new Rect(360, -100, 90, 90);
		b.Inset["xr_uiResultOlympic.m_FacebookBtn"] = new Rect(360, -150, 90, 49);
		b.AfterFill.Add(() =>
		{
			foreach (xr_uiResultOlympic r in b.All<xr_uiResultOlympic>())
			{
				foreach (cGUIAnimation a in new[] { r.m_NextAnimation, r.m_RetryAnimation, r.m_ExitAnimation, r.m_ItemAnimation,
					r.m_FacebookAnimation, r.m_WinAnimation, r.m_LoseAnimation, r.m_ChallengeAnimation })
				{
					a.m_InPosition = new Vector3(0f, 0.5f, 0f);
					a.m_OutPosition = new Vector3(0f, -1f, 0f);
					Out(a);
				}
			}
		});
		HelpMessages(b);
	}

	/// <summary>
	/// The sprint track: the runners start at z 280, 545 units (100 m, xr_sCharControl's record) before
	/// the finish at -265, and run at the speed of the CPU's even-race level (xr_sGameControl.speed[2]).
	/// </summary>
	static void Sprint(SceneBuild b)
	{
		xr_sPlayerCreator creator = b.Shared<xr_sPlayerCreator>();
		foreach (GameObject baby in creator.m_CobChar) baby.GetComponent<xr_sCharControl>().speed = 0.65f;
		b.AfterFill.Add(() =>
		{
			creator.m_LeftPlayer.transform.position = new Vector3(-2f, 0f, 280f);
			creator.m_RightPlayer.transform.position = new Vector3(2f, 0f, 280f);
			creator.m_CenterPlayer.transform.position = new Vector3(0f, 0f, 280f);
		});
	}

	/// <summary>The beetle is launched from the see-saw board the driver tilts: both look at one floor.</summary>
	static void Rhino(SceneBuild b)
	{
		b.AfterFill.Add(() =>
		{
			xr_rGameMain main = b.Shared<xr_rGameMain>();
			main.rhino.GetComponent<xr_rRhinoControl>().floor = main.floor;
		});
	}

	/// <summary>
	/// The balancers' inspector values (xr_bCharControl): the damping of their push and the scale
	/// from pushed units to the board (its edge at 0.37), so that the CPU's push (three times its
	/// distance from the centre) holds it against a gorilla-tilted board and a full tilt crosses the
	/// board in about two seconds.
	/// </summary>
	static void Balance(SceneBuild b)
	{
		foreach (GameObject baby in b.Shared<xr_bPlayerCreator>().m_CobChar)
		{
			xr_bCharControl c = baby.GetComponent<xr_bCharControl>();
			c.resistance = 0.05f;
			c.ball_Speed = 0.3f;
		}
	}

	// ---- matchupResult: after a network match ----

	static void MatchupResult(SceneBuild b)
	{
		MainCamera(b);
		MissionManager(b);
		b.Prefabs.Add("cMatchUpResult.m_CharPrefab");
		b.Skip.Add("cMatchUpResult.m_LeftChar");
		b.Skip.Add("cMatchUpResult.m_RightChar");
		cMatchUpResult result = b.Place<cMatchUpResult>("MatchUpResult");
		result.m_CharPrefab = Babies(b, "ResultBaby", typeof(cCharacterBoneController), typeof(cShopPlayerAnimation));
		HelpMessages(b);
	}

	/// <summary>The help hints, each hidden for good once the PlayerPrefs flag its code sets is 1.</summary>
	static void HelpMessages(SceneBuild b)
	{
		Dictionary<string, string> flags = new Dictionary<string, string>
		{
			{ "ArcadeHelpMessage", "HELP_ARCADE_PAUSE" }, { "MatchupHelpMessage", "HELP_MATCHUP_PAUSE" },
			{ "LeftTeaseHelp", "HELP_TEASE" }, { "RightTeaseHelp", "HELP_TEASE" },
			{ "MakeNameHelpMessage", "HELP_NICKNAME" }, { "ShowInfoHelpMessage", "HELP_SHOWINFO" },
		};
		b.With["m_ArcadeHelpMessage"] = b.With["m_MatchupHelpMessage"] = new[] { typeof(GUITexture), typeof(cHelpMessageUI) };
		// The slap duel's taunt hints: one object, its hint script and the GUITexture it blinks.
		b.With["m_LeftTeaseHelp"] = b.With["m_RightTeaseHelp"] = new[] { typeof(GUITexture) };
		b.Same["cCheekControlUI.m_LeftTeaseHelpGT"] = "m_LeftTeaseHelp";
		b.Same["cCheekControlUI.m_RightTeaseHelpGT"] = "m_RightTeaseHelp";
		b.Inactive.Add("m_ArcadeHelpMessage");
		b.Inactive.Add("m_MatchupHelpMessage");
		b.Inactive.Add("m_LeftTeaseHelp");
		b.Inactive.Add("m_RightTeaseHelp");
		b.AfterFill.Add(() =>
		{
			foreach (cHelpMessageUI help in b.All<cHelpMessageUI>())
			{
				string flag;
				if (flags.TryGetValue(help.transform.name, out flag)) help.m_HidePrefsName = flag;
			}
		});
	}

	/// <summary>
	/// The pause button (cPauseUI hit-tests m_ButtonRect, GUI pixels from the top left) at a pixel
	/// inset, and the option panel its menu slides in: it starts out of sight, and its sound, effect
	/// and vibration toggles, in a row left of the button, answer while the menu window is open.
	/// </summary>
	static void PauseMenu(SceneBuild b, Rect inset, float screenHeight)
	{
		Under(b, "m_OptionAnimation", "cPauseUI.m_BGM", "cPauseUI.m_Effect", "cPauseUI.m_Vibration");
		b.AfterFill.Add(() =>
		{
			foreach (cPauseUI pause in b.All<cPauseUI>())
			{
				pause.guiTexture.pixelInset = inset;
				pause.m_ButtonRect = new Rect(inset.x, screenHeight - inset.yMax, inset.width, inset.height);
				Out(pause.m_OptionAnimation);
				cToggleButton[] toggles = { pause.m_BGM, pause.m_Effect, pause.m_Vibration };
				for (int i = 0; i < toggles.Length; i++)
				{
					toggles[i].guiTexture.pixelInset = new Rect(inset.x - 150 + i * 50, inset.y, 40, inset.height);
					toggles[i].GetComponent<cInputButton>().m_AbleWhenWindowOn = true;
				}
			}
		});
	}

	static GameObject Skybox(SceneBuild b, GameObject parent)
	{
		GameObject sky = b.Child(parent, "Skybox");
		b.Add<MeshRenderer>(sky);
		return sky;
	}

	static GameObject SceneLight(SceneBuild b, GameObject parent)
	{
		GameObject light = b.Child(parent, "Light");
		b.Add<Light>(light);
		return light;
	}

	// ---- managers and helpers a scene places ----

	/// <summary>
	/// The preview of a dressed character (make_char, shop, profile): its camera renders into a
	/// texture the menu draws.
	/// </summary>
	static cCreateCharacter CreateCharacter(SceneBuild b, string cameraName)
	{
		cCreateCharacter cc = b.Place<cCreateCharacter>("cCreateCharacter");
		cc.m_CharPosition = b.Child(cc.gameObject, "CharPosition").transform;
		cc.m_Camera = b.Add<Camera>(b.Child(cc.gameObject, cameraName));
		cc.m_CharacterPrefabs = Babies(b, "Baby", typeof(cCharacterBoneController));
		return cc;
	}

	/// <summary>
	/// The six babies' models (babyWho_e order): a prefab with the skeleton bones the game looks up by
	/// name, an Animation, and the scripts the scene's code finds on it.
	/// </summary>
	static GameObject[] Babies(SceneBuild b, string name, params Type[] scripts)
	{
		GameObject[] babies = new GameObject[6];
		for (int i = 0; i < babies.Length; i++)
		{
			GameObject baby = b.Prefab(name + i);
			b.Add<Animation>(baby);
			GameObject root = b.Child(baby, "Bip01");
			GameObject spine = b.Child(root, "Bip01 Spine");
			b.Child(spine, "Bip01 Head");
			b.Child(spine, "Bip01 L Hand");
			b.Child(spine, "Bip01 R Hand");
			foreach (Type t in scripts) b.Add(baby, t);
			cCommonAnimationEvents face = baby.GetComponent<cCommonAnimationEvents>();
			if (null != face)
			{
				// The model's skinned mesh with the eye and mouth materials the script finds by name.
				face.eyeMat = (Material)Placeholders.Asset(name + i + "/eye", typeof(Material));
				face.mouthMat = (Material)Placeholders.Asset(name + i + "/mouth", typeof(Material));
				b.Add<SkinnedMeshRenderer>(baby).sharedMaterials = new[] { face.eyeMat, face.mouthMat };
			}
			babies[i] = baby;
		}
		return babies;
	}

	/// <summary>
	/// The mission manager with the scene's mission definitions: one mission for each condition type
	/// (missionType_e order), with plain targets; the rewards are medals, or -1/-2/-3 for unlocking
	/// dash, dash attack and taunt.
	/// </summary>
	static cMissionManager MissionManager(SceneBuild b)
	{
		cMissionManager mm = b.Place<cMissionManager>("cMissionManager");
		int[,] missions =
		{
			// type (missionType_e), condition, reward
			{ (int)cMissionManager.missionType_e.matchup,				10,		300 },
			{ (int)cMissionManager.missionType_e.matchupwin,			5,		500 },
			{ (int)cMissionManager.missionType_e.perfectwin,			3,		-3 },	// taunt
			{ (int)cMissionManager.missionType_e.attack,				100,	-1 },	// dash
			{ (int)cMissionManager.missionType_e.dodge,				100,	-2 },	// dash attack
			{ (int)cMissionManager.missionType_e.training_clear,		3,		300 },
			{ (int)cMissionManager.missionType_e.arcade_clear,		5,		500 },
			{ (int)cMissionManager.missionType_e.level,				5,		500 },
			{ (int)cMissionManager.missionType_e.rivals,				3,		300 },
			{ (int)cMissionManager.missionType_e.time,				7,		500 },	// a win within 7 s
			{ (int)cMissionManager.missionType_e.baby,				2,		500 },
			{ (int)cMissionManager.missionType_e.completion,			50,		1000 },	// percent of all missions
			{ (int)cMissionManager.missionType_e.unlock_training,		1,		300 },
			{ (int)cMissionManager.missionType_e.pass_training,		1,		300 },
			{ (int)cMissionManager.missionType_e.perfect_training,	5,		500 },
			{ (int)cMissionManager.missionType_e.matchup_olympic,		10,		300 },
			{ (int)cMissionManager.missionType_e.arcade_clear_olympic,	1,		500 },	// the first sports arcade stage
			{ (int)cMissionManager.missionType_e.run_goal_count,		10,		300 },
			{ (int)cMissionManager.missionType_e.run_distance_sum,	1000,	300 },	// metres
			{ (int)cMissionManager.missionType_e.run_high_score,		12,		500 },	// seconds, at most
			{ (int)cMissionManager.missionType_e.jumprope_count_sum,	500,	300 },
			{ (int)cMissionManager.missionType_e.jumprope_perfect,	3,		500 },
			{ (int)cMissionManager.missionType_e.jumprope_high_score,	100,	500 },
			{ (int)cMissionManager.missionType_e.rhino_distance_sum,	1000,	300 },
			{ (int)cMissionManager.missionType_e.rhino_perfect,		3,		500 },
			{ (int)cMissionManager.missionType_e.rhino_high_score,	300,	500 },
			{ (int)cMissionManager.missionType_e.octo_count_sum,		50,		300 },
			{ (int)cMissionManager.missionType_e.octo_perfect,		3,		500 },
			{ (int)cMissionManager.missionType_e.octo_high_score,		10,		500 },
			{ (int)cMissionManager.missionType_e.balance_win_count,	10,		300 },
			{ (int)cMissionManager.missionType_e.balance_perfect,		3,		500 },
			{ (int)cMissionManager.missionType_e.balance_high_score,	40,		500 },	// seconds, at least
		};
		mm.m_Mission = new cMissionManager.Mission[missions.GetLength(0)];
		for (int i = 0; i < mm.m_Mission.Length; i++)
		{
			mm.m_Mission[i] = new cMissionManager.Mission();
			mm.m_Mission[i].Type = (cMissionManager.missionType_e)missions[i, 0];
			mm.m_Mission[i].Condition = missions[i, 1];
			mm.m_Mission[i].Reward = missions[i, 2];
		}
		// The mission window's three tabs.
		mm.m_MissionCommonOrder = new[] { 7, 10, 8, 11 };
		mm.m_MissionSlappingOrder = new[] { 0, 1, 2, 3, 4, 9, 6, 5, 12, 13, 14 };
		mm.m_MissionSportsOrder = new[] { 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31 };
		mm.m_NewClearMission = new List<int>();
		return mm;
	}
}
