using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The player's own profile, inventory and settings, kept across scenes. Awake loads the files
/// under Application.persistentDataPath (see cClientInfo.Files.cs); the callers change the values
/// and then call the Write*File of the file that holds them.
/// </summary>
public partial class cClientInfo : MonoBehaviour {

	private static cClientInfo	s_Instance = null;

	public static cClientInfo instance
	{
		get
		{
			if(null == s_Instance)
			{
				s_Instance = FindObjectOfType(typeof(cClientInfo)) as cClientInfo;
			}
			if(null == s_Instance)
			{
				GameObject obj = new GameObject("ClientInfo");
				s_Instance = obj.AddComponent(typeof(cClientInfo)) as cClientInfo;
			}

			return s_Instance;
		}
	}

#region Build version
	public enum VERSION
	{
		ANDROID_GOOGLE_FREE,
		ANDROID_GOOGLE_PAID,
		ANDROID_OLLEH_FREE,
		ANDROID_OLLEH_PAID,
		ANDROID_TSTORE_FREE,
		ANDROID_TSTORE_PAID,
		ANDROID_UPLUS_FREE,
		ANDROID_UPLUS_PAID,
		IOS_FREE,
		IOS_PAID
	}

	/// <summary>
	/// The one build setting. isFreeVersion, isKoreanVersion and isTapjoyEnable are read off it,
	/// and its number is sent to the server as the OS/store kind.
	/// </summary>
	public static VERSION OS_VERSION = VERSION.ANDROID_GOOGLE_FREE;

	/// <summary>
	/// Shown in the credits and used as the PlayerPrefs key of the one-off bonus of this version.
	/// </summary>
	public const string VERSION_STRING = "1.2.0";

	/// <summary>
	/// A free build sells the sports mode (SportsModeBought).
	/// </summary>
	public static bool isFreeVersion()
	{
		switch(OS_VERSION)
		{
		case VERSION.ANDROID_GOOGLE_FREE:
		case VERSION.ANDROID_OLLEH_FREE:
		case VERSION.ANDROID_TSTORE_FREE:
		case VERSION.ANDROID_UPLUS_FREE:
		case VERSION.IOS_FREE:
			return true;
		}
		return false;
	}

	/// <summary>
	/// The builds for the Korean stores.
	/// </summary>
	public static bool isKoreanVersion()
	{
		switch(OS_VERSION)
		{
		case VERSION.ANDROID_OLLEH_FREE:
		case VERSION.ANDROID_OLLEH_PAID:
		case VERSION.ANDROID_TSTORE_FREE:
		case VERSION.ANDROID_TSTORE_PAID:
		case VERSION.ANDROID_UPLUS_FREE:
		case VERSION.ANDROID_UPLUS_PAID:
			return true;
		}
		return false;
	}

	/// <summary>
	/// The Tapjoy offer wall and its point polling are left out of the Korean builds.
	/// </summary>
	public static bool isTapjoyEnable()
	{
		return !isKoreanVersion();
	}
#endregion

#region Nested types
	/// <summary>
	/// The sports events, in the order of their scenes G1 to G5. cProfileUI cycles 0 to 4.
	/// </summary>
	public enum GameMode
	{
		Run,
		JumpRope,
		Rhino,
		OctoPunch,
		Balance
	}

	/// <summary>
	/// A cash purchase whose cash points the server has not confirmed yet. It is sent again with
	/// send_ReqCashPointCharge(Price, (int)Type, ChargeValue, 2) before the next cash-point use.
	/// </summary>
	public class ChargeData
	{
		public int			ChargeValue;
		public float		Price;
		public ChargeType	Type;
	}

	/// <summary>
	/// An owned special item: the quantity left (0 for items without one), the purchase date the
	/// usage period counts from, and whether it is worn.
	/// </summary>
	private class ItemData
	{
		public int			ID;
		public int			Quantity;
		public DateTime		BoughtDate;
		public bool			Equipped;
	}
#endregion

#region Level
	private const int		MAX_LEVEL			= 30;
	private const int		LEVELS_PER_GRADE	= 5;
	private static readonly string[] s_GradeNames = { "Rookie", "Amateur", "Semi-Pro", "Pro", "Expert", "Master" };

	/// <summary>
	/// Levels run from 0 to getMaxLevel() - 1.
	/// </summary>
	public static int getMaxLevel()
	{
		return MAX_LEVEL;
	}

	/// <summary>
	/// The experience at which the level is reached: 0, 100, 300, 600, ... (50 × level × (level+1)).
	/// </summary>
	public static int getLevelLimit(int level)
	{
		if(level <= 0)
			return 0;
		return 50 * level * (level + 1);
	}

	/// <summary>
	/// The step within the grade, 1 to 5.
	/// </summary>
	public static int getLevelGradeLevel(int level)
	{
		if(level < 0)
			level = 0;
		return level % LEVELS_PER_GRADE + 1;
	}

	/// <summary>
	/// The grade name, one for every five levels.
	/// </summary>
	public static string getLevelGradeString(int level)
	{
		int grade = Mathf.Clamp(level / LEVELS_PER_GRADE, 0, s_GradeNames.Length - 1);
		return s_GradeNames[grade];
	}

	/// <summary>
	/// The highest level whose limit the experience has reached.
	/// </summary>
	public int GetLevelByExp(int exp)
	{
		int level = 0;
		while(level + 1 < MAX_LEVEL && getLevelLimit(level + 1) <= exp)
		{
			level++;
		}
		return level;
	}

	/// <summary>
	/// After a load, the level follows the experience and counts as already shown.
	/// </summary>
	public void SetLevel()
	{
		m_Level = GetLevelByExp(m_Exp);
		m_PrevLevel = m_Level;
	}
#endregion

#region Profile
	private string		m_UserID;
	private string		m_UniqueIdentifier;
	private long		m_UserIndex;
	private int			m_Exp;
	private int			m_Level;
	private int			m_PrevLevel;
	private int			m_Con;
	private int			m_CashPoint;
	private int			m_NumFriend;

	private int			m_ServerVersion;
	private DateTime	m_ServerTime;
	private float		m_ServerTimeReceived = -1f;
	private bool		m_Notice;

	/// <summary>
	/// "EXPOTATO" until a nickname is made.
	/// </summary>
	public string UserID { get { return m_UserID; } set { m_UserID = value; } }
	/// <summary>
	/// The account name on the server: '#' and the device id until a hub account is linked.
	/// </summary>
	public string UniqueIdentifier { get { return m_UniqueIdentifier; } set { m_UniqueIdentifier = value; } }
	public long UserIndex { get { return m_UserIndex; } set { m_UserIndex = value; } }
	/// <summary>
	/// Setting the experience moves Level; PrevLevel stays until the level-up window is shown.
	/// </summary>
	public int Exp { get { return m_Exp; } set { m_Exp = value; m_Level = GetLevelByExp(m_Exp); } }
	public int Level { get { return m_Level; } }
	/// <summary>
	/// The level last shown to the player; it is saved as soon as it is set.
	/// </summary>
	public int PrevLevel { get { return m_PrevLevel; } set { m_PrevLevel = value; WriteDataFile(); } }
	/// <summary>
	/// The medals.
	/// </summary>
	public int Con { get { return m_Con; } set { m_Con = value; } }
	public int CashPoint { get { return m_CashPoint; } set { m_CashPoint = value; } }
	public int NumFriend { get { return m_NumFriend; } set { m_NumFriend = value; } }
	/// <summary>
	/// The calling code of the player's country, from the device language (82 Korea, otherwise 1).
	/// </summary>
	public int Country { get { return cDeviceManager.Language == LanguageType.GUK ? 82 : 1; } }

	public int ServerVersion { get { return m_ServerVersion; } set { m_ServerVersion = value; } }
	/// <summary>
	/// The server's clock as last received; item periods are measured against it.
	/// </summary>
	public DateTime ServerTime { get { return m_ServerTime; } set { m_ServerTime = value; m_ServerTimeReceived = Time.realtimeSinceStartup; } }
	/// <summary>
	/// Whether the match-up notice was shown in this session.
	/// </summary>
	public bool Notice { get { return m_Notice; } set { m_Notice = value; } }

	public void GotCon(int con)
	{
		m_Con += con;
	}

	public void UseCon(int con)
	{
		m_Con -= con;
	}
#endregion

#region Records and counters
	// slap match-up
	private int			m_WinCount;
	private int			m_LoseCount;
	private int			m_DrawCount;
	private int			m_PerfectCount;
	private int			m_AttackCount;
	private int			m_AvoidCount;
	private int			m_BestTime;
	private int			m_OnlineRanking;
	// slap arcade
	private int			m_MaxStage;
	private int			m_HighScore;
	private int			m_CurStage;
	private int			m_CurScore;
	private int			m_ArcadeRanking;
	private int			m_ArcadeBabyWho;
	private List<int>	m_ArcadeBabyEquip;
	private int			m_ArcadeBoss;
	// training
	private int			m_TrainingMaxStage;
	private int			m_TrainingMaxScore;
	private int			m_TrainingMaxLevel;
	private int			m_TrainingCurStage;
	private int			m_TrainingCurScore;
	private int			m_TrainingDifficulty;
	private int			m_TrainingPerfectCount;
	private int			m_TrainingRanking;
	// sports
	private int			m_SportsCurStage;
	private int			m_SportsMaxRound;
	private int			m_SportsWinCount;
	private int			m_SportsLoseCount;
	private int			m_SportsDrawCount;
	private int			m_SportsMatchupRanking;
	private int			m_SportsArcadeRanking;
	private int			m_SportsArcadeBabyWho;
	private List<int>	m_SportsArcadeBabyEquip;
	private float		m_RunBestTime;
	private int			m_RunRank;
	private float		m_RunMissionTime;
	private int			m_RunGoalCount;
	private int			m_RunDistanceTotal;
	private int			m_JumpRopeBestCount;
	private int			m_JumpRopeRank;
	private int			m_JumpRopeJumpTotalCount;
	private int			m_JumpRopePerfectCount;
	private int			m_RhinoBestDistance;
	private int			m_RhinoRank;
	private int			m_RhinoMissionDistance;
	private int			m_RhinoDistanceTotal;
	private int			m_RhinoPerfectCount;
	private int			m_OctoBestCount;
	private int			m_OctoRank;
	private int			m_OctoTotalCount;
	private int			m_OctoPerfectCount;
	private float		m_BalanceBestTime;
	private int			m_BalanceRank;
	private int			m_BalanceWinCount;
	private int			m_BalancePerfectCount;

	public int WinCount { get { return m_WinCount; } set { m_WinCount = value; } }
	public int LoseCount { get { return m_LoseCount; } set { m_LoseCount = value; } }
	public int DrawCount { get { return m_DrawCount; } set { m_DrawCount = value; } }
	public int PerfectCount { get { return m_PerfectCount; } set { m_PerfectCount = value; } }
	public int AttackCount { get { return m_AttackCount; } set { m_AttackCount = value; } }
	public int AvoidCount { get { return m_AvoidCount; } set { m_AvoidCount = value; } }
	/// <summary>
	/// Seconds of the quickest KO win, -1 when there is none to check.
	/// </summary>
	public int BestTime { get { return m_BestTime; } set { m_BestTime = value; } }
	public int OnlineRanking { get { return m_OnlineRanking; } set { m_OnlineRanking = value; } }

	public int MaxStage { get { return m_MaxStage; } set { m_MaxStage = value; } }
	public int HighScore { get { return m_HighScore; } set { m_HighScore = value; } }
	public int CurStage { get { return m_CurStage; } set { m_CurStage = value; } }
	public int CurScore { get { return m_CurScore; } set { m_CurScore = value; } }
	public int ArcadeRanking { get { return m_ArcadeRanking; } set { m_ArcadeRanking = value; } }
	public int ArcadeBabyWho { get { return m_ArcadeBabyWho; } set { m_ArcadeBabyWho = value; } }
	public List<int> ArcadeBabyEquip { get { return m_ArcadeBabyEquip; } set { m_ArcadeBabyEquip = value; } }
	/// <summary>
	/// The boss of the saved arcade stage, -1 for none.
	/// </summary>
	public int ArcadeBoss { get { return m_ArcadeBoss; } set { m_ArcadeBoss = value; } }

	public int TrainingMaxStage { get { return m_TrainingMaxStage; } set { m_TrainingMaxStage = value; } }
	public int TrainingMaxScore { get { return m_TrainingMaxScore; } set { m_TrainingMaxScore = value; } }
	public int TrainingMaxLevel { get { return m_TrainingMaxLevel; } set { m_TrainingMaxLevel = value; } }
	public int TrainingCurStage { get { return m_TrainingCurStage; } set { m_TrainingCurStage = value; } }
	public int TrainingCurScore { get { return m_TrainingCurScore; } set { m_TrainingCurScore = value; } }
	public int TrainingDifficulty { get { return m_TrainingDifficulty; } set { m_TrainingDifficulty = value; } }
	public int TrainingPerfectCount { get { return m_TrainingPerfectCount; } set { m_TrainingPerfectCount = value; } }
	public int TrainingRanking { get { return m_TrainingRanking; } set { m_TrainingRanking = value; } }

	public int SportsCurStage { get { return m_SportsCurStage; } set { m_SportsCurStage = value; } }
	public int SportsMaxRound { get { return m_SportsMaxRound; } set { m_SportsMaxRound = value; } }
	public int SportsWinCount { get { return m_SportsWinCount; } set { m_SportsWinCount = value; } }
	public int SportsLoseCount { get { return m_SportsLoseCount; } set { m_SportsLoseCount = value; } }
	public int SportsDrawCount { get { return m_SportsDrawCount; } set { m_SportsDrawCount = value; } }
	public int SportsMatchupRanking { get { return m_SportsMatchupRanking; } set { m_SportsMatchupRanking = value; } }
	public int SportsArcadeRanking { get { return m_SportsArcadeRanking; } set { m_SportsArcadeRanking = value; } }
	public int SportsArcadeBabyWho { get { return m_SportsArcadeBabyWho; } set { m_SportsArcadeBabyWho = value; } }
	public List<int> SportsArcadeBabyEquip { get { return m_SportsArcadeBabyEquip; } set { m_SportsArcadeBabyEquip = value; } }
	/// <summary>
	/// The challenge best of the sprint in seconds, -1 for none.
	/// </summary>
	public float RunBestTime { get { return m_RunBestTime; } set { m_RunBestTime = value; } }
	public int RunRank { get { return m_RunRank; } set { m_RunRank = value; } }
	/// <summary>
	/// The quickest sprint finish in any mode, -1 for none.
	/// </summary>
	public float RunMissionTime { get { return m_RunMissionTime; } set { m_RunMissionTime = value; } }
	public int RunGoalCount { get { return m_RunGoalCount; } set { m_RunGoalCount = value; } }
	public int RunDistanceTotal { get { return m_RunDistanceTotal; } set { m_RunDistanceTotal = value; } }
	public int JumpRopeBestCount { get { return m_JumpRopeBestCount; } set { m_JumpRopeBestCount = value; } }
	public int JumpRopeRank { get { return m_JumpRopeRank; } set { m_JumpRopeRank = value; } }
	public int JumpRopeJumpTotalCount { get { return m_JumpRopeJumpTotalCount; } set { m_JumpRopeJumpTotalCount = value; } }
	public int JumpRopePerfectCount { get { return m_JumpRopePerfectCount; } set { m_JumpRopePerfectCount = value; } }
	public int RhinoBestDistance { get { return m_RhinoBestDistance; } set { m_RhinoBestDistance = value; } }
	public int RhinoRank { get { return m_RhinoRank; } set { m_RhinoRank = value; } }
	public int RhinoMissionDistance { get { return m_RhinoMissionDistance; } set { m_RhinoMissionDistance = value; } }
	public int RhinoDistanceTotal { get { return m_RhinoDistanceTotal; } set { m_RhinoDistanceTotal = value; } }
	public int RhinoPerfectCount { get { return m_RhinoPerfectCount; } set { m_RhinoPerfectCount = value; } }
	public int OctoBestCount { get { return m_OctoBestCount; } set { m_OctoBestCount = value; } }
	public int OctoRank { get { return m_OctoRank; } set { m_OctoRank = value; } }
	public int OctoTotalCount { get { return m_OctoTotalCount; } set { m_OctoTotalCount = value; } }
	public int OctoPerfectCount { get { return m_OctoPerfectCount; } set { m_OctoPerfectCount = value; } }
	public float BalanceBestTime { get { return m_BalanceBestTime; } set { m_BalanceBestTime = value; } }
	public int BalanceRank { get { return m_BalanceRank; } set { m_BalanceRank = value; } }
	public int BalanceWinCount { get { return m_BalanceWinCount; } set { m_BalanceWinCount = value; } }
	public int BalancePerfectCount { get { return m_BalancePerfectCount; } set { m_BalancePerfectCount = value; } }
#endregion

#region Missions
	private List<int>	m_ClearMission;
	private int			m_MissionPower;
	private int			m_MissionSpeed;
	private bool		m_CanUseDash;
	private bool		m_CanUseDashAttack;
	private bool		m_CanUseTaunt;

	public List<int> ClearMission { get { return m_ClearMission; } }
	public int MissionPower { get { return m_MissionPower; } }
	public int MissionSpeed { get { return m_MissionSpeed; } }
	public bool CanUseDash { get { return m_CanUseDash; } set { m_CanUseDash = value; } }
	public bool CanUseDashAttack { get { return m_CanUseDashAttack; } set { m_CanUseDashAttack = value; } }
	public bool CanUseTaunt { get { return m_CanUseTaunt; } set { m_CanUseTaunt = value; } }

	public void AddClearMission(List<int> missionList)
	{
		foreach(int mission in missionList)
		{
			if(!m_ClearMission.Contains(mission))
				m_ClearMission.Add(mission);
		}
	}

	/// <summary>
	/// Sums the power and speed rewards of the cleared missions: a reward below -20000 is speed
	/// -(reward + 20000), one from -20000 to -10000 is power -(reward + 10000).
	/// </summary>
	public void SetMissionPowerSpeed()
	{
		cMissionManager.Mission[] missions = cMissionManager.instance.m_Mission;
		if(null == missions)
			return;

		m_MissionPower = 0;
		m_MissionSpeed = 0;
		foreach(int index in m_ClearMission)
		{
			if(index < 0 || index >= missions.Length)
				continue;

			int reward = missions[index].Reward;
			if(reward < -20000)
				m_MissionSpeed += -(reward + 20000);
			else if(reward <= -10000)
				m_MissionPower += -(reward + 10000);
		}
	}
#endregion

#region Babies, parts and packages
	private int			m_BabyWho;
	private List<int>	m_Babies;
	private List<int>	m_Parts;
	private List<int>	m_Packages;
	private List<int>[]	m_Equip;
	private int[]		m_PackageEquip;

	/// <summary>
	/// The chosen baby, -1 (babyWho_e.none) before the first one is bought.
	/// </summary>
	public int BabyWho { get { return m_BabyWho; } }
	public int BabyNum { get { return m_Babies.Count; } }
	public List<int> Parts { get { return m_Parts; } }
	public List<int> Packages { get { return m_Packages; } }
	/// <summary>
	/// The worn part ids of each baby; an empty list marks a baby not bought yet.
	/// </summary>
	public List<int>[] Equip { get { return m_Equip; } }
	/// <summary>
	/// The worn package id of each baby, -1 for none.
	/// </summary>
	public int[] PackageEquip { get { return m_PackageEquip; } }

	public void SetBaby(int babyWho)
	{
		m_BabyWho = babyWho;
	}

	public void BuyBaby(int babyWho)
	{
		if(!m_Babies.Contains(babyWho))
			m_Babies.Add(babyWho);
	}

	/// <summary>
	/// True once the player owns a baby that has no cash price; until then one such baby is free.
	/// </summary>
	public bool HaveFreeBaby()
	{
		foreach(int baby in m_Babies)
		{
			if(cShopItem.instance.getBabyCashPrice(baby) == 0.0f)
				return true;
		}
		return false;
	}

	public void BuyParts(int id)
	{
		if(-1 == id || m_Parts.Contains(id))
			return;
		m_Parts.Add(id);
	}

	public void BuyPackage(int id)
	{
		if(-1 == id || m_Packages.Contains(id))
			return;
		m_Packages.Add(id);
	}

	/// <summary>
	/// Replaces the worn parts of the baby with a new list holding the given ids.
	/// </summary>
	public void EquipParts(int babyWho, int[] parts)
	{
		m_Equip[babyWho] = new List<int>(parts);
	}

	public void EquipPackage(int babyWho, int id)
	{
		m_PackageEquip[babyWho] = id;
	}

	/// <summary>
	/// Called when the first baby has been bought on the make-character screen.
	/// </summary>
	public void FinishShop()
	{
		WriteDataFile();
	}

	/// <summary>
	/// A hat in the equipment makes the head taller.
	/// </summary>
	public bool isLongHead(List<int> equip)
	{
		if(null == equip)
			return false;
		foreach(int id in equip)
		{
			cPartsInfo info = cShopItem.instance.GetPartsInfo(id);
			if(null != info && info.type == partsType_e.HAT)
				return true;
		}
		return false;
	}

	public bool isLongHead()
	{
		if(m_BabyWho < 0)
			return false;
		return isLongHead(m_Equip[m_BabyWho]);
	}
#endregion

#region Special items
	private List<ItemData>	m_Items;
	private bool			m_ItemPropertyDirty = true;
	private int				m_ItemPowerPlus;
	private int				m_ItemSpeedPlus;
	private float			m_ItemPowerRatio	= 1.0f;
	private float			m_ItemSpeedRatio	= 1.0f;
	private float			m_ItemExpRatio		= 1.0f;
	private float			m_ItemMedalRatio	= 1.0f;

	// The bonuses of the worn items; SetItemProperty sums them, and they are summed again on first
	// use after the items change.
	public int ItemPowerPlus { get { UpdateItemProperty(); return m_ItemPowerPlus; } }
	public int ItemSpeedPlus { get { UpdateItemProperty(); return m_ItemSpeedPlus; } }
	public float ItemPowerRatio { get { UpdateItemProperty(); return m_ItemPowerRatio; } }
	public float ItemSpeedRatio { get { UpdateItemProperty(); return m_ItemSpeedRatio; } }
	public float ItemExpRatio { get { UpdateItemProperty(); return m_ItemExpRatio; } }
	public float ItemMedlaRaio { get { UpdateItemProperty(); return m_ItemMedalRatio; } }

	/// <summary>
	/// Adds the item, or tops up the one owned: the quantity grows by the item's quantity and the
	/// usage period starts again from boughtDate. A new item is worn.
	/// </summary>
	public void BuyItem(int id, DateTime boughtDate)
	{
		ItemData item = FindItem(id);
		if(null == item)
		{
			item = new ItemData();
			item.ID = id;
			item.Equipped = true;
			m_Items.Add(item);
		}
		item.Quantity += GetItemParameter(id, ItemParameterType.quantity);
		item.BoughtDate = boughtDate;
		m_ItemPropertyDirty = true;
	}

	public bool HasItem(int id)
	{
		return null != FindItem(id);
	}

	public bool HasItem(ItemType type)
	{
		foreach(ItemData item in m_Items)
		{
			if(GetItemType(item.ID) == type)
				return true;
		}
		return false;
	}

	public bool isEquippedItem(int id)
	{
		ItemData item = FindItem(id);
		return null != item && item.Equipped;
	}

	public bool isEquippedItem(ItemType type)
	{
		foreach(ItemData item in m_Items)
		{
			if(item.Equipped && GetItemType(item.ID) == type)
				return true;
		}
		return false;
	}

	public void setItemEquip(int id, bool equip)
	{
		ItemData item = FindItem(id);
		if(null == item)
			return;
		item.Equipped = equip;
		m_ItemPropertyDirty = true;
	}

	public int GetItemQuantity(int id)
	{
		ItemData item = FindItem(id);
		return null == item ? 0 : item.Quantity;
	}

	public int GetItemQuantity(ItemType type)
	{
		int quantity = 0;
		foreach(ItemData item in m_Items)
		{
			if(GetItemType(item.ID) == type)
				quantity += item.Quantity;
		}
		return quantity;
	}

	public DateTime GetItemBoughtDate(int id)
	{
		ItemData item = FindItem(id);
		return null == item ? DateTime.MinValue : item.BoughtDate;
	}

	/// <summary>
	/// Uses one of an owned item of the type; the item is gone when none is left. Saved at once.
	/// </summary>
	public void UseItem(ItemType type)
	{
		foreach(ItemData item in m_Items)
		{
			if(item.Quantity > 0 && GetItemType(item.ID) == type)
			{
				item.Quantity--;
				if(0 == item.Quantity)
				{
					m_Items.Remove(item);
				}
				m_ItemPropertyDirty = true;
				WriteOlympicDataFile();
				return;
			}
		}
	}

	/// <summary>
	/// Removes the items whose usage period has ended by the server time received.
	/// </summary>
	public void CheckItemPeriod(int year, int month, int day, int hour, int minute, int second)
	{
		RemoveEndedItems(new DateTime(year, month, day, hour, minute, second));
	}

	/// <summary>
	/// Called every frame in the lobby: once the server time is known, items whose period ends
	/// while the game runs are removed too.
	/// </summary>
	public void processEndItem()
	{
		if(m_ServerTimeReceived < 0f)
			return;
		RemoveEndedItems(m_ServerTime.AddSeconds(Time.realtimeSinceStartup - m_ServerTimeReceived));
	}

	/// <summary>
	/// Sums the bonuses of the worn items: power and speed add to the stats, the _bonus kinds add
	/// their value in percent to the ratios.
	/// </summary>
	public void SetItemProperty()
	{
		m_ItemPowerPlus = 0;
		m_ItemSpeedPlus = 0;
		m_ItemPowerRatio = 1.0f;
		m_ItemSpeedRatio = 1.0f;
		m_ItemExpRatio = 1.0f;
		m_ItemMedalRatio = 1.0f;
		m_ItemPropertyDirty = false;

		foreach(ItemData item in m_Items)
		{
			if(!item.Equipped)
				continue;

			cShopItem.itemInfo_s info = cShopItem.instance.GetItemInfo(item.ID);
			if(null == info.Parameters)
				continue;

			foreach(cShopItem.itemParameter param in info.Parameters)
			{
				if(!(param.Value is int))
					continue;

				int value = (int)param.Value;
				switch(param.Type)
				{
				case ItemParameterType.power:
					m_ItemPowerPlus += value;
					break;
				case ItemParameterType.speed:
					m_ItemSpeedPlus += value;
					break;
				case ItemParameterType.power_bonus:
					m_ItemPowerRatio += value / 100.0f;
					break;
				case ItemParameterType.speed_bonus:
					m_ItemSpeedRatio += value / 100.0f;
					break;
				case ItemParameterType.exp_bonus:
					m_ItemExpRatio += value / 100.0f;
					break;
				case ItemParameterType.medal_bonus:
					m_ItemMedalRatio += value / 100.0f;
					break;
				}
			}
		}
	}

	void UpdateItemProperty()
	{
		if(m_ItemPropertyDirty)
			SetItemProperty();
	}

	ItemData FindItem(int id)
	{
		foreach(ItemData item in m_Items)
		{
			if(item.ID == id)
				return item;
		}
		return null;
	}

	static ItemType GetItemType(int id)
	{
		return cShopItem.instance.GetItemInfo(id).ItemType;
	}

	/// <summary>
	/// The value of the item's parameter of that type, 0 when it has none.
	/// </summary>
	static int GetItemParameter(int id, ItemParameterType type)
	{
		cShopItem.itemInfo_s info = cShopItem.instance.GetItemInfo(id);
		if(null == info.Parameters)
			return 0;
		foreach(cShopItem.itemParameter param in info.Parameters)
		{
			if(param.Type == type && param.Value is int)
				return (int)param.Value;
		}
		return 0;
	}

	void RemoveEndedItems(DateTime now)
	{
		int removed = m_Items.RemoveAll(delegate(ItemData item) {
			int days = GetItemParameter(item.ID, ItemParameterType.period);
			return days > 0 && item.BoughtDate.AddDays(days) <= now;
		});
		if(removed > 0)
		{
			m_ItemPropertyDirty = true;
			WriteOlympicDataFile();
		}
	}
#endregion

#region Cash-point charges, events, maps and the roulette
	private List<ChargeData>	m_ChargeList;
	private List<int>			m_EventList;
	private float				m_MatchupMedalPercent	= 1.0f;
	private float				m_ArcadeMedalPercent	= 1.0f;
	private float				m_TrainingMedalPercent	= 1.0f;
	private float				m_ChallengeMedalPercent	= 1.0f;
	private string				m_CashEventTerm			= string.Empty;
	private int					m_DownloadFreeMedal;
	private List<int>			m_MapList;
	private DateTime			m_RouletteTime			= DateTime.MinValue;

	// The server's event ids (receive_ResEventParam).
	private const int			EVENT_MEDAL_PERCENT		= 1;
	private const int			EVENT_CASH				= 2;
	private const int			EVENT_DOWNLOAD_MEDAL	= 3;

	/// <summary>
	/// The charges the server has not confirmed yet; kept in the charge file.
	/// </summary>
	public List<ChargeData> ChargeList { get { return m_ChargeList; } }
	/// <summary>
	/// The ids of the server's running events.
	/// </summary>
	public List<int> EventList { get { return m_EventList; } }
	// The medal multipliers of event 1; 1 while it does not run.
	public float MatchupMedalPercent { get { return EventOn(EVENT_MEDAL_PERCENT) ? m_MatchupMedalPercent : 1.0f; } set { m_MatchupMedalPercent = value; } }
	public float ArcadeMedalPercent { get { return EventOn(EVENT_MEDAL_PERCENT) ? m_ArcadeMedalPercent : 1.0f; } set { m_ArcadeMedalPercent = value; } }
	public float TrainingMedalPercent { get { return EventOn(EVENT_MEDAL_PERCENT) ? m_TrainingMedalPercent : 1.0f; } set { m_TrainingMedalPercent = value; } }
	public float ChallengeMedalPercent { get { return EventOn(EVENT_MEDAL_PERCENT) ? m_ChallengeMedalPercent : 1.0f; } set { m_ChallengeMedalPercent = value; } }
	/// <summary>
	/// The term text of the cash event (event 2), also the PlayerPrefs key of its "don't show".
	/// </summary>
	public string CashEventTerm { get { return m_CashEventTerm; } set { m_CashEventTerm = value; } }
	/// <summary>
	/// The medals of the download event (event 3); 0 while it does not run.
	/// </summary>
	public int DownloadFreeMedal { get { return EventOn(EVENT_DOWNLOAD_MEDAL) ? m_DownloadFreeMedal : 0; } set { m_DownloadFreeMedal = value; } }
	/// <summary>
	/// The stage ids that can be played.
	/// </summary>
	public List<int> MapList { get { return m_MapList; } }

	public bool isCashEventOn()
	{
		return EventOn(EVENT_CASH);
	}

	public bool isEventAvailable(GameEventType type)
	{
		return EventOn((int)type);
	}

	bool EventOn(int eventID)
	{
		return m_EventList.Contains(eventID);
	}

	/// <summary>
	/// The roulette can be turned once a day.
	/// </summary>
	public bool isRouletteAble()
	{
		return DateTime.Now >= m_RouletteTime.AddDays(1);
	}

	public void setRouletteTime(DateTime time)
	{
		m_RouletteTime = time;
		WriteDataFile();
	}

	public void setRouletteTime()
	{
		setRouletteTime(DateTime.Now);
	}

	public void resetRouletteTime()
	{
		setRouletteTime(DateTime.MinValue);
	}
#endregion

#region Paid
	private bool		m_SportsModeBought;
	private bool		m_PaidBonusReceived;

	/// <summary>
	/// The sports mode, sold in the free builds.
	/// </summary>
	public bool SportsModeBought { get { return m_SportsModeBought; } set { m_SportsModeBought = value; } }
	public bool PaidBonusReceived { get { return m_PaidBonusReceived; } set { m_PaidBonusReceived = value; } }
#endregion

#region Settings
	private int			m_BGM		= 1;
	private int			m_Effect	= 1;
	private int			m_Vibration	= 1;

	// 1 on, 0 off.
	public int BGM { get { return m_BGM; } }
	public int Effect { get { return m_Effect; } }
	public int Vibration { get { return m_Vibration; } }

	public void BGMOn(int on)
	{
		m_BGM = on;
		cSoundManager.instance.SetBGMOn(1 == on);
		WriteDataFile();
	}

	public void EffectOn(int on)
	{
		m_Effect = on;
		WriteDataFile();
	}

	public void VibrationOn(int on)
	{
		m_Vibration = on;
		WriteDataFile();
	}
#endregion

	void Awake()
	{
		CobDebug.Log("cClientInfo Awake");
		s_Instance = this;
		DontDestroyOnLoad(this);

		m_ChargeList = new List<ChargeData>();
		m_EventList = new List<int>();
		m_MapList = new List<int>();
		m_MapList.Add(0);
		m_MapList.Add(1);
		m_MapList.Add(2);

		ResetData();
		LoadFiles();
	}

	/// <summary>
	/// Back to a new player: no baby, nothing bought, no records, no paid purchases. The settings,
	/// the pending charges and the server's events and maps stay.
	/// </summary>
	public void ResetData()
	{
		m_UserID = "EXPOTATO";
		m_UniqueIdentifier = "#" + SystemInfo.deviceUniqueIdentifier;
		m_Exp = 0;
		m_Level = 0;
		m_PrevLevel = 0;
		m_Con = 0;
		m_CashPoint = 0;
		m_NumFriend = 0;

		m_WinCount = 0;
		m_LoseCount = 0;
		m_DrawCount = 0;
		m_PerfectCount = 0;
		m_AttackCount = 0;
		m_AvoidCount = 0;
		m_BestTime = -1;
		m_OnlineRanking = 0;

		m_MaxStage = 0;
		m_HighScore = 0;
		m_CurStage = 1;
		m_CurScore = 0;
		m_ArcadeRanking = 0;
		m_ArcadeBabyWho = 0;
		m_ArcadeBabyEquip = new List<int>();
		m_ArcadeBoss = -1;

		m_TrainingMaxStage = 0;
		m_TrainingMaxScore = 0;
		m_TrainingMaxLevel = 0;
		m_TrainingCurStage = 1;
		m_TrainingCurScore = 0;
		m_TrainingDifficulty = 0;
		m_TrainingPerfectCount = 0;
		m_TrainingRanking = 0;

		m_SportsCurStage = 1;
		m_SportsMaxRound = 0;
		m_SportsWinCount = 0;
		m_SportsLoseCount = 0;
		m_SportsDrawCount = 0;
		m_SportsMatchupRanking = 0;
		m_SportsArcadeRanking = 0;
		m_SportsArcadeBabyWho = 0;
		m_SportsArcadeBabyEquip = new List<int>();
		m_RunBestTime = -1.0f;
		m_RunRank = 0;
		m_RunMissionTime = -1.0f;
		m_RunGoalCount = 0;
		m_RunDistanceTotal = 0;
		m_JumpRopeBestCount = 0;
		m_JumpRopeRank = 0;
		m_JumpRopeJumpTotalCount = 0;
		m_JumpRopePerfectCount = 0;
		m_RhinoBestDistance = 0;
		m_RhinoRank = 0;
		m_RhinoMissionDistance = 0;
		m_RhinoDistanceTotal = 0;
		m_RhinoPerfectCount = 0;
		m_OctoBestCount = 0;
		m_OctoRank = 0;
		m_OctoTotalCount = 0;
		m_OctoPerfectCount = 0;
		m_BalanceBestTime = 0.0f;
		m_BalanceRank = 0;
		m_BalanceWinCount = 0;
		m_BalancePerfectCount = 0;

		m_ClearMission = new List<int>();
		m_MissionPower = 0;
		m_MissionSpeed = 0;
		m_CanUseDash = false;
		m_CanUseDashAttack = false;
		m_CanUseTaunt = false;

		m_BabyWho = (int)babyWho_e.none;
		m_Babies = new List<int>();
		m_Parts = new List<int>();
		m_Packages = new List<int>();
		m_Equip = new List<int>[(int)babyWho_e.max];
		m_PackageEquip = new int[(int)babyWho_e.max];
		for(int i = 0; i < (int)babyWho_e.max; ++i)
		{
			m_Equip[i] = new List<int>();
			m_PackageEquip[i] = -1;
		}

		m_Items = new List<ItemData>();
		m_ItemPropertyDirty = true;

		m_RouletteTime = DateTime.MinValue;

		m_SportsModeBought = false;
		m_PaidBonusReceived = false;
	}
}
