/*
 * Keeps a table of missions, finds which uncleared ones the player's saved statistics now meet,
 * grants their rewards and shows a completion window for each. CheckMissionComplete compares
 * counters from cClientInfo with each mission's Condition, records the cleared indices there,
 * saves, notifies the network client and replaces the queue of newly cleared missions. Repeated
 * calls to processMissionComplete drain that queue one window at a time: each call either closes a
 * finished completion window or opens one for the next queued mission. A mission's index in
 * m_Mission is the id used in the cleared list, the statistics call and the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class cMissionManager : MonoBehaviour
{
	private static cMissionManager	s_Instance = null;
	
	public static cMissionManager instance
	{
		get
		{
			if(null == s_Instance)
			{
				s_Instance = FindObjectOfType(typeof(cMissionManager)) as cMissionManager;
			}
			if(null == s_Instance)
			{
				GameObject obj = new GameObject("cMissionManager");
				s_Instance = obj.AddComponent(typeof (cMissionManager)) as cMissionManager;
			}
			
			return s_Instance;
		}
	}

	/// <summary>
	/// Selects which client statistic CheckMissionComplete compares with a mission's Condition.
	/// </summary>
	public enum missionType_e
	{
		matchup,matchupwin,perfectwin, attack, dodge, training_clear, arcade_clear, level, rivals, time
		, baby, completion, unlock_training, pass_training, perfect_training, matchup_olympic, arcade_clear_olympic
		, run_goal_count, run_distance_sum, run_high_score, jumprope_count_sum, jumprope_perfect, jumprope_high_score
		, rhino_distance_sum, rhino_perfect, rhino_high_score, octo_count_sum, octo_perfect, octo_high_score
		, balance_win_count, balance_perfect, balance_high_score
	};

	[System.Serializable]
	public class Mission
	{
		/// <summary>
		/// Positive values are currency given through GotCon; -1, -2 and -3 unlock dash, dash
		/// attack and taunt; any other value grants nothing, but the mission is still recorded as
		/// cleared.
		/// </summary>
		public int				Reward;
		public missionType_e	Type;
		/// <summary>
		/// Threshold for the statistic chosen by Type; most types pass when the statistic reaches
		/// it, while the time and run_high_score types pass at or below it.
		/// </summary>
		public int				Condition;
	}
	public Mission[]	m_Mission;

	public int[] m_MissionCommonOrder;
	public int[] m_MissionSlappingOrder;
	public int[] m_MissionSportsOrder;

	/// <summary>
	/// Indices cleared by the latest CheckMissionComplete call that are still waiting for their
	/// window; processMissionComplete takes them from the front.
	/// </summary>
	public List<int> m_NewClearMission;

	public void processMissionComplete()
	{
		// Nothing new opens while any window is up; a mission window with Result 1 is destroyed,
		// so the next call can open the following one.
		if(cWindowManager.instance.WindowOn)
		{
			if("MISSION_COMPLETE" == cWindowManager.instance.Name && cWindowManager.instance.Result == 1)
			{
				cWindowManager.instance.DestroyCurWindow();
			}
			return;
		}

		if(0 < m_NewClearMission.Count)
		{
			cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
			// Opens a 310 by 160 window for the first queued mission and removes it from the
			// queue, keeping the clear order.
			cWindowManager.instance.CreateMissionCompleteWindow("MISSION_COMPLETE", new Rect(Screen.width*0.5f, Screen.height*0.5f, 310f, 160f), m_NewClearMission[0]);
			m_NewClearMission.RemoveAt(0);
		}
	}

	public List<int> CheckMissionComplete()
	{
		List<int> missionList = new List<int>();
		for(int i=0;i<m_Mission.Length;i++)
		{
			// ClearMission holds indices into m_Mission, so a cleared mission is never checked or
			// rewarded again.
			if(cClientInfo.instance.ClearMission.Contains(i))
			{
				continue;
			}

			switch(m_Mission[i].Type)
			{
			case cMissionManager.missionType_e.matchup:
				int matchupCount = cClientInfo.instance.WinCount
					             + cClientInfo.instance.LoseCount
					             + cClientInfo.instance.DrawCount;
				if(matchupCount >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.matchupwin:
				if(cClientInfo.instance.WinCount >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.perfectwin:
				if(cClientInfo.instance.PerfectCount >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.attack:
				if(cClientInfo.instance.AttackCount >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.dodge:
				if(cClientInfo.instance.AvoidCount >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.training_clear:
				if(cClientInfo.instance.TrainingMaxStage >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.arcade_clear:
				if(cClientInfo.instance.MaxStage >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.level:
				if(cClientInfo.instance.Level >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.rivals:
				if(cClientInfo.instance.NumFriend >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.time:
				// Lower is better for this type. After the comparison BestTime is set back to -1,
				// so only the first uncleared time mission in a pass sees the value and any later
				// one in the same pass is skipped.
				if(cClientInfo.instance.BestTime != -1) // 한사람에게 7초 이내로 이겨본적이 없다면 -1
				{
					if(cClientInfo.instance.BestTime <= m_Mission[i].Condition)
					{
						missionList.Add(i);
					}
					cClientInfo.instance.BestTime = -1;
				}
				break;
			case cMissionManager.missionType_e.baby:
				if(cClientInfo.instance.BabyNum >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.completion:
				// Counts missions cleared earlier plus those found so far in this pass, which only
				// covers lower indices. With 40 missions, 8 cleared and 2 found, (100*10)/40 gives
				// 25 percent, which meets a Condition of 25 or less.
				int clearnum = cClientInfo.instance.ClearMission.Count 
					                 			+ missionList.Count;
				int per = (int)((100*(float)clearnum)/(float)m_Mission.Length);
				if(per >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.unlock_training:
				if(cClientInfo.instance.TrainingDifficulty >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.pass_training:
				if(cClientInfo.instance.TrainingMaxLevel >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.perfect_training:
				if(cClientInfo.instance.TrainingPerfectCount >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.matchup_olympic:
				int matchupCountOlympic = cClientInfo.instance.SportsWinCount
										+ cClientInfo.instance.SportsLoseCount
										+ cClientInfo.instance.SportsDrawCount;
				if(matchupCountOlympic >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.arcade_clear_olympic:
				if(cClientInfo.instance.SportsMaxRound >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.run_goal_count:
				if(cClientInfo.instance.RunGoalCount >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.run_distance_sum:
				if(cClientInfo.instance.RunDistanceTotal >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.run_high_score:
				// -1 marks no recorded time and never passes; any other time passes when at or
				// below the Condition.
				if(cClientInfo.instance.RunMissionTime != -1f && cClientInfo.instance.RunMissionTime <= m_Mission[i].Condition) // -1은 한사람에게도 4초 이내로 못잡음.
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.jumprope_count_sum:
				if(cClientInfo.instance.JumpRopeJumpTotalCount >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.jumprope_perfect:
				if(cClientInfo.instance.JumpRopePerfectCount >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.jumprope_high_score:
				if(cClientInfo.instance.JumpRopeBestCount >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.rhino_distance_sum:
				if(cClientInfo.instance.RhinoDistanceTotal >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.rhino_perfect:
				if(cClientInfo.instance.RhinoPerfectCount >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.rhino_high_score:
				if(cClientInfo.instance.RhinoMissionDistance >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.octo_count_sum:
				if(cClientInfo.instance.OctoTotalCount >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.octo_perfect:
				if(cClientInfo.instance.OctoPerfectCount >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.octo_high_score:
				if(cClientInfo.instance.OctoBestCount >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.balance_win_count:
				if(cClientInfo.instance.BalanceWinCount >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.balance_perfect:
				if(cClientInfo.instance.BalancePerfectCount >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			case cMissionManager.missionType_e.balance_high_score:
				if(cClientInfo.instance.BalanceBestTime >= m_Mission[i].Condition)
				{
					missionList.Add(i);
				}
				break;
			}
		}

		// Each new clear is rewarded and reported to statistics before the list is recorded and
		// saved.
		for(int i=0;i<missionList.Count;i++)
		{
			if(m_Mission[missionList[i]].Reward > 0)
			{
				cClientInfo.instance.GotCon(m_Mission[missionList[i]].Reward);
			}
			else if(-1 == m_Mission[missionList[i]].Reward)
			{
				cClientInfo.instance.CanUseDash = true;
			}
			else if(-2 == m_Mission[missionList[i]].Reward)
			{
				cClientInfo.instance.CanUseDashAttack = true;
			}
			else if(-3 == m_Mission[missionList[i]].Reward)
			{
				cClientInfo.instance.CanUseTaunt = true;
			}
			cStatisticManager.instance.ClearMission(missionList[i]);
		}

		// Recording, saving and the mission power and speed update run even when no mission was
		// cleared.
		cClientInfo.instance.AddClearMission(missionList);

		cClientInfo.instance.WriteDataFile();

		cClientInfo.instance.SetMissionPowerSpeed();

		// Replaces the queue rather than appending to it, so entries from an earlier call that
		// have not been shown yet are dropped.
		m_NewClearMission = missionList;

		// Power and speed are sent only with a connection and a peer type; the cash point mission
		// check is sent on every call.
		if(cNetworkClient.instance.Connected && cNetworkClient.instance.PeerType != PeerType.NONE)
		{
			cNetworkClient.instance.send_MissionPowerSpeed();
		}

		cNetworkClient.instance.send_ReqCashpointMissionCheck();

		return missionList;
	}
}
