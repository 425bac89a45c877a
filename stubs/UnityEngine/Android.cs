// Part of the stand-in for the Unity engine: the Android bridge (AndroidJavaClass/Object standing in for the app's activity), Handheld.
using System;
using System.IO;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal string m_Name;
		internal AndroidJavaObject(string name) { m_Name = name; }

		public T GetStatic<T>(string fieldName)
		{
			// Only an AndroidJavaObject field yields something here: a new object named
			// class-dot-field. Every other type gives the default, where Unity reads the Java
			// field.
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_Name + "." + fieldName);
			return default(T);
		}

		public void Call(string methodName, params object[] args) { }

		public T Call<T>(string methodName, params object[] args)
		{
			if (methodName == "getFileString" && args.Length == 1)
			{
				string path = Path.Combine(Engine.AssetsPath ?? "", (string)args[0]);
				return (T)(object)(File.Exists(path) ? File.ReadAllBytes(path) : null);
			}
			return default(T);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
	public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }

	public static class Handheld
	{
		public static void Vibrate() { }
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { }
	}
}
