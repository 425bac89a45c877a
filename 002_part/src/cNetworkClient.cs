/*
 * Connects the game client to a TCP game server and to one opponent over UDP, and turns their
 * messages into state and UI actions. A background thread opens the TCP socket, and a second
 * thread listens on a fixed local UDP port. FixedUpdate on the main thread reads at most one
 * framed TCP message per step, dispatches queued UDP game packets, keeps a heartbeat with the
 * server and drives hole punching and ping measurement. Server requests are written as an ID, a
 * byte size and a payload, and each reply ID in readSocket maps to one receive_ handler that reads
 * its fields in a fixed order. Game packets go straight to the peer by UDP once hole punching
 * succeeds, otherwise wrapped for a relay server; reliable ones travel through the TCP server.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using System.Text;
using System;
using System.Collections.Generic;

/// <summary>
/// One component holds the whole client state: sockets, threads, opponent data, ranking lists and
/// match results. Other components read its public fields, and the receive_ handlers write them
/// from the main thread or, for some UDP handlers, from the receive thread.
/// </summary>
public class cNetworkClient : MonoBehaviour {
    private static cNetworkClient s_Instance;
    /// <summary>
    /// Returns the component already in the scene, or creates a GameObject named cNetworkClient
    /// carrying one, so callers never see null. The result is cached in s_Instance, and later calls
    /// skip the scene search while it stays non-null.
    /// </summary>
    public static cNetworkClient instance
    {
        get
        {
            if (null == s_Instance)
            {
                s_Instance = FindObjectOfType(typeof(cNetworkClient)) as cNetworkClient;         
            }

            if (null == s_Instance)
            {
                GameObject go = new GameObject("cNetworkClient");
                s_Instance = go.AddComponent(typeof(cNetworkClient)) as cNetworkClient;
            }  

            return s_Instance;
        }
    }

    /// <summary>
    /// SetNetworkStatus stores Good or Normal from a measured ping. None means no measurement was
    /// made yet, and receive_InfoP2P keeps its own value when the peer reports None.
    /// </summary>
    public enum NetworkStatus_e
    {
        Good,
        Normal,
        None
    };
    
    public static float PING_DELAY_AFTER_CONNECT_INGAME = 2f;
    /// <summary>
    /// Hole-punch packet interval in seconds once a direct UDP path works: 1/15 s, about 0.067 s.
    /// ReceiveHolePunching switches m_PingDelay to it.
    /// </summary>
    public static float PING_DELAY_AFTER_CONNECT = 1f / 15;
    /// <summary>
    /// Hole-punch packet interval in seconds while no direct path exists: 0.01 s. It is shorter
    /// than a usual fixed step, so SendHolePunching sends on every step until the punch succeeds.
    /// </summary>
    public static float PING_DELAY_BEFORE_CONNECT = 1f / 100; //Max Speed
    /// <summary>
    /// Server endpoint fields. Awake overwrites both before Start connects, so these initializers
    /// only matter if Awake is skipped.
    /// </summary>
    public string m_HostIp = "gameserver.example";
    public int m_Port = 9995;
    /// <summary>
    /// Average heartbeat round trip in seconds, computed by receive_CheckConnection. 3000 is the
    /// starting value, restored whenever the connection is torn down.
    /// </summary>
    float m_ServerPingTime = 3000f;
    /// <summary>
    /// Ring of the last three heartbeat round trips. -1 marks an empty slot, which the averaging
    /// loop skips.
    /// </summary>
    float[] m_ServerPingTimeArray = new float[]{-1f,-1f,-1f};
	/// <summary>
	/// Modulus for the cash point checksums. receive_ResCashPointState replaces it with a server
	/// value; with the starting value 1, every checksum works out to 0.
	/// </summary>
	int m_CashPointRandomValue = 1;
    
    #region DB
    /// <summary>
    /// Relay endpoint, set by receive_RelayServerInfo. It is the destination for relay-wrapped UDP
    /// data and heartbeat datagrams, and IsFromRelay checks incoming datagrams against it.
    /// </summary>
    public string m_RelayServerIp ;
    public int m_RelayServerPort;
    #endregion   
    
    #region Tcp
    TcpClient m_TcpClient ;
    NetworkStream m_NetworkStream ;    
    BinaryReader m_Reader;
    BinaryWriter m_Writer;
    /// <summary>
    /// True only after Connect got a connected TcpClient and built the reader and writer. Every
    /// send_ request method returns early while it is false, and both teardown paths clear it.
    /// </summary>
    bool m_Connected;
    /// <summary>
    /// Own external IPv4 address as dotted text, filled from a relay datagram whose first byte is
    /// 112. SendPacketP2PRelay splits it on '.' and needs four numeric parts.
    /// </summary>
    public string m_ReceivedIP = string.Empty;
    /// <summary>
    /// Thread running Connect. CancelConnecting joins it, so a cancel waits until the pending
    /// connect call returns.
    /// </summary>
    Thread m_ConnectionThread ;
    /// <summary>
    /// Set true by Connect when an attempt finishes, whether or not it connected. FixedUpdate reads
    /// it to leave the startup phase, and teardown clears it.
    /// </summary>
    bool m_ConnectionEnd ;
    Thread m_TcpReceiveThread;
    #endregion // Tcp
    
    #region ServerPing
    /// <summary>
    /// Realtime stamp taken when UpdateCheckConnection sends a heartbeat. receive_CheckConnection
    /// subtracts it to get the round trip.
    /// </summary>
    float m_ServerPingStartTime = 0f;
    /// <summary>
    /// Index of the last written slot in m_ServerPingTimeArray. It advances before each write, so
    /// the first reply after a reset lands in slot 1.
    /// </summary>
    int m_ServerPingCnt = 0;
    /// <summary>
    /// True while a ping test requested by the server (message 1006) still owes a result. Every
    /// path that calls send_PingTestResult clears it right after, so one test yields one report.
    /// </summary>
    bool m_PingTestReq = false;
    #endregion // ServerPing
    
    #region P2P
    UdpClient m_UdpClient;
    /// <summary>
    /// Local UDP port that Connect binds to. It is also sent to the server as the internal port in
    /// quick match and rival requests.
    /// </summary>
    ushort m_InternalPort = 8011;
    /// <summary>
    /// Own external UDP port, parsed from the same relay datagram that fills m_ReceivedIP.
    /// </summary>
    public ushort m_ReceivedPort;
    /// <summary>
    /// Local LAN address, taken from Unity's Network.player when a matchup is requested. Quick
    /// match and rival requests send it next to m_InternalPort.
    /// </summary>
    string m_InternalIP;
    Thread m_UdpReceiveThread;
    // P2P packets received on the UDP thread wait here until FixedUpdate dispatches them on the main thread.
    Queue<cPacketP2P> m_ReceivedP2PPackets = new Queue<cPacketP2P>();
    /// <summary>
    /// Endpoint for hole punching and direct game packets. receive_OpponentIPPort sets it to either
    /// the opponent's internal or external endpoint.
    /// </summary>
    IPEndPoint m_OpponentClient = new IPEndPoint(IPAddress.Any, 0);
    IPEndPoint m_OpponentInternal = new IPEndPoint(IPAddress.Any, 0);
    /// <summary>
    /// Opponent's external endpoint. SendPacketP2PRelay writes it into the relay header so the
    /// relay knows where to forward.
    /// </summary>
    IPEndPoint m_OpponentExternal = new IPEndPoint(IPAddress.Any, 0);
    /// <summary>
    /// NONE when no peer session exists. OnServerInitialized sets SERVER, receive_ConnectRes sets
    /// CLIENT, a dummy match picks one at random, and DisconnectP2P resets it.
    /// </summary>
    PeerType m_PeerType;
    /// <summary>
    /// True from the moment opponent addresses or dummy data arrive until matching ends. It is
    /// cleared by cancel, by reset, or when the dummy setup finishes.
    /// </summary>
    public bool m_Matching = false ;
    #endregion // P2P
    
    #region Receive
    /// <summary>
    /// Arcade and Olympic arcade replies both refill m_ArcadeRank, and both matchup replies refill
    /// m_MatchupRank. Each reply clears the list, then adds exactly 25 entries.
    /// </summary>
    public List<arcadeRank_s> m_ArcadeRank;
    public List<matchupRank_s> m_MatchupRank;
    public List<arcadeRank_s> m_TrainingRank;
    
    public List<challengeRank_s> m_100MRank ;
    public List<challengeRank_s> m_JumpRopeRank ;
    public List<challengeRank_s> m_RhinoRank;
    public List<challengeRank_s> m_OctoRank;
    public List<challengeRank_s> m_BalanceRank;

    /// <summary>
    /// Filled by receive_FriendList in the order received. SortFriendList reorders it, and
    /// receive_FriendStatus and receive_FriendNicknameChanged edit entries by name.
    /// </summary>
    public List<friendInfo_s> m_FriendList;
    
    /// <summary>
    /// Cleared by send_ReqServerNotice and filled by its reply. receive_ResCheckMatchupConnection
    /// treats an empty string as meaning there is no notice to show.
    /// </summary>
    string m_ServerNoticeStr = string.Empty;
    string m_ServerStatusStr = string.Empty;
    
    public string ServerNoticeStr
    {
        get
        {
            return m_ServerNoticeStr;
        }
    }
    #endregion // Receive

    #region PacketSend
    /// <summary>
    /// One friend entry. status is 0 when the list arrives; later status messages overwrite it, and
    /// CompareFriendList orders 1 first, then 2, then every other value.
    /// </summary>
    [System.Serializable]
    public struct friendInfo_s
    {
        public string name;
        public int status;
        public int exp;
        public int country;
    }

    public struct arcadeRank_s
    {
        public int rank;
        public string name;
        public int stage;
        public int score;
        public int country;
    }

    /// <summary>
    /// One entry of an Olympic event ranking. The 100m and balance replies fill paramFloat; jump
    /// rope, rhino and octo fill paramInt; the other field stays 0.
    /// </summary>
    public struct challengeRank_s
    {
        public int rank;
        public string name;
        public int paramInt;
        public float paramFloat;
        public int country;
    }

    public struct matchupRank_s
    {
        public int rank;
        public string name;
        public int win;
        public int point;
        public int country;
    }

    QuickMatchType m_QuickMatchType ;
    
    public QuickMatchType QuickMatchType
    {
        get{return m_QuickMatchType;}
        set{m_QuickMatchType = value;}
    }
    public bool m_P2PAvailable = false;
    
    /// <summary>
    /// Converts the averaged heartbeat time from seconds to whole milliseconds by truncation. For
    /// example, 0.0847 s becomes 84.
    /// </summary>
    public int ServerPingTimeMS
    {
        get{return (int)(1000 * m_ServerPingTime);}
    }
    #endregion
    
    #region GetData
    /// <summary>
    /// False while the startup data fetch is in progress. FixedUpdate sets it true when that phase
    /// ends, and UpdateCheckConnection shows the lost-connection dialog only once it is true.
    /// </summary>
    bool m_GetDataRequest = false;
    /// <summary>
    /// Seconds spent in the startup phase, counted up in FixedUpdate. Once past 3, the phase ends.
    /// </summary>
    float m_GetDataTime = 0f;
    public bool GetDataRequest
    {
        get
        {
            return m_GetDataRequest;
        }
        set
        {
            m_GetDataRequest = value;
        }
    }
    
    #endregion
    
    #region Request    
    /// <summary>
    /// Nickname sent by send_ReqCreateAccount or send_ReqChangeNickname. The reply handlers use it,
    /// trimmed, as the new UserID, or show it again in the failure window.
    /// </summary>
    string m_TempString;
    /// <summary>
    /// Set by send_ReqMatchUp. When an account is created successfully, this flag makes
    /// receive_ResCreateAccount continue into the matchup request chain.
    /// </summary>
    bool m_ReqMatchup;
    /// <summary>
    /// Makes FixedUpdate send the startup batch of requests only once per attempt. It is cleared
    /// again when the phase ends by timeout.
    /// </summary>
    bool m_SendDataRequest = false;
    public bool m_FirstSave = false;
	#endregion
    
    #region Ping
    // sendPing
    bool m_ReceivedPongP2P = false;
    bool m_ReceivedPongRelay = false;
    /// <summary>
    /// Enables SendHolePunching. receive_OpponentIPPort sets it, and DisconnectP2P,
    /// receive_CancelMatching and both teardown paths clear it.
    /// </summary>
    bool m_SendPing = false;
    /// <summary>
    /// First bytes that mark ping, pong and hole-punch datagrams. ReceiveUdpPacket compares them
    /// against byte 0 of a direct datagram and against byte 0 of a relay payload.
    /// </summary>
    static byte PING_BYTE = 153;
    static byte PONG_BYTE = 152;
    static byte PING_HOLEPUNCH = 149;
    static byte PONG_HOLEPUNCH = 148;
    /// <summary>
    /// Best ping in seconds for the current session, with -1 meaning nothing measured. During a
    /// test it keeps the smaller of the relay and P2P values; later each continuous pong overwrites
    /// it.
    /// </summary>
    public float m_PingTime = 0; //Sec
    /// <summary>
    /// Seconds between hole-punch datagrams. It starts at the pre-connect interval,
    /// ReceiveHolePunching switches it to the post-connect one, and DisconnectP2P restores the
    /// first.
    /// </summary>
    public float m_PingDelay = cNetworkClient.PING_DELAY_BEFORE_CONNECT;
    float m_PingStartTimeP2P;
    float m_PingStartTimeRelay;
    /// <summary>
    /// Time since the last hole-punch datagram. SendHolePunching resets it to 0 on each send.
    /// </summary>
    float m_HolePunchTimeCnt;
    /// <summary>
    /// Time spent so far without a successful punch. After 3 s with a test pending,
    /// SendHolePunching reports whatever ping it has.
    /// </summary>
    float m_HolePunchStartTimeCnt;
    bool m_HolePunchSuccess = false;
    /// <summary>
    /// Count of P2P pongs. Only the second pong records a time, so the measured round trip is the
    /// second ping and not the first.
    /// </summary>
    int m_ReceivedPongCntP2P;
    int m_ReceivedPongCntRelay;
    
    /// <summary>
    /// Length of each hole-punch datagram. Every byte of it is the hole-punch marker.
    /// </summary>
    public int PING_BYTE_NUM = 15;

    // ContinuousPing
    float m_ContinuousPingTimeCnt = 0;
    float m_PingStartTime;
    public float m_PingAvg = 0;
    /// <summary>
    /// Ring of the last three continuous ping results. -1 marks empty slots, which AddPing skips
    /// when averaging.
    /// </summary>
    float[] m_PingArray = new float[]{-1f,-1f,-1f};
    int m_PingCnt;
    static byte CONTINUOUS_PING_BYTE = 151;
    static byte CONTINUOUS_PONG_BYTE = 150;
    #endregion // Ping
    
    #region CheckConnection
    /// <summary>
    /// Starts above CHECK_CONNECTION_MAX_TIME, so the first UpdateCheckConnection call after
    /// connecting already exceeds the 10 s send delay and sends a heartbeat at once. For example,
    /// 11 &gt; 10.
    /// </summary>
    float m_CheckConnectionTimeCnt = CHECK_CONNECTION_MAX_TIME + 1f;
    /// <summary>
    /// Heartbeat timing in seconds: a send after 10 s idle, a waiting window after 4 s without
    /// reply, and a disconnect after 10 s without reply.
    /// </summary>
    static float CHECK_CONNECTION_SEND_DELAY = 10.0f;
    static float CHECK_CONNECTION_TIME = 4.0f;
    static float CHECK_CONNECTION_MAX_TIME = 10.0f;
    public bool WaitingCheck
    {
        get{return m_WaitingCheck;}
    }
    public float CheckConnectionTimeCnt
    {
        get{return m_CheckConnectionTimeCnt;}
    }
    #endregion // CheckConnection
    
    #region Receive
    /// <summary>
    /// m_ClientReady is this player's ready flag, set by send_Ready. m_NetworkReady is the peer's,
    /// set by receive_Ready or DummySetReady; new sessions and disconnects clear both.
    /// </summary>
    bool m_ClientReady;
    bool m_NetworkReady;
    
    #region matchup
    /// <summary>
    /// Opponent profile received for the current match. m_HasNetworkInfo turns true once
    /// receive_InfoP2P accepts the peer or a dummy is set up, and ResetNetworkInfo restores every
    /// default.
    /// </summary>
    public bool m_HasNetworkInfo = false;
    /// <summary>
    /// Peer's device identifier, or "dummy_N" for a dummy. send_ReqDummyResut parses N back out of
    /// it.
    /// </summary>
    public string m_NetworkUniqueIdentifier = string.Empty;
    public string m_NetworkId = string.Empty;
    public int m_NetworkCountry = 0;
    public int m_NetworkExp = 0;
    public int m_NetworkRank = 0;
    public int m_NetworkWinCount = 0;
    public int m_NetworkDrawCount = 0;
    public int m_NetworkLoseCount = 0;
    public int m_NetworkBabyWho = (int)babyWho_e.none;
    public List<int> m_NetworkEquip = new List<int>();
    /// <summary>
    /// -1 means the opponent has no package equipment.
    /// </summary>
    public int m_NetworkPkgEquip = -1;
    public bool m_NetworkCanUseDash;
    public bool m_NetworkCanUseDashAttack;
    public bool m_NetworkCanUseTaunt;
    public bool m_NetworkIsMyRival;
    
    public int m_NetworkMissionPower      = 0;
    public int m_NetworkMissionSpeed      = 0;
    public int m_NetworkItemPowerPlus     = 0;
    public int m_NetworkItemSpeedPlus     = 0;
    public float m_NetworkItemPowerRatio  = 1f;
    public float m_NetworkItemSpeedRatio  = 1f;
    public bool m_NetworkHasBigHead = false;
    public int m_NetworkSkillEnergyUpCnt = 0;
    public int m_NetworkSkillAutoTouchCnt = 0;
    
    #endregion    
    
    #region result
    
    /// <summary>
    /// Set when the server's game result arrives; no code here clears it. m_ExpDiff and m_RankDiff
    /// hold the change against the values stored before the result.
    /// </summary>
    public bool m_ReceiveServerResult = false;
    public int m_ExpDiff = 0;
    public int m_RankDiff = 0;
    public int m_NetworkExpDiff = 0;
    public int m_NetworkRankDiff = 0;
    public int m_NetworkGotCon = 0;
    public int m_NetworkWinBonus = 0;
    public int m_NetworkAttack = 0;
    public int m_NetworkDodge = 0;
    public int m_NetworkTime = 0;
    public int m_NetworkHealth = 0;
    /// <summary>
    /// Per-event points for the three Olympic events of a match, taken from the peer result or the
    /// dummy manager. ResetNetworkResult zeroes them.
    /// </summary>
    public int[] m_NetworkGotPoint = new int[3];
    
	/// <summary>
	/// True for a server-provided dummy opponent. SendPacketP2P then drops every game packet, and
	/// DummySetReady simulates readiness.
	/// </summary>
	public bool m_NetworkIsDummy = false;
    public bool m_NetworkDummyRematch = false;
    public int m_NetworkDummyDifficulty = 0;
    /// <summary>
    /// m_ReceivedNetworkResult is true once the opponent's result is known. m_NetworkResultReady is
    /// true once the peer has sent its result-ready packet. ResetNetworkResult clears both.
    /// </summary>
    public bool m_ReceivedNetworkResult = false;
    public bool m_NetworkResultReady = false;

    #endregion
    
    public enum networkType_e
    {
        nt_none,
        nt_server,
        nt_client,
    }
    
    #endregion        
    
    #region Delegate
    
    // 첫째 버전이 다르다고 우선 체크 
    public delegate void versionCheckHandler();

    /// <summary>
    /// Callbacks raised by reply handlers. cashpointCheck, cashpointUse and cashpointProcess are
    /// set to null after their reply, so each request needs a fresh subscription; LinkStatusSave
    /// and LinkStatusLoad remove themselves from hubLinkStatusHandler after one call.
    /// </summary>
    public delegate void checkHubLinkStatusHandler(int res);

    public delegate void checkUserNicknameHandler();

    public delegate void CashpointChargeHandler(int res);
    public delegate void CashpointUseHandler(System.DateTime dateTime);
    public delegate void CashpointCheckHandler(bool res);
    public delegate void CashpointProcessCheckHandler();

    #region Event
    public event versionCheckHandler versionCheck;
    public event checkHubLinkStatusHandler hubLinkStatusHandler;
    public event checkUserNicknameHandler userNicknameHandler;
    public event CashpointCheckHandler cashpointCheck;
    public event CashpointUseHandler cashpointUse;
    public event CashpointChargeHandler cashpointCharge;
    public event CashpointProcessCheckHandler cashpointProcess;
    #endregion
    
    #endregion    
    
    
    /// <summary>
    /// True between sending a heartbeat and getting its reply. UpdateCheckConnection times the wait
    /// while it is set.
    /// </summary>
    bool m_WaitingCheck = false;
    /// <summary>
    /// Milliseconds the UDP thread sleeps after each datagram it receives.
    /// </summary>
    public int PACKET_RECEIVE_DELAY = 5;
  	/// <summary>
  	/// True while the "WAIT_CONNECTION" window opened by UpdateCheckConnection is showing.
  	/// receive_CheckConnection closes it and clears the flag.
  	/// </summary>
  	bool m_WaitingWindowOn = false;
    
    /// <summary>
    /// Picks the server endpoint from GlobalDefine.USE_TEST_SERVER. It runs before Start, so the
    /// first ConnectToServer already uses the chosen host; both choices use the same port.
    /// </summary>
    void Awake()
    {
        CobDebug.Log("cNetworkClient Awake");     
        if(GlobalDefine.USE_TEST_SERVER)
        {
            m_HostIp = "203.0.113.57";
            m_Port = 8891;
        }
        else
        {
            m_HostIp = "live.example";
            m_Port = 8891;            
        }
    }

    // Use this for initialization
    void Start () {
        // Every list and result array is allocated before ConnectToServer starts the connect
        // thread, so the handlers that call Clear and Add on them find real objects.
        m_NetworkEquip = new List<int>();
        m_ArcadeRank = new List<arcadeRank_s>();
        m_MatchupRank = new List<matchupRank_s>();
        m_TrainingRank = new List<arcadeRank_s>();
        m_FriendList = new List<friendInfo_s>();
        m_100MRank = new List<challengeRank_s>();
        m_JumpRopeRank = new List<challengeRank_s>();
        m_RhinoRank = new List<challengeRank_s>();
        m_OctoRank = new List<challengeRank_s>();
        m_BalanceRank = new List<challengeRank_s>();
        m_NetworkGotPoint = new int[3];
        
        ConnectToServer();
    }
    
    void ReceiveTcpPacket()
    {	
        bool isRunning = true;
        while (isRunning)
        {	
            try
            {	            	                
                readSocket();
            }
            catch (Exception err)
            {
                CobDebug.Log("Error : " + err);
            }
        }
    }
    
    void FixedUpdate()
    {       
        // The UDP thread enqueues under this same lock, so packets are taken out whole and
        // dispatched on the main thread in arrival order. Dispatch runs while the lock is held, so
        // the UDP thread waits to enqueue until the queue is empty.
        lock (m_ReceivedP2PPackets)
        {
            while (m_ReceivedP2PPackets.Count > 0)
            {
                DispatchP2PPacket(m_ReceivedP2PPackets.Dequeue());
            }
        }

        if (m_Connected)
        {
            // Detects a dropped socket. It tears down both the peer session and the server
            // connection, then tells the player.
            if(!m_TcpClient.Connected)
            {
                CobDebug.Log("Disconnected");
                DisconnectP2P();
                DisconnectFromServer();
                
                cWindowManager.instance.DestroyCurWindow();
                cWindowManager.instance.CreateOKWindow("LOST_CONNECTION", new Rect(240f, 160f, 150, 50), cTextManager.instance.GetString(gameString_e.lost_connection));
            }
            else
            {
                try
                {
                    // Reads at most one framed message per fixed step. A burst of replies is
                    // therefore spread over several steps.
                    readSocket();
                }
                catch(Exception err)
                {
                    CobDebug.Log("Error : " + err);
                }
            } 

            // These three run on every step while connected. After a teardown in the branch above,
            // m_UdpClient is null and each returns at once.
            UpdateCheckConnection();
            SendHolePunching();
            SendPingContinuous();
        }
        
        // Startup phase. Once connected, it sends the data requests once, lets replies arrive for
        // 3 s of fixed time, then closes the connection. At a 0.02 s fixed step that is about 150
        // steps.
        if(!m_GetDataRequest)
        {
            if(m_ConnectionEnd)
            {
                if(m_Connected)
                {
                    if(!m_SendDataRequest)
                    {
                        // Version, server time, event list, server data and play info are
                        // requested together. Their replies are read one per step by readSocket.
                        send_ReqVersionCheck();
                        send_ReqServerTime();
						send_ReqEventList();
						send_ReqServerData();
                        send_ReqPlayInfo();
                        m_SendDataRequest = true;
                    }

                    m_GetDataTime += Time.deltaTime;
                    // When the 3 s window ends, the phase is marked done and the connection is
                    // closed, so the startup data is fetched over a short-lived connection.
                    if(m_GetDataTime > 3.0f)
                    {
                        m_GetDataTime = 0f;
                        m_SendDataRequest = false;

                        m_GetDataRequest = true;
                        DisconnectFromServer();
                    }
                }
                else
                {
                    // The connect attempt finished without connecting: the phase ends with no
                    // retry, and m_ConnectionEnd is cleared.
                    m_ConnectionEnd = false;
					m_GetDataRequest = true;
				}
            }
            else
            {
                m_GetDataTime += Time.deltaTime;
                // Still connecting after 3 s: the phase ends and CancelConnecting closes what
                // Connect built. Because it joins the connect thread, it returns only after the
                // blocking connect call has ended.
                if(m_GetDataTime > 3.0f)
                {
                    m_GetDataTime = 0f;
                    m_SendDataRequest = false;

                    m_GetDataRequest = true;
                    CancelConnecting();
                }
            }
        }
    }
    
    public void SortFriendList()
    {
        // Orders friends with CompareFriendList. List.Sort is not stable, so entries that compare
        // equal may swap places.
        m_FriendList.Sort(CompareFriendList);
    }
    
    /// <summary>
    /// Entries with a null name go last; then status 1 comes first, status 2 second and every other
    /// status third. For example, [null, "A" status 0, "B" status 2, "C" status 1] sorts to C, B,
    /// A, null.
    /// </summary>
    static int CompareFriendList(friendInfo_s a, friendInfo_s b)
    {
        if(a.name == null)
        {
            if(b.name == null)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        if(b.name == null)
        {
            return -1;
        }

        if(a.status == 1)
        {
            if(b.status == 1)
            {
                return 0;
            }
            return -1;
        }
        else if(a.status == 2)
        {
            if(b.status == 2)
            {
                return 0;
            }
            else if(b.status == 1)
            {
                return 1;
            }

            return -1;
        }
        else
        {
            if(b.status == 0)
            {
                return 0;
            }

            return 1;
        }
    }
    
    public void ConnectToServer()
    {
        // Cleared before the thread starts, so FixedUpdate keeps waiting until this attempt
        // finishes.
        m_ConnectionEnd = false;
        // Each call starts a new thread. m_ConnectionThread then refers to the newest one.
        m_ConnectionThread = new Thread(new ThreadStart(Connect));
        m_ConnectionThread.Start();
    }
    
    /// <summary>
    /// Abandons a pending or failed attempt. It waits for the connect thread, closes the sockets if
    /// Connect got as far as creating UDP, then resets the same fields DisconnectFromServer resets.
    /// It does not close reader and writer or notify statistics.
    /// </summary>
    public void CancelConnecting()
    {
        if (m_ConnectionThread.IsAlive)
        {
            m_ConnectionThread.Join(); // .NET has no Thread.Abort: the pending connect ends on its own first
        }
        // The TCP client is closed in this block as well, so it is closed only when a UDP client
        // exists.
        if (m_UdpClient != null)
        {
            m_UdpReceiveThread.Interrupt();
            m_UdpClient.Close();
            m_TcpClient.Close();
        }
        
        m_Writer = null;
        m_Reader = null;
        m_UdpReceiveThread = null;
        m_TcpClient = null;
        m_UdpClient = null;
        m_Connected = false;
        m_ConnectionEnd = false;
        
        m_SendPing = false;
        m_ReceivedIP = string.Empty;
        m_ReqMatchup = false;
        m_WaitingCheck = false;
        m_CheckConnectionTimeCnt = CHECK_CONNECTION_MAX_TIME + 1f;
        m_ServerPingTime = 3000f;
        m_ServerPingStartTime = 0f;
        for(int i=0;i<m_ServerPingTimeArray.Length;i++)
        {
            m_ServerPingTimeArray[i] = -1f;
        }
        m_ServerPingCnt = 0;

    }
    
    /// <summary>
    /// Runs on m_ConnectionThread. It binds the UDP socket and starts its receive thread before the
    /// blocking TCP connect, so the UDP port is already listening when the server learns of this
    /// client.
    /// </summary>
    void Connect()
    {
        m_ConnectionEnd = false;
        
        m_TcpClient = new TcpClient();
        
		// An older UDP client is closed first so the fixed local port can be bound again on
		// reconnect.
		if (m_UdpClient != null)
		{
			m_UdpClient.Close();
		}
        m_UdpClient = new UdpClient((int)m_InternalPort);

        m_UdpReceiveThread = new Thread(new ThreadStart(ReceiveUdpPacket));
        m_UdpReceiveThread.Priority = cGlobalManager.instance.THREAD_PRIORITY;
        m_UdpReceiveThread.Start();
        try
        {
            // Blocks until connected or failed. On failure the catch closes both sockets and the
            // receive thread, and the Connected check below then takes the failure branch.
            m_TcpClient.Connect(m_HostIp, m_Port);
        }
        catch (Exception err)
        {
            m_UdpReceiveThread.Interrupt();
            m_UdpClient.Close();
            m_TcpClient.Close();
            
            CobDebug.Log("Error : " + err);
            m_ConnectionEnd = true;
        }
        if (m_TcpClient.Connected)
        {
            // Reader and writer share one NetworkStream, so all message framing on both sides goes
            // through this stream.
            m_NetworkStream = m_TcpClient.GetStream();
            m_Writer = new BinaryWriter(m_NetworkStream);
            m_Reader = new BinaryReader(m_NetworkStream);
            
            CobDebug.Log("Connected True");            
            m_Connected = true;
        }
        else
        {
            CobDebug.Log("NotSuccess");
        }
        
        // Set last in both outcomes, after the stream, reader and writer have been built.
        m_ConnectionEnd = true;
    }
    
    /// <summary>
    /// Restores every opponent field to its declared default and clears the matching flags. It is
    /// called when a match ends, is cancelled or is replaced.
    /// </summary>
    public void ResetNetworkInfo()
    {
        m_NetworkEquip.Clear();
        m_NetworkId = string.Empty;
        m_NetworkCountry = 0;
        m_NetworkExp = 0;
        m_NetworkRank = 0;
        m_NetworkBabyWho = (int)babyWho_e.none;
        m_NetworkPkgEquip = -1;
        m_NetworkWinCount = 0;
        m_NetworkDrawCount = 0;
        m_NetworkLoseCount = 0;
        m_NetworkCanUseDash = false;
        m_NetworkCanUseDashAttack = false;
        m_NetworkCanUseTaunt = false;
        
        
        m_NetworkMissionPower      = 0;
        m_NetworkMissionSpeed      = 0;
        m_NetworkItemPowerPlus     = 0;
        m_NetworkItemSpeedPlus     = 0;
        m_NetworkItemPowerRatio  = 1f;
        m_NetworkItemSpeedRatio  = 1f;
        m_NetworkHasBigHead = false;
        m_NetworkSkillEnergyUpCnt = 0;
        m_NetworkSkillAutoTouchCnt = 0;
        
        m_NetworkIsMyRival = false;
        
        m_HasNetworkInfo = false;
        m_Matching = false;
    }

    /// <summary>
    /// Clears opponent info and results first, then, if connected, closes writer, reader and both
    /// sockets and resets the connection, heartbeat and ping state. If not connected, it falls back
    /// to CancelConnecting for a pending attempt.
    /// </summary>
    public void DisconnectFromServer()
    {     
        CobDebug.Log("DisconnectFromServer");

        ResetNetworkInfo();
        ResetNetworkResult();

        if (m_Connected)
        {            
            // Called while m_ReceivedIP still holds the external address, before it is cleared
            // below.
            cStatisticManager.instance.MatchupDisconnect(m_ReceivedIP);
            
            m_Writer.Close();
            m_Reader.Close();
            // The UDP thread is interrupted before its socket is closed. The catch in
            // ReceiveUdpPacket then ends that thread.
            m_UdpReceiveThread.Interrupt();
            m_TcpClient.Close();
            m_UdpClient.Close();
            
            m_Writer = null;
            m_Reader = null;
            m_UdpReceiveThread = null;
            m_TcpClient = null;
            m_UdpClient = null;
            m_Connected = false;
            m_ConnectionEnd = false;
			
            m_SendPing = false;
            
            m_ReceivedIP = string.Empty;
            m_ReqMatchup = false;
            m_WaitingCheck = false;
            m_CheckConnectionTimeCnt = CHECK_CONNECTION_MAX_TIME + 1f;

            m_ServerPingTime = 3000f;
            m_ServerPingStartTime = 0f;
            for(int i=0;i<m_ServerPingTimeArray.Length;i++)
            {
                m_ServerPingTimeArray[i] = -1f;
            }
            m_ServerPingCnt = 0;

        }
        
        else
        {
            CancelConnecting();
        }
    }
    
    /// <summary>
    /// Each server message starts with an int ID and an int byte size, and the matching handler
    /// then reads the payload field by field. The DataAvailable check keeps the call from blocking
    /// on an idle stream, but once a header is read, the handler's reads wait for the rest of the
    /// message. It always returns an empty string.
    /// </summary>
    public string readSocket()
    {
        if (!m_Connected)
        {
            return string.Empty;
        }
        
        if (m_NetworkStream.DataAvailable)
        {
            int packetID = m_Reader.ReadInt32();
            int packetSize = m_Reader.ReadInt32();
            
            CobDebug.Log("TcpPacket ID : " + packetID);
            CobDebug.Log("TcpPacket Size : " + packetSize);
            switch(packetID)
            {
            case 2:
                {
                    // Reads a length-prefixed character string and discards it.
                    UInt32 size = m_Reader.ReadUInt32();
                    char[] stringBuffer = m_Reader.ReadChars((int)size);
                    break;
                }
            case 101:
                {
                    // A game packet relayed through the TCP server, as sent by
                    // SendPacketP2PReliable on the other side. It is dispatched at once on the
                    // calling thread instead of going through the UDP queue.
                    int size = m_Reader.ReadInt32();
                    cPacketP2P packet = new cPacketP2P(m_Reader.ReadBytes(size));
                    DispatchP2PPacket(packet);
                    break;
                }
            case 201:
                {
                    receive_CheckConnection();
                    break;
                }
            case 1002:
                {
                    receive_ResMatchUp();
                    break;
                }
            case 1004:
                {
                    receive_ResCreateAccount();
                    break;
                }
            case 1006:
                {
                    receive_PingTest();
                    break;
                }
            case 1008:
                {
                    receive_InitP2PServer();
                    break;
                }
            case 1011:
                {
                    receive_JoinP2pServer();
                    break;
                }
            case 1016:
                {
                    receive_GameResult();
                    break;
                }
            case 1018:
                {
                    receive_CantQuickMatch();
                    break;
                }
            case 1020:
                {
                    receive_ResArcadeRanking();
                    break;
                }
            case 1022:
                {
                    receive_ResMatchupRanking();
                    break;
                }
            case 1023:
                {
                    receive_FriendList();
                    break;
                }
            case 1024:
                {
                    receive_FriendStatus();
                    break;
                }
            case 1026:
                {
                    receive_AddFriendSuccess();
                    break;
                }
            case 1027:
                {
                    receive_AddFriendFailed();
                    break;
                }
            case 1029:
                {
                    receive_DeleteFriendSuccess();
                    break;
                }
            case 1031:
                {
                    receive_RivalMatchRequest();
                    break;
                }
            case 1034:
                {
                    receive_RivalMatchRejected();
                    break;
                }
            case 1037:
                {
                    receive_RivalMatchCanceled();
                    break;
                }
            case 1039:
                {
                    receive_ResChangeNickname();
                    break;
                }
            case 1040:
                {
                    receive_FriendNicknameChanged();
                    break;
                }
            case 1041:
                {
                    receive_OpponentIPPort();
                    break;
                }
            case 1043:
                {
                    receive_ResPlayInfo();
                    break;
                }
            case 1045:
                {
                    receive_ResSaveDataSuccess();
                    break;
                }
            case 1046:
                {
                    receive_ResSaveDataFailed();
                    break;
                }
            case 1048:
                {
                    receive_ResLoadDataSuccess();
                    break;
                }
            case 1049:
                {
                    receive_ResLoadDataFailed();
                    break;
                }
            case 1051:
                {
                    receive_ResResetDataSuccess();
                    break;
                }
            case 1052:
                {
                    receive_ResResetDataFailed();
                    break;
                }
            case 1053:
                {
                    receive_RivalMatchUnavailable();
                    break;
                }
            case 1054:
                {
                    receive_OpponentDisconnected();
                    break;
                }
            case 1056:
                {
                    receive_OpponentRankInfo();
                    break;
                }
            case 1058:
                {
                    receive_ResTrainingRanking();
                    break;
                }
            case 1060:
                {
                    receive_ResPlayerInfo();
                    break;
                }
            case 1061:
                {
                    receive_OpponentQuit();
                    break;
                }
            case 1063:
                {
                    receive_CancelMatching();
                    break;
                }
            case 1065:
                {
                    receive_RelayServerInfo();
                    break;
                }
            case 1067:
                {
                    receive_ResVersionCheck();
                    break;
                }
            case 1069:
                {
                    receive_ResServerData();
                    break;
                }
			
			case 1070:
				{
					receive_GiftFromServer();
					break;
				}
			
            case 1071:
                {
                    receive_DummyInfo();
                    break;
                }
            case 1073:
                {
                    receive_DummyResult();
                    break;
                }
            case 1074:
                {
                    receive_ReqDummyEquipInfo();
                    break;
                }
            case 1076:
            {
                receive_GiftBabyFromServer();
                break;
            }
            
            case 1079:
            {
                receive_ResOlympicArcadeRanking();
                break;
            }
            case 1081:
            {
                receive_ResOlympicMatchupRanking();
                break;
            }
            case 1083:
            {
                receive_ResOlympicPlayInfo();
                break;
            }
            case 1085:
            {
                receive_ResOlympic100mRanking();
                break;
            }
            case 1087:
            {
                receive_ResOlympicJumpRopeRanking();
                break;
            }
            case 1089:
            {
                receive_ResOlympicRhinoRanking();
                break;
            }
            case 1091:
            {
                receive_ResOlympicOctoRanking();
                break;
            }
            case 1093:
            {
                receive_ResOlympicBalanceRanking();
                break;
            }
            case 1095:
            {
                receive_ResOlympicPlayerInfo();
                break;
            }
            case 1097:
            {
                receive_ResOlympicGameResult();
                break;
            }
            case 1099:
            {
                receive_ResCheckHubID();
                break;
            }
            case 1101:
            {
                receive_ResCheckHubLinkStatus();
                break;
            }
            case 1103:
            {
                receive_ResCheckMatchupConnection();
                break;
            }
            case 1105:
            {
                receive_ResCheckUserNickname();
                break;
            }
            case 1107:
            {
                receive_ResLinkHub();
                break;
            }
            case 1109:
            {
                receive_ResEventList();
                break;
            }
            case 1111:
            {
                receive_ResEventParam();
                break;
            }
            case 1113:
            {
                receive_ResUserIndex();
                break;
            }
            case 1115:
            {
                receive_ResServerNotice();
                break;
            }
	        case 1117:
            {
                receive_ResServerStatus();
                break;
            }
	        case 1119:
            {
                receive_ResCashPointState();
                break;
			}
			case 1121:
			{
                receive_ResCashPointUse();
                break;
			}
			case 1123:
			{
                receive_ResCashPointCharge();
                break;
			}
			case 1125:
			{
                receive_ResCashPointStartProcess();
                break;
			}
			case 1127:
			{
                receive_ResServerTime();
                break;
            }
            case 1129:
            {
                receive_ResRouletteList();
                break;
            }
            case 1131:
            {
                receive_ResRouletteReward();
                break;
            }
            case 1132:
            {
                receive_ReqUserAutoSave();
                break;
            }
            case 1136:
            {
                receive_ResChat();
                break;
            }
            case 1139:
            {
                receive_ResChatFilter();
                break;
            }
            case 1141:
            {
                receive_ResCashpointMissionCheck();
                break;
            }
            }
            return string.Empty;
        }
        else
        {
            return string.Empty;
        }
    }
    
    #region SendRequest
    
    /// <summary>
    /// Heartbeat: message 200 with an empty payload. Setting m_WaitingCheck and zeroing the counter
    /// makes UpdateCheckConnection time the reply from this send; a write failure is only logged.
    /// </summary>
    public void send_CheckConnection()
    {
        if(!m_Connected)
        {
            return;
        }
        
        CobDebug.Log("send_CheckConnection()");
        
        try
        {
            m_Writer.Write(200u);
            m_Writer.Write(0);
			m_Writer.Flush();
			
            m_WaitingCheck = true;
			m_CheckConnectionTimeCnt = 0;
        }
        catch (Exception err)
        {
            CobDebug.Log(err.ToString());
        }
    }
    
    /// <summary>
    /// Sends the connect type (the stored Olympic mode flag) first, then message 1001 with the
    /// identifier, country and the literal 120, which send_MyInfoP2P also uses as its base version.
    /// </summary>
    public void send_ReqMatchUp()
    {
        if(!m_Connected)
        {
            return;
        }

        int olympicMode = PlayerPrefs.GetInt("OlympicMode", 0);
        send_MatchupConnectType(olympicMode);

        m_Writer.Write(1001u);
        int strLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        // The size counts the 4-byte length prefix, the identifier bytes and the two trailing
        // ints. For example, a 10-character identifier gives 4 + 10 + 8 = 22.
        m_Writer.Write((UInt32)(4 + strLen + 8));
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);
        m_Writer.Write(cClientInfo.instance.Country);
        m_Writer.Write(120);
        m_Writer.Flush();
        
        m_ReqMatchup = true;
        // Captures the LAN address here so that later quick match and rival requests can send it.
        m_InternalIP = Network.player.ipAddress;
    }
    
    public void send_ReqCreateAccount(string newNickname)
    {
        if(!m_Connected)
        {
            return;
        }
        
        CobDebug.Log("send_ReqCreateAccount");
        m_Writer.Write(1003u);
        // Kept for receive_ResCreateAccount, which adopts or redisplays it.
        m_TempString = newNickname;
        
        int hubLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] hubBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        
        string nameString = newNickname;
        int strLen = nameString.Length;
        byte[] strBytes = Encoding.Default.GetBytes(nameString);
        
        // Two 4-byte length prefixes plus both strings. The nickname comes before the identifier
        // in this message, the reverse of send_ReqChangeNickname.
        m_Writer.Write(8 + hubLen + strLen);
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);      
        m_Writer.Write(hubLen);
        m_Writer.Write(hubBytes, 0, hubLen);      
        m_Writer.Flush();
    }

    /// <summary>
    /// Sends own external and internal endpoints plus the match type, so the server can pass them
    /// to the matched opponent.
    /// </summary>
    public void send_ReqQuickMatch()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1005u);      
        int receivedIpLen = m_ReceivedIP.Length;
        byte[] receivedIpString = Encoding.Default.GetBytes(m_ReceivedIP);
        int internalIpLen = m_InternalIP.Length;
        byte[] internalIpString = Encoding.Default.GetBytes(m_InternalIP);
        
        // Each address is a length prefix, its characters and a 2-byte port; the final 4 bytes are
        // the match type. For example, address lengths 11 and 13 give 4 + 11 + 2 + 4 + 13 + 2 + 4
        // = 40.
        m_Writer.Write(4 + receivedIpLen + 2 + 4 + internalIpLen + 2 + 4);
        m_Writer.Write(receivedIpLen);
        m_Writer.Write(receivedIpString, 0, receivedIpLen);
        m_Writer.Write(m_ReceivedPort);
        m_Writer.Write(internalIpLen);
        m_Writer.Write(internalIpString, 0, internalIpLen);
        m_Writer.Write(m_InternalPort);
        m_Writer.Write((int)m_QuickMatchType);
        m_Writer.Flush();
    }
    
    public void send_PingTestResult(int res)
    {
        if(!m_Connected)
        {
            return;
        }
        
        res = 3;
        m_Writer.Write(1007u);
        m_Writer.Write(4);
        m_Writer.Write(res);
        m_Writer.Flush();
    }
    
    /// <summary>
    /// After becoming the P2P server, tells the game server its own external address and port.
    /// </summary>
    public void send_ServerInitialized()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1009u);
        m_Writer.Write(4 + m_ReceivedIP.Length + 2);
        m_Writer.Write(m_ReceivedIP.Length);
        
        byte[] tempArray = Encoding.Default.GetBytes(m_ReceivedIP);
        m_Writer.Write(tempArray, 0, m_ReceivedIP.Length);
        m_Writer.Write(m_ReceivedPort);
        m_Writer.Flush();
    }
    
    public void send_ServerInitializedFail()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1010u);
        m_Writer.Write(0);
        m_Writer.Flush();
    }
    
    public void send_JoinedServer()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1012u);
        m_Writer.Write(0);
        m_Writer.Flush();
    }
    
    public void send_JoinedServerFailed()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1013u);
        m_Writer.Write(0);
        m_Writer.Flush();
    }
    
    public void send_GameStart()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1014u);
        m_Writer.Write(0);
        m_Writer.Flush();
    }
    
    /// <summary>
    /// Reports the match outcome as six ints. The size of 24 covers exactly those six 4-byte
    /// values.
    /// </summary>
    public void send_GameResult(MatchResult win, int point, int medal, int attack, int avoid, int counter)
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1015u);
        m_Writer.Write(6 * 4);
        m_Writer.Write((int)win);
        m_Writer.Write(point);
        m_Writer.Write(medal);
        m_Writer.Write(attack);
        m_Writer.Write(avoid);
        m_Writer.Write(counter);
        m_Writer.Flush();
    }
    
    public void send_CancelQuickMatch()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1017u);
        m_Writer.Write(0);
        m_Writer.Flush();
    }
    
    public void send_ReqArcadeRanking()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1019u);       
        int strLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        // Length prefix, identifier, then MaxStage and HighScore, which gives the 12 fixed bytes.
        m_Writer.Write(12 + strLen);
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);           
        m_Writer.Write(cClientInfo.instance.MaxStage);
        m_Writer.Write(cClientInfo.instance.HighScore);
        m_Writer.Flush();
    }
    
    public void send_ReqMatchupRanking()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1021u);
        int strLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        m_Writer.Write(4 + strLen);
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);       
        m_Writer.Flush();
    }
    
    public void send_ReqAddFriend(string friendName)
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1025u);    
        int nameLen = friendName.Length;
        m_Writer.Write(4  + nameLen);       
        byte[] strBytes = Encoding.Default.GetBytes(friendName);
        m_Writer.Write(nameLen);
        m_Writer.Write(strBytes, 0, nameLen);     
        m_Writer.Flush();
    }
    
    public void send_ReqDeleteFriend(string friendName)
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1028u); 
        int nameLen = friendName.Length;
        m_Writer.Write(4 + nameLen);       
        byte[] strBytes = Encoding.Default.GetBytes(friendName);
        m_Writer.Write(nameLen);
        m_Writer.Write(strBytes, 0, nameLen);       
        m_Writer.Flush();
    }
    
    public void send_ReqRivalMatch(string friendName)
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1030u);        
        int friendLen = friendName.Length;
        int receivedIpLen = m_ReceivedIP.Length;
        int internalIpLen = m_InternalIP.Length;
        
        // The friend name, then own external and internal endpoints, each with a length prefix and
        // a 2-byte port.
        m_Writer.Write(4 + friendLen + 4 + receivedIpLen + 2 + 4 + internalIpLen + 2);
        byte[] strBytes = Encoding.Default.GetBytes(friendName);
        m_Writer.Write(friendLen);
        m_Writer.Write(strBytes, 0, friendLen);
        strBytes = Encoding.Default.GetBytes(m_ReceivedIP);
        m_Writer.Write(receivedIpLen);
        m_Writer.Write(strBytes, 0, receivedIpLen);
        m_Writer.Write(m_ReceivedPort);
        
        strBytes = Encoding.Default.GetBytes(m_InternalIP);
        m_Writer.Write(internalIpLen);
        m_Writer.Write(strBytes, 0, internalIpLen);
        m_Writer.Write(m_InternalPort);
        m_Writer.Flush();
    }
    
    public void send_AcceptRivalMatch()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1032u);
        int receivedIpLen = m_ReceivedIP.Length;
        int internalIpLen = m_InternalIP.Length;
        
        // Accepting a rival match sends the same two endpoints as a quick match request, so the
        // server can pair the two players.
        m_Writer.Write(4 + receivedIpLen + 2 + 4 + internalIpLen + 2);
        byte[] strBytes = Encoding.Default.GetBytes(m_ReceivedIP);
        m_Writer.Write(receivedIpLen);
        m_Writer.Write(strBytes, 0, receivedIpLen);
        m_Writer.Write(m_ReceivedPort);
        
        strBytes = Encoding.Default.GetBytes(m_InternalIP);
        m_Writer.Write(internalIpLen);
        m_Writer.Write(strBytes, 0, internalIpLen);
        m_Writer.Write(m_InternalPort);
        m_Writer.Flush();
    }
    
    public void send_RejectRivalMatch()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1033u);
        m_Writer.Write(0);
        m_Writer.Flush();
    }
    
    public void send_ReqGameOver()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1035u);
        m_Writer.Write(0);
        m_Writer.Flush();
    }
    
    public void send_CancelRivalMatchRequest()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1036u);
        m_Writer.Write(0);
        m_Writer.Flush();
    }
    
    public void send_ReqChangeNickname(string newNickname)
    {
        if(!m_Connected)
        {
            return;
        }

        m_Writer.Write(1038u);

        int hubLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] hubBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);        
        // Kept for receive_ResChangeNickname.
        m_TempString = newNickname;
        string nameString = newNickname;
        int strLen = nameString.Length;
        byte[] strBytes = Encoding.Default.GetBytes(nameString);
        
        // Two length prefixes plus both strings. The identifier comes first here.
        m_Writer.Write((UInt32)(8 + strLen + hubLen));
        m_Writer.Write(hubLen);
        m_Writer.Write(hubBytes, 0, hubLen);
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);   
        m_Writer.Flush();  
    }

    
    /// <summary>
    /// Sends the stored records plus a text block describing the selected character's equipment, so
    /// the server can show it to other players.
    /// </summary>
    public void send_ReqPlayInfo()
    {
        CobDebug.Log("send_ReqPlayInfo");

        if(!m_Connected)
        {
            return;
        }

        m_Writer.Write(1042u);
        
        int hubLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] hubBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        
        // The block is newline-separated text: the character index, then, if one is selected and
        // has equipment, the item count and each item id. receive_ResPlayerInfo reads the same
        // lines in that order.
        MemoryStream stream = new MemoryStream();
        StreamWriter writer = new StreamWriter(stream);
        writer.WriteLine(cClientInfo.instance.BabyWho);
        if(cClientInfo.instance.BabyWho != (int)babyWho_e.none && cClientInfo.instance.Equip[cClientInfo.instance.BabyWho].Count > 0)
        {

            writer.WriteLine(cClientInfo.instance.Equip[cClientInfo.instance.BabyWho].Count);
            for(int i = 0; i < cClientInfo.instance.Equip[cClientInfo.instance.BabyWho].Count; i++)
            {
                writer.WriteLine(cClientInfo.instance.Equip[cClientInfo.instance.BabyWho][i]);
            }
        }
        writer.Close();
        byte[] itemData = stream.ToArray();
        CobDebug.Log("itemData.Length : " + itemData.Length);
        // The 9 * 4 stands for the nine 4-byte values written besides the two byte arrays: the
        // length prefix, four records, the block length, the big head flag, Exp and Con.
        m_Writer.Write((UInt32)(9 * 4 + hubLen + itemData.Length));
        m_Writer.Write(hubLen);
        m_Writer.Write(hubBytes, 0, hubLen);
        m_Writer.Write(cClientInfo.instance.MaxStage);
        m_Writer.Write(cClientInfo.instance.HighScore);
        m_Writer.Write(cClientInfo.instance.TrainingMaxStage);
        m_Writer.Write(cClientInfo.instance.TrainingMaxScore);
        m_Writer.Write(itemData.Length);
        m_Writer.Write(itemData, 0, itemData.Length);
        int bigHead = 0;
        if(cClientInfo.instance.isEquippedItem(ItemType.big_head))
        {
            bigHead = 1;
        }
        m_Writer.Write(bigHead);
		m_Writer.Write(cClientInfo.instance.Exp);
		m_Writer.Write(cClientInfo.instance.Con);
		
        m_Writer.Flush();
        stream.Close();
    }
    
    /// <summary>
    /// Uploads the full save as text with three tagged sections. receive_ResLoadDataSuccess looks
    /// for the same opening tags, so the tag strings on both sides must match exactly.
    /// </summary>
    public void send_ReqSaveData()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1044u);
        CobDebug.Log("send_ReqSaveData UDID : " + cClientInfo.instance.UniqueIdentifier);
        int strLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        
        MemoryStream stream = new MemoryStream();
        StreamWriter writer = new StreamWriter(stream);
        
        writer.WriteLine("<DataFile>");
        cClientInfo.instance.WriteDataFile(writer);        
        writer.WriteLine("</DataFile>");
        
        writer.WriteLine("<OlympicDataFile>");
        cClientInfo.instance.WriteOlympicDataFile(writer);        
        writer.WriteLine("</OlympicDataFile>");
        
        writer.WriteLine("<PaidDataFile>");
        cClientInfo.instance.WritePaidDataFile(writer);        
        writer.WriteLine("</PaidDataFile>");
        
        writer.Close();
        byte[] itemData = stream.ToArray();     
        
        // 8 covers the identifier length prefix and the data length prefix.
        m_Writer.Write(8 + strLen + itemData.Length);        
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);       
        m_Writer.Write(itemData.Length);
        m_Writer.Write(itemData, 0, itemData.Length);
        m_Writer.Flush();
        stream.Close();
    }
    
    public void send_ReqLoadData()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1047u);
        // Loading looks the save up by the hub user name, not by the device identifier that saving
        // uses.
        string hubUserName = GalraRexBinding.GetHubUserName();
        int strLen = hubUserName.Length;
        byte[] strBytes = Encoding.Default.GetBytes(hubUserName);
        m_Writer.Write(4 + strLen);        
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);  
        m_Writer.Flush();
    }
    
    public void send_ReqResetData()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1050u);
        int strLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        m_Writer.Write(4 + strLen);        
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);       
        m_Writer.Flush();
    }
    
    public void send_ReqOpponentRank()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1055u);
        m_Writer.Write(0);      
        m_Writer.Flush();
    }
    
    public void send_ReqTrainingRanking()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1057u);       
        int strLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        m_Writer.Write(12 + strLen);
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);       
        m_Writer.Write(cClientInfo.instance.TrainingMaxStage);
        m_Writer.Write(cClientInfo.instance.TrainingMaxScore);
        m_Writer.Flush();
    }
    
    public void send_ReqPlayerInfo(string playerId)
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1059u);    
        int nameLen = playerId.Length;
        m_Writer.Write(4 + nameLen);       
        byte[] strBytes = Encoding.Default.GetBytes(playerId);
        m_Writer.Write(nameLen);
        m_Writer.Write(strBytes, 0, nameLen);      
        m_Writer.Flush();
    }
    
    /// <summary>
    /// Reports the averaged heartbeat time in milliseconds, sent before each quick match request in
    /// the requeue paths.
    /// </summary>
    public void send_ServerPingResult(int result)
    {
        if(!m_Connected)
        {
            return;
        }

        m_Writer.Write(1062u);
        m_Writer.Write(4);
        m_Writer.Write(result); 
    }

    /// <summary>
    /// Forwards a purchase record to the server, together with the device identifier.
    /// </summary>
    public void send_ReceiptLog(string purchase_date,
                                      string original_purchase_date,
                                      string product_id,
                                      string itemName,
                                      float  itemPrice,
                                      int    quantity,
                                      string transaction_id,
                                      string original_transaction_id,
                                      string app_item_id,
                                      string version_external_identifier,
                                      string bid,
                                      string modelName,
                                      string bvrs)
    {
        CobDebug.Log("send_ReceiptLog");
        if(!m_Connected)
        {
            return;
        } 
            
        CobDebug.Log("send_ReceiptLog Connected");
        m_Writer.Write(1064u);
        
        string deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
        int deviceUniqueIdentifierLen = deviceUniqueIdentifier.Length;

        int purchase_dateLen = purchase_date.Length;
        int original_purchase_dateLen = original_purchase_date.Length;
        int product_idLen = product_id.Length;
        int itemNameLen = itemName.Length;
        int transaction_idLen = transaction_id.Length;
        int original_transaction_idLen = original_transaction_id.Length;
        
        int app_item_idLen = app_item_id.Length;
        int version_external_identifierLen = version_external_identifier.Length;        
        
        int bidLen = bid.Length;
        int modelNameLen = modelName.Length;
        int bvrsLen = bvrs.Length;
        
        // 14 * 4 covers twelve 4-byte length prefixes plus the 4-byte price and the 4-byte
        // quantity; the rest is the string bytes.
        m_Writer.Write(14 * 4 + deviceUniqueIdentifierLen + purchase_dateLen + original_purchase_dateLen + product_idLen 
            + itemNameLen + transaction_idLen + original_transaction_idLen + app_item_idLen + version_external_identifierLen + bidLen + modelNameLen + bvrsLen);
        
        
        byte[] receiptLog = Encoding.Default.GetBytes(deviceUniqueIdentifier);
        m_Writer.Write(deviceUniqueIdentifierLen);
        m_Writer.Write(receiptLog, 0, deviceUniqueIdentifierLen); 
        
        receiptLog = Encoding.Default.GetBytes(purchase_date);
        m_Writer.Write(purchase_dateLen);
        m_Writer.Write(receiptLog, 0, purchase_dateLen); 
        
        receiptLog = Encoding.Default.GetBytes(original_purchase_date);
        m_Writer.Write(original_purchase_dateLen);
        m_Writer.Write(receiptLog, 0, original_purchase_dateLen); 
        
        receiptLog = Encoding.Default.GetBytes(product_id);
        m_Writer.Write(product_idLen);
        m_Writer.Write(receiptLog, 0, product_idLen); 
        
        receiptLog = Encoding.Default.GetBytes(itemName);
        m_Writer.Write(itemNameLen);
        m_Writer.Write(receiptLog, 0, itemNameLen); 
        m_Writer.Write(itemPrice);
        m_Writer.Write(quantity);
        
        receiptLog = Encoding.Default.GetBytes(transaction_id);
        m_Writer.Write(transaction_idLen);
        m_Writer.Write(receiptLog, 0, transaction_idLen); 
        
        receiptLog = Encoding.Default.GetBytes(original_transaction_id);
        m_Writer.Write(original_transaction_idLen);
        m_Writer.Write(receiptLog, 0, original_transaction_idLen); 
        
        receiptLog = Encoding.Default.GetBytes(app_item_id);
        m_Writer.Write(app_item_idLen);
        m_Writer.Write(receiptLog, 0, app_item_idLen); 
        
        receiptLog = Encoding.Default.GetBytes(version_external_identifier);
        m_Writer.Write(version_external_identifierLen);
        m_Writer.Write(receiptLog, 0, version_external_identifierLen); 
        
        receiptLog = Encoding.Default.GetBytes(bid);
        m_Writer.Write(bidLen);
        m_Writer.Write(receiptLog, 0, bidLen); 
        
        receiptLog = Encoding.Default.GetBytes(modelName);
        m_Writer.Write(modelNameLen);
        m_Writer.Write(receiptLog, 0, modelNameLen); 
        
        receiptLog = Encoding.Default.GetBytes(bvrs);
        m_Writer.Write(bvrsLen);
        m_Writer.Write(receiptLog, 0, bvrsLen); 
        
        m_Writer.Flush();
    }
    
    
    public void send_ReqVersionCheck()
    {
        CobDebug.Log("send_ReqVersionCheck");
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1066u);
        m_Writer.Write(0);
        m_Writer.Flush();
    }
    
    public void send_ReqServerData()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1068u);
        m_Writer.Write(0);
        m_Writer.Flush();
    }
    
    
    /// <summary>
    /// Reports a match against a dummy. The dummy index is parsed from the text after '_' in
    /// m_NetworkUniqueIdentifier, so "dummy_42" sends 42; it works only with identifiers made by
    /// receive_DummyInfo.
    /// </summary>
    public void send_ReqDummyResut(int result, int point)
    {
        if(!m_Connected)
        {
            return;
        }

        m_Writer.Write(1072u);
        m_Writer.Write(12);

        int uniqueUserIndex = Convert.ToInt32(m_NetworkUniqueIdentifier.Split('_')[1]);
        
        m_Writer.Write(uniqueUserIndex);
        m_Writer.Write(result);
        m_Writer.Write(point);
        m_Writer.Flush();
    }
    
    /// <summary>
    /// Answers the server's request for a dummy's equipment. It uses the same text layout that
    /// receive_DummyInfo parses: character, package, count, then item ids.
    /// </summary>
    public void send_ResDummyEquipInfo(int dummyIndex, int babyWho, int pkgEquip, List<int> equip)
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1075u);
        MemoryStream stream = new MemoryStream();
        StreamWriter writer = new StreamWriter(stream);
        writer.WriteLine(babyWho);
        writer.WriteLine(pkgEquip);
        writer.WriteLine(equip.Count);
        for(int i = 0 ; i < equip.Count ; i++)
        {
            writer.WriteLine(equip[i]);
        }
        
        writer.Close();
        // MemoryStream.ToArray still returns the contents after Close, so the bytes read on the
        // next line are complete.
        stream.Close();
        byte[] itemData = stream.ToArray();        
        m_Writer.Write(2 * 4 + itemData.Length);
        m_Writer.Write(dummyIndex);
        m_Writer.Write(itemData.Length);
        m_Writer.Write(itemData, 0, itemData.Length);             
        m_Writer.Flush();
    }
    
    /// <summary>
    /// Sends the mode ahead of a matchup request, so the server can tell regular and Olympic
    /// matchups apart.
    /// </summary>
    public void send_MatchupConnectType(int mode)
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1077u);
        m_Writer.Write(4);
        m_Writer.Write(mode);
        m_Writer.Flush();
    }
    
    //Olympic
    public void send_ReqOlympicArcadeRanking()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1078u);       
        int strLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        m_Writer.Write(4 + strLen);
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);
        m_Writer.Flush();
    }
    public void send_ReqOlympicMatchupRanking()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1080u);
        int strLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        m_Writer.Write(4 + strLen);
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);       
        m_Writer.Flush();
    }
    public void send_ReqOlympicPlayInfo()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1082u); 
        int strLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        
        // 20 + 8 covers the seven 4-byte values written after the identifier: six records and the
        // country.
        m_Writer.Write(4 + strLen + 20 + 8);
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);     
        m_Writer.Write(cClientInfo.instance.SportsMaxRound);
		m_Writer.Write(cClientInfo.instance.RunBestTime);
		m_Writer.Write(cClientInfo.instance.JumpRopeBestCount);
		m_Writer.Write(cClientInfo.instance.RhinoBestDistance);
		m_Writer.Write(cClientInfo.instance.OctoBestCount);
		m_Writer.Write(cClientInfo.instance.BalanceBestTime);
        m_Writer.Write(cClientInfo.instance.Country);
        m_Writer.Flush();
    }
    public void send_ReqOlympic100mRanking()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1084u);       
        int strLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        m_Writer.Write(4 + strLen);
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);
        m_Writer.Flush();
    }
    public void send_ReqOlympicJumpRopeRanking()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1086u);       
        int strLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        m_Writer.Write(4 + strLen);
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);
        m_Writer.Flush();
    }
    public void send_ReqOlympicRhinoRanking()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1088u);       
        int strLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        m_Writer.Write(4 + strLen);
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);
        m_Writer.Flush();
    }
    public void send_ReqOlympicOctoRanking()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1090u);       
        int strLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        m_Writer.Write(4 + strLen);
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);
        m_Writer.Flush();
    }
    public void send_ReqOlympicBalanceRanking()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1092u);       
        int strLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        m_Writer.Write(4 + strLen);
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);
        m_Writer.Flush();
    }
    
    public void send_ReqOlympicPlayerInfo(string playerId)
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1094u);    
        int nameLen = playerId.Length;
        m_Writer.Write(4 + nameLen);       
        byte[] strBytes = Encoding.Default.GetBytes(playerId);
        m_Writer.Write(nameLen);
        m_Writer.Write(strBytes, 0, nameLen);      
        m_Writer.Flush();
    }
    
    /// <summary>
    /// Updates local counters before sending. A draw adds a draw for both sides; a loss adds a win
    /// for the opponent; any other result adds an own win and an opponent loss.
    /// </summary>
    public void send_ReqOlympicGameResult(MatchResult win, int point, int medal)
    {
        if(!m_Connected)
        {
            return;
        }
        
        switch(win)
        {
        case MatchResult.Draw :
            cClientInfo.instance.SportsDrawCount++;
            m_NetworkDrawCount++;
            break;
    
        case MatchResult.Lose :
            cClientInfo.instance.SportsLoseCount++;
            m_NetworkWinCount++;
            break;
        default :
            cClientInfo.instance.SportsWinCount++;
            m_NetworkLoseCount++;
            break;
        }
        
        m_Writer.Write(1096u);
        m_Writer.Write(3 * 4);
        m_Writer.Write((int)win);
        m_Writer.Write(point);
        m_Writer.Write(medal);
        m_Writer.Flush();
    }
    
    public void send_ReqCheckHubID(string hubID)
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1098u);    
        int nameLen = hubID.Length;
        m_Writer.Write(4 + nameLen);       
        byte[] strBytes = Encoding.Default.GetBytes(hubID);
        m_Writer.Write(nameLen);
        m_Writer.Write(strBytes, 0, nameLen);      
        m_Writer.Flush();
    }
    
    public void send_ReqCheckHubLinkStatus()
    {
        CobDebug.Log("send_ReqCheckHubLinkStatus");
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1100u);    
        int strLen = cClientInfo.instance.UserID.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UserID);
        m_Writer.Write(4 + strLen);        
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);      
        m_Writer.Flush();
    }
    
    public void send_ReqCheckMatchupConnection()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1102u);    
        int strLen = cClientInfo.instance.UserID.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UserID);
        m_Writer.Write(4 + strLen);        
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);      
        m_Writer.Flush();
    }
    
    public void send_ReqCheckUserNickname()
    {
        CobDebug.Log("send_ReqCheckUserNickname : " + cClientInfo.instance.UserID);
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1104u);   
        int strLen = cClientInfo.instance.UserID.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UserID);
        m_Writer.Write(4 + strLen);      
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);  
        m_Writer.Flush();
    }
    
    public void send_ReqLinkHub()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1106u);   
        int strLen = cClientInfo.instance.UserID.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UserID);
        // An empty identifier, or one starting with '#', is replaced by the hub user name before
        // the request is built, and that replacement is kept in cClientInfo.
        if(String.Empty == cClientInfo.instance.UniqueIdentifier || cClientInfo.instance.UniqueIdentifier[0] == '#')
        {
            cClientInfo.instance.UniqueIdentifier = GalraRexBinding.GetHubUserName();
        }
        int strLen2 = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] strBytes2 = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        // Two length prefixes plus the UserID and the identifier.
        m_Writer.Write(8 + strLen + strLen2);       
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);   
        m_Writer.Write(strLen2);
        m_Writer.Write(strBytes2, 0, strLen2);          
        m_Writer.Flush();
    }
    
    /// <summary>
    /// Part of the startup batch. The reply lists active event ids, which receive_ResEventList may
    /// follow up with send_ReqEventParam.
    /// </summary>
    public void send_ReqEventList()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1108u);
        m_Writer.Write(4);
        m_Writer.Write((int)cClientInfo.OS_VERSION);
        m_Writer.Flush();
    }
    
    public void send_ReqEventParam(int eventID)
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1110u);
        m_Writer.Write(8);
        m_Writer.Write(eventID);
        m_Writer.Write((int)cClientInfo.OS_VERSION);
        m_Writer.Flush();
    }
    
    public void send_ReqUserIndex()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1112u);
        // The 8-byte size matches the index written next, which the server's reply also carries as
        // an Int64.
        m_Writer.Write(8);
        m_Writer.Write(cClientInfo.instance.UserIndex);
        m_Writer.Flush();
        
        CobDebug.Log("send_ReqUserIndex : " + cClientInfo.instance.UserIndex);
    }
    
    public void send_ReqServerNotice()
    {
        if(!m_Connected)
        {
            return;
        }
        
        CobDebug.Log("send_ReqServerNotice");
        
        m_Writer.Write(1114u);
        // Cleared before asking, so until the reply arrives the notice reads as absent.
        m_ServerNoticeStr = string.Empty;
        string langCode = cDeviceLocaleInfo.GetLanguageCode();
        int strLen = langCode.Length;
        byte[] strBytes = Encoding.Default.GetBytes(langCode);      
        m_Writer.Write(4 + strLen);    
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);  
        m_Writer.Flush();
    }
    
    public void send_ReqServerStatus()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1116u);
        m_ServerStatusStr = string.Empty;
        string langCode = cDeviceLocaleInfo.GetLanguageCode();
        int strLen = langCode.Length;
        byte[] strBytes = Encoding.Default.GetBytes(langCode);      
        m_Writer.Write(4 + strLen);    
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);  
        m_Writer.Flush();
    }

    public void send_ReqCashPointState()
    {
        CobDebug.Log("send_ReqCashPointState");
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1118u);
        m_Writer.Write(0);
        m_Writer.Flush();
    }
    
    /// <summary>
    /// Requests a purchase with cash points. The checksum uses the modulus received in the last
    /// state reply.
    /// </summary>
    public void send_ReqCashPointUse(int itemId, string itemName, int itemPrice)
    {
        CobDebug.Log("send_ReqCashPointUse : " + itemId +", " + itemName + ", " + itemPrice);
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1120u);
        
        int itemNameLen = itemName.Length;
        byte[] itemNameBytes = Encoding.Default.GetBytes(itemName);
        
        m_Writer.Write(12 + itemNameLen + 8);
        m_Writer.Write(itemId);
        m_Writer.Write(itemNameLen);
        m_Writer.Write(itemNameBytes, 0, itemNameLen); 
        
        m_Writer.Write(itemPrice);
        
        // For example, UserIndex 7, price 100 and modulus 13 give (7 + 100 + 13) * 7 = 840, and
        // 840 % 13 = 8.
        long checkSum = (cClientInfo.instance.UserIndex + itemPrice + m_CashPointRandomValue) * cClientInfo.instance.UserIndex % m_CashPointRandomValue;
        m_Writer.Write(checkSum);
        
        
        m_Writer.Flush();
    }
	
    /// <summary>
    /// The size of 24 covers price, type, chargePoint, the 8-byte checksum and reqType.
    /// </summary>
    public void send_ReqCashPointCharge(float price, int type, int chargePoint, int reqType)
    {
        CobDebug.Log("send_ReqCashPointCharge : " + price + ", " + type + ", " + chargePoint + ", " + reqType);
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1122u);
        
        m_Writer.Write(24);
        m_Writer.Write(price);
        m_Writer.Write(type);
        m_Writer.Write(chargePoint);
        
        // The same formula as a purchase, except the point amount counts twice. For example,
        // UserIndex 7, chargePoint 50 and modulus 13 give (7 + 100 + 13) * 7 % 13 = 8.
        long checkSum = (cClientInfo.instance.UserIndex + chargePoint * 2 + m_CashPointRandomValue) * cClientInfo.instance.UserIndex % m_CashPointRandomValue;
        m_Writer.Write(checkSum);
        
        m_Writer.Write(reqType);
        
        
        m_Writer.Flush();
    }
	
	public void send_ReqCashpointProcessStart()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1124u);
        m_Writer.Write(0);
        m_Writer.Flush();
    }
    
	public void send_ReqServerTime()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1126u);
        m_Writer.Write(0);
        m_Writer.Flush();
    }
    
    public void send_ReqRouletteList()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1128u);
        m_Writer.Write(8);
        m_Writer.Write(cClientInfo.instance.UserIndex);
    }
    
    public void send_ReqRouletteReward()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1130u);
        m_Writer.Write(0);
    }
    
    /// <summary>
    /// Answers the server's autosave request (1132) with the same body as send_ReqSaveData under ID
    /// 1133.
    /// </summary>
    public void send_ResUserAutoSave()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1133u);
        
        
        CobDebug.Log("send_ResUserAutoSave UDID : " + cClientInfo.instance.UniqueIdentifier);

        int strLen = cClientInfo.instance.UniqueIdentifier.Length;
        byte[] strBytes = Encoding.Default.GetBytes(cClientInfo.instance.UniqueIdentifier);
        
        MemoryStream stream = new MemoryStream();
        StreamWriter writer = new StreamWriter(stream);
        
        writer.WriteLine("<DataFile>");
        cClientInfo.instance.WriteDataFile(writer);        
        writer.WriteLine("</DataFile>");
        
        writer.WriteLine("<OlympicDataFile>");
        cClientInfo.instance.WriteOlympicDataFile(writer);        
        writer.WriteLine("</OlympicDataFile>");
        
        writer.WriteLine("<PaidDataFile>");
        cClientInfo.instance.WritePaidDataFile(writer);        
        writer.WriteLine("</PaidDataFile>");
        
        writer.Close();
        byte[] itemData = stream.ToArray();     
        
        m_Writer.Write(8 + strLen + itemData.Length);        
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);       
        m_Writer.Write(itemData.Length);
        m_Writer.Write(itemData, 0, itemData.Length);
        m_Writer.Flush();
        stream.Close();
    }
    
    public void send_ReqOSInfo()
    {
        if(!m_Connected)
        {
            return;
        }
        
        CobDebug.Log("send_ReqOSInfo");

        m_Writer.Write(1134u);
        m_Writer.Write(4);
        m_Writer.Write((int)cClientInfo.OS_VERSION);
        m_Writer.Flush();
    }
    
    /// <summary>
    /// Type 4 carries a UTF-8 message with its byte length; the size then grows by 4 plus those
    /// bytes. Other types send only type and side, where left is 1 and right is 2.
    /// </summary>
    public void send_ReqChat(int type, bool isLeft, string message)
    {
        if(!m_Connected)
        {
            return;
        }
        m_Writer.Write(1135u);
        
        byte[] strBytes = Encoding.UTF8.GetBytes(message);
        int strLen = strBytes.Length;
        if(type == 4)
        {
            m_Writer.Write(12 + strLen);
        }
        else
        {
            m_Writer.Write(8);
        }
        m_Writer.Write(type);
        m_Writer.Write(isLeft ? 1 : 2);
        if(type == 4)
        {
            m_Writer.Write(strLen);
            m_Writer.Write(strBytes, 0, strLen);
        }
        
        m_Writer.Flush();
        
    }
    
    public void send_ReqLanguageInfo()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1137u);
        string langCode = cDeviceLocaleInfo.GetLanguageCode();
        int strLen = langCode.Length;
        byte[] strBytes = Encoding.Default.GetBytes(langCode);      
        m_Writer.Write(4 + strLen);    
        m_Writer.Write(strLen);
        m_Writer.Write(strBytes, 0, strLen);  
        m_Writer.Flush();
    }
    
    public void send_ReqChatFilter()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1138u);
        m_Writer.Write(4);
        m_Writer.Write(cChatManager.instance.FilterVersion);
        m_Writer.Flush();
    }
    
    public void send_ReqCashpointMissionCheck()
    {
        if(!m_Connected)
        {
            return;
        }
        
        m_Writer.Write(1140u);
        m_Writer.Write(0);
        m_Writer.Flush();
    }

    #endregion
    
    #region ReceivedPacket
    
    /// <summary>
    /// Heartbeat reply. It turns the time since m_ServerPingStartTime into a rolling average of up
    /// to three round trips, then clears the waiting state.
    /// </summary>
    void receive_CheckConnection()
    {
        float time = Time.realtimeSinceStartup - m_ServerPingStartTime;
        
        float avg = 0f;
        int cnt = 0;
        // The index advances before the write. The slot just written is never -1 unless the time
        // itself is, so cnt is at least 1. For example, replies of 0.1 and 0.3 after a reset fill
        // slots 1 and 2 and average 0.2.
        m_ServerPingCnt = (m_ServerPingCnt + 1) % m_ServerPingTimeArray.Length;
        m_ServerPingTimeArray[m_ServerPingCnt] = time;
        foreach(var item in m_ServerPingTimeArray)
        {
            if(item == -1)
            {
                continue;
            }
            
            avg += item;
            cnt++;
        }
        
        m_ServerPingTime = avg / cnt;
        
        // Replies arriving more than 5 s after the send are logged with the elapsed time.
        if(m_CheckConnectionTimeCnt > 5f)
        {
            CobDebug.Log("receive_CheckConnection : " + m_CheckConnectionTimeCnt);
        }
        
        CobDebug.Log("receive_CheckConnection()");
		m_WaitingCheck = false;
		m_CheckConnectionTimeCnt = 0.0f;
        
        if(m_WaitingWindowOn)
        {
  			cWindowManager.instance.DestroyCurWindow();
    		m_WaitingWindowOn = false;
        }
    }
    
    /// <summary>
    /// Matchup answer. The payload is always read in full before branching: result code, name, exp
    /// and ranking.
    /// </summary>
    void receive_ResMatchUp()
    {
        int win = m_Reader.ReadInt32();
        int stringLen = m_Reader.ReadInt32();
        char[] strBuffer = m_Reader.ReadChars(stringLen);
        int exp = m_Reader.ReadInt32();
        int ranking = m_Reader.ReadInt32();   
        
        cWindowManager.instance.DestroyCurWindow();
        // -1 means an account is needed, 0 a database error, 1 accepted, -2 an update needed, -3
        // server full and -4 already logged in. Every other negative or error branch ends the
        // connection.
        if(win == -1)
        {
            // A UserID equal to this literal, or starting with '@', gets a nickname prompt instead
            // of automatic account creation under the current ID.
            if("EXPOTATO" == cClientInfo.instance.UserID || 
                cClientInfo.instance.UserID[0] == '@')
            {
                cWindowManager.instance.CreateYesOrNoWindow("REQUIRE_NICKNAME",new Rect(240f, 160f, 240f, 100f),
                    cTextManager.instance.GetString(gameString_e.not_accepted_nickname_matchup));
            }
            else
            {
                send_ReqCreateAccount(cClientInfo.instance.UserID);
            }
        }
        else if(win == 0)
        {
            cWindowManager.instance.CreateOKWindow("DB_ERROR",new Rect(240f, 160f, 240f, 100f),
                cTextManager.instance.GetString(gameString_e.database_error));
            
            cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Others);
            DisconnectFromServer();
        }
        else if(win == 1)
        {
            // Win = MatchStart
            ((cStageButtons)cGameLoopManager.s_CurLoop).Type = cStageButtons.uiType_e.match_up;
            CobDebug.Log("receive_ResMatchup name : " + new string(strBuffer));
            CobDebug.Log("receive_ResMatchup point : " + exp);
            CobDebug.Log("receive_ResMatchup ranking : " + ranking);
            
            // Adopts the server's exp, ranking and trimmed name, then saves both local data files.
            cClientInfo.instance.Exp = exp;
            cClientInfo.instance.OnlineRanking = ranking;
            cClientInfo.instance.UserID = (new string(strBuffer)).Trim();
            cClientInfo.instance.WriteDataFile();
			cClientInfo.instance.WriteOlympicDataFile();
            byte[] buffer = new byte[1];
            buffer[0] = 96;
            // A one-byte datagram to the relay from the same UDP socket that ReceiveUdpPacket
            // listens on.
            m_UdpClient.Send(buffer, 1, m_RelayServerIp, m_RelayServerPort);
        }
        else if(win == -2)
        {
            cWindowManager.instance.CreateYesOrNoWindow("NEED_UPDATE",new Rect(240f, 160f, 240f, 100f),
                    cTextManager.instance.GetString(gameString_e.need_update));
            cStatisticManager.instance.EndTimer(cStatisticManager.StatisticTimeState.Others);
            DisconnectFromServer();
        }
        else if(win == -3)
        {
            cWindowManager.instance.CreateOKWindow("SERVER_FULL",new Rect(240f, 160f, 100, 100),
                    cTextManager.instance.GetString(gameString_e.server_full));
            DisconnectFromServer();
        }
        else if(win == -4)
        {
            DisconnectFromServer();
            cWindowManager.instance.DestroyCurWindow();
            cWindowManager.instance.CreateOKWindow("ALREADY_LOGIN",new Rect(240f, 160f, 100, 100),
                    cTextManager.instance.GetString(gameString_e.already_login));
        }
    }
    
    /// <summary>
    /// Account creation answer: -1 is a rejected name, which redisplays m_TempString; 0 is a
    /// database error; 1 adopts the new name.
    /// </summary>
    void receive_ResCreateAccount()
    {
        int win = m_Reader.ReadInt32();
        cWindowManager.instance.DestroyCurWindow();
        if(win == -1)
        {
            cWindowManager.instance.CreateNicknameFailedWindow("NICKNAME_FAILED",
                new Rect(240f, 160f, 230, 100f), cTextManager.instance.GetString(gameString_e.never_cute) 
                + " :\t\t\t\t\t\t\t\t\t\n\n" + cTextManager.instance.GetString(gameString_e.wrong_nickname), m_TempString);
        }
        else if(win == 0)
        {
            cWindowManager.instance.CreateOKWindow("DB_ERROR",new Rect(240f, 160f, 240f, 100f),
                    cTextManager.instance.GetString(gameString_e.database_error));
            DisconnectFromServer();
        }
        else if(win == 1)
        {
            CobDebug.Log("AccountCreated");
            
            string tempStr = m_TempString.Trim();
            cStatisticManager.instance.ChangeName(cClientInfo.instance.UserID, tempStr);            
            cClientInfo.instance.UserID = tempStr;
            cClientInfo.instance.WriteDataFile();
			cClientInfo.instance.WriteOlympicDataFile();
            // If the account was created on the way to a matchup, it resends identity, play info,
            // OS and language, then repeats the matchup request.
            if(m_ReqMatchup)
            {
                cWindowManager.instance.CreateWaitingWindow("MATCHUP_WAITING");
                send_ReqCheckUserNickname();
                send_ReqPlayInfo();
                send_ReqOlympicPlayInfo();
                send_ReqOSInfo();
                send_ReqLanguageInfo();
                send_ReqMatchUp();
            }
            else
            {
                cWindowManager.instance.CreateOKWindow("NICKNAME_SUCCEED",new Rect(240f, 160f, 240f, 100f),
                    cTextManager.instance.GetString(gameString_e.event_success));
            }
        }
    }
    
    /// <summary>
    /// The server asks for a ping test. This marks the test pending and sends the first relay ping.
    /// SendHolePunching and the pong handlers report the result later.
    /// </summary>
    void receive_PingTest()
    {
        m_PingTestReq = true;
        
        m_PingStartTimeRelay = Time.realtimeSinceStartup;
        byte[] buffer = new byte[1];
        buffer[0] = PING_BYTE;
        SendPacketP2PRelay(buffer);
    }
    
    void receive_InitP2PServer()
    {
        OnServerInitialized();
    }
    
    /// <summary>
    /// The joining side sends a connect request over P2P; the host answers it in
    /// receive_ConnectReq.
    /// </summary>
    void receive_JoinP2pServer()
    {
        cPacketP2P packet = new cPacketP2P();
        packet.packetID = GlobalDefine.PACKET_ID_CONNECT_REQ;
        SendPacketP2P(packet);
    }

    /// <summary>
    /// Example: stored exp 1150 and a reply of 1200 give m_ExpDiff 50; stored ranking 35 and a
    /// reply of 30 give m_RankDiff -5.
    /// </summary>
    void receive_GameResult()
    {
        int exp = m_Reader.ReadInt32();
        int rank = m_Reader.ReadInt32();
        
        m_ExpDiff = exp - cClientInfo.instance.Exp;
        m_RankDiff = rank - cClientInfo.instance.OnlineRanking;
        
        cClientInfo.instance.Exp = exp;
        cClientInfo.instance.OnlineRanking = rank; 
        
        m_ReceiveServerResult = true;

        // During a peer session, sends own result to the peer. Otherwise it loads the result scene
        // directly.
        if(m_PeerType != PeerType.NONE)
        {
            instance.send_MyResultP2P();    
        }
        else
        {
            cSceneManager.instance.LoadLevel("matchupResult");
        }
    }
    
    void receive_CantQuickMatch()
    {
        cWindowManager.instance.DestroyCurWindow();
        cWindowManager.instance.CreateYesOrNoWindow("CANT_MATCH",new Rect(240f, 160f, 310, 150f),
                    cTextManager.instance.GetString(gameString_e.cant_matchup));   
    }

    void receive_ResArcadeRanking()
    {
        // Always reads exactly 25 entries. The server must send that many, or the reads consume
        // bytes that belong to the next message.
        m_ArcadeRank.Clear();
        
        for(int i = 0 ; i < 25 ; i ++)
        {
            arcadeRank_s temp = new arcadeRank_s();
            temp.rank = m_Reader.ReadInt32();
            int strLen = m_Reader.ReadInt32();
            temp.name = new string(m_Reader.ReadChars(strLen));
            temp.stage = m_Reader.ReadInt32();
            temp.score = m_Reader.ReadInt32();
            temp.country = m_Reader.ReadInt32();
            m_ArcadeRank.Add(temp);
        }
    }

    void receive_ResMatchupRanking()
    {
        m_MatchupRank.Clear();
        
        for(int i = 0 ; i < 25 ; i ++)
        {
            matchupRank_s temp = new matchupRank_s();
            temp.rank = m_Reader.ReadInt32();
            int strLen = m_Reader.ReadInt32();
            temp.name = new string(m_Reader.ReadChars(strLen));
            temp.win = m_Reader.ReadInt32();
            temp.point = m_Reader.ReadInt32();
            temp.country = m_Reader.ReadInt32();
            m_MatchupRank.Add(temp);
        }
    }

    void receive_FriendList()
    {
        m_FriendList.Clear();

        // The count read from the wire becomes NumFriend and bounds the loop. Statuses start at 0
        // until status messages arrive.
        cClientInfo.instance.NumFriend = m_Reader.ReadInt32();

        for(int i = 0; i < cClientInfo.instance.NumFriend; i++)
        {
            int strLen = m_Reader.ReadInt32();
            char[] buffer = m_Reader.ReadChars(strLen);
            int exp = m_Reader.ReadInt32();
            int country = m_Reader.ReadInt32();

            friendInfo_s friend = new friendInfo_s();
            friend.name = new string(buffer);
            friend.status = 0;
            friend.exp = exp;
            friend.country = country;
            
            m_FriendList.Add(friend);
        }

        cMissionManager.instance.CheckMissionComplete();
    }

    void receive_FriendStatus()
    {
        int strLen = m_Reader.ReadInt32();
        char[] buffer = m_Reader.ReadChars(strLen);
        string name = new string(buffer);
        int status = m_Reader.ReadInt32();
        int exp = m_Reader.ReadInt32();
        int country = m_Reader.ReadInt32();

        for(int i = 0; i < m_FriendList.Count; i++)
        {
            if(m_FriendList[i].name == name)
            {
                // List indexing returns a copy of the struct, so the edited copy is written back.
                // Only the first entry with that name is updated.
                friendInfo_s temp= m_FriendList[i];
                temp.status = status;
                CobDebug.Log("Friend Status : " + status);
                temp.exp = exp;
                temp.country = country;
                m_FriendList[i] = temp;
                break;
            }
        }
    }

    public void receive_AddFriendSuccess()
    {
        cWindowManager.instance.DestroyCurWindow();
        cWindowManager.instance.CreateOKWindow("ADD_RIVAL_SUCCESS",new Rect(240f, 160f, 310, 150f),
                    cTextManager.instance.GetString(gameString_e.add_rival_success));
    }

    public void receive_AddFriendFailed()
    {
        int reason = m_Reader.ReadInt32();
        cWindowManager.instance.DestroyCurWindow();
        if(reason == 0)
        {
            cWindowManager.instance.CreateOKWindow("ADD_RIVAL_FAILED",new Rect(240f, 160f, 310, 150f),
                        cTextManager.instance.GetString(gameString_e.no_one_found));
        }
        else if(reason == 1)
        {
            cWindowManager.instance.CreateOKWindow("ADD_RIVAL_FAILED",new Rect(240f, 160f, 310, 150f),
                        cTextManager.instance.GetString(gameString_e.already_added));
        }
        else if(reason == 2)
        {
            cWindowManager.instance.CreateOKWindow("ADD_RIVAL_FAILED",new Rect(240f, 160f, 310, 150f),
                        cTextManager.instance.GetString(gameString_e.add_myself));
        }
    }

    public void receive_DeleteFriendSuccess()
    {
        cWindowManager.instance.DestroyCurWindow();
        cWindowManager.instance.CreateOKWindow("DEL_RIVAL_SUCCESS",new Rect(240f, 160f, 310, 150f),
                    cTextManager.instance.GetString(gameString_e.delete_rival_success));

    }

    /// <summary>
    /// Rival challenge. The name is always consumed; a window is shown only in stageScene with the
    /// matchup UI. An open keyboard window rejects automatically, and any other screen ignores the
    /// request without answering.
    /// </summary>
    public void receive_RivalMatchRequest()
    {   
        int strLen = m_Reader.ReadInt32();
        char[] bufferFriend = m_Reader.ReadChars(strLen);

        if(Application.loadedLevelName == "stageScene")
        {
            cStageButtons stageButtons = (cStageButtons)(cGameLoopManager.s_CurLoop);
            
            if(stageButtons.Type != cStageButtons.uiType_e.match_up)
            {
                return;
            }
            
            if("KEYBOARD" == cWindowManager.instance.Name)
            {
                send_RejectRivalMatch();
            }
            else
            {
                cWindowManager.instance.DestroyCurWindow();
                cWindowManager.instance.CreateMatchupRequestWindow("RIVAL_MATCH_REQ",new Rect(240f, 160f, 230, 130),
                        cTextManager.instance.GetString(gameString_e.never_cute) 
                        + " :\t\t\t\t\t\t\t\t\t\n\n" + cTextManager.instance.GetString(gameString_e.let_rival_match), new string(bufferFriend));
            }
        }
    }

    public void receive_RivalMatchRejected()
    {
        cWindowManager.instance.DestroyCurWindow();
        cWindowManager.instance.CreateOKWindow("RIVAL_MATCH_REJ",new Rect(240f, 160f, 310, 150f),
                    cTextManager.instance.GetString(gameString_e.rival_match_rejected));  
    }

    public void receive_RivalMatchCanceled()
    {
        cWindowManager.instance.DestroyCurWindow();
        cWindowManager.instance.CreateOKWindow("RIVAL_MATCH_CANCELD",new Rect(240f, 160f, 310, 150f),
                    cTextManager.instance.GetString(gameString_e.rival_match_canceled));
    }

    public void receive_ResChangeNickname()
    {
        int result = m_Reader.ReadInt32();
        
        cWindowManager.instance.DestroyCurWindow();
        if(result == 0)
        {
            cWindowManager.instance.CreateNicknameFailedWindow("NICKNAME_FAILED",
                new Rect(240f, 160f, 230, 100f), cTextManager.instance.GetString(gameString_e.never_cute) 
                + " :\t\t\t\t\t\t\t\t\t\n\n" + cTextManager.instance.GetString(gameString_e.wrong_nickname), m_TempString);
        }
        else if(result == 1)
        {
            string tempStr = m_TempString.Trim();
            cStatisticManager.instance.ChangeName(cClientInfo.instance.UserID, tempStr);
            cClientInfo.instance.UserID = tempStr;
            cClientInfo.instance.WriteDataFile();
			cClientInfo.instance.WriteOlympicDataFile();
            cWindowManager.instance.CreateOKWindow("NICKNAME_SUCCEED",new Rect(240f, 160f, 240f, 100f),
                cTextManager.instance.GetString(gameString_e.event_success));
        }
    }

    public void receive_FriendNicknameChanged()
    {
        int strLen = m_Reader.ReadInt32();
        char[] buffer = m_Reader.ReadChars(strLen);
        
        string origName = new string(buffer);

        int newStrLen = m_Reader.ReadInt32();
        char[] newBuffer = m_Reader.ReadChars(newStrLen);

        string newName = new string(newBuffer);
        
        // Renames the first entry with the old name, writing the struct copy back.
        for(int i = 0; i < m_FriendList.Count; i++)
        {
            if(origName == m_FriendList[i].name)
            {
                friendInfo_s temp= m_FriendList[i];
                temp.name = newName;
                m_FriendList[i] = temp;
                break;
            }
        }
    }

    /// <summary>
    /// Reads the opponent's external endpoint, then the internal one, each as a length-prefixed
    /// string and a 2-byte port, then resets all ping and punch state for the new session.
    /// </summary>
    public void receive_OpponentIPPort()
    {
        int strLen = m_Reader.ReadInt32();
        string opponentExternIP = new string(m_Reader.ReadChars(strLen));
        ushort opponentExternPort = m_Reader.ReadUInt16();
        CobDebug.Log("Opponent ExternIP : " + opponentExternIP + " : " + opponentExternPort);
        
        int newStrLen = m_Reader.ReadInt32();
        string opponentInternIP = new string(m_Reader.ReadChars(newStrLen));
        ushort opponentInternPort = m_Reader.ReadUInt16();
        CobDebug.Log("Opponent InternIP : " + opponentInternIP+ " : " + opponentInternPort);

        m_OpponentInternal = new IPEndPoint(IPAddress.Parse(opponentInternIP), opponentInternPort);
        m_OpponentExternal = new IPEndPoint(IPAddress.Parse(opponentExternIP), opponentExternPort);
        
        // If the opponent's external address equals our own, both players sit behind the same
        // router, so the internal endpoint is used for the direct path.
        if(opponentExternIP == m_ReceivedIP)
        {
            m_OpponentClient = m_OpponentInternal;
        }
        else
        {
            m_OpponentClient = m_OpponentExternal;
        }
        
        CobDebug.Log("Opponent IP : " + m_OpponentClient.Address.ToString() + " : " + m_OpponentClient.Port);
        
        // sendPing
        m_ReceivedPongP2P = false;
        m_ReceivedPongRelay = false;
        m_PingTime = -1f;
        m_SendPing = true;
        m_PingDelay = PING_DELAY_BEFORE_CONNECT;
        m_PingTestReq = false;
        ResetPingAvg();
        m_HolePunchSuccess = false;
        m_HolePunchTimeCnt = 0f;
        m_HolePunchStartTimeCnt = 0f;
        m_P2PAvailable = false;
        m_ReceivedPongCntP2P = 0;
        m_ReceivedPongCntRelay = 0;
        m_NetworkStatus = NetworkStatus_e.None;
        
        m_NetworkIsDummy = false;
        
        m_Matching = true;
    }

    /// <summary>
    /// Overwrites local records from the server in wire order. UserID is replaced only when the
    /// name length is non-zero, and the files are saved either way.
    /// </summary>
    public void receive_ResPlayInfo()
    {    
        CobDebug.Log("ResPlayInfo");
        cClientInfo.instance.Exp = m_Reader.ReadInt32();
        CobDebug.Log("Exp : " + cClientInfo.instance.Exp);
        cClientInfo.instance.WinCount = m_Reader.ReadInt32();
        cClientInfo.instance.LoseCount = m_Reader.ReadInt32();
        cClientInfo.instance.DrawCount = m_Reader.ReadInt32();
        cClientInfo.instance.MaxStage = m_Reader.ReadInt32();
        cClientInfo.instance.HighScore = m_Reader.ReadInt32();
        cClientInfo.instance.TrainingMaxStage = m_Reader.ReadInt32();
        cClientInfo.instance.TrainingMaxScore = m_Reader.ReadInt32();
        cClientInfo.instance.TrainingRanking = m_Reader.ReadInt32();
        cClientInfo.instance.OnlineRanking = m_Reader.ReadInt32();
        cClientInfo.instance.ArcadeRanking = m_Reader.ReadInt32();
        int strLen = m_Reader.ReadInt32();
        if(strLen != 0)
        {
            cClientInfo.instance.UserID = new string(m_Reader.ReadChars(strLen));
            CobDebug.Log("ResPlayInfo UserID : " + cClientInfo.instance.UserID);
        }
        cClientInfo.instance.WriteDataFile();
		cClientInfo.instance.WriteOlympicDataFile();
    }
    
    public void receive_ResSaveDataSuccess()
    {
        cStatisticManager.instance.DataManageSave();

        cWindowManager.instance.DestroyCurWindow();
        if(m_FirstSave)
        {
            cWindowManager.instance.CreateOKWindow("SAVE_SUCCESS_FIRST",new Rect(240f, 160f, 100f, 100f),
                    cTextManager.instance.GetString(gameString_e.save_success));
            m_FirstSave = false;
        }
        else
        {
            cWindowManager.instance.CreateOKWindow("SAVE_SUCCESS",new Rect(240f, 160f, 100f, 100f),
                    cTextManager.instance.GetString(gameString_e.save_success));
        }
    }
    
    public void receive_ResSaveDataFailed()
    {
        cWindowManager.instance.DestroyCurWindow();
        cWindowManager.instance.CreateOKWindow("SAVE_FAILED",new Rect(240f, 160f, 100f, 100f),
            cTextManager.instance.GetString(gameString_e.save_failed));
    }
    
    /// <summary>
    /// Replaces local data with the downloaded save. Each tag line hands the same reader to the
    /// matching Read method, which continues reading from there, and lines outside sections are
    /// skipped.
    /// </summary>
    public void receive_ResLoadDataSuccess()
    {
        int strLen = m_Reader.ReadInt32();
        CobDebug.Log("Load Length : " + strLen);
        byte[] buffer = m_Reader.ReadBytes(strLen);
        
        MemoryStream stream = new MemoryStream(buffer);
        StreamReader sr = new StreamReader(stream);
        
        cClientInfo.instance.ResetData();
        while(sr.EndOfStream == false)
        {
            String line = sr.ReadLine();
            CobDebug.Log(line);
            if(line == "<DataFile>")
            {
                CobDebug.Log("LoadData - ReadDataFile");
                cClientInfo.instance.ReadDataFile(sr);
            }
            else if(line == "<OlympicDataFile>")
            {
                cClientInfo.instance.ReadOlympicDataFile(sr);
            }
            else if(line == "<PaidDataFile>")
            {
                cClientInfo.instance.ReadPaidDataFile(sr);
            }
        }
        
        sr.Close();
        stream.Close();
        
        // After loading, it recomputes the level, rewrites every local file and re-sends play
        // info, so the server records match the restored data.
        cClientInfo.instance.SetLevel();
        cClientInfo.instance.WriteDataFile();
        cClientInfo.instance.WriteOlympicDataFile();
        cClientInfo.instance.WritePaidDataFile();
        
        cClientInfo.instance.resetRouletteTime();
        
        CobDebug.Log("LoadData : " + cClientInfo.instance.UserID);
        send_ReqPlayInfo();
        send_ReqOlympicPlayInfo();
        send_ReqOSInfo();
        send_ReqLanguageInfo();
        CobDebug.Log("LoadDataRefresh : " + cClientInfo.instance.UserID);
        
        cStatisticManager.instance.DataManageLoad();
        
        cWindowManager.instance.DestroyCurWindow();
        cWindowManager.instance.CreateOKWindow("LOAD_SUCCESS",new Rect(240f, 160f, 100f, 100f),
            cTextManager.instance.GetString(gameString_e.load_success));      
    }
    
    public void receive_ResLoadDataFailed()
    {
        cWindowManager.instance.DestroyCurWindow();
        cWindowManager.instance.CreateOKWindow("LOAD_FAILED",new Rect(240f, 160f, 100f, 100f),
            cTextManager.instance.GetString(gameString_e.sync_cant_load_hub));
    }
    
    public void receive_ResResetDataSuccess()
    {
    }
    
    public void receive_ResResetDataFailed()
    {
        cWindowManager.instance.DestroyCurWindow();
        cWindowManager.instance.CreateOKWindow("RESET_FAILED",new Rect(240f, 160f, 100f, 100f),
            cTextManager.instance.GetString(gameString_e.reset_failed));
    }
    
    public void receive_RivalMatchUnavailable()
    {
        cWindowManager.instance.DestroyCurWindow();
        cWindowManager.instance.CreateOKWindow("RIVAL_MATCH_UNAVAILABLE",new Rect(240f, 160f, 100f, 100f),
            cTextManager.instance.GetString(gameString_e.rival_match_unavailable));
    }
    
    public void receive_OpponentDisconnected()
    {  
        // The dialog is shown only while a peer session exists. With no session, in stageScene,
        // the player is requeued for a quick match instead.
        if(m_PeerType != PeerType.NONE)
        {
            cWindowManager.instance.DestroyCurWindow();
            cWindowManager.instance.CreateOKWindow("DISCONNECT_P2P",new Rect(240f, 160f, 310, 140f),
                        cTextManager.instance.GetString(gameString_e.disconnect_p2p)); 
        }
          
        if(Application.loadedLevelName == "stageScene")
        {
            if(m_PeerType == PeerType.NONE)
            {
                send_ServerPingResult(ServerPingTimeMS);
                send_ReqQuickMatch();
            } 
                                
            ResetNetworkInfo();  
            ResetNetworkResult();
        }

        DisconnectP2P();
    }

    /// <summary>
    /// The opponent's result reduced to a new rank. Every score field is zeroed and the result is
    /// marked received.
    /// </summary>
    public void receive_OpponentRankInfo()
    {
        int newRank = m_Reader.ReadInt32();
        m_NetworkRankDiff = newRank - m_NetworkRank;
        m_NetworkRank = newRank;          
        m_NetworkExpDiff = 0;
        m_NetworkGotCon = 0;
        m_NetworkWinBonus = 0;
        m_NetworkAttack = 0;
        m_NetworkDodge = 0;
        m_NetworkTime = 0;
        m_NetworkHealth = 0;    
        m_ReceivedNetworkResult = true; 
    }
    
    void receive_ResTrainingRanking()
    {
        m_TrainingRank.Clear();
        
        for(int i = 0 ; i < 25 ; i ++)
        {
            arcadeRank_s temp = new arcadeRank_s();
            temp.rank = m_Reader.ReadInt32();
            int strLen = m_Reader.ReadInt32();
            temp.name = new string(m_Reader.ReadChars(strLen));
            temp.stage = m_Reader.ReadInt32();
            temp.score = m_Reader.ReadInt32();
            temp.country = m_Reader.ReadInt32();
            m_TrainingRank.Add(temp);
        }
    }
    
    /// <summary>
    /// Another player's profile. The whole payload, including the equipment text block, is read
    /// even when no character viewer exists to show it.
    /// </summary>
    void receive_ResPlayerInfo()
    {
        int point = m_Reader.ReadInt32();
        int win = m_Reader.ReadInt32();
        int lose = m_Reader.ReadInt32();
        int draw = m_Reader.ReadInt32();
        int stage = m_Reader.ReadInt32();
        int score = m_Reader.ReadInt32();
        int trainingStage = m_Reader.ReadInt32();
        int trainingScore = m_Reader.ReadInt32();
        
        int trainingRank = m_Reader.ReadInt32();
        int matchupRank = m_Reader.ReadInt32();
        int arcadeRank = m_Reader.ReadInt32();
        int nicknameLen = m_Reader.ReadInt32();
        string nickname = new string(m_Reader.ReadChars(nicknameLen));
        int equipLen = m_Reader.ReadInt32();
        byte[] equipBuffer = m_Reader.ReadBytes(equipLen);
        MemoryStream equipStream = new MemoryStream(equipBuffer);
        StreamReader equipReader = new StreamReader(equipStream);
        int equipBabyWho = Convert.ToInt32(equipReader.ReadLine());
        int equipNum = Convert.ToInt32(equipReader.ReadLine());
        List<int> equip = new List<int>();
        for(int i = 0 ; i < equipNum ; i++)
        {
            equip.Add(Convert.ToInt32(equipReader.ReadLine()));
        }
        equipReader.Close();
        equipStream.Close();
        
        int bigHead = m_Reader.ReadInt32();
        int country = m_Reader.ReadInt32();
        int connectState = m_Reader.ReadInt32();
        
        if(null != cCreateCharacter.instance)
        {
            cCreateCharacter.instance.CreateCharacter(equipBabyWho, equip, (1 == bigHead));   
            cWindowManager.instance.DestroyCurWindow();      
            cWindowManager.instance.CreateRankingUserInfoWindow("RANK_INFO", new Rect(240f, 160f, 360, 260), 
                nickname,
                matchupRank,arcadeRank,trainingRank,
                point,win,lose,
                draw,stage,score,
                trainingStage,trainingScore,
                connectState, country);
        }
    }

    void receive_OpponentQuit()
    {
        // Ends the session, then requeues only if the player is still in the stageScene game room.
        DisconnectP2P();
        ResetNetworkInfo();
        ResetNetworkResult();
        
        if(Application.loadedLevelName == "stageScene")
        {
			cStageButtons stageButtons = (cStageButtons)(cGameLoopManager.s_CurLoop);
	        if(stageButtons.Type != cStageButtons.uiType_e.game_room)
	        {
	            return;
			}

            send_ServerPingResult(ServerPingTimeMS);
            send_ReqQuickMatch();
        }
    }
    
    void receive_CancelMatching()
    {
        if(Application.loadedLevelName == "stageScene")
        {
            cStageButtons stageButtons = (cStageButtons)(cGameLoopManager.s_CurLoop);
            if(stageButtons.Type == cStageButtons.uiType_e.match_up)
            {                        
                cWindowManager.instance.DestroyCurWindow();      
                cWindowManager.instance.CreateOKWindow("CANT_MATCH_RIVAL",new Rect(240f, 160f, 310, 150f),
                    cTextManager.instance.GetString(gameString_e.cant_match_rival));
            }
        }
        
        // Clearing m_SendPing stops hole punching for the abandoned opponent.
        m_Matching = false;
        m_SendPing = false;
        ResetNetworkInfo();
        ResetNetworkResult();           
     }
    
    void receive_RelayServerInfo()
    {
        int strLen = m_Reader.ReadInt32();
        // Length-prefixed host text, then an int port.
        m_RelayServerIp = new string(m_Reader.ReadChars(strLen));
        m_RelayServerPort = m_Reader.ReadInt32();
    }
    
    void receive_ResVersionCheck()
    {
        CobDebug.Log("receive_ResVersionCheck");
        cClientInfo.instance.ServerVersion = m_Reader.ReadInt32();
        cClientInfo.instance.WriteDataFile();       
        // Raises versionCheck after storing and saving the server version.
        if(versionCheck != null)
        {
            versionCheck();
        }
    }
	
    void receive_ResServerData()
    {
        // Three int lists, each with a count first, replacing hot items, new items and maps.
        cShopItem.instance.HotItemList.Clear();
        int count = m_Reader.ReadInt32();
        for(int i = 0 ; i < count ; i++)
        {
            cShopItem.instance.HotItemList.Add(m_Reader.ReadInt32());
        }
        
        cShopItem.instance.NewItemList.Clear();
        count = m_Reader.ReadInt32();
        for(int i = 0 ; i < count ; i++)
        {
            cShopItem.instance.NewItemList.Add(m_Reader.ReadInt32());
        }
        
        cClientInfo.instance.MapList.Clear();
        count = m_Reader.ReadInt32();
        for(int i = 0 ; i < count ; i++)
        {
            cClientInfo.instance.MapList.Add(m_Reader.ReadInt32());
        }
        // An empty map list from the server becomes maps 0, 1 and 2.
        if(count == 0)
        {
            cClientInfo.instance.MapList.Add(0);
            cClientInfo.instance.MapList.Add(1);
            cClientInfo.instance.MapList.Add(2);
        }

        cClientInfo.instance.WriteMapFile();
        cShopItem.instance.WriteNewItemFile();
        cShopItem.instance.WriteHotItemFile();
    }
	
	void receive_GiftFromServer()
	{
		cWindowManager.instance.DestroyCurWindow();
		// Shows the gift and credits the exp amount through GotCon.
		int exp = m_Reader.ReadInt32();
        cWindowManager.instance.CreateGiftWindow("GOT_GIFT",new Rect(240f, 160f, 240f, 100f),
                exp, 0, (int)babyWho_e.none, cTextManager.instance.GetString(gameString_e.event6_sub6));
        cClientInfo.instance.GotCon(exp);
		cClientInfo.instance.WriteDataFile();
	}

    /// <summary>
    /// Builds a dummy opponent from server data. The equipment block uses text lines: character,
    /// package, count, ids.
    /// </summary>
    void receive_DummyInfo()
    {       
        int dummyIndex = m_Reader.ReadInt32();
        m_NetworkUniqueIdentifier = "dummy_" + dummyIndex.ToString();
        int idLen = m_Reader.ReadInt32();
        m_NetworkId = new string(m_Reader.ReadChars(idLen));
        m_NetworkExp = m_Reader.ReadInt32();
        m_NetworkRank = m_Reader.ReadInt32();
        m_NetworkCountry = m_Reader.ReadInt32();
        m_NetworkWinCount = m_Reader.ReadInt32();
        m_NetworkLoseCount = m_Reader.ReadInt32();
        m_NetworkDrawCount = m_Reader.ReadInt32();
        int strLen = m_Reader.ReadInt32();
        byte[] buffer = m_Reader.ReadBytes(strLen);
        MemoryStream stream = new MemoryStream(buffer);
        StreamReader sr = new StreamReader(stream);
        m_NetworkBabyWho = Convert.ToInt32(sr.ReadLine());
        m_NetworkPkgEquip = Convert.ToInt32(sr.ReadLine());
        int equipNum = Convert.ToInt32(sr.ReadLine());
        m_NetworkEquip.Clear();
        for(int i = 0 ; i < equipNum ; i++)
        {
            m_NetworkEquip.Add(Convert.ToInt32(sr.ReadLine()));
        }
        sr.Close();
        stream.Close();
        
        m_NetworkDummyDifficulty = m_Reader.ReadInt32();
        
        int level = cClientInfo.instance.GetLevelByExp(m_NetworkExp);
        // Taunt is allowed once the dummy's level computed from its exp exceeds 1.
        m_NetworkCanUseTaunt = level > 1;
        m_NetworkCanUseDash = true;
        m_NetworkCanUseDashAttack = true;
        
        // Random.Range with int bounds excludes the upper bound, so each of these three checks
        // passes for 15 of 100 values: 15 %.
        m_NetworkHasBigHead = UnityEngine.Random.Range(0, 100) < 15;

        m_NetworkSkillAutoTouchCnt = UnityEngine.Random.Range(0, 100) < 15 ? 10 : 0;

        m_NetworkSkillEnergyUpCnt = UnityEngine.Random.Range(0, 100) < 15 ? 10 : 0;
        
        m_NetworkIsDummy = true;
        m_Matching = true;
        // Uses the lowest initial send count, the same value SetInitDataSendNum gives with no
        // server connection or a fast ping.
        cGlobalManager.instance.INIT_SEND_NUM = 3;
        // Simulates a peer: after 1 s, DummyInfoReceived picks a role and plays the greeting;
        // after a further 1 to 4 s, DummySetReady marks it ready.
        Invoke("DummyInfoReceived", 1f);
    }
    
    void DummyInfoReceived()
    {
        // Range(0, 2) yields 0 or 1, so each role is chosen half the time.
        m_PeerType = UnityEngine.Random.Range(0, 2) == 0 ? PeerType.CLIENT : PeerType.SERVER;
        m_Matching = false;
        cSoundManager.instance.playWelcomBabySound();
        m_HasNetworkInfo = true;
        Invoke("DummySetReady", UnityEngine.Random.Range(1f, 4f));       
    }
    
    public void DummySetReady()
    {
        // Values 86 to 99 pass, so 14 of 100 dummy matches simulate a peer dropping out instead of
        // readying.
        if(UnityEngine.Random.Range(0, 100) > 85)
        {
            cWindowManager.instance.CreateOKWindow("DISCONNECT_P2P",new Rect(240f, 160f, 310, 140f),
                        cTextManager.instance.GetString(gameString_e.disconnect_p2p));
            instance.DisconnectP2P();
        }
        else
        {
            m_NetworkReady = true;
        }
    }
    
    void receive_DummyResult()
    {
        // The first int equal to 1 means the dummy wants a rematch; then comes the new rank, and
        // the rank difference is taken against the stored one.
        m_NetworkDummyRematch = (m_Reader.ReadInt32() == 1);
        int newRank = m_Reader.ReadInt32();
        m_NetworkRankDiff = newRank - m_NetworkRank;
        m_NetworkRank = newRank;
        // In regular mode the dummy's score breakdown comes from cDummyManager; in Olympic mode,
        // the sports match point and three event points.
        if(PlayerPrefs.GetInt("OlympicMode", 0) == 0)
        {
            m_NetworkExp += cDummyManager.instance.TotalScore;
            m_NetworkExpDiff = cDummyManager.instance.TotalScore;
            m_NetworkWinBonus = cDummyManager.instance.WinBonus;
            m_NetworkAttack = cDummyManager.instance.AttackScore;
            m_NetworkDodge = cDummyManager.instance.AvoidScore;
            m_NetworkTime = cDummyManager.instance.TimeScore;
            m_NetworkHealth = cDummyManager.instance.HealthScore;    
        }
        else
        {
            m_NetworkExpDiff = cDummyManager.instance.getSportsMatchPoint();
            m_NetworkExp += m_NetworkExpDiff;
            m_NetworkGotPoint[0] = cDummyManager.instance.GotPoint[0];
            m_NetworkGotPoint[1] = cDummyManager.instance.GotPoint[1];
            m_NetworkGotPoint[2] = cDummyManager.instance.GotPoint[2];
        }
        // The medal count is scaled by the current matchup medal percentage and truncated. For
        // example, 40 medals at 1.5 give 60.
        m_NetworkGotCon = (int)(cDummyManager.instance.GotCon * cClientInfo.instance.MatchupMedalPercent);
        m_ReceivedNetworkResult = true;   
    }
    
    /// <summary>
    /// The server asks for equipment for a dummy. With a package, its equipment list is used;
    /// otherwise the parts list with package -1.
    /// </summary>
    void receive_ReqDummyEquipInfo()
    {        
        int dummyIndex = m_Reader.ReadInt32();
        CobDebug.Log("DummyIndex : " + dummyIndex);
        
        int babyWho = (int)cDummyManager.instance.getDummyBaby();
        int pkgEquip = -1;
        List<int> equip;
        if(cDummyManager.instance.isDummyHasPackage())
        {
            pkgEquip = cDummyManager.instance.getDummyPackageEquip(babyWho);
            equip = cDummyManager.instance.getDummyPackageEquipList(pkgEquip);
        }
        else
        {
            pkgEquip = -1;
            equip = cDummyManager.instance.getDummyPartsEquipList(babyWho);
        }
        send_ResDummyEquipInfo(dummyIndex, babyWho, pkgEquip, equip);
    }
    
    void receive_GiftBabyFromServer()
    {
        int babyIndex = m_Reader.ReadInt32();
        // The gift is applied only if that character has no equipment yet. Otherwise the message
        // has no visible effect.
        if(cClientInfo.instance.Equip[babyIndex].Count == 0)
        {
            cWindowManager.instance.DestroyCurWindow();
            int[] parts = cShopItem.instance.getDefaultBabyPartsID(babyIndex);
            cClientInfo.instance.EquipParts(babyIndex, parts);
            parts = cShopItem.instance.getBabyProducts(babyIndex);
            foreach(int i in parts)
            {
                cClientInfo.instance.BuyParts(i);
            }
            cClientInfo.instance.BuyBaby(babyIndex);
            cClientInfo.instance.WriteDataFile();
            cWindowManager.instance.CreateGiftWindow("GOT_GIFT",new Rect(240f, 160f, 240f, 100f),
                0, 0, babyIndex, cTextManager.instance.GetString(gameString_e.event6_sub6));
        }
    }
    
    
    void receive_ResOlympicArcadeRanking()
    {
        // Shares m_ArcadeRank with the regular arcade ranking, so whichever reply arrived last is
        // what the list holds.
        m_ArcadeRank.Clear();
        
        for(int i = 0 ; i < 25 ; i ++)
        {
            cNetworkClient.arcadeRank_s temp = new cNetworkClient.arcadeRank_s();
            temp.rank = m_Reader.ReadInt32();
            int strLen = m_Reader.ReadInt32();
            temp.name = new string(m_Reader.ReadChars(strLen));
            temp.stage = m_Reader.ReadInt32();
            temp.score = m_Reader.ReadInt32();
            temp.country = m_Reader.ReadInt32();
            m_ArcadeRank.Add(temp);
        }
    }
    void receive_ResOlympicMatchupRanking()
    {
        m_MatchupRank.Clear();
        
        for(int i = 0 ; i < 25 ; i ++)
        {
            cNetworkClient.matchupRank_s temp = new cNetworkClient.matchupRank_s();
            temp.rank = m_Reader.ReadInt32();
            int strLen = m_Reader.ReadInt32();
            temp.name = new string(m_Reader.ReadChars(strLen));
            temp.win = m_Reader.ReadInt32();
            temp.point = m_Reader.ReadInt32();
            temp.country = m_Reader.ReadInt32();
            m_MatchupRank.Add(temp);
        }
    }
    void receive_ResOlympicPlayInfo()
    {
        CobDebug.Log("receive_ResOlympicPlayInfo");
        // Olympic records in wire order. The two time values are floats, the rest ints.
        cClientInfo.instance.SportsWinCount = m_Reader.ReadInt32();
        cClientInfo.instance.SportsLoseCount = m_Reader.ReadInt32();
        cClientInfo.instance.SportsDrawCount = m_Reader.ReadInt32();
        cClientInfo.instance.SportsMatchupRanking = m_Reader.ReadInt32();
        cClientInfo.instance.SportsMaxRound = m_Reader.ReadInt32();
        cClientInfo.instance.SportsArcadeRanking = m_Reader.ReadInt32();
        cClientInfo.instance.RunBestTime = m_Reader.ReadSingle();
        cClientInfo.instance.RunRank = m_Reader.ReadInt32();
        cClientInfo.instance.JumpRopeBestCount = m_Reader.ReadInt32();
        cClientInfo.instance.JumpRopeRank = m_Reader.ReadInt32();
        cClientInfo.instance.RhinoBestDistance = m_Reader.ReadInt32();
        cClientInfo.instance.RhinoRank = m_Reader.ReadInt32();
        cClientInfo.instance.OctoBestCount = m_Reader.ReadInt32();
        cClientInfo.instance.OctoRank = m_Reader.ReadInt32();
        cClientInfo.instance.BalanceBestTime = m_Reader.ReadSingle();
        cClientInfo.instance.BalanceRank = m_Reader.ReadInt32();
 		
        cClientInfo.instance.WriteOlympicDataFile();
    }
    
    void receive_ResOlympic100mRanking()
    {
        m_100MRank.Clear();
        
        for(int i = 0 ; i < 25 ; i ++)
        {
            cNetworkClient.challengeRank_s temp = new cNetworkClient.challengeRank_s();
            temp.rank = m_Reader.ReadInt32();
            int strLen = m_Reader.ReadInt32();
            temp.name = new string(m_Reader.ReadChars(strLen));
            // Event time as a float. paramInt stays 0.
            temp.paramFloat = m_Reader.ReadSingle();
            temp.country = m_Reader.ReadInt32();
            m_100MRank.Add(temp);
        }
    }
    
    void receive_ResOlympicJumpRopeRanking()
    {
        m_JumpRopeRank.Clear();
        
        for(int i = 0 ; i < 25 ; i ++)
        {
            cNetworkClient.challengeRank_s temp = new cNetworkClient.challengeRank_s();
            temp.rank = m_Reader.ReadInt32();
            int strLen = m_Reader.ReadInt32();
            temp.name = new string(m_Reader.ReadChars(strLen));
            temp.paramInt = m_Reader.ReadInt32();
            temp.country = m_Reader.ReadInt32();
            m_JumpRopeRank.Add(temp);
        }
    }
    
    void receive_ResOlympicRhinoRanking()
    {
        m_RhinoRank.Clear();
        
        for(int i = 0 ; i < 25 ; i ++)
        {
            cNetworkClient.challengeRank_s temp = new cNetworkClient.challengeRank_s();
            temp.rank = m_Reader.ReadInt32();
            int strLen = m_Reader.ReadInt32();
            temp.name = new string(m_Reader.ReadChars(strLen));
            temp.paramInt = m_Reader.ReadInt32();
            temp.country = m_Reader.ReadInt32();
            m_RhinoRank.Add(temp);
        }
    }
    
    void receive_ResOlympicOctoRanking()
    {
        m_OctoRank.Clear();
        
        for(int i = 0 ; i < 25 ; i ++)
        {
            cNetworkClient.challengeRank_s temp = new cNetworkClient.challengeRank_s();
            temp.rank = m_Reader.ReadInt32();
            int strLen = m_Reader.ReadInt32();
            temp.name = new string(m_Reader.ReadChars(strLen));
            temp.paramInt = m_Reader.ReadInt32();
            temp.country = m_Reader.ReadInt32();
            m_OctoRank.Add(temp);
        }
    }
    
    void receive_ResOlympicBalanceRanking()
    {
        m_BalanceRank.Clear();
        
        for(int i = 0 ; i < 25 ; i ++)
        {
            cNetworkClient.challengeRank_s temp = new cNetworkClient.challengeRank_s();
            temp.rank = m_Reader.ReadInt32();
            int strLen = m_Reader.ReadInt32();
            temp.name = new string(m_Reader.ReadChars(strLen));
            temp.paramFloat = m_Reader.ReadSingle();
            temp.country = m_Reader.ReadInt32();
            m_BalanceRank.Add(temp);
        }
    }
    
    /// <summary>
    /// Olympic profile of another player, read in wire order. The equipment text block here has no
    /// package line, unlike the dummy layout.
    /// </summary>
    void receive_ResOlympicPlayerInfo()
    {
        int point = m_Reader.ReadInt32();
        int win = m_Reader.ReadInt32();
        int lose = m_Reader.ReadInt32();
        int draw = m_Reader.ReadInt32();
        int matchupRank = m_Reader.ReadInt32();
        int round = m_Reader.ReadInt32();
        int arcadeRank = m_Reader.ReadInt32();
        float racingTime = m_Reader.ReadSingle();
        int racingRank = m_Reader.ReadInt32();
        int jumpRopeCount = m_Reader.ReadInt32();
        int jumpRopeRank = m_Reader.ReadInt32();
        int rhinoDistance = m_Reader.ReadInt32();
        int rhinoRank = m_Reader.ReadInt32();
        int octoCount = m_Reader.ReadInt32();
        int octoRank = m_Reader.ReadInt32();
        float balanceTime = m_Reader.ReadSingle();
        int balanceRank = m_Reader.ReadInt32();
        int strLen = m_Reader.ReadInt32();
        string nickname = new string(m_Reader.ReadChars(strLen));
        CobDebug.Log(nickname);
        int equipLen = m_Reader.ReadInt32();
        byte[] equipBuffer = m_Reader.ReadBytes(equipLen);
        MemoryStream equipStream = new MemoryStream(equipBuffer);
        StreamReader equipReader = new StreamReader(equipStream);
        int babyWho = Convert.ToInt32(equipReader.ReadLine());
        int equipNum = Convert.ToInt32(equipReader.ReadLine());
        List<int> equip = new List<int>();
        for(int i = 0 ; i < equipNum ; i++)
        {
            equip.Add(Convert.ToInt32(equipReader.ReadLine()));
        }
        equipReader.Close();
        equipStream.Close();
        
        int bigHead = m_Reader.ReadInt32();
        int country = m_Reader.ReadInt32();
        CobDebug.Log("Country : " + country);
        int connectState = m_Reader.ReadInt32();
        CobDebug.Log("ConnectState : " + connectState);

        if(null != cCreateCharacter.instance)
        {
            cCreateCharacter.instance.CreateCharacter(babyWho, equip, (1 == bigHead));
            cWindowManager.instance.DestroyCurWindow();
            cWindowManager.instance.CreateRankingOlympicUserInfoWindow(
                "RANK_INFO", 
                new Rect(240f, 160f, 360, 280),
                nickname,
                matchupRank,arcadeRank,point,
                win,lose,draw,
                round,racingRank,racingTime, 
                jumpRopeRank, jumpRopeCount, rhinoRank, 
                rhinoDistance, octoRank, octoCount,
                balanceRank, balanceTime, connectState, country);
        }
    }
    
    /// <summary>
    /// Same flow as receive_GameResult, but the rank difference uses SportsMatchupRanking.
    /// </summary>
    void receive_ResOlympicGameResult()
    {
        int exp = m_Reader.ReadInt32();
        int rank = m_Reader.ReadInt32();
        
        m_ExpDiff = exp - cClientInfo.instance.Exp;
        m_RankDiff = rank - cClientInfo.instance.SportsMatchupRanking;
        
        cClientInfo.instance.Exp = exp;
        cClientInfo.instance.SportsMatchupRanking = rank; 
        
        m_ReceiveServerResult = true;

        if(m_PeerType != PeerType.NONE)
        {
            instance.send_MyResultP2P();    
        }
        else
        {
            cSceneManager.instance.LoadLevel("matchupResult");
        }
    }
    
    /// <summary>
    /// The reply is routed by the name of the window that is open. res 1 means the hub id is
    /// linked: saving requires the linked name to match the current UserID.
    /// </summary>
    void receive_ResCheckHubID()
    {
        int res = m_Reader.ReadInt32();
        CobDebug.Log("res : " + res);
        int len = m_Reader.ReadInt32();
        CobDebug.Log("Len : " + len);
        string userID = new string(m_Reader.ReadChars(len));
        CobDebug.Log("userID : " + userID);
        
        if(res == 1)
        {
            if("SAVE_PROCESS" == cWindowManager.instance.Name)
            {
                if(userID.Trim() != cClientInfo.instance.UserID)
                {
                    cWindowManager.instance.DestroyCurWindow();
                    cWindowManager.instance.CreateOKWindow("SYNC_CANT_SAVE",new Rect(240f, 160f, 200f, 100f),
                    cTextManager.instance.GetString(gameString_e.sync_cant_save_hub));    
                }
                else
                {
                    send_ReqSaveData();
                    send_ReqPlayInfo();
                    send_ReqOlympicPlayInfo();
                    send_ReqOSInfo();
                    send_ReqLanguageInfo();
                }
            }
            else if("LOAD_PROCESS" == cWindowManager.instance.Name)
            {
                send_ReqLoadData();
            }
        }
        else
        {
            if("SAVE_PROCESS" == cWindowManager.instance.Name)
            {
                send_ReqCheckHubLinkStatus();
                // When the hub id is not linked, it asks for the link status. LinkStatusSave
                // handles the answer and then unsubscribes itself.
                hubLinkStatusHandler += LinkStatusSave;
            }
            else if("LOAD_PROCESS" == cWindowManager.instance.Name)
            {
                cWindowManager.instance.DestroyCurWindow();
                cWindowManager.instance.CreateOKWindow("SYNC_CANT_LOAD",new Rect(240f, 160f, 100f, 100f),
                    cTextManager.instance.GetString(gameString_e.sync_cant_load_hub));    
            }
        }
    }
    
    void receive_ResCheckHubLinkStatus()
    {
        int res = m_Reader.ReadInt32();
        
        // The event may have no subscribers; the status is then dropped.
        if(hubLinkStatusHandler != null)
        {
            hubLinkStatusHandler(res);
        }
    }
    
    public void LinkStatusSave(int res)
    {
        if(res == 1)
        {
            cWindowManager.instance.DestroyCurWindow();
            cWindowManager.instance.CreateOKWindow("SYNC_CANT_SAVE_RESET",new Rect(240f, 160f, 100f, 100f),
                cTextManager.instance.GetString(gameString_e.sync_cant_save_hub));  
        }
        else
        {
            cWindowManager.instance.DestroyCurWindow();
            cWindowManager.instance.CreateYesOrNoWindow("ASK_LINK_HUB",new Rect(240f, 160f, 100f, 100f),
                cTextManager.instance.GetString(gameString_e.ask_link_hub));  
        }
        // Unsubscribing here keeps a later status reply from reaching this save handler.
        hubLinkStatusHandler -= LinkStatusSave;
    }
    
    public void LinkStatusLoad(int res)
    {
        CobDebug.Log("LinkStatusLoad");
        if(res == 1)
        {
            cWindowManager.instance.DestroyCurWindow();
            cWindowManager.instance.CreateYesOrNoWindow("ASK_LINK_HUB_NEW",new Rect(240f, 160f, 100f, 100f),
                cTextManager.instance.GetString(gameString_e.new_link));  
        }
        else
        {
            cWindowManager.instance.DestroyCurWindow();
            DisconnectFromServer();
        }
        hubLinkStatusHandler -= LinkStatusLoad;
    }
    
    /// <summary>
    /// res 0 means this user may start a matchup. Any other value is treated as already logged in
    /// elsewhere, and the connection is closed.
    /// </summary>
    void receive_ResCheckMatchupConnection()
    {
        int res = m_Reader.ReadInt32();
        
        if(res == 0)
        {
            send_ReqCheckUserNickname();
            send_ReqPlayInfo();
            send_ReqOlympicPlayInfo();
            send_ReqOSInfo();
            send_ReqLanguageInfo();
            cWindowManager.instance.DestroyCurWindow();
            
            // A pending server notice is shown instead of matching. Without one, the first attempt
            // shows the notice window and sets Notice, so only later attempts request a matchup.
            if(String.Empty == m_ServerNoticeStr)
            {
                if(cClientInfo.instance.Notice)
                {
                    instance.send_ReqMatchUp();
                    cWindowManager.instance.CreateWaitingWindow("MATCHUP_WAIT");

                }
                else
                {
                    cClientInfo.instance.Notice = true;
                    cWindowManager.instance.CreateNoticeWindow("NOTICE");
                }
            }
            else
            {
                cWindowManager.instance.CreateOKWindowWithOKTexture("SERVER_NOTICE",
                    new Rect(240f, 160f, 100f, 100f), m_ServerNoticeStr);
            } 
        }
        else
        {
            DisconnectFromServer();
            cWindowManager.instance.DestroyCurWindow();
            cWindowManager.instance.CreateOKWindow("ALREADY_LOGIN",new Rect(240f, 160f, 100, 100),
                    cTextManager.instance.GetString(gameString_e.already_login));
        }
    }
    
    void receive_ResCheckUserNickname()
    {
        int strLen = m_Reader.ReadInt32();
        cClientInfo.instance.UserID = new string(m_Reader.ReadChars(strLen));
        CobDebug.Log("receive_ResCheckUserNickname UserID : " + cClientInfo.instance.UserID);
        int strLen2 = m_Reader.ReadInt32();
        // Adopts the server's UserID and identifier and saves them before raising
        // userNicknameHandler, which stays subscribed.
        cClientInfo.instance.UniqueIdentifier = new string(m_Reader.ReadChars(strLen2));
        CobDebug.Log(strLen2 + " " + cClientInfo.instance.UniqueIdentifier);
        cClientInfo.instance.WriteDataFile();
		cClientInfo.instance.WriteOlympicDataFile();
        
        if(userNicknameHandler != null)
        {
            userNicknameHandler();
        }
    }
    
    void receive_ResLinkHub()
    {
        int res = m_Reader.ReadInt32();
        
        cWindowManager.instance.DestroyCurWindow();
        // res 1 means the link succeeded. It saves at once and marks the next save-success message
        // as the first.
        if(res == 1)
        {
            send_ReqSaveData();
            send_ReqPlayInfo();
            send_ReqOlympicPlayInfo();
            send_ReqOSInfo();
            send_ReqLanguageInfo();
            
            m_FirstSave = true;
        }
        else
        {
            DisconnectFromServer();
            cWindowManager.instance.CreateOKWindow("HUB_LINK_FAIL",new Rect(240f, 160f, 200f, 100f),
                cTextManager.instance.GetString(gameString_e.hub_link_fail));    
        }
    }
    
    void receive_ResEventList()
    {
        int count = m_Reader.ReadInt32();
        cClientInfo.instance.EventList.Clear();
        for(int i = 0; i < count; i++)
        {
            int eventID = m_Reader.ReadInt32();
            // Ids 1, 2 and 3 have parameters. Each is requested as soon as it is read, and the
            // replies arrive as separate messages after this one.
            if(eventID == 1 || eventID == 2 || eventID == 3)
            {
                send_ReqEventParam(eventID);
            }
            cClientInfo.instance.EventList.Add(eventID);
        }
        cClientInfo.instance.WriteEventFile();
    }
    
    void receive_ResEventParam()
    {
        int eventID = m_Reader.ReadInt32();
        
        // The payload after the id depends on it: four float percentages for 1, a length-prefixed
        // string for 2, an int for 3, and nothing for 0 or any other id.
        switch(eventID)
        {
        case 0 :
            //No Event
            break;
        case 1 :
            cClientInfo.instance.MatchupMedalPercent    = m_Reader.ReadSingle();
            cClientInfo.instance.ArcadeMedalPercent     = m_Reader.ReadSingle();
            cClientInfo.instance.TrainingMedalPercent   = m_Reader.ReadSingle();
            cClientInfo.instance.ChallengeMedalPercent  = m_Reader.ReadSingle();
            break;
        case 2 :
            int strlen = m_Reader.ReadInt32();
            cClientInfo.instance.CashEventTerm = new string(m_Reader.ReadChars(strlen));
            break;
        case 3 :
            cClientInfo.instance.DownloadFreeMedal = m_Reader.ReadInt32();
            break;
        }
        
        cClientInfo.instance.WriteEventFile();
    }
    
    void receive_ResUserIndex()
    {
        // The index is read as a 64-bit value, and the cash point checksums multiply by it.
        cClientInfo.instance.UserIndex = m_Reader.ReadInt64();
        CobDebug.Log("receive_ResUserIndex : " + cClientInfo.instance.UserIndex);
    }
    
    void receive_ResServerNotice()
    {
        int strLen = m_Reader.ReadInt32();
        CobDebug.Log("receive_ResServerNotice Len : " + strLen);
        byte[] buffer = m_Reader.ReadBytes(strLen);
        // For one language setting, notice bytes are decoded as UTF-8; otherwise the platform
        // default encoding is used.
        if(cDeviceManager.Language == LanguageType.GUK)
        {
            m_ServerNoticeStr = System.Text.Encoding.UTF8.GetString(buffer);
        }
        else
        {
            m_ServerNoticeStr = Encoding.Default.GetString(buffer);
        }
        
        CobDebug.Log("receive_ResServerNotice " + m_ServerNoticeStr); 
    }
    
    void receive_ResServerStatus()
    {
        int strLen = m_Reader.ReadInt32();
        byte[] buffer = m_Reader.ReadBytes(strLen);
        if(cDeviceManager.Language == LanguageType.GUK)
        {
            m_ServerStatusStr = System.Text.Encoding.UTF8.GetString(buffer);
        }
        else
        {
            m_ServerStatusStr = Encoding.Default.GetString(buffer);
        }
        
        // A status message ends the session. The connection is closed before the text is shown.
        DisconnectFromServer();
        cWindowManager.instance.DestroyCurWindow();
        cWindowManager.instance.CreateOKWindow("SERVER_STATUS",new Rect(240f, 160f, 100f, 100f),
            m_ServerStatusStr);
    }
    
    void receive_ResCashPointState()
    {
        int point = m_Reader.ReadInt32();
        // Verifies the balance with the server's modulus. For example, UserIndex 7, point 100 and
        // modulus 13 give (7 + 100 + 13) * 7 % 13 = 8, which must equal checkServer; a mismatch
        // disconnects and reports false.
        m_CashPointRandomValue = m_Reader.ReadInt32();        
        long checkServer = m_Reader.ReadInt64();
        
        long checkClient = (cClientInfo.instance.UserIndex + point + m_CashPointRandomValue) * cClientInfo.instance.UserIndex % m_CashPointRandomValue;
        CobDebug.Log("UserIndex Cashpoint Random : " + cClientInfo.instance.UserIndex + ", " + point + ", " + m_CashPointRandomValue);
        CobDebug.Log("CheckSum Server, Client : " + checkServer + ", " + checkClient);
        if(checkServer != checkClient)
        {
            DisconnectFromServer();
            if(cashpointCheck != null)
            {
                cashpointCheck(false);
            }            
        }
        else
        {
            if(cashpointCheck != null)
            {
                cashpointCheck(true);
            }
            cClientInfo.instance.CashPoint = point;
            cClientInfo.instance.WriteOlympicDataFile();
        }
        
        // One-shot: the next state request needs a new subscriber.
        cashpointCheck = null;
    }
    
    void receive_ResCashPointUse()
    {
        int year = m_Reader.ReadInt32();
        int month = m_Reader.ReadInt32();
        int day = m_Reader.ReadInt32();
        int hour = m_Reader.ReadInt32();
        int minute = m_Reader.ReadInt32();
        int second = m_Reader.ReadInt32();
        
        // Server timestamp of the purchase, passed to cashpointUse on success.
        DateTime dateTime = new DateTime(year, month, day, hour, minute, second);
        
        int point = m_Reader.ReadInt32();
        int res = m_Reader.ReadInt32();
        CobDebug.Log("receive_ResCashPointUse res : " + res);
        
        // Each purchase reply ends the connection before the result window is shown.
        DisconnectFromServer();
        
        cWindowManager.instance.DestroyCurWindow();
        
        // 1 is success, -3 means too few points, which offers a follow-up prompt, and any other
        // value is a failure.
        if(res == 1)
        {
            if(cashpointUse != null)
            {
                cashpointUse(dateTime);
            }
            
            cClientInfo.instance.CashPoint = point;
            cClientInfo.instance.WriteOlympicDataFile();
            cWindowManager.instance.CreateOKWindow("BUY_RESULT",new Rect(240f, 160f, 100f, 100f),
                    cTextManager.instance.GetString(gameString_e.buy_item_success));
        }
        else if(res == -3)
        {
            cWindowManager.instance.CreateYesOrNoWindow("NOT_ENOUGH_CASHPOINT",new Rect(240f, 160f, 100f, 100f),
                    cTextManager.instance.GetString(gameString_e.not_enough_cashpoint));
        }
        else
        {
            cWindowManager.instance.CreateOKWindow("BUY_RESULT",new Rect(240f, 160f, 100f, 100f),
                    cTextManager.instance.GetString(gameString_e.buy_item_fail));
        }
        cashpointUse = null;
    }
    
    void receive_ResCashPointCharge()
    {
        int point = m_Reader.ReadInt32();
        int res = m_Reader.ReadInt32();
        CobDebug.Log("receive_ResCashPointCharge res : " + res + ", " + point);
        if(res == 1)
        {
            cClientInfo.instance.CashPoint = point;
            cClientInfo.instance.WriteOlympicDataFile();
        }
        
        // Raised for every result. Points are stored only on 1.
        cashpointCharge(res);
    }
    
    void receive_ResCashPointStartProcess()
    {
        int res = m_Reader.ReadInt32();
        // 1 starts the purchase process through the one-shot callback. Any other value disconnects
        // and shows a database error.
        if(res == 1)
        {
			if(cashpointProcess != null)
			{
				cashpointProcess();
			}   
		}
		else
		{
			instance.DisconnectFromServer();
            cWindowManager.instance.DestroyCurWindow();
            cWindowManager.instance.CreateOKWindow("DB_ERROR",new Rect(240f, 160f, 240f, 100f),
	                cTextManager.instance.GetString(gameString_e.database_error));
		}
        
        cashpointProcess = null;
    }
    
    void receive_ResServerTime()
    {
        int year = m_Reader.ReadInt32();
        int month = m_Reader.ReadInt32();
        int day = m_Reader.ReadInt32();
        int hour = m_Reader.ReadInt32();
        int minute = m_Reader.ReadInt32();
        int second = m_Reader.ReadInt32();
        // The server clock is stored and used to check item periods, then the stage character is
        // rebuilt if that scene is loaded.
        cClientInfo.instance.ServerTime = new DateTime(year, month, day, hour, minute, second);
        cClientInfo.instance.CheckItemPeriod(year, month, day, hour, minute, second);
        if(Application.loadedLevelName == "stageScene")
        {
            ((cStageButtons)cGameLoopManager.s_CurLoop).ResetCharacter();    
        }
    }
    
    void receive_ResRouletteList()
    {
        int type1 = m_Reader.ReadInt32();
        int value1 = m_Reader.ReadInt32();
        int type2 = m_Reader.ReadInt32();
        int value2 = m_Reader.ReadInt32();
        int type3 = m_Reader.ReadInt32();
        int value3 = m_Reader.ReadInt32();
        int type4 = m_Reader.ReadInt32();
        int value4 = m_Reader.ReadInt32();
        int result = m_Reader.ReadInt32();
        CobDebug.Log("receive_ResRouletteList res : " + result);
        cWindowManager.instance.DestroyCurWindow();
        // A positive result opens the roulette window with four type and value pairs. Otherwise
        // the connection is closed.
        if(0 < result)
        {
            cWindowManager.instance.CreateRouletteWindow("ROULETTE",
                type1, value1, type2, value2, type3, value3, type4, value4, result);
        }
        else
        {
            long elaspedTime = 0;
            // -1 carries the seconds elapsed since the last spin, which back-dates the roulette
            // time. For example, 600 gives now minus 10 minutes.
            if(result == -1)
            {
                elaspedTime = m_Reader.ReadInt64();
                CobDebug.Log("Roulette Elasped Time : " + elaspedTime);
                cClientInfo.instance.setRouletteTime(System.DateTime.Now.AddSeconds(-elaspedTime));
            }
            instance.DisconnectFromServer();    
        }
    }
    
    void receive_ResRouletteReward()
    {
        int result = m_Reader.ReadInt32();
        CobDebug.Log("receive_ResRouletteReward res : " + result);
        if(result == 1)
        {
            // The reward is applied only if the roulette window is still the current window.
            if(cWindowManager.instance.WindowOn && "ROULETTE" == cWindowManager.instance.Name)
            {
                cClientInfo.instance.setRouletteTime();
                instance.DisconnectFromServer();
                
                ((cUIRouletteWindow)cWindowManager.instance.CurWindow).GotReward();
            }
        }
        else
        {
            instance.DisconnectFromServer();
            cWindowManager.instance.DestroyCurWindow();
            cWindowManager.instance.CreateOKWindow("DB_ERROR",new Rect(240f, 160f, 240f, 100f),
	                cTextManager.instance.GetString(gameString_e.database_error));   
        }
    }
    
    void receive_ReqUserAutoSave()
    {
        send_ResUserAutoSave();
    }
    
    void receive_ResChat()
    {
        bool isLeft = (1 == m_Reader.ReadInt32());
        int strLen = m_Reader.ReadInt32();
        CobDebug.Log("receive_ResChat len : " + strLen);
        byte[] buffer = m_Reader.ReadBytes(strLen);
        string message = System.Text.Encoding.UTF8.GetString(buffer);
        
        // Incoming chat is passed through the local filter before display, and is dropped when no
        // peer session exists.
        message = cChatManager.instance.getFilterString(message);
        
        CobDebug.Log("receive_ResChat : " + message);
        if(m_PeerType == PeerType.NONE)
        {
            return;
        }
        
        if(Application.loadedLevelName == "stageScene")
        {
            if(isLeft)
            {
                ((cStageButtons)(cGameLoopManager.s_CurLoop)).m_ChatMessageLeft.SetNewMessage(message);
            }
            else
            {
                ((cStageButtons)(cGameLoopManager.s_CurLoop)).m_ChatMessageRight.SetNewMessage(message);
            }
        }
        else if(Application.loadedLevelName == "matchupResult")
        {
            if(isLeft)
            {
                ((cMatchUpResult)(cGameLoopManager.s_CurLoop)).m_ChatMessageLeft.SetNewMessage(message);
            }
            else
            {
                ((cMatchUpResult)(cGameLoopManager.s_CurLoop)).m_ChatMessageRight.SetNewMessage(message);
            }
        }
    }

    void receive_ResChatFilter()
    {
        CobDebug.Log("receive_ResChatFilter");
        int version = m_Reader.ReadInt32();
        cChatManager.instance.FilterVersion = version;
        CobDebug.Log("receive_ResChatFilter version : " + version);
        int strLen = m_Reader.ReadInt32();
        CobDebug.Log("receive_ResChatFilter length : " + strLen);
        byte[] buffer = m_Reader.ReadBytes(strLen);
        
        MemoryStream stream = new MemoryStream(buffer);
        StreamReader sr = new StreamReader(stream);
        // The filter list is replaced from the downloaded text, then saved locally along with its
        // version.
        cChatManager.instance.ReadFilterFile(sr);   
        sr.BaseStream.Close();
        sr.Close();
        stream.Close();  
        cChatManager.instance.WriteFilterFile();
    }

    void receive_ResCashpointMissionCheck()
    {
        int missionCount = m_Reader.ReadInt32();
        // Mission pairs are read and only logged. The final int overwrites the cash point balance.
        for(int i = 0; i < missionCount; i++)
        {
            int missionType = m_Reader.ReadInt32();
            int rematch = m_Reader.ReadInt32();
            CobDebug.Log("ServerMission : " + missionType + ", " + rematch);
        }
        
        cClientInfo.instance.CashPoint = m_Reader.ReadInt32();
        cClientInfo.instance.WriteOlympicDataFile();
    }

    #endregion // ReceivedPacket
    
    /// <summary>
    /// Quality of this player's ping, or the peer's value taken from its info packet.
    /// send_MyInfoP2P sends it to the peer.
    /// </summary>
    NetworkStatus_e m_NetworkStatus = NetworkStatus_e.None;
    public NetworkStatus_e NetworkStatus
    {
        get
        {
            return m_NetworkStatus;
        }
    }

    /// <summary>
    /// Runs each fixed step while a session is being set up. It sends hole-punch datagrams at
    /// m_PingDelay intervals, then handles the fallbacks and timeouts of a pending ping test.
    /// </summary>
    void SendHolePunching()
    {
        if (m_UdpClient == null)
        {
            return;
        }
        
        if(!m_SendPing)
        {
            return;
        }

        m_HolePunchTimeCnt += Time.deltaTime;
        // With a 0.02 s fixed step, 0.01 s makes every step send. At 1/15 s, the counter reaches
        // 0.06 after three steps and 0.08 after four, so every fourth step sends.
        if(m_HolePunchTimeCnt > m_PingDelay)         
        {
            m_HolePunchTimeCnt = 0f;
            byte[] buffer = new byte[PING_BYTE_NUM];
            for(int i=0;i<PING_BYTE_NUM;i++)
            {
                buffer[i] = PING_HOLEPUNCH;
            }
            try
            {
                m_UdpClient.Send(buffer, buffer.Length, m_OpponentClient);
            }
            catch(Exception err)
            {
                CobDebug.Log("Exception in SendPingP2P() : " + err.ToString());
            }
        }

        #region ServerPing 

        // If no punch has succeeded after 3 s while a test is pending, it reports 3000 ms when
        // nothing was measured, or the relay result.
        if (!m_HolePunchSuccess)
        {
            m_HolePunchStartTimeCnt += Time.deltaTime;
            if(m_HolePunchStartTimeCnt > 3.0f && m_PingTestReq)
            {
                if (m_PingTime == -1)
                {
                    send_PingTestResult(3000);
                }
                else
                {
                    SetNetworkStatus(m_PingTime);
                    send_PingTestResult((int)(m_PingTime * 1000f));
                }
                m_PingTestReq = false;
            }
        }
        // Relay timeout after 5 s. If nothing was measured yet, the timeout itself becomes
        // m_PingTime without reporting; otherwise the smaller value is reported. Either way the
        // relay side is latched as done.
        if (!m_ReceivedPongRelay)
        {
            float time = Time.realtimeSinceStartup - m_PingStartTimeRelay;
            if (time > 5.0f && m_PingTestReq)
            {
                CobDebug.Log("Relay TimeOver : " + time);
                if (m_PingTime == -1)
                {
                    m_PingTime = time;
                }
                else
                {
                    if (m_PingTime > time)
                    {
                        m_PingTime = time;
                    }
                    SetNetworkStatus(m_PingTime);
                    send_PingTestResult((int)(m_PingTime * 1000f));
                    m_PingTestReq = false;
                }

                m_ReceivedPongRelay = true;
            }
        }

        // Direct-path timeout, checked only after the punch succeeded. It follows the same rules
        // as the relay timeout.
        if (m_HolePunchSuccess && !m_ReceivedPongP2P)
        {
            float time = Time.realtimeSinceStartup - m_PingStartTimeP2P;
            if (time > 5.0f && m_PingTestReq)
            {
                CobDebug.Log("P2P TimeOver : " + time);
                if (m_PingTime == -1)
                {
                    m_PingTime = time;
                }
                else
                {
                    if (m_PingTime > time)
                    {
                        m_PingTime = time;
                    }
                    SetNetworkStatus(m_PingTime);
                    send_PingTestResult((int)(m_PingTime * 1000f));
                    m_PingTestReq = false;
                }

                m_ReceivedPongP2P = true;
            }
        }
        #endregion
        return;
    }
    
    /// <summary>
    /// Called on the UDP thread when a punch reply arrives. The first reply enables direct sending,
    /// slows punching and starts the P2P ping; later replies change nothing.
    /// </summary>
    void ReceiveHolePunching()
    {
        if (!m_Connected)
        {
            return;
        }
        
        if (!m_HolePunchSuccess)
        {
            m_HolePunchSuccess = true;
            m_P2PAvailable = true;
            m_PingDelay = PING_DELAY_AFTER_CONNECT;
            byte[] buffer = new byte[1];
            buffer[0] = PING_BYTE;            
            m_PingStartTimeP2P = Time.realtimeSinceStartup;
            SendPacketP2P(buffer);
        }
    }
    
    void ReceivePongP2P()
    {
        // The first pong sends a second ping, and the second pong records its round trip.
        // Whichever of relay and P2P finishes second reports the smaller time. For example, relay
        // 0.12 then P2P 0.05 reports 50 ms with status Good.
        m_ReceivedPongCntP2P++;
        if (m_ReceivedPongCntP2P == 2)
        {
            //핑 타임 저장 한번만 
            if (!m_ReceivedPongP2P)
            {
                if (m_PingTestReq)
                {
                    float time = Time.realtimeSinceStartup - m_PingStartTimeP2P;
                    CobDebug.Log("P2P PingTime : " + time);
                    if (m_PingTime == -1)
                    {
                        m_PingTime = time;
                    }
                    else
                    {
                        if (m_PingTime > time)
                        {
                            m_PingTime = time;
                        }
                        SetNetworkStatus(m_PingTime);
                        send_PingTestResult((int)(m_PingTime * 1000f));
                        m_PingTestReq = false;
                    }
                }
                CobDebug.Log("Pong Received!!");
            }
            m_ReceivedPongP2P = true;
        }
        else
        {
            if (2 > m_ReceivedPongCntP2P)
            {
                byte[] buffer = new byte[1];
                buffer[0] = PING_BYTE;
                m_PingStartTimeP2P = Time.realtimeSinceStartup;
                SendPacketP2P(buffer);
            }
        }
    }
    
    void ReceivePongRelay()
    {
        // Same two-pong rule as ReceivePongP2P, measured against m_PingStartTimeRelay.
        m_ReceivedPongCntRelay++;
        if (m_ReceivedPongCntRelay == 2)
        {
            if (!m_ReceivedPongRelay)
            {
                if (m_PingTestReq)
                {
                    float time = Time.realtimeSinceStartup - m_PingStartTimeRelay;
                    CobDebug.Log("Relay PingTime : " + time);
                    if (m_PingTime == -1)
                    {
                        m_PingTime = time;
                    }
                    else
                    {
                        if (m_PingTime > time)
                        {
                            m_PingTime = time;
                        }
                        SetNetworkStatus(m_PingTime);
                        send_PingTestResult((int)(m_PingTime * 1000f));
                        m_PingTestReq = false;
                    }
                }
                CobDebug.Log("Pong Recieved Relay!!");
            }
            m_ReceivedPongRelay = true;
        }
        else
        {
            if (2 > m_ReceivedPongCntRelay)
            {
                byte[] buffer = new byte[1];
                buffer[0] = PING_BYTE;
                m_PingStartTimeRelay = Time.realtimeSinceStartup;
                SendPacketP2PRelay(buffer);
            }
        }
    }

    /// <summary>
    /// Once a peer session exists, sends a one-byte ping each second over the current path, direct
    /// or relayed.
    /// </summary>
    void SendPingContinuous()
    {
        if (m_UdpClient == null)
        {
            return;
        }
        
        if (m_PeerType != PeerType.NONE)
        {
            m_ContinuousPingTimeCnt += Time.deltaTime;
            if (m_ContinuousPingTimeCnt > 1.0f)
            {
                m_ContinuousPingTimeCnt = 0;

                m_PingStartTime = Time.realtimeSinceStartup;
                byte[] buffer = new byte[1];
                buffer[0] = CONTINUOUS_PING_BYTE;
                SendPacketP2P(buffer);
            }
        }
    }

    void ReceivedPongContinuous()
    {
        // The round trip overwrites m_PingTime and feeds the three-sample average.
        m_PingTime = Time.realtimeSinceStartup - m_PingStartTime;

        AddPing(m_PingTime);
    }

    public void ResetPingAvg()
    {
        m_PingAvg = 0;
        m_PingCnt = 0;
        for(int i=0;i<m_PingArray.Length;i++)
        {
            m_PingArray[i] = -1f;
        }
    }

    /// <summary>
    /// Example after a reset: 0.1 and 0.2 fill slots 1 and 2 and average 0.15; 0.3 fills slot 0 and
    /// averages 0.2; 0.4 overwrites slot 1 and averages (0.3 + 0.4 + 0.2) / 3 = 0.3.
    /// </summary>
    public void AddPing(float ping)
    {
        m_PingCnt = (m_PingCnt + 1) % m_PingArray.Length;
        m_PingArray[m_PingCnt] = ping;

        int num = 0;
        float pingSum = 0;
        foreach(var item in m_PingArray)
        {
            if(item == -1f)
            {
                continue;
            }
            pingSum += item;
            num++;
        }

        // Reached only when the added ping is itself -1 and every other slot is empty.
        if(num == 0)
        {
            m_PingAvg = 0;
        }
        else
        {
            m_PingAvg = pingSum/num;
        }
    }
    
    /// <summary>
    /// Becomes the P2P host, clears both ready flags and reports its endpoint to the server.
    /// </summary>
    void OnServerInitialized()
    {
        m_ClientReady = m_NetworkReady = false;
        m_PeerType = PeerType.SERVER;
 
        if(m_Connected)
        {
            send_ServerInitialized();
        }
    }

    void OnFailedToConnect()
    {
        if(m_Connected)
        {
            send_JoinedServerFailed();
        }
    }

    public bool Connected
    {
        get
        {
            return m_Connected;
        }
    }

    public bool ConnectionEnd
    {
        get
        {
            return m_ConnectionEnd;
        }
        set
        {
            m_ConnectionEnd = value;
        }
    }

    /// <summary>
    /// Unity networking callback for a departed player. It clears both ready flags and removes that
    /// player's RPCs and objects.
    /// </summary>
    void OnPlayerDisconnected(NetworkPlayer netPlayer)
    {
        m_NetworkReady = m_ClientReady = false;
        Network.RemoveRPCs(netPlayer);
        Network.DestroyPlayerObjects(netPlayer);
	}
    
    /// <summary>
    /// The host answers the connect request, then sends item info, profile and mission stats, in
    /// that order.
    /// </summary>
    void receive_ConnectReq()
    {    
        cPacketP2P packet = new cPacketP2P();
        packet.packetID = GlobalDefine.PACKET_ID_CONNECT_RES;
        SendPacketP2PReliable(packet);
        
        m_NetworkReady = m_ClientReady = false;
        send_ItemInfo();
        send_MyInfoP2P();
        send_MissionPowerSpeed();
    }
    
    /// <summary>
    /// The joiner becomes CLIENT, tells the server it joined, and sends the same three packets as
    /// the host.
    /// </summary>
    void receive_ConnectRes()
    {
        m_PeerType = PeerType.CLIENT;
        
        m_ClientReady = m_NetworkReady = false;
        if(m_Connected)
        {
            send_JoinedServer();
        }
        send_ItemInfo();
        send_MyInfoP2P();
        send_MissionPowerSpeed();
    }

    /// <summary>
    /// Tells the peer first, then ends the local session.
    /// </summary>
    public void send_DisconnectP2P()
    {
        cPacketP2P packet = new cPacketP2P();
        packet.packetID = GlobalDefine.PACKET_ID_DISCONNECT_REQ;
        SendPacketP2PReliable(packet);
        DisconnectP2P();
    }
    
    /// <summary>
    /// Stores own readiness and sends it reliably. The peer stores it as m_NetworkReady.
    /// </summary>
    public void send_Ready(bool ready)
    {
        m_ClientReady = ready;
        cPacketP2P packet = new cPacketP2P();
        packet.packetID = GlobalDefine.PACKET_ID_READY;
        packet.push(ready);             
        SendPacketP2PReliable(packet);
    }
    
    /// <summary>
    /// The host fixes the initial send count from its ping average and, in Olympic mode, six event
    /// order values, then handles the same packet locally so both sides start from identical
    /// values.
    /// </summary>
    public void send_StartGame()
    {
        cPacketP2P packet = new cPacketP2P() ;
        packet.packetID = GlobalDefine.PACKET_ID_START_GAME;
        SetInitDataSendNum(m_PingAvg);
        packet.push(cGlobalManager.instance.INIT_SEND_NUM);
        
        if(PlayerPrefs.GetInt("OlympicMode", 0) == 1)
        {
            CobDebug.Log("XRXRXR1234 send");
            xr_OlympicOrder.instance.setOlympicNetwork();
            packet.push(xr_OlympicOrder.instance.sceneOrderNetwork[0]);
            packet.push(xr_OlympicOrder.instance.sceneOrderNetwork[1]);
            packet.push(xr_OlympicOrder.instance.sceneOrderNetwork[2]);
            packet.push(xr_OlympicOrder.instance.sceneOrderNetwork[3]);
            packet.push(xr_OlympicOrder.instance.sceneOrderNetwork[4]);
            packet.push(xr_OlympicOrder.instance.sceneOrderNetwork[5]);
        }
        SendPacketP2PReliable(packet);
        receive_StartGame(packet);
    }
    
    public void send_MyInfoP2P()
    {
        cPacketP2P packet = new cPacketP2P() ;
        
        packet.packetID = GlobalDefine.PACKET_ID_MY_INFO;
        // The version is 120 plus 10000 per Olympic mode. For example, Olympic mode gives 10120,
        // which receive_InfoP2P splits into 120 and mode 1.
        int gameVersion = 120;
        gameVersion += 10000 * PlayerPrefs.GetInt("OlympicMode", 0);
        packet.push(gameVersion);
        // The field order here must match receive_InfoP2P exactly, because the packet carries no
        // field tags.
        List<int> equip = cClientInfo.instance.Equip[cClientInfo.instance.BabyWho];
        packet.push(equip.Count);
        for(int i = 0; i < equip.Count; i++)
        {
            packet.push(equip[i]);  
        }
        packet.push(SystemInfo.deviceUniqueIdentifier);
        packet.push(cClientInfo.instance.UserID);
        packet.push(cClientInfo.instance.Country);
        packet.push(cClientInfo.instance.Exp);
        if(PlayerPrefs.GetInt("OlympicMode", 0) == 0)
        {
            packet.push(cClientInfo.instance.OnlineRanking);
            packet.push(cClientInfo.instance.WinCount);
            packet.push(cClientInfo.instance.DrawCount);
            packet.push(cClientInfo.instance.LoseCount);
        }
        else
        {
            packet.push(cClientInfo.instance.SportsMatchupRanking);
            packet.push(cClientInfo.instance.SportsWinCount);
            packet.push(cClientInfo.instance.SportsDrawCount);
            packet.push(cClientInfo.instance.SportsLoseCount);
        }
        packet.push(cClientInfo.instance.BabyWho);
        packet.push(cClientInfo.instance.PackageEquip[cClientInfo.instance.BabyWho]);
        packet.push(cClientInfo.instance.CanUseDash);
        packet.push(cClientInfo.instance.CanUseDashAttack);
        packet.push(cClientInfo.instance.CanUseTaunt);
        packet.push((int)Application.internetReachability);
        packet.push((int)m_NetworkStatus);
        SendPacketP2PReliable(packet);
    }
    
    public void send_MyResultP2P()
    {
        cPacketP2P packet = new cPacketP2P() ;
        packet.packetID = GlobalDefine.PACKET_ID_MY_RESULT;
        
        // Fields must match receive_ResultP2P: rank, rank change, exp, exp change, medals, then
        // five scores in regular mode or three event points in Olympic mode.
        if(PlayerPrefs.GetInt("OlympicMode", 0) == 0)
        {
            packet.push(cClientInfo.instance.OnlineRanking);    
        }
        else
        {
            packet.push(cClientInfo.instance.SportsMatchupRanking);             
        }
        packet.push(m_RankDiff);
        packet.push(cClientInfo.instance.Exp);
        packet.push(m_ExpDiff);
        if(PlayerPrefs.GetInt("OlympicMode", 0) == 0)
        {
            packet.push(cGlobalManager.instance.GotCon);
            packet.push(cGlobalManager.instance.WinBonus);
            packet.push(cGlobalManager.instance.AttackScore);
            packet.push(cGlobalManager.instance.AvoidScore);
            packet.push(cGlobalManager.instance.TimeScore);
            packet.push(cGlobalManager.instance.HealthScore);
        }
        else
        {
            packet.push(cGlobalManager.instance.getSportsMatchGotCon());
            for(int i = 0 ; i < 3 ; i++)
            {
                packet.push(cGlobalManager.instance.SportsResult[i].Point);
            }
        }
        SendPacketP2PReliable(packet);
    }
    
    public void send_ResultReady()
    {
        cPacketP2P packet = new cPacketP2P() ;
        packet.packetID = GlobalDefine.PACKET_ID_RESULT_READY;
        SendPacketP2PReliable(packet);
    }
    
    public void send_ReqRematch()
    {
        cPacketP2P packet = new cPacketP2P() ;
        packet.packetID = GlobalDefine.PACKET_ID_REQ_REMATCH;
        SendPacketP2PReliable(packet);
    }
    
    public void send_ResRematch()
    {
        cPacketP2P packet = new cPacketP2P() ;
        packet.packetID = GlobalDefine.PACKET_ID_RES_REMATCH;
        SendPacketP2PReliable(packet);
        // The accepting side applies the rematch locally right after sending it.
        receive_ResRematch(packet);
    }
    
    public void send_RejRematch()
    {
        cPacketP2P packet = new cPacketP2P() ;
        packet.packetID = GlobalDefine.PACKET_ID_REJ_REMATCH;
        SendPacketP2PReliable(packet);
    }
    
    public void send_CancelRematch()
    {
        cPacketP2P packet = new cPacketP2P() ;
        packet.packetID = GlobalDefine.PACKET_ID_CANCEL_REMATCH;
        SendPacketP2PReliable(packet);
    }
    
    /// <summary>
    /// Sent reliably, then the local session ends. The peer's receive_ReForceDisconnect also drops
    /// its server connection.
    /// </summary>
    public void send_ForceDisconnect()
    {
        cPacketP2P packet = new cPacketP2P() ;
        packet.packetID = GlobalDefine.PACKET_ID_FORCE_DISCONNECT;
        SendPacketP2PReliable(packet);
        DisconnectP2P();
    }
    
    public void send_MissionPowerSpeed()
    {
        cPacketP2P packet = new cPacketP2P();
        
        packet.packetID = GlobalDefine.PACKET_ID_MISSION_POWER_SPEED;
        packet.push(cClientInfo.instance.MissionPower);
        packet.push(cClientInfo.instance.MissionSpeed);
        
        SendPacketP2PReliable(packet);
    }
    
    public void send_ItemInfo()
    {
        cPacketP2P packet = new cPacketP2P();
        
        packet.packetID = GlobalDefine.PACKET_ID_PLAYER_ITEM_INFO;
        packet.push(cClientInfo.instance.ItemPowerPlus);
        packet.push(cClientInfo.instance.ItemPowerRatio);
        packet.push(cClientInfo.instance.ItemSpeedPlus);
        packet.push(cClientInfo.instance.ItemSpeedRatio);
        packet.push(cClientInfo.instance.isEquippedItem(ItemType.big_head));
        packet.push(cClientInfo.instance.GetItemQuantity(ItemType.skill_auto_touch));
        packet.push(cClientInfo.instance.GetItemQuantity(ItemType.skill_energy_up));
        SendPacketP2PReliable(packet);
    }
    
    public void send_ChatState(bool writing)
    {
        cPacketP2P packet = new cPacketP2P();
        packet.packetID = GlobalDefine.PACKET_ID_CHAT;
        // The first bool is true when the sender is the host. The receiver uses it to choose the
        // left or right chat bubble.
        packet.push(m_PeerType == PeerType.SERVER);
        packet.push(writing);
        SendPacketP2PReliable(packet);
    }
    
    /// <summary>
    /// Peer left. In the stageScene game room with no session left, the player is requeued and the
    /// ready button hidden; otherwise, while a session exists, the dialog is shown.
    /// </summary>
    void receive_DisconnectP2P()
    {
        cWindowManager.instance.DestroyCurWindow();
        
        if(Application.loadedLevelName == "stageScene")
        {
            cStageButtons stageButtons = (cStageButtons)(cGameLoopManager.s_CurLoop);
            if(stageButtons.Type == cStageButtons.uiType_e.game_room)
            {
                if(m_PeerType != PeerType.NONE)
                {
                    cWindowManager.instance.CreateOKWindow("DISCONNECT_P2P",new Rect(240f, 160f, 310, 140f),
                        cTextManager.instance.GetString(gameString_e.disconnect_p2p));
                }
                else
                {
					send_ReqGameOver();
                    send_ServerPingResult(ServerPingTimeMS);
                    send_ReqQuickMatch();
                    ResetNetworkInfo();
                    ResetNetworkResult();   
                    stageButtons.m_GameRoomReadyBtn.gameObject.active = false;
                }
            }
        }
        else
        {
            if(m_PeerType != PeerType.NONE)
            {
                cWindowManager.instance.CreateOKWindow("DISCONNECT_P2P",new Rect(240f, 160f, 310, 140f),
                    cTextManager.instance.GetString(gameString_e.disconnect_p2p));
            }
        }
        DisconnectP2P();
    }
    
    /// <summary>
    /// Ends only the peer session: ready flags, ping state, direct path and role. The server
    /// connection stays open.
    /// </summary>
    public void DisconnectP2P()
    {
        m_ClientReady = m_NetworkReady = false;
        m_SendPing = false;
        m_ReceivedPongP2P = false;
        m_ReceivedPongRelay = false;
        m_PingDelay = PING_DELAY_BEFORE_CONNECT;
        m_PingTime = -1f;
        m_PingStartTimeP2P = 0f;
        m_PingStartTimeRelay = 0f;
        m_P2PAvailable = false;
        m_PeerType = PeerType.NONE;
        CobDebug.Log("DisconnectedP2P");

        // With no server connection, game packets use GameKitBinding, so that session is ended
        // too.
        if(m_Connected == false)
        {
            GameKitBinding.invalidateSession();
        }
        
    }
    
    void receive_Ready(cPacketP2P packet)
    {
        m_NetworkReady = packet.popBool();
    }
    
    /// <summary>
    /// Both peers run this. It tells the server the game started, reads the shared start values in
    /// the order send_StartGame pushed them, sets player slot 0 for the host and 1 for the joiner,
    /// and loads the game.
    /// </summary>
    void receive_StartGame(cPacketP2P packet)
    {
        send_GameStart(); 
        cGlobalManager.instance.INIT_SEND_NUM = packet.popInt();
        
        if(PlayerPrefs.GetInt("OlympicMode", 0) == 1)
        {
            CobDebug.Log("XRXRXR1234 receive");
            xr_OlympicOrder.instance.sceneOrderNetwork[0] = packet.popInt();
            xr_OlympicOrder.instance.sceneOrderNetwork[1] = packet.popInt();
            xr_OlympicOrder.instance.sceneOrderNetwork[2] = packet.popInt();
            xr_OlympicOrder.instance.sceneOrderNetwork[3] = packet.popInt();
            xr_OlympicOrder.instance.sceneOrderNetwork[4] = packet.popInt();
            xr_OlympicOrder.instance.sceneOrderNetwork[5] = packet.popInt();
        }
        
        cGlobalManager.instance.resetEachGame();
        cGlobalManager.instance.MultiPlay = true;
        if(m_PeerType == PeerType.SERVER)
        {
            cGlobalManager.instance.ActiveUserIndex = 0;
        }
        else if(m_PeerType == PeerType.CLIENT)
        {
            cGlobalManager.instance.ActiveUserIndex = 1;
        }
        cGlobalManager.instance.BossStage = false;
        cArcadeManager.instance.SetStage();
        // A zero-delay Invoke runs SetMatchStart on a later frame, not inside this call.
        Invoke("SetMatchStart", 0f);
        if(PlayerPrefs.GetInt("OlympicMode", 0) == 0)
        {
            cSceneManager.instance.LoadLevel("cheekStadium");    
        }
        else
        {
            xr_OlympicOrder.instance.sceneOrderCurr = 0;
            xr_OlympicOrder.instance.changeOlympicNetwork();
        }
        GameKitManager.ResetEventHandler();
    }
    
    /// <summary>
    /// Reads the peer profile in the order send_MyInfoP2P wrote it, and sets the opponent fields.
    /// </summary>
    void receive_InfoP2P(cPacketP2P packet)
    {
        m_NetworkEquip.Clear();
        int gameVersion = packet.popInt();
        int equipNum = packet.popInt();
        CobDebug.Log("equipNum is : " + equipNum);
        for(int i = 0; i < equipNum ; i++)
        {
            m_NetworkEquip.Add(packet.popInt());    
        }                  
        
        m_NetworkUniqueIdentifier = packet.popString();
        m_NetworkId = packet.popString();
        m_NetworkCountry = packet.popInt();
        m_NetworkExp = packet.popInt();
        m_NetworkRank = packet.popInt();
        m_NetworkWinCount = packet.popInt();
        m_NetworkDrawCount = packet.popInt();
        m_NetworkLoseCount = packet.popInt();
        m_NetworkBabyWho = packet.popInt();
        m_NetworkPkgEquip = packet.popInt();
        m_NetworkCanUseDash = packet.popBool();
        m_NetworkCanUseDashAttack = packet.popBool();
        m_NetworkCanUseTaunt = packet.popBool();
        
        NetworkReachability peerReachability = (NetworkReachability)packet.popInt();
        
        // Every branch sets the same values, 2 and 2.
        if(!m_Connected)
        {
            cGlobalManager.instance.SEND_FRAME_DELAY = 2;
            cGlobalManager.instance.SEND_DATA_NUM = 2;
        }
        else if(peerReachability == NetworkReachability.ReachableViaCarrierDataNetwork 
                || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            cGlobalManager.instance.SEND_FRAME_DELAY = 2;
            cGlobalManager.instance.SEND_DATA_NUM = 2; 
        }
        else
        {
            cGlobalManager.instance.SEND_FRAME_DELAY = 2;
            cGlobalManager.instance.SEND_DATA_NUM = 2; 
        }
        
        NetworkStatus_e pingStatus = (NetworkStatus_e)packet.popInt();

        if(pingStatus != NetworkStatus_e.None)
        {
            m_NetworkStatus = pingStatus;
        }
        
        m_NetworkIsMyRival = false;
	
        // The opponent counts as a rival if its trimmed name equals a trimmed friend name.
        for(int i = 0 ; i < m_FriendList.Count ; i++)
        { 
            if(m_NetworkId.Trim() == m_FriendList[i].name.Trim())
            {
                m_NetworkIsMyRival = true;
                break;
            }
        }
        
        // The version checks run only when no server connection exists. For example, 10120 from a
        // peer in regular mode passes the first check (120) but fails the mode check (1 versus 0).
        if(!m_Connected)
        {
            if(gameVersion % 10000 != 120)
            {
                cWindowManager.instance.CreateOKWindow("VERSION_DIFF",new Rect(240f, 160f, 100f, 50),
                    cTextManager.instance.GetString(gameString_e.version_diff));
                DisconnectP2P();     
                m_HasNetworkInfo = false;
            }
            else if(PlayerPrefs.GetInt("OlympicMode", 0) != (gameVersion / 10000))
            {
                cWindowManager.instance.CreateOKWindow("VERSION_DIFF",new Rect(240f, 160f, 100f, 50),
                    cTextManager.instance.GetString(gameString_e.sports_dead_heat));
                DisconnectP2P();     
                m_HasNetworkInfo = false;
            }
            else
            {
                m_HasNetworkInfo = true;
            }
        }
        else
        {
              cSoundManager.instance.playWelcomBabySound();
              m_HasNetworkInfo = true;
        }
    }
    
    void receive_ResultP2P(cPacketP2P packet)
    {
        m_NetworkRank = packet.popInt();
        m_NetworkRankDiff = packet.popInt();
        m_NetworkExp = packet.popInt();
        m_NetworkExpDiff = packet.popInt();
        m_NetworkGotCon = packet.popInt(); 
        if(PlayerPrefs.GetInt("OlympicMode", 0) == 0)
        {
            m_NetworkWinBonus = packet.popInt();
            m_NetworkAttack = packet.popInt();
            m_NetworkDodge = packet.popInt();
            m_NetworkTime = packet.popInt();
            m_NetworkHealth = packet.popInt();
        }
        else
        {
            for(int i = 0; i < 3; i++)
            {
                m_NetworkGotPoint[i] = packet.popInt();
            }
        }
        m_ReceivedNetworkResult = true;
    }

    /// <summary>
    /// Zeroes every opponent result field and the sports results, so the next match starts from a
    /// clean result.
    /// </summary>
    public void ResetNetworkResult()
    {   
        m_NetworkRankDiff = 0;
        m_NetworkExpDiff = 0;
        m_NetworkGotCon = 0;
        m_NetworkWinBonus = 0;
        m_NetworkAttack = 0;
        m_NetworkDodge = 0;
        m_NetworkTime = 0;
        m_NetworkHealth = 0;   
        for(int i = 0; i < 3 ; i++)
        {
            m_NetworkGotPoint[i] = 0;
        }
        cGlobalManager.instance.resetSportsMatchupResult();
        m_ReceivedNetworkResult = false;
        m_NetworkResultReady = false;
    }
    
    void receive_ResultReady(cPacketP2P packet)
    {
        m_NetworkResultReady = true;
    }
    
    void receive_ReqRematch(cPacketP2P packet)
    {
        cWindowManager.instance.DestroyCurWindow();
        cWindowManager.instance.CreateYesOrNoWindow("REC_REMATCH",new Rect(240f, 160f, 310, 150f),
                    cTextManager.instance.GetString(gameString_e.rematch_req));   
    }
    
    void receive_ResRematch(cPacketP2P packet)
    {
        
        // Both peers go back to the stage scene with ready flags cleared, and RequestRematch marks
        // the return.
        cGlobalManager.instance.RequestRematch = true;
        m_ClientReady = m_NetworkReady = false;
        cSceneManager.instance.LoadLevel("stageScene");
    }
    
    void receive_RejRematch(cPacketP2P packet)
    {
        cWindowManager.instance.DestroyCurWindow();
        cWindowManager.instance.CreateOKWindow("REJ_REMATCH",new Rect(240f, 160f, 310, 150f),
                    cTextManager.instance.GetString(gameString_e.rival_match_rejected));   
    }
    
    void receive_CancelRematch(cPacketP2P packet)
    {
        cWindowManager.instance.DestroyCurWindow();
        cWindowManager.instance.CreateOKWindow("CANCEL_REMATCH",new Rect(240f, 160f, 310, 150f),
                    cTextManager.instance.GetString(gameString_e.rival_match_canceled));
    }
    
    /// <summary>
    /// The peer forced a disconnect. This client drops both the session and its server connection.
    /// </summary>
    void receive_ReForceDisconnect(cPacketP2P packet)
    {
        cWindowManager.instance.DestroyCurWindow();
        DisconnectP2P();
        DisconnectFromServer();
        cWindowManager.instance.CreateOKWindow("LOST_CONNECTION",new Rect(240f, 160f, 150, 50),
                    cTextManager.instance.GetString(gameString_e.lost_connection));
    }
    
    void receive_MissionPowerSpeed(cPacketP2P packet)
    {
        m_NetworkMissionPower = packet.popInt();
        m_NetworkMissionSpeed = packet.popInt();
    }
    
    void receive_PlayerItemInfo(cPacketP2P packet)
    {
        m_NetworkItemPowerPlus = packet.popInt();
        m_NetworkItemPowerRatio = packet.popFloat();
        m_NetworkItemSpeedPlus = packet.popInt();
        m_NetworkItemSpeedRatio = packet.popFloat();
        m_NetworkHasBigHead = packet.popBool();
        m_NetworkSkillAutoTouchCnt = packet.popInt();
        m_NetworkSkillEnergyUpCnt = packet.popInt();
    }
    
    void receive_ChatState(cPacketP2P packet)
    {
        bool left = packet.popBool();
        bool isWriting = packet.popBool();
        
        if(m_PeerType == PeerType.NONE)
        {
            return;
        }
        
        if(Application.loadedLevelName == "stageScene")
        {
            if(left)
            {
                ((cStageButtons)(cGameLoopManager.s_CurLoop)).m_ChatMessageLeft.SetWriting(isWriting);
            }
            else
            {
                ((cStageButtons)(cGameLoopManager.s_CurLoop)).m_ChatMessageRight.SetWriting(isWriting);
            }
        }
        else if(Application.loadedLevelName == "matchupResult")
        {
            if(left)
            {
                ((cMatchUpResult)(cGameLoopManager.s_CurLoop)).m_ChatMessageLeft.SetWriting(isWriting);
            }
            else
            {
                ((cMatchUpResult)(cGameLoopManager.s_CurLoop)).m_ChatMessageRight.SetWriting(isWriting);
            }
        }
    }
    
    public bool ClientReady
    {
        get
        {
            return m_ClientReady;
        }
        set
        {
            m_ClientReady = value;
        }
    }

    public bool NetworkReady
    {
        get
        {
            return m_NetworkReady;
        }
        set
        {
            m_NetworkReady = value;
        }
    }
    
    /// <summary>
    /// Dummy matches send nothing. Otherwise the packet is serialized and sent by the byte
    /// overload.
    /// </summary>
    public void SendPacketP2P(cPacketP2P packet)
    {
        if(instance.m_NetworkIsDummy)
        {
            return;
        }
        CobDebug.Log("sendPacket P2P : " + packet.packetID);
        SendPacketP2P(packet.GetWholePacket());
    }
    
    /// <summary>
    /// With a server connection, data goes directly to m_OpponentClient once the punch succeeded,
    /// else through the relay. Without one, GameKitBinding carries it unreliably.
    /// </summary>
    public void SendPacketP2P(byte[] data)
    {
        if(m_Connected)
        {
            try
            {   
                if(m_P2PAvailable)
                {
                    try
                    {
                        m_UdpClient.Send(data, data.Length, m_OpponentClient);
                    }
                    catch(Exception err)
                    {
                        CobDebug.Log("Exception in SendPacketP2P() : " + err.ToString());
                    }
                }
                else
                {
                    SendPacketP2PRelay(data);
                }
            }
            catch (Exception err)
            {
                CobDebug.Log(err.ToString());
            }
        }
        else
        {
            GameKitBinding.sendDataJW(false, data);
        }
    }
    
    /// <summary>
    /// Builds a 13-byte relay header before the payload: byte 0 is 128, bytes 1-2 the own port in
    /// host order, 3-6 the own IPv4 octets, 7-8 the opponent port with its two bytes swapped, and
    /// 9-12 the opponent octets.
    /// </summary>
    public void SendPacketP2PRelay(byte[] data)
    {
        byte[] temp = new byte[13 + data.Length];
        temp[0] = 128;
        ushort[] port = new ushort[1];
        port[0] = m_ReceivedPort;
        Buffer.BlockCopy(port, 0, temp, 1, 2);
        string[] split = m_ReceivedIP.Split('.');
        temp[3] = Convert.ToByte(split[0]);
        temp[4] = Convert.ToByte(split[1]);
        temp[5] = Convert.ToByte(split[2]);
        temp[6] = Convert.ToByte(split[3]);
        
        port[0] = (ushort)m_OpponentExternal.Port;
        byte[] buffer = new byte[2];
        Buffer.BlockCopy(port, 0, buffer, 0, 2);
        
        // On a little-endian host this puts the high byte first. For example, port 8011 (0x1F4B)
        // becomes 0x1F, 0x4B.
        temp[7] = buffer[1];
        temp[8] = buffer[0];
        
        split = (m_OpponentExternal.Address.ToString()).Split('.');
        temp[9] = Convert.ToByte(split[0]);
        temp[10] = Convert.ToByte(split[1]);
        temp[11] = Convert.ToByte(split[2]);
        temp[12] = Convert.ToByte(split[3]);
        Buffer.BlockCopy(data, 0, temp, 13, data.Length);
        try
        {
            m_UdpClient.Send(temp, temp.Length, m_RelayServerIp, m_RelayServerPort);
        }
        catch (Exception err)
        {
            CobDebug.Log("Exception in SendPacketP2P - Relay() : " + err.ToString());
        }       
    }
    
    /// <summary>
    /// Wraps the packet in TCP message 100: a size of data plus 4, an int length, then the bytes.
    /// The other client receives it as message 101.
    /// </summary>
    public void SendPacketP2PReliable(cPacketP2P packet)
    {   
        if(m_Connected)
        {
            byte[] data = packet.GetWholePacket();
            m_Writer.Write(100u);
            m_Writer.Write(data.Length + 4);
            m_Writer.Write(data.Length);
            m_Writer.Write(data);
            m_Writer.Flush();
        }
        else
        {
            GameKitBinding.sendDataJW(true, packet.GetWholePacket());
        }
    }

    /// <summary>
    /// Runs on the UDP thread until the socket closes or the thread is interrupted. Control markers
    /// are answered on this thread, and game packets are queued for FixedUpdate.
    /// </summary>
    void ReceiveUdpPacket()
    {
        if (m_UdpClient == null)
        {
            return;
        }
        
        while (true)
        {
            try
            {
                byte[] buffer = new byte[1];
                IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, 0);
                buffer = m_UdpClient.Receive(ref endPoint);
                Thread.Sleep(PACKET_RECEIVE_DELAY);
                CobDebug.Log("Packet Data : " + buffer[0]);
                // Datagrams starting with 112, 80 or 128 are accepted only from the relay
                // endpoint; every other datagram only from an opponent address. Anything else is
                // skipped.
                if(buffer[0] == 112 || buffer[0] == 80 || buffer[0] == 128)
                {
                    if(!IsFromRelay(endPoint))
                    {
                        continue;
                    }
                }
                else if(!IsFromOpponent(endPoint))
                {
                    continue;
                }
                if(buffer[0] == 112)
                {               
                    ushort[] temp = new ushort[1];
                    byte[] buffer2 = new byte[2];
                    // Port bytes 1 and 2 are swapped before copying, the reverse of the swap in
                    // SendPacketP2PRelay. Bytes 3 to 6 form the dotted address.
                    buffer2[1] = buffer[1];
                    buffer2[0] = buffer[2];
                    Buffer.BlockCopy(buffer2, 0, temp, 0, 2);
                    m_ReceivedPort = temp[0];
                    m_ReceivedIP = buffer[3].ToString() + "." + buffer[4].ToString() + "." + buffer[5].ToString() + "." + buffer[6].ToString(); 
                    
                    CobDebug.Log("Received Port : " + temp[0]);
                    CobDebug.Log("Received Ip : " + m_ReceivedIP);
                    // Deferred by Invoke, so the statistics call runs as a MonoBehaviour callback
                    // instead of directly in the receive loop.
                    Invoke("MatchupConnect", 0f);
                }
                else if(buffer[0] == 80)
                {
                    // packets of this type are ignored
                }
                else if(buffer[0] == 128)
                {
                    // Strips the 13-byte relay header. The payload's first byte is then checked
                    // against the same markers as a direct datagram.
                    byte[] temp = new byte[buffer.Length-13];
                    Buffer.BlockCopy(buffer, 13, temp, 0, buffer.Length - 13);
                    if(PING_BYTE == temp[0])
                    {
                        CobDebug.Log("Received PING_BYTE");
                        
                        byte[] temp2 = new byte[1];
                        temp2[0] = PONG_BYTE;
                        SendPacketP2PRelay(temp2);
                    }
                    else if(PONG_BYTE == temp[0])
                    {   
                        CobDebug.Log("Received PONG_BYTE");
                        ReceivePongRelay();
                    }
                    else if(CONTINUOUS_PING_BYTE == temp[0])
                    {
                        CobDebug.Log("Received CONTINUOUS_PING_BYTE");
                        
                        byte[] temp2 = new byte[1];
                        temp2[0] = CONTINUOUS_PONG_BYTE;
                        SendPacketP2PRelay(temp2);
                    }
                    else if(CONTINUOUS_PONG_BYTE == temp[0])
                    {   
                        CobDebug.Log("Received CONTINUOUS_PONG_BYTE");
                        ReceivedPongContinuous();
                    }                    
                    
                    else
                    {
                        cPacketP2P packet = new cPacketP2P(temp);             
                        lock (m_ReceivedP2PPackets) m_ReceivedP2PPackets.Enqueue(packet);
                    }   
                }   
                else if(PING_HOLEPUNCH == buffer[0])
                {
                    // Punch replies go back to the exact sender endpoint, which lets the peer's
                    // NAT mapping open in both directions.
                    byte[] temp = new byte[1];
                    temp[0] = PONG_HOLEPUNCH;
                    m_UdpClient.Send(temp, temp.Length, endPoint);    
                }
                else if(PONG_HOLEPUNCH == buffer[0])
                {
                    ReceiveHolePunching();
                }
                else if(PING_BYTE == buffer[0])
                {
                    byte[] temp = new byte[1];
                    temp[0] = PONG_BYTE;
                    m_UdpClient.Send(temp, temp.Length, endPoint);    
                }
                else if(PONG_BYTE == buffer[0])
                {
                    ReceivePongP2P();
                }
                else if(CONTINUOUS_PING_BYTE == buffer[0])
                {
                    byte[] temp = new byte[1];
                    temp[0] = CONTINUOUS_PONG_BYTE;
                    m_UdpClient.Send(temp, temp.Length, endPoint);
                }
                else if(CONTINUOUS_PONG_BYTE == buffer[0])
                {   
                    ReceivedPongContinuous();
                }
                else
                {
                    cPacketP2P packet = new cPacketP2P(buffer);
                    lock (m_ReceivedP2PPackets) m_ReceivedP2PPackets.Enqueue(packet);
                }
            }
            catch (Exception err)
            {
                // Close() after Interrupt() lands here with the interrupt still pending; it must not escape the thread.
                try { CobDebug.Log(err.ToString()); } catch (ThreadInterruptedException) {}
                break;
            }
        }
    }
    
    private bool IsFromRelay(IPEndPoint endPoint)
    {
        // A datagram counts as from the relay only if its port matches and its address equals the
        // relay host, parsed directly or resolved by DNS. Resolution errors count as no match.
        if(string.IsNullOrEmpty(m_RelayServerIp) || endPoint.Port != m_RelayServerPort)
        {
            return false;
        }
        try
        {
            IPAddress relayAddress;
            if(IPAddress.TryParse(m_RelayServerIp, out relayAddress))
            {
                return relayAddress.Equals(endPoint.Address);
            }
            foreach(IPAddress address in Dns.GetHostAddresses(m_RelayServerIp))
            {
                if(address.Equals(endPoint.Address))
                {
                    return true;
                }
            }
        }
        catch(Exception err)
        {
            CobDebug.Log(err.ToString());
        }
        return false;
    }
    
    /// <summary>
    /// Only the address is compared, not the port. Before receive_OpponentIPPort both endpoints
    /// hold IPAddress.Any, which no real sender matches.
    /// </summary>
    private bool IsFromOpponent(IPEndPoint endPoint)
    {
        return endPoint.Address.Equals(m_OpponentExternal.Address)
            || endPoint.Address.Equals(m_OpponentInternal.Address);
    }
    
    public void DispatchP2PPacket(cPacketP2P packet)
    {
        CobDebug.Log("receivePacket P2P : " + packet.packetID);
        // Session-control IDs are handled here. Any other ID goes to the gameplay dispatcher.
        switch(packet.packetID)
        {
        case GlobalDefine.PACKET_ID_CONNECT_REQ :
            receive_ConnectReq();
            break;
        case GlobalDefine.PACKET_ID_CONNECT_RES :
            receive_ConnectRes();
            break;
        case GlobalDefine.PACKET_ID_DISCONNECT_REQ :
            receive_DisconnectP2P();
            break;
        case GlobalDefine.PACKET_ID_READY :
            receive_Ready(packet);
            break;
        case GlobalDefine.PACKET_ID_START_GAME :
            receive_StartGame(packet);
            break;
        case GlobalDefine.PACKET_ID_MY_INFO :
            receive_InfoP2P(packet);
            break;
        case GlobalDefine.PACKET_ID_MY_RESULT :
            receive_ResultP2P(packet);
            break;
        case GlobalDefine.PACKET_ID_RESULT_READY :
            receive_ResultReady(packet);
            break;
        case GlobalDefine.PACKET_ID_REQ_REMATCH :
            receive_ReqRematch(packet);
            break;
        case GlobalDefine.PACKET_ID_RES_REMATCH :
            receive_ResRematch(packet);
            break;
        case GlobalDefine.PACKET_ID_REJ_REMATCH :
            receive_RejRematch(packet);
            break;
        case GlobalDefine.PACKET_ID_CANCEL_REMATCH :
            receive_CancelRematch(packet);
            break;
        case GlobalDefine.PACKET_ID_FORCE_DISCONNECT :
            receive_ReForceDisconnect(packet);
            break;
        case GlobalDefine.PACKET_ID_MISSION_POWER_SPEED :
            receive_MissionPowerSpeed(packet);
            break;
        case GlobalDefine.PACKET_ID_PLAYER_ITEM_INFO :
            receive_PlayerItemInfo(packet);
            break;
        case GlobalDefine.PACKET_ID_CHAT :
            receive_ChatState(packet);
            break;
            
            
        default :
            // In regular mode, or in the cheekStadium scene, gameplay packets go to
            // cCheekNetworkManager; in other Olympic scenes, to xr_Network.
            if(PlayerPrefs.GetInt("OlympicMode", 0) == 0)
            {
                cCheekNetworkManager.instance.DispatchP2PPacket(packet);
            }
            else
            {
                if(Application.loadedLevelName == "cheekStadium")
                {
                    cCheekNetworkManager.instance.DispatchP2PPacket(packet);
                }
                else
                {
                    xr_Network.instance.DispatchP2PPacket(packet);
                }
            }
            break;
        }
    }
    
    public PeerType PeerType
    {
        get
        {
            return m_PeerType;
        }
        set
        {
            m_PeerType = value;
        }
    }
    
    /// <summary>
    /// On resume, sends a heartbeat at once so a connection that died while paused is noticed
    /// early.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if(!pause)
        {
            if(m_Connected)
            {
                try
                {
                    send_CheckConnection();
                }
                catch(Exception err)
                {
                    CobDebug.Log(err.ToString());
                }
            }            
        }
    }
    
    /// <summary>
    /// Heartbeat timeline: idle over 10 s sends one; once waiting, a wait window appears after 4 s
    /// and everything disconnects after 10 s. A reply within 4 s resets the counter to 0.
    /// </summary>
    void UpdateCheckConnection()
    {
        if (m_UdpClient == null)
        {
            return;
        }
        
        m_CheckConnectionTimeCnt += Time.deltaTime;

        if(!m_WaitingCheck)
        {
            if(m_CheckConnectionTimeCnt > CHECK_CONNECTION_SEND_DELAY)
            {
                m_ServerPingStartTime = Time.realtimeSinceStartup;
                //tcp
                send_CheckConnection();

                //udp
                byte[] temp = new byte[1];
                // A one-byte datagram also goes to the relay alongside each TCP heartbeat.
                temp[0] = 64;
                m_UdpClient.Send(temp, temp.Length, m_RelayServerIp, m_RelayServerPort);
            }
        }
        else
        {
            if(m_CheckConnectionTimeCnt > CHECK_CONNECTION_MAX_TIME)
            {
                cWindowManager.instance.DestroyCurWindow();
  				m_WaitingWindowOn = false;
				DisconnectP2P();
                DisconnectFromServer();   
                
                // The lost-connection dialog appears only after the startup phase has ended.
                if(m_GetDataRequest)
                {
                    CobDebug.Log("LOST_CONNECTION CheckConnectionTimeCnt : " + m_CheckConnectionTimeCnt);
                    cWindowManager.instance.CreateOKWindow("LOST_CONNECTION",new Rect(240f, 160f, 150, 50),
                                cTextManager.instance.GetString(gameString_e.lost_connection));
                }
            }
            else if(m_CheckConnectionTimeCnt > CHECK_CONNECTION_TIME && !m_WaitingWindowOn)
            {
                cWindowManager.instance.DestroyCurWindow();
                cWindowManager.instance.CreateWaitingWindow("WAIT_CONNECTION");
                m_WaitingWindowOn = true;
            }
        }
    }  
    
    void SetNetworkStatus(float pingTime)
    {
        // At or below 0.07 s the status is Good. For example, 0.05 gives Good and 0.09 gives
        // Normal.
        if(pingTime > 0.07f)
        {
            m_NetworkStatus = NetworkStatus_e.Normal;
        }
        else
        {
            m_NetworkStatus = NetworkStatus_e.Good;
        }
    }
    
    /// <summary>
    /// Maps ping to the initial send count: above 0.3 s gives 6, above 0.15 gives 5, above 0.07
    /// gives 4, otherwise 3, and 3 with no server connection. The disconnect threshold is twice
    /// that plus 2; for example, 0.2 s gives 5 and 12.
    /// </summary>
    void SetInitDataSendNum(float pingTime)
    {
        int num = 3;
        if(m_Connected)
        {
            if(pingTime > 0.3f)
            {
                num = 6; //Max
            }
            else if(pingTime > 0.15f)
            {
                num = 5; //5
            }
            else if(pingTime > 0.07f)
            {
                num = 4; //4
            }
            else
            {
                num = 3;
            }
        }

        cGlobalManager.instance.INIT_SEND_NUM = num;
        cGlobalManager.instance.SEND_DATA_DISCON = num*2 + 2;
    }
    
    /// <summary>
    /// Logs the external address when the relay reports it.
    /// </summary>
    void MatchupConnect()
    {
        cStatisticManager.instance.MatchupConnect(m_ReceivedIP);
    }
    
    /// <summary>
    /// Marks the match start for statistics. receive_StartGame schedules it by Invoke.
    /// </summary>
    void SetMatchStart()
    {
        cStatisticManager.instance.SetMatchStart();
    }
}
