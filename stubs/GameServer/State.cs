// Stand-in for the game's server: what it holds (accounts, dummies, its own settings), kept as JSON in its data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GameServer
{
	/// <summary>One player, keyed by the client's UniqueIdentifier ("#device" or the hub user name).</summary>
	public class Account
	{
		public long Index;
		public string UniqueId = "";
		public string Nickname;			// null until a nickname is registered (1003 / 1038)
		public int Country;
		public int Exp;
		public string Equip = "";		// the 1042 equipment text: baby line, then count and part lines
		public int MaxStage, HighScore, TrainingMaxStage, TrainingMaxScore;
		public int Win, Lose, Draw, MatchPoint;
		public int SportsWin, SportsLose, SportsDraw, SportsPoint, SportsMaxRound;
		public float RunBestTime = -1f, BalanceBestTime;
		public int JumpRopeBestCount, RhinoBestDistance, OctoBestCount;
		public int CashPoint;
		public DateTime LastRoulette;
		public List<long> Friends = new List<long>();
		public List<int> GiftsGiven = new List<int>();

		[JsonIgnore] public bool HasNick { get { return !string.IsNullOrEmpty(Nickname); } }
		[JsonIgnore] public bool HubLinked { get { return UniqueId.Length > 0 && UniqueId[0] != '#'; } }
	}

	/// <summary>A made-up opponent that the client's own code plays (packet 1071).</summary>
	public class Dummy
	{
		public int Index;
		public string Name = "";
		public int Country, Exp, Win, Lose, Draw, Point;
		public string Equip = "";		// 1071/1075 text: baby, package, count, part lines
	}

	public class EventSetting
	{
		public int Id;					// 1: medal rates, 2: cash-event term, 3: download-free medals; others are only listed
		public float MatchupMedalPercent = 1f, ArcadeMedalPercent = 1f, TrainingMedalPercent = 1f, ChallengeMedalPercent = 1f;
		public string CashEventTerm = "";
		public int DownloadFreeMedal;
	}

	public class GiftSetting
	{
		public int Id;
		public int Medals;				// > 0: packet 1070
		public int Baby = -1;			// >= 0: packet 1076
	}

	public class RouletteSlot
	{
		public int Type = 1;			// 1 = medals (the client grants other types as cash points; the server keeps no such grant)
		public int Value;
	}

	/// <summary>The server's own settings (settings.json in the data folder, written with these defaults if missing).</summary>
	public class Settings
	{
		public int ServerVersion = 120;	// 1067; the client asks for an update when this is over 120
		public string Notice = "";		// 1115
		public string Status = "";		// non-empty: 1117, the client shows it and disconnects
		public List<int> HotItems = new List<int>(), NewItems = new List<int>(), Maps = new List<int>();
		public List<EventSetting> Events = new List<EventSetting>();
		public List<GiftSetting> Gifts = new List<GiftSetting>();
		public List<RouletteSlot> Roulette = new List<RouletteSlot> {
			new RouletteSlot { Value = 100 }, new RouletteSlot { Value = 200 }, new RouletteSlot { Value = 300 }, new RouletteSlot { Value = 500 } };
		public double RouletteHours = 24;
		public int ChatFilterVersion;
		public List<string> ChatFilter = new List<string>();
		public Dictionary<string, List<string>> ChatPresets = new Dictionary<string, List<string>> {
			{ "en", new List<string> { "Hello!", "Good game!", "One more?" } } };
		public bool Dummies = true;
		public double DummyWaitSeconds = 5;
		public int DummyRematchPercent = 50;
	}

	/// <summary>Everything the server holds, and its files.</summary>
	public class Store
	{
		static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		class AccountFile { public long NextIndex = 1; public List<Account> Accounts = new List<Account>(); }
		class DummyFile { public int NextIndex = 1; public List<Dummy> Dummies = new List<Dummy>(); }

		readonly string m_Dir;
		AccountFile m_Accounts;
		DummyFile m_Dummies;
		public Settings Settings;

		public Store(string dir)
		{
			m_Dir = dir;
			Directory.CreateDirectory(Path.Combine(dir, "saves"));
			m_Accounts = Load<AccountFile>("accounts.json");
			m_Dummies = Load<DummyFile>("dummies.json");
			Settings = Load<Settings>("settings.json");
			if (!File.Exists(Path.Combine(dir, "settings.json")))
				Write("settings.json", Settings);
		}

		public List<Account> Accounts { get { return m_Accounts.Accounts; } }
		public List<Dummy> Dummies { get { return m_Dummies.Dummies; } }

		T Load<T>(string name) where T : new()
		{
			string path = Path.Combine(m_Dir, name);
			return File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path), Json) : new T();
		}

		void Write(string name, object value)
		{
			string path = Path.Combine(m_Dir, name);
			File.WriteAllText(path + ".tmp", JsonSerializer.Serialize(value, value.GetType(), Json));
			File.Move(path + ".tmp", path, true);
		}

		public void Save()
		{
			Write("accounts.json", m_Accounts);
			Write("dummies.json", m_Dummies);
		}

		public void AppendLog(string name, string line)
		{
			File.AppendAllText(Path.Combine(m_Dir, name), DateTime.Now.ToString("s") + " " + line + Environment.NewLine);
		}

		string SavePath(Account a) { return Path.Combine(m_Dir, "saves", a.Index + ".txt"); }
		public void WriteSave(Account a, byte[] blob) { File.WriteAllBytes(SavePath(a), blob); }
		public byte[] ReadSave(Account a) { return File.Exists(SavePath(a)) ? File.ReadAllBytes(SavePath(a)) : null; }
		public void DeleteSave(Account a) { File.Delete(SavePath(a)); }

		public Account ByUniqueId(string id) { return Accounts.FirstOrDefault(a => a.UniqueId == id); }
		public Account ByIndex(long index) { return index == 0 ? null : Accounts.FirstOrDefault(a => a.Index == index); }
		public Account ByNickname(string nick)
		{
			nick = (nick ?? "").Trim();
			return Accounts.FirstOrDefault(a => a.HasNick && string.Equals(a.Nickname, nick, StringComparison.OrdinalIgnoreCase));
		}

		public Account Create(string uniqueId)
		{
			var a = new Account { Index = m_Accounts.NextIndex++, UniqueId = uniqueId };
			Accounts.Add(a);
			return a;
		}

		public Dummy CreateDummy(string name)
		{
			var d = new Dummy { Index = m_Dummies.NextIndex++, Name = name };
			Dummies.Add(d);
			return d;
		}

		/// <summary>A nickname the client may keep: not empty, not its "no nickname" forms, not used by another account or a dummy.</summary>
		public bool NicknameFree(string nick, Account self)
		{
			nick = (nick ?? "").Trim();
			if (nick.Length == 0 || nick == "EXPOTATO" || nick[0] == '@')
				return false;
			Account other = ByNickname(nick);
			return (other == null || other == self) && !Dummies.Any(d => string.Equals(d.Name, nick, StringComparison.OrdinalIgnoreCase));
		}

		// Rankings: a board lists the accounts that have a record there, best first; rank = place + 1, 0 = unranked.
		public enum Board { Matchup, Arcade, Training, SportsMatchup, SportsArcade, Run, JumpRope, Rhino, Octo, Balance }

		public List<Account> Ranking(Board b)
		{
			IEnumerable<Account> q = Accounts.Where(a => a.HasNick);
			switch (b)
			{
			case Board.Matchup: return q.Where(a => a.Win + a.Lose + a.Draw > 0).OrderByDescending(a => a.MatchPoint).ThenByDescending(a => a.Win).ToList();
			case Board.Arcade: return q.Where(a => a.MaxStage > 0).OrderByDescending(a => a.MaxStage).ThenByDescending(a => a.HighScore).ToList();
			case Board.Training: return q.Where(a => a.TrainingMaxStage > 0).OrderByDescending(a => a.TrainingMaxStage).ThenByDescending(a => a.TrainingMaxScore).ToList();
			case Board.SportsMatchup: return q.Where(a => a.SportsWin + a.SportsLose + a.SportsDraw > 0).OrderByDescending(a => a.SportsPoint).ThenByDescending(a => a.SportsWin).ToList();
			case Board.SportsArcade: return q.Where(a => a.SportsMaxRound > 0).OrderByDescending(a => a.SportsMaxRound).ThenByDescending(a => a.Exp).ToList();
			case Board.Run: return q.Where(a => a.RunBestTime > 0).OrderBy(a => a.RunBestTime).ToList();
			case Board.JumpRope: return q.Where(a => a.JumpRopeBestCount > 0).OrderByDescending(a => a.JumpRopeBestCount).ToList();
			case Board.Rhino: return q.Where(a => a.RhinoBestDistance > 0).OrderByDescending(a => a.RhinoBestDistance).ToList();
			case Board.Octo: return q.Where(a => a.OctoBestCount > 0).OrderByDescending(a => a.OctoBestCount).ToList();
			default: return q.Where(a => a.BalanceBestTime > 0).OrderByDescending(a => a.BalanceBestTime).ToList();
			}
		}

		public int Rank(Board b, Account a) { return a == null ? 0 : Ranking(b).IndexOf(a) + 1; }

		/// <summary>Where a dummy with this many points would stand on a match-up board.</summary>
		public int DummyRank(Board b, Dummy d)
		{
			return 1 + Ranking(b).Count(a => (b == Board.Matchup ? a.MatchPoint : a.SportsPoint) > d.Point);
		}
	}
}
