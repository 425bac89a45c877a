// Part of the stand-in for the Unity engine: legacy Unity networking (never connected; the game's own TCP/UDP code is real), WWW.
namespace UnityEngine
{
	public struct NetworkPlayer
	{
		public string ipAddress { get { return "127.0.0.1"; } }
	}

	public sealed class Network
	{
		public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }
		public static int GetLastPing(NetworkPlayer player) { return 0; }
		public static void RemoveRPCs(NetworkPlayer player) { }
		public static void DestroyPlayerObjects(NetworkPlayer player) { }
	}

	public sealed class WWW { }
}

// The game only imports these two namespaces; a namespace exists in an assembly only through a type in it.
namespace UnityEngine.SocialPlatforms { sealed class NamespaceMarker { } }
namespace UnityEngine.SocialPlatforms.GameCenter { sealed class NamespaceMarker { } }
