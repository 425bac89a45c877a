/*
 * Masks banned words in chat text using a lowercase word list stored in an encrypted file under
 * the persistent data path. Awake loads the list, or writes a file from the current in-memory list
 * when none exists. getFilterString then scans the message in short windows and checks each
 * against the list through isProhibitChat.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class cChatManager : MonoBehaviour
{
	private int		 	m_FilterVersion;
	
	
	private List<string>	m_FilterList = new List<string>();	
	
	
	public	string	m_TestString = string.Empty;
	
	string				docPath = "";
	string				filterFileName = "data10.dat";
	string				filterKey = "YOUR_FILE_KEY";
	
	private static cChatManager s_Instance = null;

	public static cChatManager instance 
	{
		get
		{ 
			if (s_Instance == null)  
			{ 
				s_Instance = FindObjectOfType(typeof(cChatManager)) as cChatManager;  
			}
			
			if(s_Instance == null)
			{
				GameObject obj = new GameObject("cChatManager");
				s_Instance = obj.AddComponent(typeof(cChatManager)) as cChatManager;
				
			}
			return s_Instance; 
		}
	}
	#region property
	
	public List<string> FilterList {
		get{
			return m_FilterList;
		}
		set{
			m_FilterList = value;
		}
	}
	
	public int FilterVersion {
		get{
			return m_FilterVersion;
		}
		set{
			m_FilterVersion = value;
		}
	}
	#endregion
	
	
	
	
	void Awake()
	{
		docPath = Application.persistentDataPath+"/";
		ReadFilterFile();
	}

	
	
	/// <summary>
	/// Checks windows of up to 10 characters from each non-space start, matching them lowercased
	/// with spaces removed. For "a b" at start 0, the windows "a" and "a b" give "a" and "ab"; if
	/// "ab" is listed, the three characters become "***".
	/// </summary>
	public string getFilterString(string oldMessage)
	{
		int length;
		string refinestr = string.Empty;
		string returnstr = oldMessage;
		for(int i=0; i<returnstr.Length; i++)
		{
			if(returnstr[i] == ' ') continue;
			
			
			// Spaces count toward the 10-character limit, and each tested window ends on a
			// non-space character.
			for(length = 0; length<10 && (i + length < returnstr.Length) ;)
			{	
				if(returnstr[i+length] == ' ') {
					length++;
					continue;
				}
				length ++;
				refinestr = string.Empty;	
				refinestr += returnstr.Substring(i, length);
				refinestr = refinestr.ToLower();
				for(int j=0; j<refinestr.Length; j++)
				{
					while(refinestr[j] == ' ')
					{
						refinestr = refinestr.Remove(j,1);
					}
				}	
				
				if(isProhibitChat(refinestr)) {
					CobDebug.Log("isProhibitChat : " + refinestr);
					
					
					string maskStr = string.Empty;
					for(int li=0; li<length;li++)
					{
						maskStr += "*"; 
					}
					refinestr =returnstr.Substring(i, length);
					// Replace masks every occurrence of this exact original substring in the whole
					// message, not just this one; the break then moves on to the next start.
					returnstr = returnstr.Replace(refinestr, maskStr );

					break; 
				}	
			}
		}
		
		return returnstr;
	}
	
	bool isProhibitChat(string str)
	{
		return m_FilterList.Contains(str);
	}
	
	
	#region FilterFile
	
	void ReadFilterFile()
	{
		if(!File.Exists(docPath+filterFileName))
		{
			// With no file yet, this writes version 0 and an empty list, since Awake runs before
			// anything fills them.
			WriteFilterFile();			
		}
		else
		{
			FileStream ws = new FileStream(docPath+filterFileName, FileMode.Open, FileAccess.Read);
			
			StreamReader sr = cFileEncryptor.DecryptFileData(ws, filterKey);
			m_FilterVersion = System.Convert.ToInt32(sr.ReadLine());
			ReadFilterFile(sr);
			
			sr.BaseStream.Close();
			sr.Close();
			ws.Close();
		}
	}
	
	
	/// <summary>
	/// The caller must already have consumed the version line; every remaining line is lowercased
	/// so it matches the lowered windows.
	/// </summary>
	public void ReadFilterFile(StreamReader sr)
	{
		m_FilterList.Clear();
		
		while (!sr.EndOfStream)
		{
			m_FilterList.Add(sr.ReadLine().ToLower());
		}
	}
	
	
	/// <summary>
	/// Writes the version line first, then one entry per line, the same order ReadFilterFile
	/// expects.
	/// </summary>
	public void WriteFilterFile()
	{
		FileStream ws = new FileStream(docPath+filterFileName, FileMode.Create, FileAccess.Write);
		
		StreamWriter sw = cFileEncryptor.EncryptFileData(ws, filterKey);

		sw.WriteLine(m_FilterVersion);
		for(int i=0; i<m_FilterList.Count; i++)
		{
			sw.WriteLine(m_FilterList[i]);
		}
		
		sw.BaseStream.Flush();
		sw.Flush();
		sw.Close();
		
		ws.Close();
	}
	#endregion
}
