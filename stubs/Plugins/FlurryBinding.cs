// Stand-in for the Flurry analytics plug-in binding (native SDK, not part of this build).
// Nothing is sent anywhere: each call prints the event and its values through Debug.Log.
using UnityEngine;

public static class FlurryBinding
{
	static void Report(string eventName, params string[] values)
	{
		Debug.Log("[Flurry] " + eventName + (values.Length > 0 ? " : " + string.Join(" | ", values) : string.Empty));
	}

	public static void StartSession(string appId)			{ Report("StartSession", appId); }
	public static void SetUserID(string userId)				{ Report("SetUserID", userId); }
	public static void SetCommonData(string dateTime, string userId)	{ Report("SetCommonData", dateTime, userId); }

	public static void SendArcadeData(string result, string time, string babies, string map, string stageClear)
	{
		Report("SendArcadeData", result, time, babies, map, stageClear);
	}

	public static void SendTrainingData(string result, string time, string baby, string stageClear, string mode)
	{
		Report("SendTrainingData", result, time, baby, stageClear, mode);
	}

	public static void SendMatchupData(string player2, string matchupResult, string networkFlag, string baby, string map, string competition)
	{
		Report("SendMatchupData", player2, matchupResult, networkFlag, baby, map, competition);
	}

	public static void SendBuyItemData(string itemId, string itemName, string paymentType, string paymentAmount)
	{
		Report("SendBuyItemData", itemId, itemName, paymentType, paymentAmount);
	}

	public static void SendPlayTimeData(string arcade, string training, string global, string local, string shop, string others)
	{
		Report("SendPlayTimeData", arcade, training, global, local, shop, others);
	}

	public static void SendRestore(string itemId, string name, string price)	{ Report("SendRestore", itemId, name, price); }
	public static void SendChangeNameData(string oldName, string newName)		{ Report("SendChangeNameData", oldName, newName); }
	public static void SendChooseCharacter(string baby)		{ Report("SendChooseCharacter", baby); }
	public static void SendClearMissionData(string mission)	{ Report("SendClearMissionData", mission); }
	public static void SendDataManageData(string action)	{ Report("SendDataManageData", action); }
	public static void SendMatchupConnect(string ip)		{ Report("SendMatchupConnect", ip); }
	public static void SendMatchupDisconnect(string ip)		{ Report("SendMatchupDisconnect", ip); }
	public static void SendFacebookMatchPost(string type)	{ Report("SendFacebookMatchPost", type); }
	public static void SendFacebookRankPost(string type)	{ Report("SendFacebookRankPost", type); }
	public static void SendOlympicChallenge(string games)	{ Report("SendOlympicChallenge", games); }
	public static void SendCheckMissionData()				{ Report("SendCheckMissionData"); }
	public static void SendCheckRankingData()				{ Report("SendCheckRankingData"); }
	public static void SendFacebookLike()					{ Report("SendFacebookLike"); }
	public static void SendFacebookLogin()					{ Report("SendFacebookLogin"); }
	public static void SendOlympicArcade()					{ Report("SendOlympicArcade"); }
	public static void SendOlympicMatchup()					{ Report("SendOlympicMatchup"); }
}
