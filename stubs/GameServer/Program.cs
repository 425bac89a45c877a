// Stand-in for the game's server: listener on 127.0.0.1 (TCP frames [uint32 id][int32 size][payload], UDP relay), as cNetworkClient speaks it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		/// <summary>dotnet run --project stubs/GameServer [port, default 8891] [data folder, default ./server-data]</summary>
		public static int Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8891;
			string dir = args.Length > 1 ? args[1] : "server-data";
			using (var server = new Server(port, dir))
			{
				server.Start();
				Console.WriteLine("GameServer on 127.0.0.1:" + port + " (TCP, and the UDP relay on the same port); data in " + Path.GetFullPath(dir));
				Thread.Sleep(Timeout.Infinite);
			}
			return 0;
		}
	}

	/// <summary>One client's TCP connection and what the server knows about it.</summary>
	public class Session
	{
		static int s_NextId;
		public readonly int Id = Interlocked.Increment(ref s_NextId);
		public readonly TcpClient Client;
		public bool Alive = true;
		public Account Account;
		public readonly List<KeyValuePair<DateTime, Action>> Deferred = new List<KeyValuePair<DateTime, Action>>();
		public string Language = "en";
		public int Mode;					// 1077: 0 slap, 1 sports
		public bool InLobby;				// got 1002 with win 1
		public long CashRnd = 1;			// the client's m_CashPointRandomValue starts at 1
		public int RouletteSlot;
		// match-up
		public string ExtIp = "", IntIp = "";
		public ushort ExtPort, IntPort;
		public bool Queued;
		public DateTime QueuedAt;
		public Pair Pair;
		public Dummy Dummy, DummyPending;
		public DateTime DummyAskedAt;
		public Session RivalTo, RivalFrom;
		public Account LastOpponent;		// for 1055 after the opponent has gone

		public Session(TcpClient client) { Client = client; }
		public Session Peer { get { return Pair == null ? null : (Pair.Host == this ? Pair.Guest : Pair.Host); } }
	}

	/// <summary>Two paired clients. Phase 0 ping test (1006/1007), 1 host asked (1008), 2 guest asked to join (1011), 3 joined (1012).</summary>
	public class Pair
	{
		public Session Host, Guest;
		public int Phase;
		public DateTime Since = DateTime.UtcNow;
		public bool HostPinged, GuestPinged;
	}

	public partial class Server : IDisposable
	{
		readonly int m_Port;
		readonly TcpListener m_Listener;
		readonly UdpClient m_Relay;
		readonly HashSet<IPEndPoint> m_RelayClients = new HashSet<IPEndPoint>();
		readonly List<Session> m_Sessions = new List<Session>();
		readonly object m_Gate = new object();
		readonly Random m_Random = new Random();
		bool m_Running, m_Dirty;
		readonly Store m_Store;

		public Server(int port, string dataDir)
		{
			m_Port = port;
			m_Store = new Store(dataDir);
			m_Listener = new TcpListener(IPAddress.Loopback, port);
			m_Relay = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
			RegisterHandlers();
		}

		public void Start()
		{
			m_Running = true;
			m_Listener.Start();
			StartThread(AcceptLoop);
			StartThread(RelayLoop);
			StartThread(TickLoop);
		}

		public void Dispose()
		{
			m_Running = false;
			m_Listener.Stop();
			m_Relay.Close();
			lock (m_Gate)
			{
				foreach (Session s in m_Sessions.ToArray())
					s.Client.Close();
				m_Store.Save();
			}
		}

		static void StartThread(ThreadStart run) { new Thread(run) { IsBackground = true }.Start(); }

		static void Log(string line) { Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + line); }

		void AcceptLoop()
		{
			while (m_Running)
			{
				TcpClient client;
				try { client = m_Listener.AcceptTcpClient(); }
				catch (SocketException) { return; }
				catch (ObjectDisposedException) { return; }
				client.NoDelay = true;
				var s = new Session(client);
				lock (m_Gate)
				{
					m_Sessions.Add(s);
					Log("[#" + s.Id + "] connected from " + client.Client.RemoteEndPoint);
					// The relay's address, before anything else: the client sends its UDP keep-alive there on its first frame.
					Send(s, 1065, w => { WriteChars(w, "127.0.0.1"); w.Write(m_Port); });
				}
				StartThread(() => ReadLoop(s));
			}
		}

		void ReadLoop(Session s)
		{
			try
			{
				var reader = new BinaryReader(s.Client.GetStream());
				while (m_Running)
				{
					uint id = reader.ReadUInt32();
					int size = reader.ReadInt32();
					if (size < 0 || size > (1 << 24))
						throw new InvalidDataException("frame size " + size);
					byte[] payload = reader.ReadBytes(size);
					if (payload.Length < size)
						throw new EndOfStreamException();
					lock (m_Gate)
						Dispatch(s, id, payload);
				}
			}
			catch (Exception e) when (e is IOException || e is EndOfStreamException || e is InvalidDataException || e is ObjectDisposedException)
			{
			}
			lock (m_Gate)
			{
				Log("[#" + s.Id + "] disconnected");
				Disconnected(s);
				m_Sessions.Remove(s);
				s.Client.Close();
			}
		}

		void Dispatch(Session s, uint id, byte[] payload)
		{
			Handler h;
			if (!m_Handlers.TryGetValue(id, out h))
			{
				Log("[#" + s.Id + "] <- " + id + " unknown request (" + payload.Length + " bytes), no reply");
				return;
			}
			Log("[#" + s.Id + "] <- " + id + " " + h.Name);
			try
			{
				h.Run(s, new BinaryReader(new MemoryStream(payload)));
			}
			catch (EndOfStreamException)
			{
				Log("[#" + s.Id + "]    " + id + " is shorter than its fields, ignored");
			}
			catch (Exception e)
			{
				Log("[#" + s.Id + "]    " + id + " failed: " + e);
			}
			if (m_Dirty)
			{
				m_Store.Save();
				m_Dirty = false;
			}
		}

		/// <summary>Writes one frame in a single write, so the client's blocking reads of the fields find them whole.</summary>
		void Send(Session s, uint id, Action<BinaryWriter> body)
		{
			if (s == null || !s.Alive)
				return;
			var ms = new MemoryStream();
			var w = new BinaryWriter(ms);
			w.Write(id);
			w.Write(0);
			if (body != null)
				body(w);
			w.Flush();
			byte[] frame = ms.ToArray();
			BitConverter.TryWriteBytes(new Span<byte>(frame, 4, 4), frame.Length - 8);
			try
			{
				s.Client.GetStream().Write(frame, 0, frame.Length);
				Log("[#" + s.Id + "] -> " + id);
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
			{
				s.Alive = false;
			}
		}

		// Strings the client reads with ReadChars(n): n is the char count, the bytes are UTF-8 (BinaryReader's encoding).
		static void WriteChars(BinaryWriter w, string text)
		{
			text = text ?? "";
			w.Write(text.Length);
			w.Write(Encoding.UTF8.GetBytes(text));
		}

		// Text the client reads with ReadBytes(n) and decodes itself: n is the byte count.
		static void WriteBlob(BinaryWriter w, byte[] bytes)
		{
			w.Write(bytes.Length);
			w.Write(bytes);
		}

		// Strings the client writes: [int32 length][that many bytes] (a char count, so non-ASCII text arrives cut short).
		static string ReadStr(BinaryReader r)
		{
			int len = r.ReadInt32();
			byte[] bytes = r.ReadBytes(len);
			if (bytes.Length < len)
				throw new EndOfStreamException();
			return Encoding.UTF8.GetString(bytes);
		}

		void TickLoop()
		{
			while (m_Running)
			{
				Thread.Sleep(200);
				lock (m_Gate)
				{
					Tick();
					if (m_Dirty)
					{
						m_Store.Save();
						m_Dirty = false;
					}
				}
			}
		}

		/// <summary>
		/// The UDP relay: 96 registers the sender and is answered with 112 [port, big-endian][IPv4] as the relay sees it;
		/// 64 is a keep-alive; 128 [own port][own IP][peer port, big-endian][peer IP][payload] goes on unchanged to the peer.
		/// </summary>
		void RelayLoop()
		{
			while (m_Running)
			{
				IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
				byte[] data;
				try { data = m_Relay.Receive(ref from); }
				catch (SocketException) { if (m_Running) continue; return; }
				catch (ObjectDisposedException) { return; }
				if (data.Length == 0)
					continue;
				try
				{
					if (data[0] == 96)
					{
						lock (m_RelayClients)
							m_RelayClients.Add(from);
						byte[] ip = from.Address.MapToIPv4().GetAddressBytes();
						byte[] reply = { 112, (byte)(from.Port >> 8), (byte)from.Port, ip[0], ip[1], ip[2], ip[3] };
						m_Relay.Send(reply, reply.Length, from);
						Log("[udp] registered " + from);
					}
					else if (data[0] == 128 && data.Length >= 13)
					{
						var to = new IPEndPoint(new IPAddress(new[] { data[9], data[10], data[11], data[12] }), (data[7] << 8) | data[8]);
						bool known;
						lock (m_RelayClients)
							known = m_RelayClients.Contains(to);
						if (known)
							m_Relay.Send(data, data.Length, to);
					}
				}
				catch (SocketException)
				{
				}
			}
		}
	}
}
