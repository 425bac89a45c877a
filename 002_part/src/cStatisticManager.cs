/*
 * Collects gameplay analytics and sends them through FlurryBinding: match, arcade and training
 * results, shop purchases, social posts and other menu events. Each send is preceded by
 * SetCommonData, so every event carries the current UTC time and user. It also tracks time spent
 * per mode with one current StatisticTimeState and a start time; EndTimer adds the elapsed real
 * time to the current state's total and then switches state. Totals are saved to PlayerPrefs on
 * pause and sent later by SendTimeData, where -1 in the keys means nothing is pending. The start
 * calls must come before their matching end calls, because each end report reads the start time
 * they stored.
 */
using UnityEngine;
using System;

public class cStatisticManager : MonoBehaviour
{
	private static cStatisticManager s_Instance = null;
	/// <summary>
	/// Set when the app resumes, so that the next Update restarts the timer.
	/// </summary>
	private bool m_RefreshStartTimer = false;
	
	private string m_MatchStartTime;
	private string m_MatchEndTime;
	private float m_Ping;
	private string m_NetworkFlag;
	
	/// <summary>
	/// Mode whose total receives the next interval measured by EndTimer.
	/// </summary>
	private StatisticTimeState m_TimeState = StatisticTimeState.Others;
	private float m_ArcadeTime = 0f;
	private float m_TrainingTime = 0f;
	private float m_GlobalTime = 0f;
	private float m_LocalTime = 0f;
	private float m_ShopTime = 0f;
	private float m_OthersTime = 0f;
	/// <summary>
	/// Real time in seconds, from Time.realtimeSinceStartup, at which the current interval began.
	/// </summary>
	private float m_TimerStartTime = 0f;

	public static cStatisticManager instance { 
		get {
			if (null == s_Instance) {
				s_Instance = FindObjectOfType (typeof(cStatisticManager)) as cStatisticManager;
			}
 
			if (null == s_Instance) {
				GameObject singleton = new GameObject ("cStatisticManager");
				s_Instance = singleton.AddComponent (typeof(cStatisticManager)) as cStatisticManager;
			} 
 
			return s_Instance;
		}
	}

	void Awake ()
	{
		CobDebug.Log ("cStatisticManager Awake");
		
		StartTimer ();
	}

	/// <summary>
	/// On pause, this credits the time so far to the current mode without changing the mode, then
	/// saves the totals. Real time keeps running while the app is paused, so on resume the timer is
	/// restarted from Update and the paused span is not counted.
	/// </summary>
	void OnApplicationPause (bool pause)
	{
		if (pause == true) {
			EndTimer (m_TimeState);
			SaveTimeData();
		} 
		else {
			m_RefreshStartTimer = true;
		}
	}

	void Update ()
	{
		if (m_RefreshStartTimer == true) {
			StartTimer ();
			m_RefreshStartTimer = false;
		}
	}

	public void SetCommonData ()
	{
		// The timestamp is UTC in year/month/day 24-hour form, the same format used for the match
		// start and end times.
		string dateTimeString = DateTime.Now.ToUniversalTime().ToString ("yyyy/MM/dd HH:mm:ss");
		string userIDString = cClientInfo.instance.UserID + " ; " + cClientInfo.instance.Con;
		FlurryBinding.SetCommonData (dateTimeString, userIDString);
	}

	public void SetMatchStart ()
	{
		m_MatchStartTime = DateTime.Now.ToUniversalTime ().ToString ("yyyy/MM/dd HH:mm:ss");
		// Ping is captured when the match starts, so the report reflects network conditions at the
		// beginning of play.
		m_Ping = cNetworkClient.instance.m_PingAvg;

		// A connected, non-dummy network gives P2P or CS depending on whether P2P is available. A
		// connected dummy gives Dummy, and no connection at all is reported as Bluetooth.
		if (cNetworkClient.instance.Connected) {
			if (!(cNetworkClient.instance.m_NetworkIsDummy))
				if (cNetworkClient.instance.m_P2PAvailable) {
					m_NetworkFlag = "P2P";
				} else {
					m_NetworkFlag = "CS";
				}
			else
				m_NetworkFlag = "Dummy";
		} else {
			m_NetworkFlag = "Bluetooth";
		}
	}

	public void SetMatchEnd ()
	{
		m_MatchEndTime = DateTime.Now.ToUniversalTime ().ToString ("yyyy/MM/dd HH:mm:ss");

		// Opponent details are the unique identifier, network id and baby name. Like every
		// multi-field string here, the fields are joined by " ; ".
		string player2NetworkString = cNetworkClient.instance.m_NetworkUniqueIdentifier 
				+ " ; " + (cNetworkClient.instance.m_NetworkId)
				+ " ; " + GetBabyString ((babyWho_e)(cNetworkClient.instance.m_NetworkBabyWho));
		string matchupResultString = cClientInfo.instance.OnlineRanking 
				+ " ; " + GetMatchResultString (cGlobalManager.instance.ClientResult)
				+ " ; " + cGlobalManager.instance.TotalScore
				+ " ; " + cClientInfo.instance.Exp
				+ " ; " + cGlobalManager.instance.GotCon
				+ " ; " + m_MatchStartTime
				+ " ; " + m_MatchEndTime
				+ " ; " + m_Ping;
		string mapString = string.Empty;
		// GetInt returns 0 when the key is missing, so only a stored -1 adds the prefix. For
		// example, StageIndex -1 with StageID 1 gives "Random hawaii".
		if(PlayerPrefs.GetInt("StageIndex") == -1)
			mapString += "Random " ;
		mapString += GetMapString (cGlobalManager.instance.StageID);
		string competitionString = GetInternetTypeString (Application.internetReachability) + " ; " + SystemInfo.deviceModel;

		SetCommonData ();
		FlurryBinding.SendMatchupData (player2NetworkString, matchupResultString, m_NetworkFlag, 
				GetBabyString((babyWho_e)cClientInfo.instance.BabyWho), mapString, competitionString);
	}

	public void SetArcadeStart ()
	{
		m_MatchStartTime = DateTime.Now.ToUniversalTime ().ToString ("yyyy/MM/dd HH:mm:ss");
		
		// Closes the interval spent in the previous mode and starts counting arcade time.
		EndTimer (StatisticTimeState.Arcade);
	}

	public void SetArcadeEnd ()
	{
		// Credits the arcade interval and switches back to Others before the report is built.
		EndTimer (StatisticTimeState.Others);
		
		m_MatchEndTime = DateTime.Now.ToUniversalTime ().ToString ("yyyy/MM/dd HH:mm:ss");
		
		string gameResultString = GetMatchResultString (cGlobalManager.instance.ClientResult) 
				+ " ; " + cGlobalManager.instance.TotalScore
				+ " ; " + cClientInfo.instance.Exp
				+ " ; " + cGlobalManager.instance.GotCon;
		string mapString = string.Empty;
		if(PlayerPrefs.GetInt("StageIndex") == -1)
			mapString += "Random " ;
		mapString += GetMapString (cGlobalManager.instance.StageID);
		string stageClearString;
		// On Win or Perfect the reported stage is CurStage minus one; otherwise it is CurStage
		// itself. For example, CurStage 4 reports "3" after a win and "4" after a loss.
		if(cGlobalManager.instance.ClientResult == MatchResult.Win 
				|| cGlobalManager.instance.ClientResult == MatchResult.Perfect) {
			stageClearString = (cClientInfo.instance.CurStage-1).ToString ();
		} else {
			stageClearString = (cClientInfo.instance.CurStage).ToString ();
		}

		SetCommonData ();
		FlurryBinding.SendArcadeData (gameResultString, m_MatchStartTime + " ; " + m_MatchEndTime, 
				GetBabyString(cClientInfo.instance.BabyWho) + " ; " + GetBabyString(cArcadeManager.instance.CpuBabyWho), 
				mapString, stageClearString);
	}

	public void SetTrainingStart ()
	{
		m_MatchStartTime = DateTime.Now.ToUniversalTime ().ToString ("yyyy/MM/dd HH:mm:ss");
		
		EndTimer(StatisticTimeState.Training);
	}

	public void SetTrainingEnd ()
	{
		EndTimer (StatisticTimeState.Others);
		
		m_MatchEndTime = DateTime.Now.ToUniversalTime ().ToString ("yyyy/MM/dd HH:mm:ss");
		
		string gameResultString = GetMatchResultString (cGlobalManager.instance.ClientResult) 
				+ " ; " + cGlobalManager.instance.TotalScore
				+ " ; " + cClientInfo.instance.Exp
				+ " ; " + cGlobalManager.instance.GotCon;
		string stageClearString;
		string modeString;
		if(cGlobalManager.instance.ActualMode == true) 
			modeString = "actual";
		else 
			modeString = "exercise";
		// Uses the same rule as arcade, applied to the training Stage counter.
		if(cGlobalManager.instance.ClientResult == MatchResult.Win 
				|| cGlobalManager.instance.ClientResult == MatchResult.Perfect) { 
			stageClearString = (cGlobalManager.instance.Stage-1).ToString ();
		} else {
			stageClearString = (cGlobalManager.instance.Stage).ToString ();
		}	

		SetCommonData ();
		FlurryBinding.SendTrainingData (gameResultString, m_MatchStartTime + " ; " + m_MatchEndTime, GetBabyString(cClientInfo.instance.BabyWho), 
				stageClearString, modeString);
	}

	public void StartTimer ()
	{
		m_TimerStartTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Adds the time since the last start to the current state's total, restarts the interval and
	/// makes newState current. Example: state Others, interval started at 10 s, and
	/// EndTimer(Arcade) called at 70 s. This adds 60 to m_OthersTime, and the next call adds its
	/// interval to m_ArcadeTime.
	/// </summary>
	public void EndTimer (StatisticTimeState newState)
	{
		float diffTime = Time.realtimeSinceStartup - m_TimerStartTime;
		switch (m_TimeState) {
		case StatisticTimeState.Arcade:
			m_ArcadeTime += diffTime;
			break;
		case StatisticTimeState.Training:
			m_TrainingTime += diffTime;
			break;
		case StatisticTimeState.Global:
			m_GlobalTime += diffTime;
			break;
		case StatisticTimeState.Local:
			m_LocalTime += diffTime;
			break;
		case StatisticTimeState.Shop:
			m_ShopTime += diffTime;
			break;
		case StatisticTimeState.Others:
			m_OthersTime += diffTime;
			break;
		}
		
		m_TimerStartTime = Time.realtimeSinceStartup;
		m_TimeState = newState;
	}
	
	/// <summary>
	/// Writes the running totals, which accumulate from zero over the life of this component rather
	/// than per interval.
	/// </summary>
	public void SaveTimeData ()
	{
		PlayerPrefs.SetFloat ("ArcadeTime", m_ArcadeTime);
		PlayerPrefs.SetFloat ("TrainingTime", m_TrainingTime);
		PlayerPrefs.SetFloat ("GlobalTime", m_GlobalTime);
		PlayerPrefs.SetFloat ("LocalTime", m_LocalTime);
		PlayerPrefs.SetFloat ("ShopTime", m_ShopTime);
		PlayerPrefs.SetFloat ("OthersTime", m_OthersTime);
	}
	
	public void SendTimeData ()
	{
		// -1 is both the default for a missing key and the value written after a send, so it marks
		// that there is nothing to send.
		float arcadeTime = PlayerPrefs.GetFloat ("ArcadeTime", -1f);
		float trainingTime = PlayerPrefs.GetFloat ("TrainingTime", -1f);
		float globalTime = PlayerPrefs.GetFloat ("GlobalTime", -1f);
		float localTime = PlayerPrefs.GetFloat ("LocalTime", -1f);
		float shopTime = PlayerPrefs.GetFloat ("ShopTime", -1f);
		float othersTime = PlayerPrefs.GetFloat ("OthersTime", -1f);

		// Sends only when all six totals are present; a single missing key skips the whole report.
		if (arcadeTime == -1f || trainingTime == -1f || globalTime == -1f || localTime == -1f || shopTime == -1f || othersTime == -1f) {
			return;
		}
		CobDebug.Log ("SendTimeData : " + arcadeTime + ", " + trainingTime + ", " + globalTime + ", " + localTime + ", " + shopTime + ", " + othersTime);
		CobDebug.Log ("FlurryBinding.SendPlayTimeData");
		SetCommonData ();
		FlurryBinding.SendPlayTimeData (arcadeTime.ToString (), trainingTime.ToString (), globalTime.ToString (), localTime.ToString (), shopTime.ToString (), othersTime.ToString ());
		// Resetting the keys to -1 keeps the same saved totals from being sent twice.
		PlayerPrefs.SetFloat ("ArcadeTime", -1f);
		PlayerPrefs.SetFloat ("TrainingTime", -1f);
		PlayerPrefs.SetFloat ("GlobalTime", -1f);
		PlayerPrefs.SetFloat ("LocalTime", -1f);
		PlayerPrefs.SetFloat ("ShopTime", -1f);
		PlayerPrefs.SetFloat ("OthersTime", -1f);
	}

	public void CheckRanking ()
	{
		SetCommonData ();
		FlurryBinding.SendCheckRankingData ();
	}

	public void CheckMission ()
	{
		SetCommonData ();
		FlurryBinding.SendCheckMissionData ();
	}

	public void ClearMission (int missionNum)
	{
		SetCommonData ();
		FlurryBinding.SendClearMissionData (missionNum.ToString ());
	}

	public void DataManageSave ()
	{
		SetCommonData ();
		FlurryBinding.SendDataManageData ("Save");
	}

	public void DataManageLoad ()
	{
		SetCommonData ();
		FlurryBinding.SendDataManageData ("Load");
	}

	public void DataManageReset ()
	{
		SetCommonData ();
		FlurryBinding.SendDataManageData ("Reset");
	}
	
	public void ChangeName (string oldName, string newName)
	{
		SetCommonData ();
		FlurryBinding.SendChangeNameData (oldName, newName);
	}
	
	public void BuyItem (int babyWho, int itemNo)
	{
		cPartsInfo partsInfo = cShopItem.instance.GetPartsInfo (babyWho, itemNo);
		
		string paymentType = string.Empty;
		string paymentAmount = string.Empty;
		// A cash price of 0 means the item is paid in medals, so its conPrice is reported instead.
		if (partsInfo.cashPrice == 0) {
			paymentType = "Medal";
			paymentAmount = partsInfo.conPrice.ToString ();
		} else {
			paymentType = "Cash";
			paymentAmount = partsInfo.cashPrice.ToString ();
		}
		
		SetCommonData ();
		FlurryBinding.SendBuyItemData (itemNo.ToString(), partsInfo.nameEnglish, paymentType, paymentAmount);
	}
	
	public void BuyPackage (int pkgNo)
	{
		cShopItem.pkgInfo_s packageInfo = cShopItem.instance.GetPackageInfo (pkgNo);
		
		string paymentType = string.Empty;
		string paymentAmount = string.Empty;
		if (packageInfo.cashPrice == 0) {
			paymentType = "Medal";
			paymentAmount = packageInfo.conPrice.ToString ();
		} else {
			paymentType = "Cash";
			paymentAmount = packageInfo.cashPrice.ToString ();
		}
		
		SetCommonData ();
		FlurryBinding.SendBuyItemData (pkgNo.ToString(), packageInfo.nameEnglish, paymentType, paymentAmount);
	}
	
	public void BuyBaby (int babyWho)
	{
		string paymentType = string.Empty;
		string paymentAmount = string.Empty;
		if (cShopItem.instance.getBabyCashPrice (babyWho) == 0) {
			paymentType = "Medal";
			paymentAmount = cShopItem.instance.getBabyConPrice (babyWho).ToString ();
		} else {
			paymentType = "Cash";
			paymentAmount = cShopItem.instance.getBabyCashPrice (babyWho).ToString ();
		}
		
		SetCommonData ();
		FlurryBinding.SendBuyItemData (babyWho.ToString(), GetBabyString(babyWho), paymentType, paymentAmount);
	}
	
	public void BuyMedal (int medalIndex)
	{
		// The product id is 12000 plus the index; for example, index 2 gives "12002".
		string productId = (12000 + medalIndex).ToString ();
		string productName = cShopItem.instance.getMedalValue (medalIndex).ToString () + " Medals";
		string paymentType = "Cash";
		string paymentAmount = cShopItem.instance.getMedalPrice (medalIndex).ToString ();
		
		SetCommonData ();
		FlurryBinding.SendBuyItemData (productId, productName, paymentType, paymentAmount);
	}

	public void MatchupConnect (string ip)
	{
		SetCommonData ();
		FlurryBinding.SendMatchupConnect (ip);
	}

	public void MatchupDisconnect (string ip)
	{
		// Reports only from the cheekStadium level, or from stageScene while the current loop is
		// on the match_up or game_room screen. Any other level returns without sending. In
		// stageScene the current loop must be a cStageButtons, otherwise the cast throws.
		if ("cheekStadium" == Application.loadedLevelName) {
			// OK
		} else if ("stageScene" != Application.loadedLevelName) {
			return;
		} else {
			if (((cStageButtons)cGameLoopManager.s_CurLoop).Type != cStageButtons.uiType_e.match_up && ((cStageButtons)cGameLoopManager.s_CurLoop).Type != cStageButtons.uiType_e.game_room) {
				return;
			}
		}	
		
		SetCommonData ();
		FlurryBinding.SendMatchupDisconnect(ip);
	}
	
	public void ChooseCharacter()
	{
		SetCommonData ();
		FlurryBinding.SendChooseCharacter(GetBabyString(cClientInfo.instance.BabyWho));
	}
	
	public void FacebookLogin()
	{
		SetCommonData ();
		FlurryBinding.SendFacebookLogin();
	}
	
	public void FacebookLike()
	{
		SetCommonData ();
		FlurryBinding.SendFacebookLike();
	}
	
	public void FacebookRankPost(int rankType)
	{
		// A rankType of 1 maps to arcade and 2 to training; any other value is reported as
		// matchup.
		string type = "matchup";
		if(rankType == 1)
			type = "arcade";
		if(rankType == 2)
			type = "training";
		
		SetCommonData ();
		FlurryBinding.SendFacebookRankPost(type);
	}
	
	public void FacebookMatchPost()
	{
		string type;
		// A connected network client marks the post as a matchup; otherwise it counts as arcade.
		if(cNetworkClient.instance.Connected)
			type = "matchup";
		else
			type = "arcade";
		
		SetCommonData ();
		FlurryBinding.SendFacebookMatchPost(type);
	}

	public void StoreKitRestore (int itemId, string name, float price)
	{
		SetCommonData();
		FlurryBinding.SendRestore(itemId.ToString (), name, price.ToString ());
	}

	public void OlympicMatchup ()
	{
		SetCommonData();
		FlurryBinding.SendOlympicMatchup();
	}

	public void OlympicArcade ()
	{
		SetCommonData();
		FlurryBinding.SendOlympicArcade();
	}
	
	public void OlympicChallenge (gameID_e gameID)
	{
		string games = GetGameIDString (gameID);
		
		SetCommonData();
		FlurryBinding.SendOlympicChallenge(games);
	}
	
	/// <summary>
	/// Perfect is reported as a plain win and a walkover as "win(out)"; any other unlisted result
	/// gives an empty string.
	/// </summary>
	public static string GetMatchResultString (MatchResult result)
	{
		switch (result) {
		case MatchResult.Lose:
			return "lose";
		case MatchResult.Win:
		case MatchResult.Perfect:
			return "win";
		case MatchResult.Draw:
			return "draw";
		case MatchResult.Walkover:
			return "win(out)";
		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Lets callers that hold the baby as an int use the enum mapping below.
	/// </summary>
	public static string GetBabyString (int baby)
	{
		return GetBabyString ((babyWho_e)baby);
	}

	/// <summary>
	/// The strings sent are the babies' names, not the enum names; changing them would split
	/// existing analytics data.
	/// </summary>
	public static string GetBabyString (babyWho_e baby)
	{
		switch (baby) {
		case babyWho_e.inHouseArcadeBigDigger:
			return "doogie";
		case babyWho_e.inHouseArcadeClimber:
			return "momoka";
		case babyWho_e.inHouseArcadeFootFighter:
			return "cafleo";
		case babyWho_e.inHouseArcadeJumper:
			return "zambie";
		case babyWho_e.inHouseArcadeMonkey:
			return "donburi";
		case babyWho_e.inHouseArcadeSkater:
			return "panpan";
		default:
			return string.Empty;
		}
	}

	public static string GetMapString (int mapIndex)
	{
		// Map indexes 0 to 4 have names; any other index gives an empty string.
		switch (mapIndex) {
		case 0:
			return "stadium";
		case 1:
			return "hawaii";
		case 2:
			return "dragon";
		case 3:
			return "snow";
		case 4:
			return "xmas";
		default:
			return string.Empty;
		}
	}
	
	public static string GetInternetTypeString (NetworkReachability reachable)
	{
		// Carrier data is always labelled 3G, whatever the actual technology; unlisted values give
		// "others".
		switch (reachable) {
		case NetworkReachability.NotReachable:
			return "NONE";
		case NetworkReachability.ReachableViaCarrierDataNetwork:
			return "3G";
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			return "WIFI";
		default:
			return "others";
		}
	}
	
	public static string GetGameIDString(gameID_e gameID)
	{
		switch(gameID) {
		case gameID_e.cheek:
			return "Slapping";
		case gameID_e.eID_100M:
			return "100M";
		case gameID_e.eID_JUMPROPE:
			return "JumpRope";
		case gameID_e.eID_RHINO:
			return "Rhino";
		case gameID_e.eID_OCTOPUS:
			return "Octo";
		case gameID_e.eID_PARASAIL:
			return "Balance";
		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Each value selects one total in EndTimer; Others collects time that is not credited to a
	/// named mode.
	/// </summary>
	public enum StatisticTimeState
	{
		Arcade,
		Training,
		Global,
		Local,
		Shop,
		Others
	}
}
