/*
 * Saves and restores the player state of cClientInfo in six separate files. Each file has a pair
 * of methods. The Write method's no-argument form hands its StreamWriter form to WriteFile, and
 * LoadFiles passes the Read method to ReadFile. A reader first gathers every line into a
 * name-to-text dictionary with ReadValues, then takes each field through a Get helper that returns
 * the current value when the name is absent, so a writer and its reader must use the same names.
 * The fields are shared with cClientInfo.cs, whose Awake resets them before LoadFiles runs.
 */
using UnityEngine;
using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// The files of cClientInfo under Application.persistentDataPath, each encrypted with
/// cFileEncryptor. Every file is text, one "Name=value" a line; a list is its numbers separated
/// by spaces, a date its ticks. The StreamWriter/StreamReader forms write and read the same lines,
/// which cNetworkClient wraps in &lt;DataFile&gt;…&lt;/DataFile&gt; and the like for the server save; a
/// reader stops at a line starting with "&lt;/" (and takes it) or at the end. A name that is missing
/// leaves the value as it was.
/// </summary>
public partial class cClientInfo {

	#region Arrest files - Do not change anywhere!!
	/// <summary>
	/// Existing saves on the device sit under these names. A renamed file is taken as missing by
	/// ReadFile, so its values stay at their reset state. The same key must go to both the encrypt
	/// and the decrypt call.
	/// </summary>
	private const string	DATA_FILE_NAME			= "data00.dat";
	private const string	OLYMPIC_DATA_FILE_NAME	= "data01.dat";
	private const string	PAID_DATA_FILE_NAME		= "data04.dat";
	private const string	CHARGE_FILE_NAME		= "data05.dat";
	private const string	EVENT_FILE_NAME			= "data06.dat";
	private const string	MAP_FILE_NAME			= "data07.dat";
	private const string	FILE_KEY				= "ENCRYPTION_KEY_PLACEHOLDER";
	#endregion

	/// <summary>
	/// Reads the six files in turn, and each one is independent, so a missing file only leaves its
	/// own fields as ResetData set them. Awake calls this after ResetData, which is what makes
	/// those reset values the fallbacks.
	/// </summary>
	void LoadFiles()
	{
		ReadFile(DATA_FILE_NAME, ReadDataFile);
		ReadFile(OLYMPIC_DATA_FILE_NAME, ReadOlympicDataFile);
		ReadFile(PAID_DATA_FILE_NAME, ReadPaidDataFile);
		ReadFile(CHARGE_FILE_NAME, ReadChargeFile);
		ReadFile(EVENT_FILE_NAME, ReadEventFile);
		ReadFile(MAP_FILE_NAME, ReadMapFile);
	}

#region Data file: profile, babies, parts, slap and training records, missions, settings
	/// <summary>
	/// Passing the method group picks the StreamWriter overload, since WriteFile takes an
	/// Action&lt;StreamWriter&gt;.
	/// </summary>
	public void WriteDataFile()
	{
		WriteFile(DATA_FILE_NAME, WriteDataFile);
	}

	/// <summary>
	/// Level is not written here; ReadDataFile derives it from Exp.
	/// </summary>
	public void WriteDataFile(StreamWriter writer)
	{
		WriteValue(writer, "UserID", m_UserID);
		WriteValue(writer, "UniqueIdentifier", m_UniqueIdentifier);
		WriteValue(writer, "UserIndex", m_UserIndex.ToString(CultureInfo.InvariantCulture));
		WriteValue(writer, "BabyWho", m_BabyWho);
		WriteValue(writer, "Babies", m_Babies);
		WriteValue(writer, "Parts", m_Parts);
		WriteValue(writer, "Packages", m_Packages);
		// One line per baby, Equip0 to Equip5 for the six slots ResetData creates, each holding
		// the space-separated ids of the worn parts.
		for(int i = 0; i < m_Equip.Length; ++i)
		{
			WriteValue(writer, "Equip" + i, m_Equip[i]);
		}
		// The int array goes through the list form, so it is stored as space-separated numbers
		// like the other lists.
		WriteValue(writer, "PackageEquip", new List<int>(m_PackageEquip));
		WriteValue(writer, "Con", m_Con);
		WriteValue(writer, "Exp", m_Exp);
		WriteValue(writer, "PrevLevel", m_PrevLevel);
		WriteValue(writer, "NumFriend", m_NumFriend);

		WriteValue(writer, "WinCount", m_WinCount);
		WriteValue(writer, "LoseCount", m_LoseCount);
		WriteValue(writer, "DrawCount", m_DrawCount);
		WriteValue(writer, "PerfectCount", m_PerfectCount);
		WriteValue(writer, "AttackCount", m_AttackCount);
		WriteValue(writer, "AvoidCount", m_AvoidCount);
		WriteValue(writer, "BestTime", m_BestTime);
		WriteValue(writer, "OnlineRanking", m_OnlineRanking);

		WriteValue(writer, "MaxStage", m_MaxStage);
		WriteValue(writer, "HighScore", m_HighScore);
		WriteValue(writer, "CurStage", m_CurStage);
		WriteValue(writer, "CurScore", m_CurScore);
		WriteValue(writer, "ArcadeRanking", m_ArcadeRanking);
		WriteValue(writer, "ArcadeBabyWho", m_ArcadeBabyWho);
		WriteValue(writer, "ArcadeBabyEquip", m_ArcadeBabyEquip);
		WriteValue(writer, "ArcadeBoss", m_ArcadeBoss);

		WriteValue(writer, "TrainingMaxStage", m_TrainingMaxStage);
		WriteValue(writer, "TrainingMaxScore", m_TrainingMaxScore);
		WriteValue(writer, "TrainingMaxLevel", m_TrainingMaxLevel);
		WriteValue(writer, "TrainingCurStage", m_TrainingCurStage);
		WriteValue(writer, "TrainingCurScore", m_TrainingCurScore);
		WriteValue(writer, "TrainingDifficulty", m_TrainingDifficulty);
		WriteValue(writer, "TrainingPerfectCount", m_TrainingPerfectCount);
		WriteValue(writer, "TrainingRanking", m_TrainingRanking);

		WriteValue(writer, "ClearMission", m_ClearMission);
		WriteValue(writer, "MissionPower", m_MissionPower);
		WriteValue(writer, "MissionSpeed", m_MissionSpeed);
		WriteValue(writer, "CanUseDash", m_CanUseDash);
		WriteValue(writer, "CanUseDashAttack", m_CanUseDashAttack);
		WriteValue(writer, "CanUseTaunt", m_CanUseTaunt);

		WriteValue(writer, "RouletteTime", m_RouletteTime);
		WriteValue(writer, "BGM", m_BGM);
		WriteValue(writer, "Effect", m_Effect);
		WriteValue(writer, "Vibration", m_Vibration);
	}

	public void ReadDataFile(StreamReader reader)
	{
		Dictionary<string, string> v = ReadValues(reader);

		// A value that is present but is not a number makes the Parse call throw, which ends the
		// read with only the fields before it already set.
		m_UserID = GetString(v, "UserID", m_UserID);
		m_UniqueIdentifier = GetString(v, "UniqueIdentifier", m_UniqueIdentifier);
		m_UserIndex = GetLong(v, "UserIndex", m_UserIndex);
		m_BabyWho = GetInt(v, "BabyWho", m_BabyWho);
		m_Babies = GetList(v, "Babies", m_Babies);
		m_Parts = GetList(v, "Parts", m_Parts);
		m_Packages = GetList(v, "Packages", m_Packages);
		for(int i = 0; i < m_Equip.Length; ++i)
		{
			m_Equip[i] = GetList(v, "Equip" + i, m_Equip[i]);
		}
		// The saved list is copied into the fixed-size array rather than replacing it, so the
		// array keeps one entry per baby. With six babies, "PackageEquip=7 -1" sets entries 0 and
		// 1, leaves 2 to 5 as they were, and any numbers past the sixth are dropped.
		List<int> packageEquip = GetList(v, "PackageEquip", new List<int>(m_PackageEquip));
		for(int i = 0; i < m_PackageEquip.Length && i < packageEquip.Count; ++i)
		{
			m_PackageEquip[i] = packageEquip[i];
		}
		m_Con = GetInt(v, "Con", m_Con);
		m_Exp = GetInt(v, "Exp", m_Exp);
		// Level is never stored but recomputed from the experience. For example, Exp 350 reaches
		// the limits 100 and 300 but not 600, which gives level 2.
		m_Level = GetLevelByExp(m_Exp);
		// A file without PrevLevel falls back to the level just computed, not to the old field, so
		// nothing counts as an unshown level change after loading.
		m_PrevLevel = GetInt(v, "PrevLevel", m_Level);
		m_NumFriend = GetInt(v, "NumFriend", m_NumFriend);

		m_WinCount = GetInt(v, "WinCount", m_WinCount);
		m_LoseCount = GetInt(v, "LoseCount", m_LoseCount);
		m_DrawCount = GetInt(v, "DrawCount", m_DrawCount);
		m_PerfectCount = GetInt(v, "PerfectCount", m_PerfectCount);
		m_AttackCount = GetInt(v, "AttackCount", m_AttackCount);
		m_AvoidCount = GetInt(v, "AvoidCount", m_AvoidCount);
		m_BestTime = GetInt(v, "BestTime", m_BestTime);
		m_OnlineRanking = GetInt(v, "OnlineRanking", m_OnlineRanking);

		m_MaxStage = GetInt(v, "MaxStage", m_MaxStage);
		m_HighScore = GetInt(v, "HighScore", m_HighScore);
		m_CurStage = GetInt(v, "CurStage", m_CurStage);
		m_CurScore = GetInt(v, "CurScore", m_CurScore);
		m_ArcadeRanking = GetInt(v, "ArcadeRanking", m_ArcadeRanking);
		m_ArcadeBabyWho = GetInt(v, "ArcadeBabyWho", m_ArcadeBabyWho);
		m_ArcadeBabyEquip = GetList(v, "ArcadeBabyEquip", m_ArcadeBabyEquip);
		m_ArcadeBoss = GetInt(v, "ArcadeBoss", m_ArcadeBoss);

		m_TrainingMaxStage = GetInt(v, "TrainingMaxStage", m_TrainingMaxStage);
		m_TrainingMaxScore = GetInt(v, "TrainingMaxScore", m_TrainingMaxScore);
		m_TrainingMaxLevel = GetInt(v, "TrainingMaxLevel", m_TrainingMaxLevel);
		m_TrainingCurStage = GetInt(v, "TrainingCurStage", m_TrainingCurStage);
		m_TrainingCurScore = GetInt(v, "TrainingCurScore", m_TrainingCurScore);
		m_TrainingDifficulty = GetInt(v, "TrainingDifficulty", m_TrainingDifficulty);
		m_TrainingPerfectCount = GetInt(v, "TrainingPerfectCount", m_TrainingPerfectCount);
		m_TrainingRanking = GetInt(v, "TrainingRanking", m_TrainingRanking);

		m_ClearMission = GetList(v, "ClearMission", m_ClearMission);
		m_MissionPower = GetInt(v, "MissionPower", m_MissionPower);
		m_MissionSpeed = GetInt(v, "MissionSpeed", m_MissionSpeed);
		m_CanUseDash = GetBool(v, "CanUseDash", m_CanUseDash);
		m_CanUseDashAttack = GetBool(v, "CanUseDashAttack", m_CanUseDashAttack);
		m_CanUseTaunt = GetBool(v, "CanUseTaunt", m_CanUseTaunt);

		// Stored as ticks. A missing name keeps DateTime.MinValue from ResetData, and
		// isRouletteAble treats that as more than a day ago.
		m_RouletteTime = GetDate(v, "RouletteTime", m_RouletteTime);
		m_BGM = GetInt(v, "BGM", m_BGM);
		m_Effect = GetInt(v, "Effect", m_Effect);
		m_Vibration = GetInt(v, "Vibration", m_Vibration);
	}
#endregion

#region Olympic data file: sports records, cash points, special items
	public void WriteOlympicDataFile()
	{
		WriteFile(OLYMPIC_DATA_FILE_NAME, WriteOlympicDataFile);
	}

	public void WriteOlympicDataFile(StreamWriter writer)
	{
		WriteValue(writer, "SportsCurStage", m_SportsCurStage);
		WriteValue(writer, "SportsMaxRound", m_SportsMaxRound);
		WriteValue(writer, "SportsWinCount", m_SportsWinCount);
		WriteValue(writer, "SportsLoseCount", m_SportsLoseCount);
		WriteValue(writer, "SportsDrawCount", m_SportsDrawCount);
		WriteValue(writer, "SportsMatchupRanking", m_SportsMatchupRanking);
		WriteValue(writer, "SportsArcadeRanking", m_SportsArcadeRanking);
		WriteValue(writer, "SportsArcadeBabyWho", m_SportsArcadeBabyWho);
		WriteValue(writer, "SportsArcadeBabyEquip", m_SportsArcadeBabyEquip);

		WriteValue(writer, "RunBestTime", m_RunBestTime);
		WriteValue(writer, "RunRank", m_RunRank);
		WriteValue(writer, "RunMissionTime", m_RunMissionTime);
		WriteValue(writer, "RunGoalCount", m_RunGoalCount);
		WriteValue(writer, "RunDistanceTotal", m_RunDistanceTotal);
		WriteValue(writer, "JumpRopeBestCount", m_JumpRopeBestCount);
		WriteValue(writer, "JumpRopeRank", m_JumpRopeRank);
		WriteValue(writer, "JumpRopeJumpTotalCount", m_JumpRopeJumpTotalCount);
		WriteValue(writer, "JumpRopePerfectCount", m_JumpRopePerfectCount);
		WriteValue(writer, "RhinoBestDistance", m_RhinoBestDistance);
		WriteValue(writer, "RhinoRank", m_RhinoRank);
		WriteValue(writer, "RhinoMissionDistance", m_RhinoMissionDistance);
		WriteValue(writer, "RhinoDistanceTotal", m_RhinoDistanceTotal);
		WriteValue(writer, "RhinoPerfectCount", m_RhinoPerfectCount);
		WriteValue(writer, "OctoBestCount", m_OctoBestCount);
		WriteValue(writer, "OctoRank", m_OctoRank);
		WriteValue(writer, "OctoTotalCount", m_OctoTotalCount);
		WriteValue(writer, "OctoPerfectCount", m_OctoPerfectCount);
		WriteValue(writer, "BalanceBestTime", m_BalanceBestTime);
		WriteValue(writer, "BalanceRank", m_BalanceRank);
		WriteValue(writer, "BalanceWinCount", m_BalanceWinCount);
		WriteValue(writer, "BalancePerfectCount", m_BalancePerfectCount);

		// The cash points live in this file, not the data file, so a cash change is kept only
		// after WriteOlympicDataFile.
		WriteValue(writer, "CashPoint", m_CashPoint);

		// One item a line: id, quantity, purchase date ticks, worn (1/0).
		WriteValue(writer, "ItemNum", m_Items.Count);
		// Items are numbered Item0 upward after ItemNum, and the reader relies on that count
		// rather than scanning the names.
		for(int i = 0; i < m_Items.Count; ++i)
		{
			ItemData item = m_Items[i];
			WriteValue(writer, "Item" + i, item.ID + " " + item.Quantity + " "
				+ item.BoughtDate.Ticks.ToString(CultureInfo.InvariantCulture) + " " + (item.Equipped ? 1 : 0));
		}
	}

	public void ReadOlympicDataFile(StreamReader reader)
	{
		Dictionary<string, string> v = ReadValues(reader);

		m_SportsCurStage = GetInt(v, "SportsCurStage", m_SportsCurStage);
		m_SportsMaxRound = GetInt(v, "SportsMaxRound", m_SportsMaxRound);
		m_SportsWinCount = GetInt(v, "SportsWinCount", m_SportsWinCount);
		m_SportsLoseCount = GetInt(v, "SportsLoseCount", m_SportsLoseCount);
		m_SportsDrawCount = GetInt(v, "SportsDrawCount", m_SportsDrawCount);
		m_SportsMatchupRanking = GetInt(v, "SportsMatchupRanking", m_SportsMatchupRanking);
		m_SportsArcadeRanking = GetInt(v, "SportsArcadeRanking", m_SportsArcadeRanking);
		m_SportsArcadeBabyWho = GetInt(v, "SportsArcadeBabyWho", m_SportsArcadeBabyWho);
		m_SportsArcadeBabyEquip = GetList(v, "SportsArcadeBabyEquip", m_SportsArcadeBabyEquip);

		m_RunBestTime = GetFloat(v, "RunBestTime", m_RunBestTime);
		m_RunRank = GetInt(v, "RunRank", m_RunRank);
		m_RunMissionTime = GetFloat(v, "RunMissionTime", m_RunMissionTime);
		m_RunGoalCount = GetInt(v, "RunGoalCount", m_RunGoalCount);
		m_RunDistanceTotal = GetInt(v, "RunDistanceTotal", m_RunDistanceTotal);
		m_JumpRopeBestCount = GetInt(v, "JumpRopeBestCount", m_JumpRopeBestCount);
		m_JumpRopeRank = GetInt(v, "JumpRopeRank", m_JumpRopeRank);
		m_JumpRopeJumpTotalCount = GetInt(v, "JumpRopeJumpTotalCount", m_JumpRopeJumpTotalCount);
		m_JumpRopePerfectCount = GetInt(v, "JumpRopePerfectCount", m_JumpRopePerfectCount);
		m_RhinoBestDistance = GetInt(v, "RhinoBestDistance", m_RhinoBestDistance);
		m_RhinoRank = GetInt(v, "RhinoRank", m_RhinoRank);
		m_RhinoMissionDistance = GetInt(v, "RhinoMissionDistance", m_RhinoMissionDistance);
		m_RhinoDistanceTotal = GetInt(v, "RhinoDistanceTotal", m_RhinoDistanceTotal);
		m_RhinoPerfectCount = GetInt(v, "RhinoPerfectCount", m_RhinoPerfectCount);
		m_OctoBestCount = GetInt(v, "OctoBestCount", m_OctoBestCount);
		m_OctoRank = GetInt(v, "OctoRank", m_OctoRank);
		m_OctoTotalCount = GetInt(v, "OctoTotalCount", m_OctoTotalCount);
		m_OctoPerfectCount = GetInt(v, "OctoPerfectCount", m_OctoPerfectCount);
		m_BalanceBestTime = GetFloat(v, "BalanceBestTime", m_BalanceBestTime);
		m_BalanceRank = GetInt(v, "BalanceRank", m_BalanceRank);
		m_BalanceWinCount = GetInt(v, "BalanceWinCount", m_BalanceWinCount);
		m_BalancePerfectCount = GetInt(v, "BalancePerfectCount", m_BalancePerfectCount);

		m_CashPoint = GetInt(v, "CashPoint", m_CashPoint);

		// The item list is replaced only when the file has ItemNum, so a file without it keeps the
		// current items. When ItemNum is present, the old list is dropped even if some of the
		// entries that follow are skipped.
		if(v.ContainsKey("ItemNum"))
		{
			m_Items = new List<ItemData>();
			int itemNum = GetInt(v, "ItemNum", 0);
			for(int i = 0; i < itemNum; ++i)
			{
				string[] fields = GetString(v, "Item" + i, string.Empty).Split(' ');
				// A line with fewer than four fields is skipped, and so is an Item name missing
				// below ItemNum (read as an empty string, which splits to one field). The list can
				// therefore end up shorter than ItemNum.
				if(fields.Length < 4)
					continue;

				ItemData item = new ItemData();
				item.ID = int.Parse(fields[0], CultureInfo.InvariantCulture);
				item.Quantity = int.Parse(fields[1], CultureInfo.InvariantCulture);
				// The ticks go back into a DateTime of unspecified kind, the same way GetDate
				// reads dates.
				item.BoughtDate = new DateTime(long.Parse(fields[2], CultureInfo.InvariantCulture));
				// Only the exact text 1 marks the item as worn.
				item.Equipped = "1" == fields[3];
				m_Items.Add(item);
			}
			// Forces the bonus sums to be recomputed on their next use, since the worn items may
			// have changed.
			m_ItemPropertyDirty = true;
		}
	}
#endregion

#region Paid data file
	public void WritePaidDataFile()
	{
		WriteFile(PAID_DATA_FILE_NAME, WritePaidDataFile);
	}

	public void WritePaidDataFile(StreamWriter writer)
	{
		// The bool overload of WriteValue stores these as 1 or 0.
		WriteValue(writer, "SportsModeBought", m_SportsModeBought);
		WriteValue(writer, "PaidBonusReceived", m_PaidBonusReceived);
	}

	public void ReadPaidDataFile(StreamReader reader)
	{
		Dictionary<string, string> v = ReadValues(reader);

		m_SportsModeBought = GetBool(v, "SportsModeBought", m_SportsModeBought);
		m_PaidBonusReceived = GetBool(v, "PaidBonusReceived", m_PaidBonusReceived);
	}
#endregion

#region Charge, event and map files
	public void WriteChargeFile()
	{
		WriteFile(CHARGE_FILE_NAME, WriteChargeFile);
	}

	// One charge a line: price, type, value.
	void WriteChargeFile(StreamWriter writer)
	{
		// Same count-then-lines layout as the items. For example, ChargeNum=1 followed by
		// Charge0=0.99 2 5 is a cash charge (type 2) with price 0.99 and value 5.
		WriteValue(writer, "ChargeNum", m_ChargeList.Count);
		for(int i = 0; i < m_ChargeList.Count; ++i)
		{
			ChargeData data = m_ChargeList[i];
			// The price uses the round-trip format, so float.Parse in ReadChargeFile gets back the
			// same value.
			WriteValue(writer, "Charge" + i, data.Price.ToString("R", CultureInfo.InvariantCulture) + " "
				+ (int)data.Type + " " + data.ChargeValue);
		}
	}

	void ReadChargeFile(StreamReader reader)
	{
		Dictionary<string, string> v = ReadValues(reader);

		// Unlike the other readers, this one always replaces the list: with no ChargeNum the count
		// is 0 and the list stays empty. It only runs for a file that exists, since ReadFile
		// returns early otherwise.
		m_ChargeList.Clear();
		int chargeNum = GetInt(v, "ChargeNum", 0);
		for(int i = 0; i < chargeNum; ++i)
		{
			string[] fields = GetString(v, "Charge" + i, string.Empty).Split(' ');
			if(fields.Length < 3)
				continue;

			ChargeData data = new ChargeData();
			data.Price = float.Parse(fields[0], CultureInfo.InvariantCulture);
			// The number is cast as it stands; 1 and 2 are the named kinds.
			data.Type = (ChargeType)int.Parse(fields[1], CultureInfo.InvariantCulture);
			data.ChargeValue = int.Parse(fields[2], CultureInfo.InvariantCulture);
			m_ChargeList.Add(data);
		}
	}

	public void WriteEventFile()
	{
		WriteFile(EVENT_FILE_NAME, WriteEventFile);
	}

	void WriteEventFile(StreamWriter writer)
	{
		WriteValue(writer, "EventList", m_EventList);
		WriteValue(writer, "MatchupMedalPercent", m_MatchupMedalPercent);
		WriteValue(writer, "ArcadeMedalPercent", m_ArcadeMedalPercent);
		WriteValue(writer, "TrainingMedalPercent", m_TrainingMedalPercent);
		WriteValue(writer, "ChallengeMedalPercent", m_ChallengeMedalPercent);
		WriteValue(writer, "CashEventTerm", m_CashEventTerm);
		WriteValue(writer, "DownloadFreeMedal", m_DownloadFreeMedal);
	}

	void ReadEventFile(StreamReader reader)
	{
		Dictionary<string, string> v = ReadValues(reader);

		// The medal multipliers are stored whether or not their event runs, and their getters in
		// cClientInfo.cs return 1 while event 1 is absent from EventList.
		m_EventList = GetList(v, "EventList", m_EventList);
		m_MatchupMedalPercent = GetFloat(v, "MatchupMedalPercent", m_MatchupMedalPercent);
		m_ArcadeMedalPercent = GetFloat(v, "ArcadeMedalPercent", m_ArcadeMedalPercent);
		m_TrainingMedalPercent = GetFloat(v, "TrainingMedalPercent", m_TrainingMedalPercent);
		m_ChallengeMedalPercent = GetFloat(v, "ChallengeMedalPercent", m_ChallengeMedalPercent);
		// The term is written and read back as plain text running to the end of its line.
		m_CashEventTerm = GetString(v, "CashEventTerm", m_CashEventTerm);
		m_DownloadFreeMedal = GetInt(v, "DownloadFreeMedal", m_DownloadFreeMedal);
	}

	public void WriteMapFile()
	{
		WriteFile(MAP_FILE_NAME, WriteMapFile);
	}

	void WriteMapFile(StreamWriter writer)
	{
		WriteValue(writer, "MapList", m_MapList);
	}

	void ReadMapFile(StreamReader reader)
	{
		Dictionary<string, string> v = ReadValues(reader);

		// Replaces the default maps 0 to 2 that Awake adds, but only when the file holds MapList.
		m_MapList = GetList(v, "MapList", m_MapList);
	}
#endregion

#region File and line helpers
	static string DocPath(string fileName)
	{
		return Application.persistentDataPath + "/" + fileName;
	}

	/// <summary>
	/// FileMode.Create replaces the file. The encrypting writer writes the file when it is closed.
	/// </summary>
	static void WriteFile(string fileName, Action<StreamWriter> write)
	{
		FileStream fileStream = new FileStream(DocPath(fileName), FileMode.Create, FileAccess.Write);
		StreamWriter writer = cFileEncryptor.EncryptFileData(fileStream, FILE_KEY);
		write(writer);
		// The writer is flushed and closed before the underlying stream, so the encrypted data
		// reaches the file before that stream closes.
		writer.Flush();
		writer.Close();
		fileStream.Close();
	}

	/// <summary>
	/// A missing file leaves the values as they are.
	/// </summary>
	static void ReadFile(string fileName, Action<StreamReader> read)
	{
		if(!File.Exists(DocPath(fileName)))
			return;

		FileStream fileStream = new FileStream(DocPath(fileName), FileMode.Open, FileAccess.Read);
		StreamReader reader = cFileEncryptor.DecryptFileData(fileStream, FILE_KEY);
		read(reader);
		// The reader is closed before the file stream, in the same order as in WriteFile.
		reader.Close();
		fileStream.Close();
	}

	static Dictionary<string, string> ReadValues(StreamReader reader)
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		string line;
		// A line starting with </ ends the block, which lets several files share one stream
		// between tags in the server save.
		while(null != (line = reader.ReadLine()))
		{
			if(line.StartsWith("</"))
				break;

			// Splits on the first '=', so a value may itself contain '='. split <= 0 skips lines
			// with no '=' and lines whose name is empty.
			int split = line.IndexOf('=');
			if(split <= 0)
				continue;
			// A name seen twice keeps its last value.
			values[line.Substring(0, split)] = line.Substring(split + 1);
		}
		return values;
	}

	static void WriteValue(StreamWriter writer, string name, string value)
	{
		// A null value is written as nothing after '=', and it reads back as an empty string
		// rather than null.
		writer.WriteLine(name + "=" + value);
	}

	static void WriteValue(StreamWriter writer, string name, int value)
	{
		// The invariant culture keeps locale formatting out of the number, so it parses back the
		// same on any device.
		WriteValue(writer, name, value.ToString(CultureInfo.InvariantCulture));
	}

	static void WriteValue(StreamWriter writer, string name, float value)
	{
		// R gives the round-trip form, so the float reads back as the same value.
		WriteValue(writer, name, value.ToString("R", CultureInfo.InvariantCulture));
	}

	static void WriteValue(StreamWriter writer, string name, bool value)
	{
		WriteValue(writer, name, value ? "1" : "0");
	}

	static void WriteValue(StreamWriter writer, string name, DateTime value)
	{
		WriteValue(writer, name, value.Ticks.ToString(CultureInfo.InvariantCulture));
	}

	static void WriteValue(StreamWriter writer, string name, List<int> value)
	{
		// An empty list writes the name and '=' with nothing after them, which GetList turns back
		// into an empty list.
		string[] numbers = new string[value.Count];
		for(int i = 0; i < value.Count; ++i)
		{
			numbers[i] = value[i].ToString(CultureInfo.InvariantCulture);
		}
		WriteValue(writer, name, string.Join(" ", numbers));
	}

	static string GetString(Dictionary<string, string> values, string name, string current)
	{
		string value;
		return values.TryGetValue(name, out value) ? value : current;
	}

	static int GetInt(Dictionary<string, string> values, string name, int current)
	{
		string value;
		return values.TryGetValue(name, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : current;
	}

	static long GetLong(Dictionary<string, string> values, string name, long current)
	{
		string value;
		return values.TryGetValue(name, out value) ? long.Parse(value, CultureInfo.InvariantCulture) : current;
	}

	static float GetFloat(Dictionary<string, string> values, string name, float current)
	{
		string value;
		return values.TryGetValue(name, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : current;
	}

	static bool GetBool(Dictionary<string, string> values, string name, bool current)
	{
		string value;
		// Only 1 is true; any other text that is present reads as false, not as the fallback.
		return values.TryGetValue(name, out value) ? "1" == value : current;
	}

	static DateTime GetDate(Dictionary<string, string> values, string name, DateTime current)
	{
		string value;
		return values.TryGetValue(name, out value) ? new DateTime(long.Parse(value, CultureInfo.InvariantCulture)) : current;
	}

	/// <summary>
	/// A new list, so lists handed out before the read keep their contents.
	/// </summary>
	static List<int> GetList(Dictionary<string, string> values, string name, List<int> current)
	{
		string value;
		if(!values.TryGetValue(name, out value))
			return current;

		List<int> list = new List<int>();
		// Empty entries are dropped, so doubled spaces and an empty value are both handled:
		// "Parts=1001  1003" gives [1001, 1003], and "Parts=" gives an empty list.
		foreach(string number in value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
		{
			list.Add(int.Parse(number, CultureInfo.InvariantCulture));
		}
		return list;
	}
#endregion
}
