/*
 * Persists tutorial progress in an encrypted two-line file under the persistent data path: whether
 * tutorial mode is on and which step was reached. It also shows the tutorial's guide windows.
 * Setting TutorialMode or State rewrites the file immediately, while IsException lives only in
 * memory. Awake reads the file, or creates it with defaults if absent, and flags an exception when
 * the saved mode is still on; CreateExceptionWindow clears that flag after showing its window.
 */
using UnityEngine;
using System.IO;
using System;

public class cTutorialManager : MonoBehaviour
{
	/// <summary>
	/// Each state is stored as its integer value, so renumbering the values would misread saved
	/// files.
	/// </summary>
	public enum TutorialState
	{
		Start = 0,
		ArcadeStage1 = 1,
		ArcadeStage2 = 2,
		ArcadeStage3 = 3,
		ArcadeClear = 4,
		ArcadeBonusReceived = 5,
		ItemPurchase = 6,
		ItemPurchaseComplete = 7,
		End = 8,
	}

	private static cTutorialManager s_Instance = null;
	private bool m_TutorialMode = false;
	private TutorialState m_State = TutorialState.Start;
	
	private bool m_IsException = false;
	
	private string docPath;
	private string tutorialDataFileName = "data08.dat";
	private string tutorialDataKey = "YOUR_TUTORIAL_DATA_KEY";

	public cCobButton m_Button;

	public static cTutorialManager instance {
		get {
			if (null == s_Instance) {
				s_Instance = FindObjectOfType (typeof(cTutorialManager)) as cTutorialManager;
			}
			
			if (null == s_Instance) {
				GameObject singleton = new GameObject ("cTutorialManager");
				s_Instance = singleton.AddComponent (typeof(cTutorialManager)) as cTutorialManager;
			} 
			
			return s_Instance;
		}
	}

	public bool TutorialMode {
		get {
			return m_TutorialMode;
		}
		set {
			m_TutorialMode = value;

			WriteTutorialDataFile();
		}
	}
	
	public TutorialState State {
		get {
			return m_State;
		}
		set {
			m_State = value;
			
			WriteTutorialDataFile();
		}
	}
	
	public bool IsException {
		get {
			return m_IsException;
		}
		set {
			m_IsException = value;
		}
	}

	void Awake(){
		// Must be set before reading, because both reading and writing build the file path from
		// it.
		docPath = Application.persistentDataPath + "/";
		
		ReadTutorialDataFile ();
		
		if (m_TutorialMode == true) {
			m_IsException = true;
		}
	}
	
	/// <summary>
	/// Sets the fields directly and then writes once, rather than going through the setters, each
	/// of which would write the file.
	/// </summary>
	public void ResetData() {
		m_TutorialMode = false;
		m_State = TutorialState.Start;
		m_IsException = false;
		
		WriteTutorialDataFile();
	}
	
	public void CreateExceptionWindow()
	{
		cWindowManager.instance.DestroyCurWindow();
		cWindowManager.instance.CreateTutorialOKWindow(
			"TUTORIAL_EXCEPTION"
			, cResourcesManager.getTutorialGuideOnemoreTexture()
			, cTextManager.instance.GetString(gameString_e.TUTORIAL_EXCEPTION_1)
			, cTextManager.instance.GetString(gameString_e.TUTORIAL_EXCEPTION_2));
		instance.IsException = false;
	}
	
	public void CreateStartWindow()
	{
		cWindowManager.instance.DestroyCurWindow();
		cSoundManager.instance.playSound(cResourcesManager.getMissionCompleteSound());
		cWindowManager.instance.CreateTutorialOKWindow(
			"TUTORIAL_START"
			, cResourcesManager.getTutorialGuideTalkTexture()
			, cTextManager.instance.GetString(gameString_e.TUTORIAL_ARCADE_INTRO_1)
			, cTextManager.instance.GetString(gameString_e.TUTORIAL_ARCADE_INTRO_2));
	}

	public void CreateArcadeClear()
	{
		cWindowManager.instance.DestroyCurWindow();
		cWindowManager.instance.CreateTutorialOKWindow(
			"TUTORIAL_ARCADE_CLEAR"
			, cResourcesManager.getTutorialGuideByeTexture()
			, cTextManager.instance.GetString(gameString_e.TUTORIAL_ARCADE_CLEAR_1)
			, cTextManager.instance.GetString(gameString_e.TUTORIAL_ARCADE_CLEAR_2));
	}
	
	private void ReadTutorialDataFile() {
		// A missing file is created from the current field values, which at this point are false
		// and Start.
		if(!File.Exists(docPath + tutorialDataFileName)) {
			WriteTutorialDataFile();
		}
		else {
			FileStream fs = new FileStream(docPath + tutorialDataFileName, FileMode.Open, FileAccess.Read);
			StreamReader sr = cFileEncryptor.DecryptFileData(fs, tutorialDataKey);
			
			ReadTutorialDataFile(sr);
			
			sr.BaseStream.Close();
			sr.Close();
			fs.Close();	
		}
	}
	
	public void ReadTutorialDataFile(StreamReader sr) {
		// The format is the bool text on the first line and the state number on the second,
		// matching WriteTutorialDataFile(StreamWriter).
		m_TutorialMode = Convert.ToBoolean(sr.ReadLine());
		m_State = (TutorialState)Convert.ToInt32(sr.ReadLine());
	}
	
	public void WriteTutorialDataFile(){
		// FileMode.Create truncates any existing file, so each write replaces the whole saved
		// state.
		FileStream fs = new FileStream(docPath + tutorialDataFileName, FileMode.Create, FileAccess.Write);
		StreamWriter sw = cFileEncryptor.EncryptFileData(fs, tutorialDataKey);
		
		WriteTutorialDataFile(sw);
		
		sw.BaseStream.Flush();
		sw.Flush();
		sw.Close();
		fs.Close();	
	}	
	
	public void WriteTutorialDataFile(StreamWriter sw){
		sw.WriteLine(m_TutorialMode);
		sw.WriteLine((int)m_State);
	}
	
	// GUI
	void OnGUI() 
	{
		if(m_Button != null) {
			// A lower GUI.depth draws on top, so -1000 keeps the tutorial button above other OnGUI
			// content.
			GUI.depth = -1000;
			m_Button.Draw();
		}
	}
}
