/*
 * Keeps two players' inputs in frame lockstep over a peer-to-peer link and carries the ready,
 * key-state, suspend and resume messages. Each frame, processFrameSync looks up that frame's key
 * in the left and right maps and hands it to the matching cCheekPlayerController, returning false
 * when the frame must be held. With a dummy network it applies only the local side's keys and
 * injects random stalls. DispatchP2PPacket routes incoming packets to the receive_ methods, which
 * update cGlobalManager ready flags, xr_GameData arrays and pause state.
 */
using UnityEngine;
using System.Collections.Generic;

public class xr_Network : MonoBehaviour 
{
 	
	/// <summary>
	/// Cached singleton, filled lazily by the instance property.
	/// </summary>
	public static xr_Network s_Instance = null;
	public cCheekPlayerController   m_LeftController;
	public cCheekPlayerController   m_RightController;
    public int LeftKeyCount; 
    public int RightKeyCount; 

    /// <summary>
    /// Keys by frame number; the left map serves user index 0 and the right map user index 1, and
    /// in half-frame mode only even frames are looked up.
    /// </summary>
    Dictionary<int, OlympicKey_s> m_LeftKeyMap = new Dictionary<int, OlympicKey_s>();
    Dictionary<int, OlympicKey_s> m_RightKeyMap = new Dictionary<int, OlympicKey_s>();

    /// <summary>
    /// Set true by receive_Suspend and false by receive_Resume, alongside xr_GameData.pause.
    /// </summary>
    bool m_NetworkSuspend = false;

    /// <summary>
    /// Dummy-network stall simulator: frames played since the last stall sequence and how many to
    /// play before the next; both start at 0, so the first dummy frame begins a sequence at once.
    /// </summary>
    int m_DelayFrameCount = 0;
    int m_DelayFrameLimit = 0;
    /// <summary>
    /// True while a stall sequence is running.
    /// </summary>
    bool m_DelayWait = false;

    /// <summary>
    /// Bursts finished in the current sequence and how many it needs, 1 to 3.
    /// </summary>
    int m_DelayWaitCount = 0;
    int m_DelayWaitLimit = 0;

    /// <summary>
    /// Progress and length of the current burst's held phase, 3 to 9 frames.
    /// </summary>
    int m_DelayWaitFrameCount = 0;
    int m_DelayWaitFrameLimit = 0;

    /// <summary>
    /// After each held phase comes a playing phase of 3 to 14 frames; this flag marks it.
    /// </summary>
    bool m_DelayWaitRest = false;
    int m_DelayWaitFrameCountRest = 0;
    int m_DelayWaitFrameLimitRest = 0;

    /// <summary>
    /// Floats per key-state packet, set through setDataSize; both peers need the same value since
    /// the receiver pops exactly this many.
    /// </summary>
    int m_DataSize = 0;

    public Dictionary<int, OlympicKey_s> LeftKeyMap
    { 
        get { return (m_LeftKeyMap); }
    }
   
    public Dictionary<int, OlympicKey_s> RightKeyMap
    {
        get { return (m_RightKeyMap); }
    }

    public bool NetworkSuspend
    {
        get { return (m_NetworkSuspend); }
        set { m_NetworkSuspend = value; }
    }

	/// <summary>
	/// Returns the cached instance, else one found in the scene, else a new GameObject named
	/// CheekNetworkManager carrying this component.
	/// </summary>
	public static xr_Network instance
	{       
		get
		{
			if (null == s_Instance) s_Instance = (xr_Network)FindObjectOfType(typeof(xr_Network));
			if (null == s_Instance)
			{
				GameObject obj = new GameObject("CheekNetworkManager");
				s_Instance = (xr_Network)obj.AddComponent(typeof(xr_Network));
			}

			return s_Instance;
		}
	}

    public void setDataSize(int size)
    {
        m_DataSize = size;
    }

    /// <summary>
    /// Returns false to hold the frame, either in a dummy held phase or when the keys needed for
    /// this frame are not all present; outside multiplayer it always returns true.
    /// </summary>
    public bool  processFrameSync(int frame)
    {
        if (!cGlobalManager.instance.MultiPlay)
        {
            return true;
        }

        // Odd frames fold onto the even frame below, e.g. 7 reads the entry for 6.
        if (cGlobalManager.instance.HALF_FRAME && frame % 2 == 1)
        {
            frame--;
        }

        // Dummy path: only the active user's own map is applied, and random stalls stand in for
        // network lag.
        if (cNetworkClient.instance.m_NetworkIsDummy)
        {
            if (!m_DelayWait)
            {
                // Reaching the gap limit starts a sequence: Random.Range(0,100) gives 0..99, so
                // 51..99 (49 values) picks 1 burst, 21..50 (30) picks 2 and 0..20 (21) picks 3.
                if (m_DelayFrameCount == m_DelayFrameLimit)
                {
                    m_DelayWaitCount = 0;
                    int value = UnityEngine.Random.Range(0, 100);

                    if (value > 50)
                    {
                        m_DelayWaitLimit = 1;
                    }
                    else if (value > 20)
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
                m_DelayFrameCount++;

                OlympicKey_s curKey;
                if (cGlobalManager.instance.ActiveUserIndex == 0)
                {
                    if (m_LeftKeyMap.TryGetValue(frame, out curKey))
                    {
                        m_LeftController.setKeyState(curKey.key);
                    }
                }
                else
                {
                    if (m_RightKeyMap.TryGetValue(frame, out curKey))
                    {
                        m_RightController.setKeyState(curKey.key);
                    }
                }

                return true;
            }
            else
            {
                if (!m_DelayWaitRest)
                {
                    if (m_DelayWaitFrameCount == 0)
                    {
                        // Range(3,10) excludes 10, so the held phase lasts 3 to 9 frames, each
                        // returning false.
                        m_DelayWaitFrameLimit = UnityEngine.Random.Range(3, 10);
                    }

                    m_DelayWaitFrameCount++;
                    if (m_DelayWaitFrameCount == m_DelayWaitFrameLimit)
                    {
                        m_DelayWaitFrameCountRest = 0;
                        m_DelayWaitRest = true;
                    }
                    return false;
                }
                else
                {

                    // The playing phase lasts 3 to 14 frames and still applies keys below.
                    if (m_DelayWaitFrameCountRest == 0)
                    {
                        m_DelayWaitFrameLimitRest = UnityEngine.Random.Range(3, 15);
                    }

                    m_DelayWaitFrameCountRest++;
                    if (m_DelayWaitFrameCountRest == m_DelayWaitFrameLimitRest)
                    {
                        m_DelayWaitCount++;
                        m_DelayWaitFrameCount = 0;
                        m_DelayWaitRest = false;
                        // After the last burst, the gap until the next sequence is 300 to 599
                        // frames when the network country equals the client's country, else 180 to
                        // 299.
                        if (m_DelayWaitCount == m_DelayWaitLimit)
                        {
                            m_DelayWaitCount = 0;
                            m_DelayFrameCount = 0;

                            if (cNetworkClient.instance.m_NetworkCountry == cClientInfo.instance.Country)
                            {
                                m_DelayFrameLimit = UnityEngine.Random.Range(300, 600);
                            }
                            else
                            {
                                m_DelayFrameLimit = UnityEngine.Random.Range(180, 300);
                            }
                            m_DelayWait = false;
                        }
                    }
                }

                OlympicKey_s curKey;
                if (cGlobalManager.instance.ActiveUserIndex == 0)
                {
                    if (m_LeftKeyMap.TryGetValue(frame, out curKey))
                    {
                        m_LeftController.setKeyState(curKey.key);
                    }
                }
                else
                {
                    if (m_RightKeyMap.TryGetValue(frame, out curKey))
                    {
                        m_RightController.setKeyState(curKey.key);
                    }
                }
            }

            return true;
        }
        
        bool checkLeftKey = false;
        bool checkRightKey = false;
        OlympicKey_s leftKey;
        OlympicKey_s rightKey;

        // Non-dummy path: the frame advances with both keys applied when both sides' entries
        // exist.
        checkLeftKey = m_LeftKeyMap.TryGetValue(frame, out leftKey);
        checkRightKey = m_RightKeyMap.TryGetValue(frame, out rightKey);

        if (checkLeftKey && checkRightKey)
        {
            m_LeftController.setKeyState(leftKey.key);
            m_RightController.setKeyState(rightKey.key);

            return true;
        }

        int activeIndex = cGlobalManager.instance.ActiveUserIndex;

        // If the local user's own entry is missing, the frame advances without applying any key.
        if (activeIndex == 0 && !checkLeftKey)
        {
            return true;
        }

        if (activeIndex == 1 && !checkRightKey)
        {
            return true;
        }

        // For user index 0 or 1 this means the local key exists but the peer's has not arrived, so
        // the frame is held.
        CobDebug.Log("Stop!! : " + (frame));

        return false;
    }

    /// <summary>
    /// Unlike processFrameSync, applies keys only when both maps hold the frame and never reports a
    /// hold.
    /// </summary>
    public void processKey(int frame)
    {
       // As in processFrameSync, odd frames are folded down only in half-frame mode.
       if (cGlobalManager.instance.HALF_FRAME && frame % 2 == 1)
       {
          frame--;
       }

        if (m_LeftKeyMap.ContainsKey(frame) && m_RightKeyMap.ContainsKey(frame))
        {
            m_LeftController.setKeyState(m_LeftKeyMap[frame].key);
            m_RightController.setKeyState(m_RightKeyMap[frame].key);
        }
    }

	/// <summary>
	/// Orders keys by frame alone: -1, 0 or 1 as a.frame is below, equal to or above b.frame.
	/// </summary>
	static int CompareKey( OlympicKey_s a,  OlympicKey_s b )
	{
		if( a.frame == b.frame ) return 0;
		else if( a.frame > b.frame ) return 1;
		return -1;
	}

    public void clearKey ()
    {
        m_LeftKeyMap.Clear();
        m_RightKeyMap.Clear();
    }

    /// <summary>
    /// Empties both maps entirely, the same as clearKey.
    /// </summary>
    public void clearNonZeroKey()
    {
        m_LeftKeyMap.Clear();
        m_RightKeyMap.Clear();
    }

    /// <summary>
    /// Marks the local user ready before telling the peer, so a READY arriving later finds the
    /// local flag set in receive_Ready.
    /// </summary>
    public void send_Ready()
    {
        cGlobalManager.instance.setReady(cGlobalManager.instance.ActiveUserIndex, true);
        cPacketP2P packet = new cPacketP2P();
        packet.packetID = (int)packetID_e.PID_P2P_READY;
        packet.push(cGlobalManager.instance.ActiveUserIndex);
        cNetworkClient.instance.SendPacketP2P(packet);
    }

    /// <summary>
    /// Layout is m_DataSize floats from sendFData in index order, then sendAutoFlag, matching
    /// receive_KeyState's read order; good picks KEYSTATE or KEYSTATE_BAD, which differ on receipt
    /// only in whether PACKET_RECEIVE_COUNT is bumped.
    /// </summary>
    public void send_KeyState(bool good)
    {
        cPacketP2P packet = new cPacketP2P();
        if (good == true)
        {
            packet.packetID = (int)packetID_e.PID_P2P_KEYSTATE;
        }
        else
        {
            packet.packetID = (int)packetID_e.PID_P2P_KEYSTATE_BAD;
        }
                
        for (int i = 0; i < m_DataSize; ++i)
        {
            packet.push(xr_GameData.instance.sendFData[i]);
        }
        packet.push(xr_GameData.instance.sendAutoFlag);
        cNetworkClient.instance.SendPacketP2P(packet);
    }

    /// <summary>
    /// Suspend and resume go over the reliable send, while ready and key-state packets use
    /// SendPacketP2P.
    /// </summary>
    public void send_Suspend()
    {
        cPacketP2P packet = new cPacketP2P();
        packet.packetID = (int)packetID_e.PID_P2P_SUSPEND;
        cNetworkClient.instance.SendPacketP2PReliable(packet);
    }

    public void send_Resume()
    {
        cPacketP2P packet = new cPacketP2P();
        packet.packetID = (int)packetID_e.PID_P2P_RESUME;
        cNetworkClient.instance.SendPacketP2PReliable(packet);
    }

    /// <summary>
    /// Handshake trace: if A readies first, B gets A's READY while not ready and sends nothing;
    /// when B readies, A gets B's READY, sees itself ready, sends ALLREADY and sets its own
    /// AllReady through receive_AllReady, and B sets AllReady on receipt.
    /// </summary>
    public void receive_Ready(cPacketP2P packet)
    {
        int readyIndex = packet.popInt();
        cGlobalManager.instance.setReady(readyIndex, true);

        cPacketP2P allReady = new cPacketP2P();
        allReady.packetID = (int)packetID_e.PID_P2P_ALLREADY;

        if (cGlobalManager.instance.getReady(cGlobalManager.instance.ActiveUserIndex))
        {
            cNetworkClient.instance.SendPacketP2P(allReady);
            receive_AllReady(allReady);
        }
    }

    public void receive_AllReady(cPacketP2P packet)
    {
        cGlobalManager.instance.AllReady = true;
    }

    /// <summary>
    /// Resets networkDTime to 0 and closes an open WAITING_RESPONSE window before reading the
    /// floats and the trailing flag into receiveFData and receiveAutoFlag.
    /// </summary>
    public void receive_KeyState(cPacketP2P packet)
    {
        xr_GameData.instance.networkDTime = 0.0f;
		if (cWindowManager.instance.WindowOn && "WAITING_RESPONSE" == cWindowManager.instance.Name) cWindowManager.instance.DestroyCurWindow();

        for (int i = 0; i < m_DataSize; ++i)
        {
            xr_GameData.instance.receiveFData[i] = packet.popFloat();
        }

        xr_GameData.instance.receiveAutoFlag = packet.popByte();
    }

    /// <summary>
    /// Pauses the game and raises m_NetworkSuspend; receive_Resume undoes both.
    /// </summary>
    void receive_Suspend()
    {
        if (!xr_GameData.instance.pause)
        {
            xr_GameData.instance.pause = true;
        }

        m_NetworkSuspend = true;
    }

    void receive_Resume()
    {
        if (xr_GameData.instance.pause)
        {
            xr_GameData.instance.pause = false;
        }

        m_NetworkSuspend = false;
    }

    /// <summary>
    /// Packet ids not listed here are ignored.
    /// </summary>
    public void DispatchP2PPacket(cPacketP2P packet)
    {

        switch ((packetID_e)packet.packetID)
        {
            case packetID_e.PID_P2P_READY: 
                receive_Ready(packet); 
                break;
            case packetID_e.PID_P2P_ALLREADY: 
                receive_AllReady(packet); 
                break;
            case packetID_e.PID_P2P_KEYSTATE: 
                receive_KeyState(packet); 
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
    /// <summary>
    /// Sends a KEYSTATE-id packet holding a float 0 then an int 0; receive pops a float then an int
    /// in that same order.
    /// </summary>
    void send()
    {
        cPacketP2P packet = new cPacketP2P();
        packet.packetID = (int)packetID_e.PID_P2P_KEYSTATE;
        float  t = 0;
        packet.push(t);
        int i = 0;
        packet.push(i);
        cNetworkClient.instance.SendPacketP2P(packet);
    }
    void receive(cPacketP2P packet)
    {
        float t = packet.popFloat();
        int i = packet.popInt();
    }
}
