/*
 * Loads the localized UI strings for the device language from an XML file supplied by the Android
 * activity, and returns them by gameString_e id. Awake picks the language code and fills the
 * dictionary once; after that, GetString only reads from it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class cTextManager : MonoBehaviour
{
	private static cTextManager s_Instance;
	const string FILENAME = "string";
	const string XML_EXTENSION = ".xml";

	private string m_LanguageCode;
	private Dictionary<int, string> m_StringData;

	public static cTextManager instance {
		get {
			if (null == s_Instance) {
				s_Instance = FindObjectOfType (typeof(cTextManager)) as cTextManager;
			}
 
			if (null == s_Instance) {
				GameObject singleton = new GameObject ("cTextManager");
				s_Instance = singleton.AddComponent (typeof(cTextManager)) as cTextManager;
			} 
 
			return s_Instance;
		}
	}

	void Awake ()
	{
		CobDebug.Log ("cTextManager Start");
		switch (cDeviceManager.Language) {
		case LanguageType.GUK:
			m_LanguageCode = "ko";
			break;
		case LanguageType.English:
		default:
			m_LanguageCode = "en";
			break;
		}

		m_StringData = new Dictionary<int, string> ();
		
		ReadStringData ();
	}

	void ReadStringData ()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		// The file is read through the activity's getFileString method, for example
		// "string_ko.xml" for Korean, so this path depends on running on Android.
		byte[] xmlByte = activity.Call<byte[]>("getFileString", FILENAME + "_" + m_LanguageCode + XML_EXTENSION);
		MemoryStream ms = new MemoryStream(xmlByte);       
		XmlTextReader txtReader = new XmlTextReader(ms);  
		txtReader.XmlResolver = null;
		
		// Each Data element is read as two text nodes in order, first the integer key and then the
		// string. A non-numeric key throws a FormatException, and a repeated key makes Add throw.
		while (txtReader.Read()) {
			if (txtReader.NodeType == XmlNodeType.Element) {
				if ("Data" == txtReader.Name) {
					while (txtReader.Read ()) {
						if (txtReader.NodeType == XmlNodeType.Text) {
							break;
						}
					}
					int key = Convert.ToInt32 (txtReader.Value.ToString ());
					
					while (txtReader.Read ()) {
						if (txtReader.NodeType == XmlNodeType.Text) {
							break;
						}
					}
					string val = txtReader.Value;
					m_StringData.Add (key, val);
				}
			}
		}
		
		
		txtReader.Close ();
		
		ms.Close ();
	}
	
	public string GetString(gameString_e str) {
		if(str == gameString_e.NONE)
			return string.Empty;
		// An id missing from the file throws a KeyNotFoundException.
		return m_StringData[(int)str];
	}
}
