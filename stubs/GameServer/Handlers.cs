// Stand-in for the game's server: one handler per request id that cNetworkClient sends, each answering with the reply its receive_ handler reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace GameServer
{
	public partial class Server
	{
		class Handler
		{
			public string Name;
			public Action<Session, BinaryReader> Run;
		}

		readonly Dictionary<uint, Handler> m_Handlers = new Dictionary<uint, Handler>();

		// MatchResult as sent in 1015/1096: Lose 1, Draw 2; Win, Perfect and Walkover count as wins (as send_ReqOlympicGameResult counts them).
		const int RESULT_LOSE = 1, RESULT_DRAW = 2;
		static readonly string[] DummyNames = { "Mochi", "Tofu", "Pudding", "Noodle", "Dumpling", "Biscuit", "Pickle", "Peanut", "Sprout", "Bubbles" };

		void On(uint id, string name, Action<Session, BinaryReader> run)
		{
			m_Handlers[id] = new Handler { Name = name, Run = run };
		}

		Settings Settings { get { return m_Store.Settings; } }

		void RegisterHandlers()
		{
			// connection
			On(200, "CheckConnection", (s, r) => Send(s, 201, null));
			On(100, "P2PReliable", (s, r) => { byte[] data = r.ReadBytes(r.ReadInt32()); Send(s.Peer, 101, w => WriteBlob(w, data)); });
			On(1066, "VersionCheck", (s, r) => Send(s, 1067, w => w.Write(Settings.ServerVersion)));
			On(1126, "ServerTime", (s, r) => { DateTime t = DateTime.Now; Send(s, 1127, w => WriteTime(w, t)); });
			On(1134, "OSInfo", (s, r) => r.ReadInt32());
			On(1137, "LanguageInfo", (s, r) => s.Language = ReadStr(r));
			On(1114, "ServerNotice", (s, r) => { s.Language = ReadStr(r); Send(s, 1115, w => WriteBlob(w, Encoding.UTF8.GetBytes(Settings.Notice ?? ""))); });
			On(1116, "ServerStatus", (s, r) =>
			{
				s.Language = ReadStr(r);
				if (!string.IsNullOrEmpty(Settings.Status))
					Send(s, 1117, w => WriteBlob(w, Encoding.UTF8.GetBytes(Settings.Status)));
			});
			On(1068, "ServerData", (s, r) => Send(s, 1069, w =>
			{
				foreach (List<int> list in new[] { Settings.HotItems, Settings.NewItems, Settings.Maps })
				{
					w.Write(list.Count);
					list.ForEach(w.Write);
				}
			}));
			On(1108, "EventList", (s, r) => Send(s, 1109, w => { w.Write(Settings.Events.Count); Settings.Events.ForEach(e => w.Write(e.Id)); }));
			On(1110, "EventParam", (s, r) =>
			{
				int id = r.ReadInt32();
				EventSetting e = Settings.Events.FirstOrDefault(x => x.Id == id);
				Send(s, 1111, w =>
				{
					w.Write(e == null ? 0 : id);
					if (e == null)
						return;
					if (id == 1)
					{
						w.Write(e.MatchupMedalPercent);
						w.Write(e.ArcadeMedalPercent);
						w.Write(e.TrainingMedalPercent);
						w.Write(e.ChallengeMedalPercent);
					}
					else if (id == 2)
						WriteChars(w, e.CashEventTerm);
					else if (id == 3)
						w.Write(e.DownloadFreeMedal);
				});
			});
			On(1138, "ChatFilter", (s, r) =>
			{
				if (Settings.ChatFilterVersion > r.ReadInt32())
					Send(s, 1139, w => { w.Write(Settings.ChatFilterVersion); WriteBlob(w, Encoding.UTF8.GetBytes(string.Join("\n", Settings.ChatFilter))); });
			});

			// account, nickname, play info, saves
			On(1112, "UserIndex", (s, r) =>
			{
				Account a = m_Store.ByIndex(r.BaseStream.Length >= 8 ? r.ReadInt64() : r.ReadInt32());
				if (s.Account == null)
					Bind(s, a);
				WithAccount(s, () => Send(s, 1113, w => w.Write(s.Account.Index)));
			});
			On(1104, "CheckUserNickname", (s, r) =>
			{
				string nick = ReadStr(r);
				if (s.Account == null)
					Bind(s, m_Store.ByNickname(nick));
				WithAccount(s, () => Send(s, 1105, w => { WriteChars(w, s.Account.Nickname ?? nick); WriteChars(w, s.Account.UniqueId); }));
			});
			On(1102, "CheckMatchupConnection", (s, r) =>
			{
				string nick = ReadStr(r).Trim();
				bool taken = m_Sessions.Any(o => o != s && o.Alive && o.InLobby && o.Account != null
					&& string.Equals(o.Account.Nickname, nick, StringComparison.OrdinalIgnoreCase));
				Send(s, 1103, w => w.Write(taken ? 1 : 0));
			});
			On(1003, "CreateAccount", (s, r) =>
			{
				string nick = ReadStr(r).Trim();
				Account a = BindUnique(s, ReadStr(r));
				int res = a == null ? 0 : m_Store.NicknameFree(nick, a) ? 1 : -1;
				if (res == 1)
					Rename(a, nick);
				Send(s, 1004, w => w.Write(res));
			});
			On(1038, "ChangeNickname", (s, r) =>
			{
				Account a = BindUnique(s, ReadStr(r));
				string nick = ReadStr(r).Trim();
				int res = a != null && m_Store.NicknameFree(nick, a) ? 1 : 0;
				if (res == 1)
					Rename(a, nick);
				Send(s, 1039, w => w.Write(res));
			});
			On(1042, "PlayInfo", (s, r) =>
			{
				string uid = ReadStr(r);
				var got = new Account { MaxStage = r.ReadInt32(), HighScore = r.ReadInt32(), TrainingMaxStage = r.ReadInt32(), TrainingMaxScore = r.ReadInt32() };
				got.Equip = Encoding.UTF8.GetString(r.ReadBytes(r.ReadInt32()));
				r.ReadInt32();	// big-head item
				got.Exp = r.ReadInt32();
				Account a = BindUnique(s, uid);
				if (a != null)
				{
					a.MaxStage = Math.Max(a.MaxStage, got.MaxStage);
					a.HighScore = Math.Max(a.HighScore, got.HighScore);
					a.TrainingMaxStage = Math.Max(a.TrainingMaxStage, got.TrainingMaxStage);
					a.TrainingMaxScore = Math.Max(a.TrainingMaxScore, got.TrainingMaxScore);
					a.Exp = Math.Max(a.Exp, got.Exp);
					a.Equip = got.Equip;
					m_Dirty = true;
				}
				a = a ?? got;
				Send(s, 1043, w =>
				{
					foreach (int v in new[] { a.Exp, a.Win, a.Lose, a.Draw, a.MaxStage, a.HighScore, a.TrainingMaxStage, a.TrainingMaxScore,
						m_Store.Rank(Store.Board.Training, a), m_Store.Rank(Store.Board.Matchup, a), m_Store.Rank(Store.Board.Arcade, a) })
						w.Write(v);
					WriteChars(w, a.Nickname);
				});
			});
			On(1082, "OlympicPlayInfo", (s, r) =>
			{
				Account a = BindUnique(s, ReadStr(r)) ?? new Account();
				int round = r.ReadInt32();
				float run = r.ReadSingle();
				int jump = r.ReadInt32(), rhino = r.ReadInt32(), octo = r.ReadInt32();
				float balance = r.ReadSingle();
				a.Country = r.ReadInt32();
				a.SportsMaxRound = Math.Max(a.SportsMaxRound, round);
				if (run > 0 && (a.RunBestTime <= 0 || run < a.RunBestTime))
					a.RunBestTime = run;
				a.JumpRopeBestCount = Math.Max(a.JumpRopeBestCount, jump);
				a.RhinoBestDistance = Math.Max(a.RhinoBestDistance, rhino);
				a.OctoBestCount = Math.Max(a.OctoBestCount, octo);
				a.BalanceBestTime = Math.Max(a.BalanceBestTime, balance);
				m_Dirty = true;
				Send(s, 1083, w =>
				{
					foreach (int v in new[] { a.SportsWin, a.SportsLose, a.SportsDraw, m_Store.Rank(Store.Board.SportsMatchup, a), a.SportsMaxRound, m_Store.Rank(Store.Board.SportsArcade, a) })
						w.Write(v);
					w.Write(a.RunBestTime);
					w.Write(m_Store.Rank(Store.Board.Run, a));
					w.Write(a.JumpRopeBestCount);
					w.Write(m_Store.Rank(Store.Board.JumpRope, a));
					w.Write(a.RhinoBestDistance);
					w.Write(m_Store.Rank(Store.Board.Rhino, a));
					w.Write(a.OctoBestCount);
					w.Write(m_Store.Rank(Store.Board.Octo, a));
					w.Write(a.BalanceBestTime);
					w.Write(m_Store.Rank(Store.Board.Balance, a));
				});
			});
			On(1044, "SaveData", (s, r) => SaveBlob(s, r, true));
			On(1133, "AutoSave", (s, r) => SaveBlob(s, r, false));
			On(1047, "LoadData", (s, r) =>
			{
				Account a = m_Store.ByUniqueId(ReadStr(r));
				byte[] blob = a == null ? null : m_Store.ReadSave(a);
				if (blob == null)
					Send(s, 1049, null);
				else
					Send(s, 1048, w => WriteBlob(w, blob));
			});
			On(1050, "ResetData", (s, r) =>
			{
				Account a = BindUnique(s, ReadStr(r));
				if (a == null)
				{
					Send(s, 1052, null);
					return;
				}
				// Records go back to a new player's; nickname, index, friends and the paid cash-point balance stay.
				a.Exp = a.MaxStage = a.HighScore = a.TrainingMaxStage = a.TrainingMaxScore = a.Win = a.Lose = a.Draw = a.MatchPoint = 0;
				a.SportsWin = a.SportsLose = a.SportsDraw = a.SportsPoint = a.SportsMaxRound = a.JumpRopeBestCount = a.RhinoBestDistance = a.OctoBestCount = 0;
				a.RunBestTime = -1f;
				a.BalanceBestTime = 0f;
				a.Equip = "";
				m_Store.DeleteSave(a);
				m_Dirty = true;
				Send(s, 1051, null);
			});

			// hub link
			On(1098, "CheckHubID", (s, r) =>
			{
				Account a = m_Store.ByUniqueId(ReadStr(r));
				Send(s, 1099, w => { w.Write(a == null ? 0 : 1); WriteChars(w, a == null ? "" : a.Nickname); });
			});
			On(1100, "CheckHubLinkStatus", (s, r) =>
			{
				Account a = m_Store.ByNickname(ReadStr(r));
				Send(s, 1101, w => w.Write(a != null && a.HubLinked ? 1 : 0));
			});
			On(1106, "LinkHub", (s, r) =>
			{
				string nick = ReadStr(r).Trim();
				string hub = ReadStr(r);
				Account a = s.Account ?? m_Store.ByNickname(nick);
				Account owner = m_Store.ByUniqueId(hub);
				int res = 0;
				if (hub.Length > 0 && hub[0] != '#' && (owner == null || owner == a))
				{
					if (a == null)
					{
						a = m_Store.Create(hub);
						if (m_Store.NicknameFree(nick, a))
							a.Nickname = nick;
					}
					a.UniqueId = hub;
					Bind(s, a);
					m_Dirty = true;
					res = 1;
				}
				Send(s, 1107, w => w.Write(res));
			});

			// rankings (25 rows) and player details
			On(1019, "ArcadeRanking", (s, r) =>
			{
				Account a = BindUnique(s, ReadStr(r));
				int stage = r.ReadInt32(), score = r.ReadInt32();
				if (a != null)
				{
					a.MaxStage = Math.Max(a.MaxStage, stage);
					a.HighScore = Math.Max(a.HighScore, score);
					m_Dirty = true;
				}
				SendRanking(s, 1020, Store.Board.Arcade, a, (w, x) => { w.Write(x == null ? 0 : x.MaxStage); w.Write(x == null ? 0 : x.HighScore); });
			});
			On(1057, "TrainingRanking", (s, r) =>
			{
				Account a = BindUnique(s, ReadStr(r));
				int stage = r.ReadInt32(), score = r.ReadInt32();
				if (a != null)
				{
					a.TrainingMaxStage = Math.Max(a.TrainingMaxStage, stage);
					a.TrainingMaxScore = Math.Max(a.TrainingMaxScore, score);
					m_Dirty = true;
				}
				SendRanking(s, 1058, Store.Board.Training, a, (w, x) => { w.Write(x == null ? 0 : x.TrainingMaxStage); w.Write(x == null ? 0 : x.TrainingMaxScore); });
			});
			On(1021, "MatchupRanking", (s, r) => SendRanking(s, 1022, Store.Board.Matchup, BindUnique(s, ReadStr(r)),
				(w, x) => { w.Write(x == null ? 0 : x.Win); w.Write(x == null ? 0 : x.MatchPoint); }));
			On(1080, "OlympicMatchupRanking", (s, r) => SendRanking(s, 1081, Store.Board.SportsMatchup, BindUnique(s, ReadStr(r)),
				(w, x) => { w.Write(x == null ? 0 : x.SportsWin); w.Write(x == null ? 0 : x.SportsPoint); }));
			On(1078, "OlympicArcadeRanking", (s, r) => SendRanking(s, 1079, Store.Board.SportsArcade, BindUnique(s, ReadStr(r)),
				(w, x) => { w.Write(x == null ? 0 : x.SportsMaxRound); w.Write(x == null ? 0 : x.Exp); }));
			On(1084, "Olympic100mRanking", (s, r) => SendRanking(s, 1085, Store.Board.Run, BindUnique(s, ReadStr(r)), (w, x) => w.Write(x == null ? 0f : x.RunBestTime)));
			On(1086, "OlympicJumpRopeRanking", (s, r) => SendRanking(s, 1087, Store.Board.JumpRope, BindUnique(s, ReadStr(r)), (w, x) => w.Write(x == null ? 0 : x.JumpRopeBestCount)));
			On(1088, "OlympicRhinoRanking", (s, r) => SendRanking(s, 1089, Store.Board.Rhino, BindUnique(s, ReadStr(r)), (w, x) => w.Write(x == null ? 0 : x.RhinoBestDistance)));
			On(1090, "OlympicOctoRanking", (s, r) => SendRanking(s, 1091, Store.Board.Octo, BindUnique(s, ReadStr(r)), (w, x) => w.Write(x == null ? 0 : x.OctoBestCount)));
			On(1092, "OlympicBalanceRanking", (s, r) => SendRanking(s, 1093, Store.Board.Balance, BindUnique(s, ReadStr(r)), (w, x) => w.Write(x == null ? 0f : x.BalanceBestTime)));
			// 1060/1095: the fields in the order the client passes them on to its info window.
			On(1059, "PlayerInfo", (s, r) =>
			{
				string name = ReadStr(r);
				Account a = m_Store.ByNickname(name) ?? new Account();
				Send(s, 1060, w =>
				{
					foreach (int v in new[] { a.MatchPoint, a.Win, a.Lose, a.Draw, a.MaxStage, a.HighScore, a.TrainingMaxStage, a.TrainingMaxScore,
						m_Store.Rank(Store.Board.Training, a), m_Store.Rank(Store.Board.Matchup, a), m_Store.Rank(Store.Board.Arcade, a) })
						w.Write(v);
					WriteChars(w, a.Nickname ?? name);
					WriteBlob(w, Encoding.UTF8.GetBytes(a.Equip));
					w.Write(0);	// not a package
					w.Write(a.Country);
					w.Write(StatusOf(a));
				});
			});
			On(1094, "OlympicPlayerInfo", (s, r) =>
			{
				string name = ReadStr(r);
				Account a = m_Store.ByNickname(name) ?? new Account();
				Send(s, 1095, w =>
				{
					foreach (int v in new[] { a.SportsPoint, a.SportsWin, a.SportsLose, a.SportsDraw, m_Store.Rank(Store.Board.SportsMatchup, a),
						a.SportsMaxRound, m_Store.Rank(Store.Board.SportsArcade, a) })
						w.Write(v);
					w.Write(a.RunBestTime);
					w.Write(m_Store.Rank(Store.Board.Run, a));
					w.Write(a.JumpRopeBestCount);
					w.Write(m_Store.Rank(Store.Board.JumpRope, a));
					w.Write(a.RhinoBestDistance);
					w.Write(m_Store.Rank(Store.Board.Rhino, a));
					w.Write(a.OctoBestCount);
					w.Write(m_Store.Rank(Store.Board.Octo, a));
					w.Write(a.BalanceBestTime);
					w.Write(m_Store.Rank(Store.Board.Balance, a));
					WriteChars(w, a.Nickname ?? name);
					WriteBlob(w, Encoding.UTF8.GetBytes(a.Equip));
					w.Write(0);
					w.Write(a.Country);
					w.Write(StatusOf(a));
				});
			});

			// match-up
			On(1077, "MatchupConnectType", (s, r) => s.Mode = r.ReadInt32());
			On(1001, "MatchUp", (s, r) =>
			{
				Account a = BindUnique(s, ReadStr(r));
				int country = r.ReadInt32(), version = r.ReadInt32();
				int win = Settings.ServerVersion > version ? -2
					: a == null ? 0
					: m_Sessions.Any(o => o != s && o.Alive && o.InLobby && o.Account == a) ? -4
					: !a.HasNick ? -1 : 1;
				if (a != null)
				{
					a.Country = country;
					m_Dirty = true;
				}
				Send(s, 1002, w =>
				{
					w.Write(win);
					WriteChars(w, win == 1 ? a.Nickname : "");
					w.Write(a == null ? 0 : a.Exp);
					w.Write(win == 1 ? m_Store.Rank(MatchBoard(s), a) : 0);
				});
				if (win != 1)
					return;
				s.InLobby = true;
				SendFriendList(s);
				NotifyStatus(a);
				foreach (GiftSetting g in Settings.Gifts.Where(g => !a.GiftsGiven.Contains(g.Id)))
				{
					a.GiftsGiven.Add(g.Id);
					if (g.Medals > 0)
						Send(s, 1070, w => w.Write(g.Medals));
					if (g.Baby >= 0)
						Send(s, 1076, w => w.Write(g.Baby));
				}
			});
			On(1062, "ServerPingResult", (s, r) => r.ReadInt32());
			On(1005, "QuickMatch", (s, r) =>
			{
				ReadAddresses(s, r);
				r.ReadInt32();	// Internal or World: any waiting client of the same mode is a match
				LeaveMatch(s, false);
				s.Queued = true;
				s.QueuedAt = DateTime.UtcNow;
			});
			On(1017, "CancelQuickMatch", (s, r) => LeaveMatch(s, true));
			On(1007, "PingTestResult", (s, r) =>
			{
				r.ReadInt32();
				if (s.Pair != null && s.Pair.Host == s)
					s.Pair.HostPinged = true;
				else if (s.Pair != null)
					s.Pair.GuestPinged = true;
			});
			On(1009, "ServerInitialized", (s, r) =>
			{
				if (s.Pair != null && s.Pair.Host == s && s.Pair.Phase == 1)
				{
					s.Pair.Phase = 2;
					Send(s.Pair.Guest, 1011, null);
				}
			});
			On(1010, "ServerInitializedFail", (s, r) => FailPair(s));
			On(1012, "JoinedServer", (s, r) =>
			{
				if (s.Pair != null && s.Pair.Guest == s)
					s.Pair.Phase = 3;
			});
			On(1013, "JoinedServerFail", (s, r) => FailPair(s));
			On(1014, "GameStart", (s, r) => { });
			On(1035, "GameOver", (s, r) => LeaveMatch(s, false));
			On(1015, "GameResult", (s, r) =>
			{
				int result = r.ReadInt32(), point = r.ReadInt32();
				WithAccount(s, () =>
				{
					Account a = s.Account;
					Count(result, ref a.Win, ref a.Lose, ref a.Draw);
					a.MatchPoint += point;
					a.Exp += point;
					m_Dirty = true;
					Send(s, 1016, w => { w.Write(a.Exp); w.Write(m_Store.Rank(Store.Board.Matchup, a)); });
					AskAutoSave(s);
				});
			});
			On(1096, "OlympicGameResult", (s, r) =>
			{
				int result = r.ReadInt32(), point = r.ReadInt32();
				WithAccount(s, () =>
				{
					Account a = s.Account;
					Count(result, ref a.SportsWin, ref a.SportsLose, ref a.SportsDraw);
					a.SportsPoint += point;
					a.Exp += point;
					m_Dirty = true;
					Send(s, 1097, w => { w.Write(a.Exp); w.Write(m_Store.Rank(Store.Board.SportsMatchup, a)); });
					AskAutoSave(s);
				});
			});
			On(1055, "OpponentRank", (s, r) => Send(s, 1056, w => w.Write(s.Dummy != null ? m_Store.DummyRank(MatchBoard(s), s.Dummy)
				: m_Store.Rank(MatchBoard(s), s.Peer != null ? s.Peer.Account : s.LastOpponent))));
			On(1075, "DummyEquipInfo", (s, r) =>
			{
				int index = r.ReadInt32();
				string equip = Encoding.UTF8.GetString(r.ReadBytes(r.ReadInt32()));
				if (s.DummyPending == null || s.DummyPending.Index != index)
					return;
				s.DummyPending.Equip = equip;
				m_Dirty = true;
				SendDummy(s, s.DummyPending);
			});
			On(1072, "DummyResult", (s, r) =>
			{
				int index = r.ReadInt32();
				Dummy d = m_Store.Dummies.FirstOrDefault(x => x.Index == index);
				int result = r.ReadInt32(), point = r.ReadInt32();
				if (d != null)
				{
					// the client's code: 0 it won, 1 the dummy won, 2 a draw
					if (result == 0) d.Lose++; else if (result == 1) d.Win++; else d.Draw++;
					d.Point += point;
					d.Exp += point;
					m_Dirty = true;
				}
				Send(s, 1073, w =>
				{
					w.Write(m_Random.Next(100) < Settings.DummyRematchPercent ? 1 : 0);
					w.Write(d == null ? 0 : m_Store.DummyRank(MatchBoard(s), d));
				});
			});

			// friends and rivals
			On(1025, "AddFriend", (s, r) =>
			{
				Account me = s.Account, f = m_Store.ByNickname(ReadStr(r));
				int reason = f == null || me == null ? 0 : f == me ? 2 : me.Friends.Contains(f.Index) ? 1 : -1;
				if (reason >= 0)
				{
					Send(s, 1027, w => w.Write(reason));
					return;
				}
				me.Friends.Add(f.Index);
				m_Dirty = true;
				Send(s, 1026, null);
				SendFriendList(s);
			});
			On(1028, "DeleteFriend", (s, r) =>
			{
				Account f = m_Store.ByNickname(ReadStr(r));
				if (s.Account != null && f != null && s.Account.Friends.Remove(f.Index))
					m_Dirty = true;
				Send(s, 1029, null);
				SendFriendList(s);
			});
			On(1030, "RivalMatch", (s, r) =>
			{
				Account f = m_Store.ByNickname(ReadStr(r));
				ReadAddresses(s, r);
				Session t = m_Sessions.FirstOrDefault(o => o != s && o.Alive && o.InLobby && f != null && o.Account == f
					&& o.Pair == null && o.Dummy == null && o.DummyPending == null && !o.Queued && o.RivalFrom == null);
				if (t == null || s.Account == null)
				{
					Send(s, 1053, null);
					return;
				}
				s.RivalTo = t;
				t.RivalFrom = s;
				Send(t, 1031, w => WriteChars(w, s.Account.Nickname));
			});
			On(1032, "AcceptRivalMatch", (s, r) =>
			{
				ReadAddresses(s, r);
				Session from = s.RivalFrom;
				s.RivalFrom = null;
				if (from == null || !from.Alive || from.RivalTo != s)
				{
					Send(s, 1063, null);
					return;
				}
				from.RivalTo = null;
				LeaveMatch(from, true);
				LeaveMatch(s, true);
				MakePair(from, s);
			});
			On(1033, "RejectRivalMatch", (s, r) =>
			{
				Session from = s.RivalFrom;
				s.RivalFrom = null;
				if (from != null && from.RivalTo == s)
				{
					from.RivalTo = null;
					Send(from, 1034, null);
				}
			});
			On(1036, "CancelRivalMatch", (s, r) =>
			{
				Session to = s.RivalTo;
				s.RivalTo = null;
				if (to != null && to.RivalFrom == s)
				{
					to.RivalFrom = null;
					Send(to, 1037, null);
				}
			});

			// chat: to both sides of the room
			On(1135, "Chat", (s, r) =>
			{
				int type = r.ReadInt32(), left = r.ReadInt32();
				byte[] text = type == 4 ? r.ReadBytes(r.ReadInt32()) : Encoding.UTF8.GetBytes(ChatPreset(s, type));
				foreach (Session t in new[] { s, s.Peer })
					Send(t, 1136, w => { w.Write(left); WriteBlob(w, text); });
			});

			// cash points: checksum (UserIndex + value + rnd) * UserIndex % rnd, in long arithmetic as the client computes it
			On(1118, "CashPointState", (s, r) => WithAccount(s, () =>
			{
				Account a = s.Account;
				s.CashRnd = m_Random.Next(1000, 1000000);
				Send(s, 1119, w => { w.Write(a.CashPoint); w.Write((int)s.CashRnd); w.Write((a.Index + a.CashPoint + s.CashRnd) * a.Index % s.CashRnd); });
			}));
			On(1120, "CashPointUse", (s, r) =>
			{
				int item = r.ReadInt32();
				string name = ReadStr(r);
				int price = r.ReadInt32();
				long check = r.ReadInt64();
				Account a = s.Account;
				int res = a == null || price < 0 || check != (a.Index + price + s.CashRnd) * a.Index % s.CashRnd ? -1 : a.CashPoint < price ? -3 : 1;
				if (res == 1)
				{
					a.CashPoint -= price;
					m_Dirty = true;
				}
				m_Store.AppendLog("cashpoints.log", "use user " + (a == null ? 0 : a.Index) + " item " + item + " " + name + " price " + price + " result " + res + " balance " + (a == null ? 0 : a.CashPoint));
				DateTime t = DateTime.Now;
				Send(s, 1121, w => { WriteTime(w, t); w.Write(a == null ? 0 : a.CashPoint); w.Write(res); });
			});
			On(1122, "CashPointCharge", (s, r) =>
			{
				float price = r.ReadSingle();
				int type = r.ReadInt32(), point = r.ReadInt32();
				long check = r.ReadInt64();
				int reqType = r.ReadInt32();
				Account a = s.Account;
				int res = a == null ? -1 : point < 0 || check != (a.Index + unchecked(point * 2) + s.CashRnd) * a.Index % s.CashRnd ? -2 : 1;
				if (res == 1 && type == 2)	// a cash-point charge; medal charges (1) and babies (the baby index, 0 points) leave the balance
				{
					a.CashPoint += point;
					m_Dirty = true;
				}
				m_Store.AppendLog("cashpoints.log", "charge user " + (a == null ? 0 : a.Index) + " price " + price + " type " + type + " points " + point
					+ (reqType == 2 ? " (pending one)" : "") + " result " + res + " balance " + (a == null ? 0 : a.CashPoint));
				Send(s, 1123, w => { w.Write(a == null ? 0 : a.CashPoint); w.Write(res); });
			});
			On(1124, "CashpointProcessStart", (s, r) => Send(s, 1125, w => w.Write(s.Account == null ? 0 : 1)));
			On(1140, "CashpointMissionCheck", (s, r) => WithAccount(s, () => Send(s, 1141, w => { w.Write(0); w.Write(s.Account.CashPoint); })));
			On(1064, "ReceiptLog", (s, r) =>
			{
				var f = new List<string>();
				for (int i = 0; i < 5; i++)
					f.Add(ReadStr(r));
				f.Add("price " + r.ReadSingle() + " quantity " + r.ReadInt32());
				for (int i = 0; i < 7; i++)
					f.Add(ReadStr(r));
				m_Store.AppendLog("receipts.log", "user " + (s.Account == null ? 0 : s.Account.Index) + " | " + string.Join(" | ", f));
			});

			// roulette, once in RouletteHours
			On(1128, "RouletteList", (s, r) =>
			{
				Account a = m_Store.ByIndex(r.BaseStream.Length >= 8 ? r.ReadInt64() : r.ReadInt32());
				Bind(s, a);
				List<RouletteSlot> slots = Settings.Roulette;
				TimeSpan since = DateTime.UtcNow - (a == null ? DateTime.MinValue : a.LastRoulette);
				int res = a == null || slots.Count < 4 ? 0 : since.TotalHours < Settings.RouletteHours ? -1 : m_Random.Next(1, 5);
				s.RouletteSlot = Math.Max(res, 0);
				Send(s, 1129, w =>
				{
					for (int i = 0; i < 4; i++)
					{
						w.Write(i < slots.Count ? slots[i].Type : 0);
						w.Write(i < slots.Count ? slots[i].Value : 0);
					}
					w.Write(res);
					if (res == -1)
						w.Write((long)since.TotalSeconds);
				});
			});
			On(1130, "RouletteReward", (s, r) =>
			{
				bool ok = s.RouletteSlot > 0 && s.Account != null;
				if (ok)
				{
					s.Account.LastRoulette = DateTime.UtcNow;
					m_Dirty = true;
				}
				s.RouletteSlot = 0;
				Send(s, 1131, w => w.Write(ok ? 1 : 0));
			});
		}

		// ---- helpers ----

		static void WriteTime(BinaryWriter w, DateTime t)
		{
			foreach (int v in new[] { t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second })
				w.Write(v);
		}

		static void Count(int result, ref int win, ref int lose, ref int draw)
		{
			if (result == RESULT_LOSE) lose++;
			else if (result == RESULT_DRAW) draw++;
			else win++;
		}

		static void ReadAddresses(Session s, BinaryReader r)
		{
			s.ExtIp = ReadStr(r);
			s.ExtPort = r.ReadUInt16();
			s.IntIp = ReadStr(r);
			s.IntPort = r.ReadUInt16();
		}

		static Store.Board MatchBoard(Session s) { return s.Mode == 1 ? Store.Board.SportsMatchup : Store.Board.Matchup; }

		/// <summary>The connection's account from a request that names the client's UniqueIdentifier (made if new).</summary>
		Account BindUnique(Session s, string uniqueId)
		{
			if (string.IsNullOrEmpty(uniqueId))
				return s.Account;
			Account a = m_Store.ByUniqueId(uniqueId);
			if (a == null)
			{
				a = m_Store.Create(uniqueId);
				m_Dirty = true;
			}
			Bind(s, a);
			return a;
		}

		void Bind(Session s, Account a)
		{
			if (a == null)
				return;
			s.Account = a;
			KeyValuePair<DateTime, Action>[] waiting = s.Deferred.ToArray();
			s.Deferred.Clear();
			foreach (KeyValuePair<DateTime, Action> p in waiting)
				p.Value();
		}

		/// <summary>
		/// Runs now if the connection's account is known, else once a later request names it (the client sends 1112 or 1104
		/// before the request that carries its UniqueIdentifier); Tick gives it a new account after 3 s without one.
		/// </summary>
		void WithAccount(Session s, Action act)
		{
			if (s.Account != null)
				act();
			else
				s.Deferred.Add(new KeyValuePair<DateTime, Action>(DateTime.UtcNow, act));
		}

		void Rename(Account a, string nick)
		{
			string old = a.Nickname;
			a.Nickname = nick;
			m_Dirty = true;
			if (string.IsNullOrEmpty(old) || old == nick)
				return;
			foreach (Session t in m_Sessions.Where(t => t.Alive && t.Account != null && t.Account.Friends.Contains(a.Index)))
				Send(t, 1040, w => { WriteChars(w, old); WriteChars(w, nick); });
		}

		void SaveBlob(Session s, BinaryReader r, bool reply)
		{
			Account a = BindUnique(s, ReadStr(r));
			byte[] blob = r.ReadBytes(r.ReadInt32());
			if (a != null)
				m_Store.WriteSave(a, blob);
			if (reply)
				Send(s, a != null ? 1045u : 1046u, null);
		}

		void AskAutoSave(Session s)
		{
			if (s.Account.HubLinked)
				Send(s, 1132, null);
		}

		/// <summary>25 rows: the top 20, then the asker's own place and the 4 after it; rows without a player have rank -1 (not drawn).</summary>
		void SendRanking(Session s, uint id, Store.Board board, Account me, Action<BinaryWriter, Account> fields)
		{
			List<Account> list = m_Store.Ranking(board);
			int mine = me == null ? -1 : list.IndexOf(me);
			Send(s, id, w =>
			{
				for (int i = 0; i < 25; i++)
				{
					int at = i < 20 ? i : mine < 0 ? -1 : mine + i - 20;
					Account a = at >= 0 && at < list.Count ? list[at] : null;
					w.Write(a == null ? -1 : at + 1);
					WriteChars(w, a == null ? "" : a.Nickname);
					fields(w, a);
					w.Write(a == null ? 0 : a.Country);
				}
			});
		}

		string ChatPreset(Session s, int type)
		{
			List<string> texts;
			if (!Settings.ChatPresets.TryGetValue(s.Language ?? "", out texts) && !Settings.ChatPresets.TryGetValue("en", out texts))
				texts = Settings.ChatPresets.Values.FirstOrDefault() ?? new List<string>();
			return type >= 1 && type <= texts.Count ? texts[type - 1] : "";
		}

		/// <summary>Friend status: 0 offline, 1 in the match-up lobby, 2 in a room or a game.</summary>
		int StatusOf(Account a)
		{
			List<Session> on = m_Sessions.Where(t => t.Alive && t.InLobby && t.Account == a).ToList();
			return on.Count == 0 ? 0 : on.Any(t => t.Pair != null || t.Dummy != null) ? 2 : 1;
		}

		void SendFriendList(Session s)
		{
			if (s.Account == null)
				return;
			List<Account> friends = s.Account.Friends.Select(m_Store.ByIndex).Where(f => f != null && f.HasNick).ToList();
			Send(s, 1023, w =>
			{
				w.Write(friends.Count);
				foreach (Account f in friends)
				{
					WriteChars(w, f.Nickname);
					w.Write(f.Exp);
					w.Write(f.Country);
				}
			});
			foreach (Account f in friends.Where(f => StatusOf(f) != 0))
				SendFriendStatus(s, f);
		}

		void SendFriendStatus(Session s, Account f)
		{
			Send(s, 1024, w => { WriteChars(w, f.Nickname); w.Write(StatusOf(f)); w.Write(f.Exp); w.Write(f.Country); });
		}

		void NotifyStatus(Account a)
		{
			if (a == null || !a.HasNick)
				return;
			foreach (Session t in m_Sessions.Where(t => t.Alive && t.InLobby && t.Account != null && t.Account.Friends.Contains(a.Index)))
				SendFriendStatus(t, a);
		}

		/// <summary>Two clients found each other: each gets the other's addresses (1041) and a ping test (1006); Tick then picks the host.</summary>
		void MakePair(Session host, Session guest)
		{
			var p = new Pair { Host = host, Guest = guest };
			host.Pair = guest.Pair = p;
			host.Queued = guest.Queued = false;
			host.LastOpponent = guest.Account;
			guest.LastOpponent = host.Account;
			SendOpponent(host, guest);
			SendOpponent(guest, host);
			Send(host, 1006, null);
			Send(guest, 1006, null);
			NotifyStatus(host.Account);
			NotifyStatus(guest.Account);
		}

		void SendOpponent(Session to, Session o)
		{
			Send(to, 1041, w =>
			{
				WriteChars(w, ValidIp(o.ExtIp));
				w.Write(o.ExtPort != 0 ? o.ExtPort : o.IntPort);
				WriteChars(w, ValidIp(o.IntIp));
				w.Write(o.IntPort);
			});
		}

		static string ValidIp(string ip)
		{
			IPAddress parsed;
			return IPAddress.TryParse(ip, out parsed) ? ip : "127.0.0.1";
		}

		/// <summary>Leaves any pairing, queue or dummy; the peer of a pairing hears 1054 when tellPeer.</summary>
		void LeaveMatch(Session s, bool tellPeer)
		{
			Session peer = s.Peer;
			if (s.Pair != null)
			{
				s.Pair = null;
				if (peer != null)
					peer.Pair = null;
				if (tellPeer)
					Send(peer, 1054, null);
			}
			s.Queued = false;
			s.Dummy = s.DummyPending = null;
			NotifyStatus(s.Account);
			if (peer != null)
				NotifyStatus(peer.Account);
		}

		void FailPair(Session s)
		{
			if (s.Pair == null)
				return;
			LeaveMatch(s, true);
			Send(s, 1054, null);
		}

		void StartDummy(Session s)
		{
			s.Queued = false;
			if (!Settings.Dummies)
			{
				Send(s, 1018, null);
				return;
			}
			List<Dummy> ready = m_Store.Dummies.Where(d => d.Equip.Length > 0).ToList();
			if (ready.Count >= 6 && m_Random.Next(3) > 0)
			{
				SendDummy(s, ready[m_Random.Next(ready.Count)]);
				return;
			}
			string name;
			do
				name = DummyNames[m_Random.Next(DummyNames.Length)] + m_Random.Next(10, 100);
			while (!m_Store.NicknameFree(name, null));
			Dummy n = m_Store.CreateDummy(name);
			Account a = s.Account;
			n.Country = a == null ? 0 : a.Country;
			n.Exp = Math.Max(0, (a == null ? 0 : a.Exp) + m_Random.Next(-300, 301));
			n.Win = m_Random.Next(40);
			n.Lose = m_Random.Next(40);
			n.Draw = m_Random.Next(8);
			n.Point = n.Win * 50 + n.Draw * 20 + n.Lose * 10;
			m_Dirty = true;
			// The client's own cDummyManager picks the dummy's baby and parts (1074 -> 1075).
			s.DummyPending = n;
			s.DummyAskedAt = DateTime.UtcNow;
			Send(s, 1074, w => w.Write(n.Index));
		}

		void SendDummy(Session s, Dummy d)
		{
			s.DummyPending = null;
			s.Dummy = d;
			Account a = s.Account;
			int difficulty = Math.Clamp(10 + (a == null ? 0 : a.Win - a.Lose) / 2 + m_Random.Next(-3, 4), 1, 47);
			Send(s, 1071, w =>
			{
				w.Write(d.Index);
				WriteChars(w, d.Name);
				w.Write(d.Exp);
				w.Write(m_Store.DummyRank(MatchBoard(s), d));
				w.Write(d.Country);
				w.Write(d.Win);
				w.Write(d.Lose);
				w.Write(d.Draw);
				WriteBlob(w, Encoding.UTF8.GetBytes(d.Equip));
				w.Write(difficulty);
			});
			NotifyStatus(a);
		}

		void Tick()
		{
			DateTime now = DateTime.UtcNow;
			foreach (Session s in m_Sessions.ToArray())
			{
				if (s.Account == null && s.Deferred.Count > 0 && (now - s.Deferred[0].Key).TotalSeconds > 3)
				{
					Bind(s, m_Store.Create("#" + Guid.NewGuid().ToString("N")));
					m_Dirty = true;
				}
				if (s.DummyPending != null && (now - s.DummyAskedAt).TotalSeconds > 3)
				{
					s.DummyPending.Equip = m_Random.Next(6) + "\n-1\n0\n";	// a baby without parts
					SendDummy(s, s.DummyPending);
				}
			}
			List<Session> queue = m_Sessions.Where(t => t.Queued && t.Alive).OrderBy(t => t.QueuedAt).ToList();
			foreach (Session s in queue)
			{
				if (!s.Queued)
					continue;
				Session other = queue.FirstOrDefault(t => t != s && t.Queued && t.Mode == s.Mode && (t.Account == null || t.Account != s.Account));
				if (other != null)
					MakePair(s, other);
				else if ((now - s.QueuedAt).TotalSeconds >= Settings.DummyWaitSeconds)
					StartDummy(s);
			}
			foreach (Pair p in m_Sessions.Select(t => t.Pair).Where(p => p != null).Distinct().ToList())
			{
				double age = (now - p.Since).TotalSeconds;
				if (p.Phase == 0 && ((p.HostPinged && p.GuestPinged) || age > 6))
				{
					p.Phase = 1;
					Send(p.Host, 1008, null);
				}
				else if ((p.Phase == 1 || p.Phase == 2) && age > 20)
					FailPair(p.Host);
			}
		}

		void Disconnected(Session s)
		{
			s.Alive = false;
			s.InLobby = false;
			s.Deferred.Clear();
			LeaveMatch(s, true);
			if (s.RivalTo != null && s.RivalTo.RivalFrom == s)
			{
				s.RivalTo.RivalFrom = null;
				Send(s.RivalTo, 1037, null);
			}
			if (s.RivalFrom != null && s.RivalFrom.RivalTo == s)
			{
				s.RivalFrom.RivalTo = null;
				Send(s.RivalFrom, 1034, null);
			}
		}
	}
}
