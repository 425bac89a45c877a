/*
 * Chooses and records the computer opponent for each arcade round. Awake loads the boss table from
 * an encrypted file fetched through the Android activity. StartGameSetting decides whether the
 * current Stage is a boss stage, then builds the opponent's character and part list either from a
 * boss entry or from random shop items whose variety grows with Rotation, and saves the result to
 * cClientInfo. StartLastGameSetting restores that saved opponent instead. SetStage relies on the
 * BossStage flag those calls leave, and other code reads the opponent through CpuBabyWho and
 * CpuEquip.
 */
using UnityEngine;
using System.Collections.Generic;



public class cArcadeManager : MonoBehaviour {
	private List<int> m_CpuEquip;
	private babyWho_e m_CpuBabyWho;
	/// <summary>
	/// Filled by ReadFile in file order and searched linearly by id, so lookups depend on ids
	/// matching the values boss selection produces.
	/// </summary>
	public List<bossInfo_s>		m_BossInfo;
	
	
	/// <summary>
	/// In each item slot, -1 means the boss does not override that slot and the character's base
	/// part is kept.
	/// </summary>
	public struct bossInfo_s
	{
		public int id;
		public string name;
		public babyWho_e babyWho;
		public int head;
		public int shirts;
		public int pants;
		public int gloves;
		public int shoes;
		public int necklace;
		public int glasses;
		
		public string say1;
		public string say2;
		public string say3;
		
		public int stage;
		
		public string nameEnglish;
		
		/// <summary>
		/// A struct made with new holds 0 in every int field, so only values set through Init carry
		/// the -1 "no override" marker.
		/// </summary>
		public void Init()
		{
			id = -1;
			name = string.Empty;
			babyWho = babyWho_e.gorilla;
			head = -1;
			shirts = -1;
			pants = -1;
			gloves = -1;
			shoes = -1;
			necklace = -1;
			glasses = -1;
			say1 = string.Empty;
			say2 = string.Empty;
			say3 = string.Empty;
			stage = 0;
			nameEnglish = string.Empty;
		}
	}
	
	/// <summary>
	/// Boss order used once Rotation passes 20: 60 entries, each an id from 1 to 20. Rotation 21
	/// gives halfPlay 1 and index 0. Rotation 80 gives index 59. Rotation 81 gives 60 % 60 = 0, so
	/// the list wraps to its start.
	/// </summary>
	private int[] bossIndex = { 12,15,14,17,16,19,18,1,20,3,2,5,4,7,6,9,8,11,10,13,3,8,5,10,7,12,9,14,11,16,13,18,15,20,17,2,19,4,1,6,14,1,16,3,18,5,20,7,2,9,4,11,6,13,8,15,10,17,12,19 };
	
	
	
	//-----------------------------------------------
	// singleton
	//-----------------------------------------------
	private static cArcadeManager s_Instance = null;
	/// <summary>
	/// Reuses a component already in the scene, otherwise creates one on a new GameObject; adding
	/// it runs Awake, so the boss table is loaded before the getter returns.
	/// </summary>
	public static cArcadeManager instance
	{
		get 
		{
			if (null == s_Instance)
			{
				s_Instance = FindObjectOfType(typeof(cArcadeManager)) as cArcadeManager;
			}
			
			if (null == s_Instance)
			{
				GameObject obj = new GameObject("ArcadeManager");
				s_Instance = obj.AddComponent(typeof(cArcadeManager)) as cArcadeManager;
				
			}
			
			return s_Instance;
		}
	}
	
	void Awake()
	{
		// Keeps the manager and its loaded boss table alive across scene loads.
		DontDestroyOnLoad(this);
		
		m_BossInfo = new List<bossInfo_s>();
		ReadFile();
		m_CpuEquip = new System.Collections.Generic.List<int>();
	}
	
	/// <summary>
	/// Reads BossStage as StartGameSetting or StartLastGameSetting left it, so one of those must
	/// run first.
	/// </summary>
	public void SetStage()
	{
		if(cGlobalManager.instance.BossStage == false ) {
			
			// PlayerPrefs.GetInt returns 0 when the key is missing; a stored -1 asks for a random
			// map from MapList.
			cGlobalManager.instance.StageID = PlayerPrefs.GetInt("StageIndex");
			
			
			if(cGlobalManager.instance.StageID == -1)
			{
				int idx = Random.Range(0, cClientInfo.instance.MapList .Count);
				cGlobalManager.instance.StageID = cClientInfo.instance.MapList[idx];
			}
		} else {
			// The loop does not break, so the last entry with a matching id wins; if none matches,
			// StageID keeps its previous value.
			for(int i=0; i<m_BossInfo.Count ;i++)
			{
				if(cGlobalManager.instance.BossId == m_BossInfo[i].id)
				{
					cGlobalManager.instance.StageID = m_BossInfo[i].stage;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the next boss stage at or after curStage: 2 gives 3, 5 gives 7, 8 steps up to 12,
	/// and 12 returns 12.
	/// </summary>
	private int getNextBosss(int curStage)
	{
		if(curStage <= 3)
			return 3;
		
		if(curStage <= 7)
			return 7;
		
		while(true)
		{
			if(curStage % 6 == 0)
			
				return curStage;
			
			curStage++;
		}
	}
	
	public void StartGameSetting()
	{
		// In this mode no stage is treated as a boss stage and results go to the separate sports
		// save fields.
		bool olympicMode = PlayerPrefs.GetInt("OlympicMode", 0) == 1 ? true : false;
		// Boss stages: 3, 7, then every multiple of 6
		if(!olympicMode && (cGlobalManager.instance.Stage == 3 || cGlobalManager.instance.Stage == 7|| (cGlobalManager.instance.Stage > 7 && cGlobalManager.instance.Stage % 6 == 0)))
		{
			cGlobalManager.instance.BossStage = true;
			int bossId;
			// Rotations 1 to 20 meet bosses 1 to 20 in order; later rotations read from bossIndex.
			if(cGlobalManager.instance.Rotation <= 20){
				bossId = cGlobalManager.instance.Rotation;
			}else{
				int halfPlay = cGlobalManager.instance.Rotation - 20;
				bossId = bossIndex[(halfPlay-1)%bossIndex.Length];
			}
			cGlobalManager.instance.BossId = bossId;
			
			// If no entry has this id, boss keeps default zeros, so every slot counts as set and
			// adds part id 0.
			bossInfo_s boss = new bossInfo_s();
			for(int i=0; i<m_BossInfo.Count ;i++)
			{
				if(bossId == m_BossInfo[i].id)
				{
					boss = m_BossInfo[i];
					break;
				}
			}
		
		
			m_CpuBabyWho = boss.babyWho;
		
			int[] equipItemID = cShopItem.instance.getBasePartsID( (int)m_CpuBabyWho);
			m_CpuEquip.Clear();
			for(int j=0; j<equipItemID.Length; j++)
			{
				cPartsInfo info = cShopItem.instance.GetPartsInfo((int)m_CpuBabyWho, equipItemID[j]);
				// Base parts of any type not listed here, such as glasses or necklace, are left
				// out; boss parts are appended after this loop.
				switch(info.type)
				{
				case partsType_e.HAIR:
				case partsType_e.HAT:
					if(boss.head == -1)		
						m_CpuEquip.Add(equipItemID[j]);
					break;
				case partsType_e.SHIRTS:
					if(boss.shirts == -1)
						m_CpuEquip.Add(equipItemID[j]);
					break;
				case partsType_e.PANTS:
					if(boss.pants == -1)
						m_CpuEquip.Add (equipItemID[j]);
					break;
				case partsType_e.GLOVES:
					if(boss.gloves == -1)
						m_CpuEquip.Add (equipItemID[j]);
					break;
				case partsType_e.SHOES:
					if(boss.shoes == -1)
						m_CpuEquip.Add (equipItemID[j]);
					break;
				// Face and eyes come from the base set no matter what the boss defines.
				case partsType_e.FACE:
				case partsType_e.EYES:
					m_CpuEquip.Add (equipItemID[j]);
					break;
				}
			}
			if(boss.head != -1)
			{
				// A boss hat replaces face and eyes, so those are removed; j-- rechecks the index
				// that now holds the next element.
				if(cShopItem.instance.GetPartsInfo((int)m_CpuBabyWho, boss.head).type == partsType_e.HAT)
				{
					for(int j=0; j<m_CpuEquip.Count; j++)
					{
						partsType_e tid = cShopItem.instance.GetPartsInfo((int)m_CpuBabyWho, m_CpuEquip[j]).type;
						if(tid == partsType_e.FACE || tid == partsType_e.EYES)
						{
							m_CpuEquip.RemoveAt(j);
							j--;
						}
					}
				}
				// Appended after the removal so the boss's own head part is never stripped.
				m_CpuEquip.Add(boss.head);
			}
			
			if(boss.shirts != -1)
			{
				m_CpuEquip.Add(boss.shirts);
			}
			if(boss.pants != -1)
			{
				m_CpuEquip.Add(boss.pants);
			}
			if(boss.gloves != -1)
			{
				m_CpuEquip.Add(boss.gloves);
			}
			if(boss.shoes != -1)
			{
				m_CpuEquip.Add(boss.shoes);
			}
			if(boss.necklace != -1)
			{
				m_CpuEquip.Add(boss.necklace);
			}
			if(boss.glasses != -1)
			{
				m_CpuEquip.Add(boss.glasses);
			}			
		}else
		{
			cGlobalManager.instance.BossStage = false;
			cGlobalManager.instance.BossId = -1;
			// Remembers the previous opponent; before any round sets the field it holds the enum's
			// value 0, so that value is excluded on the first draw too.
			babyWho_e babyWho = m_CpuBabyWho;
			// Keeps drawing until the character differs from the last opponent, so two random
			// rounds in a row never use the same one. Range(0,max) gives 0 to 5.
			while(babyWho == m_CpuBabyWho) {
				m_CpuBabyWho = (babyWho_e)Random.Range(0,(int)babyWho_e.max);
			}
			
			int[] equipItemID = cShopItem.instance.getBasePartsID( (int)m_CpuBabyWho);
			
			m_CpuEquip.Clear();
			bool isHat = false;
			for(int j=0; j<equipItemID.Length; j++)
			{	
				cPartsInfo info = cShopItem.instance.GetPartsInfo((int)m_CpuBabyWho, equipItemID[j]);
				if(info.type == partsType_e.SHIRTS ) {
					// Shirts and pants are random from the first rotation; the head is random from
					// Rotation 4, shoes from 6, and gloves from 11. Before those rotations the
					// base part stays.
					m_CpuEquip.Add(GetBabyRandomShirts(m_CpuBabyWho));
					continue;
				}
				if(info.type == partsType_e.PANTS) {
					m_CpuEquip.Add(GetBabyRandomPants(m_CpuBabyWho));
					continue;
				}
				if( ( (info.type == partsType_e.HAIR) ||
					(info.type == partsType_e.HAT)) && cGlobalManager.instance.Rotation > 3)
				{
					int randID= GetBabyRandomHead(m_CpuBabyWho);
					// Noted so face and eyes can be stripped after all parts are collected.
					if(cShopItem.instance.GetPartsInfo((int)m_CpuBabyWho, randID).type == partsType_e.HAT)
						isHat = true;
					m_CpuEquip.Add(randID);
					continue;
				} else if(info.type == partsType_e.SHOES && cGlobalManager.instance.Rotation > 5) {
					m_CpuEquip.Add(GetBabyRandomShoes(m_CpuBabyWho));
				} else if(info.type == partsType_e.GLOVES && cGlobalManager.instance.Rotation > 10) {
					m_CpuEquip.Add(GetBabyRandomGloves(m_CpuBabyWho));
				} else if(info.type != partsType_e.GLASSES && info.type != partsType_e.NECKLACE ) {
					m_CpuEquip.Add(equipItemID[j]);
				}
				
				
			}
			
			if(cGlobalManager.instance.Rotation > 15)
			{
				// Random.Range(0,2) returns 0 or 1, giving a one-in-two chance per round once
				// Rotation exceeds 15; glasses follow the same rule above 20.
				if(Random.Range(0,2) == 0)
					m_CpuEquip.Add(GetBabyRandomNecklace(m_CpuBabyWho));
			}
			if(cGlobalManager.instance.Rotation > 20)
			{
				if(Random.Range(0,2) == 0)
					m_CpuEquip.Add(GetBabyRandomGlasses(m_CpuBabyWho));
			}
			
			
			if(isHat){
				for(int j=0; j<m_CpuEquip.Count; j++)
				{
					partsType_e tid = cShopItem.instance.GetPartsInfo((int)m_CpuBabyWho, m_CpuEquip[j]).type;
					if(tid == partsType_e.FACE || tid == partsType_e.EYES)
					{
						m_CpuEquip.RemoveAt(j);
						j--;
					}
				}
			}
		}
		// Copies the list so the next Clear of m_CpuEquip does not alter the saved opponent.
		if(!olympicMode)
		{
			cClientInfo.instance.ArcadeBabyWho = (int)m_CpuBabyWho;
			cClientInfo.instance.ArcadeBabyEquip = new List<int>( m_CpuEquip);
			cClientInfo.instance.ArcadeBoss = cGlobalManager.instance.BossId;
			
			cClientInfo.instance.WriteDataFile();
		}
		else
		{
			cClientInfo.instance.SportsArcadeBabyWho = (int)m_CpuBabyWho;
			cClientInfo.instance.SportsArcadeBabyEquip = new List<int>( m_CpuEquip);
			cClientInfo.instance.WriteOlympicDataFile();
		}
		
		
	}
	
	/// <summary>
	/// Rebuilds the opponent from the values StartGameSetting saved, reusing the same character and
	/// parts instead of drawing new ones; BossId is only restored when a boss was saved.
	/// </summary>
	public void StartLastGameSetting()
	{
		if(PlayerPrefs.GetInt("OlympicMode", 0)==0)
		{	
		if(cClientInfo.instance.ArcadeBoss != -1){
			cGlobalManager.instance.BossId = cClientInfo.instance.ArcadeBoss;
			cGlobalManager.instance.BossStage = true;
		}else {
			cGlobalManager.instance.BossStage = false;
		}
		m_CpuBabyWho = (babyWho_e)cClientInfo.instance.ArcadeBabyWho;
		m_CpuEquip= new List<int>(cClientInfo.instance.ArcadeBabyEquip);
		} else
		{
			cGlobalManager.instance.BossStage = false;
			m_CpuBabyWho = (babyWho_e)cClientInfo.instance.SportsArcadeBabyWho;
			m_CpuEquip= new List<int>(cClientInfo.instance.SportsArcadeBabyEquip);
		}
	}
	
	public List<int> CpuEquip {
		get {
			return m_CpuEquip;
		}			
	}
	
	public babyWho_e CpuBabyWho {
		get {
			return m_CpuBabyWho;
		}		
	}
	
	/// <summary>
	/// Linear congruential step with standard int overflow wrapping; srand 1 gives 214013 + 2531011
	/// = 2745024.
	/// </summary>
	private int getStageRand(int srand)
	{
		return (srand*214013+2531011);
	} 
	
	
	
	/// <summary>
	/// Hair and hat items are pooled, so each item has equal odds and the type share follows the
	/// item counts. The shop must list at least one item, as indexing an empty pool throws.
	/// </summary>
	public int GetBabyRandomHead(babyWho_e babyWho)
	{	
		List<cPartsInfo> tmpParts = new List<cPartsInfo>();
		tmpParts.AddRange(cShopItem.instance.GetShopItems((int)babyWho, partsType_e.HAIR));
		tmpParts.AddRange(cShopItem.instance.GetShopItems((int)babyWho, partsType_e.HAT));
		return tmpParts[Random.Range(0,tmpParts.Count)].id;
	}
	
	/// <summary>
	/// Same pattern as the head picker, for a single part type; the remaining pickers below differ
	/// only in the type they request.
	/// </summary>
	public int GetBabyRandomShirts(babyWho_e babyWho)
	{
		List<cPartsInfo> tmpParts = new List<cPartsInfo>();
		tmpParts.AddRange(cShopItem.instance.GetShopItems((int)babyWho, partsType_e.SHIRTS));
		return tmpParts[Random.Range(0,tmpParts.Count)].id;
	}
	
	public int GetBabyRandomPants(babyWho_e babyWho)
	{
		List<cPartsInfo> tmpParts = new List<cPartsInfo>();
		tmpParts.AddRange(cShopItem.instance.GetShopItems((int)babyWho, partsType_e.PANTS));
		return tmpParts[Random.Range(0,tmpParts.Count)].id; 
	}
	public int GetBabyRandomGloves(babyWho_e babyWho)
	{
		List<cPartsInfo> tmpParts = new List<cPartsInfo>();
		tmpParts.AddRange(cShopItem.instance.GetShopItems((int)babyWho, partsType_e.GLOVES));
		return tmpParts[Random.Range(0,tmpParts.Count)].id; 
	}
	public int GetBabyRandomShoes(babyWho_e babyWho)
	{
		List<cPartsInfo> tmpParts = new List<cPartsInfo>();
		tmpParts.AddRange(cShopItem.instance.GetShopItems((int)babyWho, partsType_e.SHOES));
		return tmpParts[Random.Range(0,tmpParts.Count)].id; 
	}
	
	public int GetBabyRandomNecklace(babyWho_e babyWho)
	{
		List<cPartsInfo> tmpParts = new List<cPartsInfo>();
		tmpParts.AddRange(cShopItem.instance.GetShopItems((int)babyWho, partsType_e.NECKLACE));
		return tmpParts[Random.Range(0,tmpParts.Count)].id; 
	}
	
	public int GetBabyRandomGlasses(babyWho_e babyWho)
	{
		List<cPartsInfo> tmpParts = new List<cPartsInfo>();
		tmpParts.AddRange(cShopItem.instance.GetShopItems((int)babyWho, partsType_e.GLASSES));
		return tmpParts[Random.Range(0,tmpParts.Count)].id; 
	}
	
	#region BossInfo File	
	
	
	/// <summary>
	/// Decrypted layout: a count line, then 18 lines per boss: id, first name, character, seven
	/// item ids, three text lines, stage, a second set of three text lines, and a second name.
	/// </summary>
	void ReadFile()
	{
		string datapath = "bossInfo.dat";
		string key = "YOUR_FILE_KEY";

		
		// Runs through the Android activity's getFileString method, so loading needs an Android
		// player.
		AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jclass.GetStatic<AndroidJavaObject>("currentActivity");
		byte[] fileByte = jo.Call<byte[]>("getFileString", datapath);
		
		
		System.IO.MemoryStream SourceStream = new System.IO.MemoryStream(fileByte);
		
		
		
		System.IO.StreamReader sr = cFileEncryptor.DecryptFileData(SourceStream, key);
		m_BossInfo.Clear();
		// Convert.ToInt32 throws on a non-numeric line, so the decrypted layout must match
		// exactly.
		int cnt = System.Convert.ToInt32(sr.ReadLine());
		for (int i=0; i<cnt; i++) {
			bossInfo_s boss = new bossInfo_s();
		    boss.id = System.Convert.ToInt32(sr.ReadLine());
			boss.nameEnglish = sr.ReadLine();
			boss.babyWho = (babyWho_e)System.Convert.ToInt32 (sr.ReadLine());
			boss.head = System.Convert.ToInt32 (sr.ReadLine());
			boss.shirts = System.Convert.ToInt32 (sr.ReadLine());
			boss.pants = System.Convert.ToInt32 (sr.ReadLine());
			boss.gloves = System.Convert.ToInt32 (sr.ReadLine());
			boss.shoes = System.Convert.ToInt32 (sr.ReadLine());
			boss.necklace = System.Convert.ToInt32 (sr.ReadLine());
			boss.glasses = System.Convert.ToInt32 (sr.ReadLine());
			
			string[] saystrEng = new  string[3];
			saystrEng[0]= sr.ReadLine();
			saystrEng[1]= sr.ReadLine();
			saystrEng[2]= sr.ReadLine();
			
			boss.stage = System.Convert.ToInt32 (sr.ReadLine());

			string[] saystrKor = new string[3];
			saystrKor[0]= sr.ReadLine();
			saystrKor[1]= sr.ReadLine();
			saystrKor[2]= sr.ReadLine();
			
			string nameKor =  sr.ReadLine ();
			
			
			// The language picks which name and text set fills name and say1 to say3.
			switch(cDeviceManager.Language)
			{
			case LanguageType.GUK: 
				boss.name = nameKor;
				boss.say1 = saystrKor[0];
				boss.say2 = saystrKor[1];
				boss.say3 = saystrKor[2];
				break;
			case LanguageType.English:
				boss.name = boss.nameEnglish;
				boss.say1 = saystrEng[0];
				boss.say2 = saystrEng[1];
				boss.say3 = saystrEng[2];				
				break;
			}
			
			// Turns the two-character sequence backslash-n in the file text into real line breaks.
			boss.say1 = boss.say1.Replace("\\n", "\n");
			boss.say2 = boss.say2.Replace("\\n", "\n");
			boss.say3 = boss.say3.Replace("\\n", "\n");
			
			
     		m_BossInfo.Add(boss);
		}
		sr.Close ();
		SourceStream.Close ();
	}
	
	#endregion
		
}
