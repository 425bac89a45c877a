/*
 * Stores per-frame key states for the left and right players of a two-player network session,
 * keyed by frame number, and decides each frame whether the game may advance. Outgoing key batches
 * are packed one byte per frame, sent peer-to-peer and then decoded locally by receive_KeyState,
 * so both maps fill through the same path. processFrameSync and processKey apply both players'
 * keys only once both maps hold the frame. When the network client is a dummy, processFrameSync
 * instead follows a random stall schedule and applies only the active user's keys.
 */
using System.Collections.Generic;
using UnityEngine;

// Key Stateを格納する構造体
public struct CheekKey_s {	
	public short frame;
	public bool[] key;
	
	public CheekKey_s(short frame)
	{
		
		this.frame = frame;
		
		// The array gets one slot per cheekKey_e value below ck_max, and every slot starts
		// unpressed.
		key = new bool[(int)cheekKey_e.ck_max];
		for(int i = 0; i < (int)cheekKey_e.ck_max; i++)
		{
			key[i] = false;
		}
	}
};


public class cCheekNetworkManager : MonoBehaviour {

	/////////////////////////////////////////////////////////////////////
	// singleton
	
	public static cCheekNetworkManager s_Instance = null;
	
	/// <summary>
	/// Returns the cached instance if there is one, otherwise searches the scene, and creates a new
	/// GameObject carrying the component only if none is found.
	/// </summary>
	public static cCheekNetworkManager instance {
        get {
            if (s_Instance == null) {
                s_Instance = FindObjectOfType(typeof(cCheekNetworkManager)) as cCheekNetworkManager;
			}
 
 			if (s_Instance == null) {
			    GameObject ins = new GameObject ("CheekNetworkManager");
			    s_Instance = ins.AddComponent (typeof(cCheekNetworkManager)) as cCheekNetworkManager;
			}   
            return s_Instance;
        }
    }
	
	/////////////////////////////////////////////////////////////////////
	
	public cCheekPlayerController m_LeftController;
	public cCheekPlayerController m_RightController;
	
	public int LeftKeyCount;
	public int RightKeyCount;
	
    // left側のキー情報、インターネット経由で取得する
    private Dictionary<int, CheekKey_s> m_LeftKeyMap = new Dictionary<int, CheekKey_s>();
	/// <summary>
	/// The live dictionary is returned, so callers can add or remove entries directly.
	/// </summary>
	public Dictionary<int, CheekKey_s> LeftKeyMap
	{
		get { return m_LeftKeyMap; }
	}
	
    // right側のキー情報、ローカルで生成、送信もする
    private Dictionary<int, CheekKey_s> m_RightKeyMap = new Dictionary<int, CheekKey_s>();
	public Dictionary<int, CheekKey_s> RightKeyMap
	{
		get { return m_RightKeyMap; }
	}
	
	// インターホン中
	private bool m_NetworkSuspend;
	
	public bool NetworkSuspend
	{
		get { return m_NetworkSuspend; }
		set { m_NetworkSuspend = value; }
	}

	// 煩悩アイテム参照
	public xr_uiSpecialItem m_SpecialItem;

	// デバッグ用、酷いネット環境を作成する
	private int m_DelayFrameCount;
	/// <summary>
	/// Both the counter and the limit start at 0, so on the first dummy-network call they are equal
	/// and a stall is scheduled at once.
	/// </summary>
	private int m_DelayFrameLimit;
	private bool m_DelayWait;
	private int m_DelayWaitCount;
	private int m_DelayWaitLimit;
	private int m_DelayWaitFrameCount;
	private int m_DelayWaitFrameLimit;

	private bool m_DelayWaitRest;
	private int m_DelayWaitFrameCountRest;
	private int m_DelayWaitFrameLimitRest;



	/////////////////////////////////////////////////////////////////////

	
	// 相手の入力を待ちながら処理を続行するかの判定
	public bool processFrameSync(int frame)
	{
		// ネットワークモードではない場合
		if(!cGlobalManager.instance.MultiPlay) {
			return true;
		}
		
		// 偶数フレームのみ更新する
		if(cGlobalManager.instance.HALF_FRAME && (frame % 2 == 1)) {
			// For example, frame 7 reads the entries stored at frame 6, which matches
			// receive_KeyState stepping frames by 2 in this mode.
			frame--; // 半分のフレームしか更新されないが、
		}
		
		if(cNetworkClient.instance.m_NetworkIsDummy)
		{
			if(m_DelayWait == false)
			{
				if(m_DelayFrameCount == m_DelayFrameLimit)
				{
					// 入力の待機開始
					
					m_DelayWaitCount = 0;
					
					// Random.Range with ints excludes the maximum, so rnd is 0 to 99: 51 to 99
					// gives one wait cycle, 21 to 50 gives two, and 0 to 20 gives three.
					int rnd = Random.Range(0, 100);
					if(rnd > 50)
					{
						m_DelayWaitLimit = 1;
					}
					else if(rnd > 20)
					{
						m_DelayWaitLimit = 2;
					}
					else
					{
						m_DelayWaitLimit = 3;
					}
					
					m_DelayWaitRest = false;
					
					m_DelayWait = true;
				}
				
				// The call that schedules a stall still returns true, so the stall only begins on
				// the next call.
				m_DelayFrameCount++;
				
				// 自分の入力を適応する
				CheekKey_s key_s;
				if(cGlobalManager.instance.ActiveUserIndex == 0)
				{
					if(m_LeftKeyMap.TryGetValue(frame, out key_s))
					{
						m_LeftController.setKeyState(key_s.key);				
					}
				}
				else
				{
					if(m_RightKeyMap.TryGetValue(frame, out key_s))
					{
						m_RightController.setKeyState(key_s.key);				
					}
				}
				
				return true;				
			}
			else
			{
				// 入力の待機状態
		
				if(m_DelayWaitRest == false)
				{
					
					// 入力待ちの状態
					
					if(m_DelayWaitFrameCount == 0)
					{
						// The limit is 3 to 9. With a limit of 3, the calls raise the count to 1,
						// 2 and 3, and each returns false, which gives three stalled frames.
						m_DelayWaitFrameLimit = Random.Range(3, 10);
					}
					
					m_DelayWaitFrameCount++;
					
					if(m_DelayWaitFrameCount == m_DelayWaitFrameLimit)
					{
						// 入力の再開
						
						m_DelayWaitFrameCountRest = 0;
						
						m_DelayWaitRest = true;
					}
					
					return false;
				}
				else
				{
					// 入力をもらった後の、レートの調整を少し待つ処理
					
					if(m_DelayWaitFrameCountRest == 0)
					{
						// The rest phase lasts 3 to 14 calls, and each of them falls through to
						// apply the active user's keys and return true.
						m_DelayWaitFrameLimitRest = Random.Range(3, 15);				
					}
					
					m_DelayWaitFrameCountRest++;
					
					if(m_DelayWaitFrameCountRest == m_DelayWaitFrameLimitRest)
					{
						
						// 入力の再開が終了
						
						m_DelayWaitCount++;
						
						m_DelayWaitFrameCount = 0;
						
						m_DelayWaitRest = false;
						
						// After the last cycle, the next stall is scheduled 300 to 599 frames
						// later when the network country matches the client's, and 180 to 299
						// frames later otherwise.
						if(m_DelayWaitCount == m_DelayWaitLimit)
						{
							// 入力の再開が終わった後の、ダミーパケットを投げる前の少し処理
							
							m_DelayWaitCount = 0;
							m_DelayFrameCount = 0;
							
							if(cNetworkClient.instance.m_NetworkCountry == cClientInfo.instance.Country)
							{
								m_DelayFrameLimit = Random.Range(300,600);
							}
							else
							{
								m_DelayFrameLimit = Random.Range(180,300);
							}
													
							m_DelayWait = false;
						}
					}
				}
				
				// 自分の入力を適応する
				CheekKey_s key_s;
				if(cGlobalManager.instance.ActiveUserIndex == 0)
				{
					if(m_LeftKeyMap.TryGetValue(frame, out key_s))
					{
						m_LeftController.setKeyState(key_s.key);				
					}
				}
				else
				{
					if(m_RightKeyMap.TryGetValue(frame, out key_s))
					{
						m_RightController.setKeyState(key_s.key);				
					}
				}
				
				return true;	
			}
		}

		// 双方の入力がそろった場合のみ処理を続行する
		CheekKey_s l_key_s;
		CheekKey_s r_key_s; 
		// Both lookups run before the checks below, because those checks need to know which side
		// is missing.
		bool leftPlayerBool = m_LeftKeyMap.TryGetValue(frame, out l_key_s);
		bool rightPlayerBool = m_RightKeyMap.TryGetValue(frame, out r_key_s);
		
		if(leftPlayerBool && rightPlayerBool)
		{
			m_LeftController.setKeyState(l_key_s.key);
			m_RightController.setKeyState(r_key_s.key);
			
			return true;
		}

		// 自機の入力がまだ無い場合は処理を続行する
		int user_index = cGlobalManager.instance.ActiveUserIndex;		
		// If the active user's own entry for this frame is missing (the left map for index 0, the
		// right map for index 1), the frame proceeds without any keys being applied. Only a
		// missing entry for the other side returns false.
		if((user_index == 0) && (!leftPlayerBool))
		{
			return true;
		}

		if((user_index == 1) && (!rightPlayerBool))
		{
			return true;
		}

		// 入力待ちの処理
		return false;
	}

	// 双方の入力が送られてきた後の、キー適応処理
	public void processKey(int frame)
	{
		// Like processFrameSync, this rounds an odd frame down only when HALF_FRAME is set.
		if(cGlobalManager.instance.HALF_FRAME && (frame % 2 == 1))
		{
			// The rounding matches processFrameSync, so both methods read the same map entries.
			frame--;
		}
		
		// 双方の入力がそろった場合のみ処理を続行する
		if(m_LeftKeyMap.ContainsKey(frame) && m_RightKeyMap.ContainsKey(frame))
		{
			// If either map lacks the frame, nothing is applied and the controllers keep their
			// previous state.
			m_LeftController.setKeyState(m_LeftKeyMap[frame].key);
			m_RightController.setKeyState(m_RightKeyMap[frame].key);
		}
	}

	/// <summary>
	/// Orders entries by frame, ascending, in the shape of a Comparison&lt;CheekKey_s&gt;.
	/// </summary>
	private static int CompareKey(CheekKey_s a, CheekKey_s b) {
	    if (a.frame == b.frame) {
	        return 0;
	    }

	    if (a.frame > b.frame) {
	        return 1;
	    }

	    return -1;
	}
	
	public void clearKey()
	{
		m_LeftKeyMap.Clear();
		m_RightKeyMap.Clear();
	}
	
	public void clearNonZeroKey()
	{
		// Empties both maps entirely, the same as clearKey.
		m_LeftKeyMap.Clear();
		m_RightKeyMap.Clear();
	}
	
	// 自信の準備完了を送る
	public void send_Ready() {
		
		// 自信を準備完了にする
		cGlobalManager.instance.setReady(cGlobalManager.instance.ActiveUserIndex, true);
		
		// 自信が準備完了になったパケットを送る
		cPacketP2P packet = new cPacketP2P();
		packet.packetID = (int)packetID_e.PID_P2P_READY;
		// The user index is pushed as an int, and receive_Ready reads it back with popInt.
		packet.push(cGlobalManager.instance.ActiveUserIndex);
		
		cNetworkClient.instance.SendPacketP2P(packet);
	}
	
	// キー入力を送る
	public void send_KeyState(List<CheekKey_s> list, bool isLeft, bool good) {
		
		cPacketP2P packet = new cPacketP2P();
		if(good) {
			packet.packetID = (int)packetID_e.PID_P2P_KEYSTATE;
		}
		else {
			packet.packetID = (int)packetID_e.PID_P2P_KEYSTATE_BAD;
		}
		
		// The layout is the side flag, a short entry count, a short holding only the first entry's
		// frame, and then one byte per entry. The list must not be empty, because list[0] is read
		// here.
		packet.push(isLeft);
		packet.push((short)list.Count);
		packet.push(list[0].frame);
		
		for(int i = 0; i < list.Count; i++) {
			byte keyState = 0;
			for(int j = 0; j < (int)cheekKey_e.ck_max; j++) {
				if(list[i].key[j]) {
					// Bit j is set when key j is pressed; for example, keys 0 and 2 pressed give 1
					// + 4 = 5.
					keyState += (byte)(1 << j);
				}
			}
			packet.push(keyState);
		}
		
		cNetworkClient.instance.SendPacketP2P(packet);
		
		// ローカルでも受信する
		receive_KeyState(packet);
	}

	// インターホンを始める
	public void send_Suspend() {
		
		cPacketP2P packet = new cPacketP2P();
		packet.packetID = (int)packetID_e.PID_P2P_SUSPEND;
		
		// Suspend and resume go through the reliable send, unlike ready and key packets.
		cNetworkClient.instance.SendPacketP2PReliable(packet);
	}

	// インターホンを終える
	public void send_Resume() {
		
		cPacketP2P packet = new cPacketP2P();
		packet.packetID = (int)packetID_e.PID_P2P_RESUME;
		
		cNetworkClient.instance.SendPacketP2PReliable(packet);
	}

	// 準備完了の受信
	public void receive_Ready(cPacketP2P packet) {
		
		int user_index = packet.popInt();
		
		// The sender is marked ready first. If the local user is also ready, ALLREADY is sent to
		// the peer and applied locally as well.
		cGlobalManager.instance.setReady(user_index, true);
		
		cPacketP2P pct = new cPacketP2P();
		pct.packetID = (int)packetID_e.PID_P2P_ALLREADY;
		
		// みんなの準備が終わった状態
		if(cGlobalManager.instance.getReady(cGlobalManager.instance.ActiveUserIndex))
		{
			cNetworkClient.instance.SendPacketP2P(pct);
			
			receive_AllReady(pct);
		}
	}
	
	// 全員の準備完了の受信
	public void receive_AllReady(cPacketP2P packet) {
		// The packet's contents are not read; receiving it is enough to set the flag.
		cGlobalManager.instance.AllReady = true;
	}
	
	// 相手の操作を受け取る
	public void receive_KeyState(cPacketP2P packet) {
		bool isLeft = packet.popBool();
		short num = packet.popShort();
		// Only the first frame is carried. Later entries step by 2 under HALF_FRAME and by 1
		// otherwise; for example, a first frame of 10 with three entries in HALF_FRAME gives
		// frames 10, 12 and 14.
		short frame = packet.popShort();
		
		for(short i = 0; i < num; i++) {
			CheekKey_s key_s = new CheekKey_s();
			// The parameterless struct construction leaves key null, so the array is allocated
			// here.
			key_s.key = new bool[(int)cheekKey_e.ck_max];
			
			byte keyState = packet.popByte();
			for(int j = 0; j < (int)cheekKey_e.ck_max; j++) {
				if((keyState & (1 << j)) == 0) {
					key_s.key[j] = false;
				}
				else {
					key_s.key[j] = true;
				}
			}
			
			key_s.frame = frame;
			
			// 受信した操作の中に煩悩コントローラーが混じっていたら、自分のキーマップをチェックする
			if(key_s.key[(int)cheekKey_e.ck_item])
			{
				// The map checked depends only on the active user index, not on isLeft: for index
				// 0 it is the right map, otherwise the left map. The check runs before the entry
				// is stored.
				if(cGlobalManager.instance.ActiveUserIndex == 0)
				{
					// right側の現在キーを取得
					CheekKey_s mydata;
					if(m_RightKeyMap.TryGetValue(key_s.frame, out mydata) == false)
					{
						// 煩悩入力が行われているのに、該当フレームが無い場合
						m_SpecialItem.useItemNPC();
					}
				}
				else
				{
					// left側の現在キーを取得
					CheekKey_s mydata;
					if(m_LeftKeyMap.TryGetValue(key_s.frame, out mydata) == false)
					{
						// 煩悩入力が行われているのに、該当フレームが無い場合
						m_SpecialItem.useItemNPC();
					}
				}
			}
			
			if(isLeft) {
				// Assigning through the indexer replaces any existing entry for the frame instead
				// of throwing on a duplicate.
				m_LeftKeyMap[key_s.frame] = key_s;
			}
			else {
				m_RightKeyMap[key_s.frame] = key_s;
			}
			
			if(cGlobalManager.instance.HALF_FRAME) {
				frame += 2;
			}
			else {
				frame++;
			}
		}
	}

	// 相手のインターホンを受信する
	private void receive_Suspend() {
		
		// This is the only place the flag is set; receive_Resume clears it, and the NetworkSuspend
		// property exposes it.
		m_NetworkSuspend = true;
	}

	// 相手のインターホン終了を受信する
	private void receive_Resume() {
		
		m_NetworkSuspend = false;
	}
	
	// P2P受信データから対応する処理を探す
	public void DispatchP2PPacket(cPacketP2P packet) {
		// Packet IDs not listed below fall through the switch and are ignored.
		switch((packetID_e)packet.packetID) {
		case packetID_e.PID_P2P_READY:
			receive_Ready(packet);
			break;
		case packetID_e.PID_P2P_ALLREADY:
			receive_AllReady(packet);
			break;
		case packetID_e.PID_P2P_KEYSTATE:
			receive_KeyState(packet);
			// Only PID_P2P_KEYSTATE packets are counted. PID_P2P_KEYSTATE_BAD packets are
			// decoded in exactly the same way.
			cGlobalManager.instance.PACKET_RECEIVE_COUNT++;
			break;
		case packetID_e.PID_P2P_KEYSTATE_BAD:
			receive_KeyState(packet);
			break;
		case packetID_e.PID_P2P_SUSPEND:
			receive_Suspend();
			break;
		case packetID_e.PID_P2P_RESUME:
			receive_Resume();
			break;
		}
	}
}
