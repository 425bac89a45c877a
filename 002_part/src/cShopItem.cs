/*
 * Loads and serves the shop catalogue for the characters selected by babyWho. On Awake it reads
 * three encrypted record files, fetched as bytes from the Android activity (packages, parts and
 * special items), and two encrypted id lists kept under the persistent data path, then sets
 * m_Loaded. Parts are indexed in sortedElements by character and then by id, while packages and
 * special items stay in flat lists that are searched linearly. Query methods filter these tables
 * by open status and let conpon entries through only when cClientInfo reports the player owns
 * them; resource loaders turn an item id into its prefab, bone holder or icon. The new and hot
 * item lists are saved only when their Write methods are called.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class cShopItem : MonoBehaviour {	
	#region Arrest From Server files - Do not change anywhere!!
	/// <summary>
	/// Names and keys of the two local files holding the new and hot item id lists; the same key is
	/// used to read and write each file, so changing one leaves existing files unreadable by the
	/// other path.
	/// </summary>
	private string newItemFileName = "data02.dat";
	private string newItemKey = "ENCRYPTION_KEY_PLACEHOLDER";
	private string hotItemFileName = "data03.dat";
	private string hotItemKey = "ENCRYPTION_KEY_PLACEHOLDER";
	#endregion
	
	#region Database Variables
	public const float BIG_HEAD_SCALE = 1.5f;
	private WWW database;
	/// <summary>
	/// Outer key is the babyWho value (0 to 5, created in ReadDatabaseFile), inner key is the part
	/// id; lookups with a babyWho outside 0 to 5 throw KeyNotFoundException.
	/// </summary>
	public Dictionary<int, Dictionary<int, cPartsInfo>> sortedElements;
	
	private string docPath;
	/// <summary>
	/// Becomes true only after every read in Awake has returned; if any read throws, it stays
	/// false.
	/// </summary>
	public bool m_Loaded = false;
	/// <summary>
	/// One package record as read from the package file; each slot int is a part id and its bool
	/// flag comes from the same record.
	/// </summary>
	public struct pkgInfo_s
	{
		public int id;
		public string name;
		public babyWho_e babyWho;
		public cPartsInfo.openStatus open;
		public int conPrice;
		public float cashPrice;
		public int cashPointPrice;
		public int power;
		public int speed;
		public int levelLimit;
		public int sortIndex;
		public int head;
		public bool headLimit;
		public int shirts;
		public bool shirtsLimit;
		public int pants;
		public bool pantsLimit;
		public int gloves;
		public bool glovesLimit;
		public int shoes;
		public bool shoesLimit;
		public int necklace;
		public bool necklaceLimit;
		public int glasses;
		public bool glassesLimit;
		public String nameEnglish;
		public int commonID;
		/// <summary>
		/// Sets every slot to -1, the value the resource loaders below treat as no item and answer
		/// with null. default(pkgInfo_s) does not run this, so its slots are 0, not -1.
		/// </summary>
		public void Init()
		{
			id = -1;
			name = "Default";
			babyWho = babyWho_e.max;
			head = -1;
			headLimit = false;
			shirts = -1;
			shirtsLimit = false;
			pants = -1;
			pantsLimit = false;
			gloves = -1;
			glovesLimit = false;
			shoes = -1;
			shoesLimit = false;
			necklace = -1;
			necklaceLimit = false;
			glasses = -1;
			glassesLimit = false;
			commonID = -1;
		}
	};
	
//item
	public class itemParameter{
		public ItemParameterType Type;
		/// <summary>
		/// Holds a boxed int for every parameter type except package_ids, which holds a
		/// List&lt;int&gt;; readers must cast according to Type.
		/// </summary>
		public object Value;
  		
	}
	public struct itemInfo_s
	{
		public int ID;
		public cPartsInfo.openStatus OpenStatus;
		public ItemType ItemType;
		public string name;
		public string description;
		public int MedalPrice;
		public float CashPrice;
		public int CashpointPrice;
		public List<itemParameter> Parameters;
		public int sortIndex;
		public String nameEnglish;
 		
	}
	#endregion
	
	#region Arrest Variables - Do not change!!
	public List<pkgInfo_s> m_PackageInfo;
	private List<itemInfo_s> m_ItemInfo;
	/// <summary>
	/// Ids restored from the new and hot files; Awake replaces these with fresh lists before
	/// reading.
	/// </summary>
	private List<int> m_NewItemList = new List<int>();
	private List<int> m_HotItemList = new List<int>();
	#endregion
	
#region Common Functions
	private static cShopItem s_Instance = null;
	
	/// <summary>
	/// Returns an existing cShopItem in the scene, or creates one on a new GameObject. Unity runs
	/// Awake during AddComponent, so the newly created instance has already loaded all files when
	/// this getter returns.
	/// </summary>
	public static cShopItem instance
	{
		get
		{
			if(null == s_Instance)
			{
				s_Instance = FindObjectOfType(typeof(cShopItem)) as cShopItem;	
			}
			
			if(null == s_Instance)
			{
				GameObject container = new GameObject("cShopItem");
				s_Instance = container.AddComponent(typeof(cShopItem)) as cShopItem;
					
			}
			
			return s_Instance;
		}		
		
	}
	
	void Awake()
	{
		CobDebug.Log("cShopItem Start");
        docPath = Application.persistentDataPath + "/";

        // Keeps the component's GameObject across scene loads, so the singleton and its loaded
        // tables are not rebuilt per scene.
        DontDestroyOnLoad(this);	// to keep this object alive after game loads

        m_PackageInfo = new List<pkgInfo_s>();
		m_NewItemList = new List<int>();
		m_HotItemList = new List<int>();
        m_ItemInfo = new List<itemInfo_s>();
		
		// docPath must be set before ReadNewItemFile and ReadHotItemFile, which build their file
		// paths from it; the catalogue reads do not depend on each other at load time.
		ReadPackageFile();
		ReadDatabaseFile();
		ReadItemInfoFile();
		ReadNewItemFile();
		ReadHotItemFile();
		
		m_Loaded = true;
	}
#endregion	
	
#region Get Actual Products Function	
	/// <summary>
	/// The resource path is the item id alone, so babyWho only appears in the log; -1
	/// short-circuits to null without touching Resources.
	/// </summary>
	public GameObject GetPartsObject(int babyWho, int itemId)
	{
		if(-1 == itemId)
			return null;
			CobDebug.Log("BabyWho : " + babyWho + " itemId : " + itemId);
		GameObject part = (GameObject)Resources.Load((itemId).ToString(), typeof(GameObject));
		return part;
	}
	
	public cStringHolder GetPartsBoneHolder(int babyWho , int itemId)
	{
		if(-1 == itemId)
			return null;
		
		cStringHolder partHolder = Resources.Load(itemId.ToString(), typeof(cStringHolder)) as cStringHolder;
		return partHolder;
	}

	public Texture2D GetPartsShopImage(int itemId)
	{
		if(-1 == itemId)
			return null;
		return (Texture2D)Resources.Load(itemId.ToString(), typeof(Texture2D));
	}
	
	/// <summary>
	/// Picks the icon id by item type: a common package shows the icon of the package chosen for
	/// this babyWho by GetCommonPackageID; otherwise the item's own id is used.
	/// </summary>
	public Texture2D GetSpecialItemShopImage(int itemId, int babyWho)
	{
		if(-1 == itemId)
			return null;
		
		cShopItem.itemInfo_s itemInfo = GetItemInfo(itemId);
		
		if(itemInfo.ItemType == ItemType.common_package)
		{
			return (Texture2D)Resources.Load(GetCommonPackageID(itemId,babyWho).ToString(), typeof(Texture2D));
		}
		else if (itemInfo.ItemType == ItemType.charge_medal &&
			itemId == 12005 && cClientInfo.isKoreanVersion())
		{
			// For charge_medal item 12005 when cClientInfo.isKoreanVersion() is true, the icon
			// loaded is the one named 12006.
			return (Texture2D)Resources.Load((itemId+1).ToString(), typeof(Texture2D));	
		}
		return (Texture2D)Resources.Load(itemId.ToString(), typeof(Texture2D));
	}
	
	public void UnloadPartsObject(int babyWho , int itemId)
	{
		if(-1 == itemId)
			return;
	}
#endregion
	
#region Dababase
	/// <summary>
	/// Walks the character's parts in dictionary enumeration order, keeping those of the requested
	/// type that are open, or conpon and already in the player's Equip list for this babyWho; any
	/// other status is dropped.
	/// </summary>
	public List<cPartsInfo> GetShopItems(int babyWho , partsType_e parts)
	{
		List<cPartsInfo> tempList = new List<cPartsInfo>();
		foreach(KeyValuePair<int, cPartsInfo> p in sortedElements[babyWho]){
			if(parts == p.Value.type)
			{
				if(cPartsInfo.openStatus.open == p.Value.open)
				{
					tempList.Add(p.Value);
				}
				else if(cPartsInfo.openStatus.conpon == p.Value.open)
				{
					if(cClientInfo.instance.Equip[babyWho].Contains(p.Value.id))
						tempList.Add(p.Value);
				}
			}
		}
		return tempList;
	}
	
	public cPartsInfo GetPartsInfo(int babyWho, int itemId)
	{
		CobDebug.Log("GetPartsInfo BabyWho : " + babyWho +  " itemId : " + itemId);
		// Throws KeyNotFoundException when the id is absent for that character, unlike the
		// single-argument overload, which returns null.
		return sortedElements[babyWho][itemId];
	}

	public cPartsInfo GetPartsInfo(int itemId)
	{
		// Searches all six character buckets in order 0 to 5 and returns the first match, so an id
		// present in two buckets resolves to the lower babyWho.
		for(int i = 0; i < 6; ++i)
		{
			if(sortedElements[i].ContainsKey(itemId))
			return (GetPartsInfo(i, itemId));	
		}

		return null;
	}
	
	
	/// <summary>
	/// Seven part ids per character, one per thousand range; any other babyWho yields a single 0.
	/// </summary>
	public int [] getBasePartsID(int babyWho)
	{

		switch((babyWho_e)babyWho){
			case babyWho_e.inHouseArcadeBigDigger:
				return new int[]{1000, 3000, 4000, 5000, 6000, 10000, 11000};
			case babyWho_e.inHouseArcadeClimber:
				return new int[]{1001, 3001, 4001, 5001, 6001, 10001, 11001 };
			case babyWho_e.inHouseArcadeFootFighter:
				return new int[]{1002, 3002, 4002, 5002, 6002, 10002, 11002 };
			case babyWho_e.inHouseArcadeJumper:
				return new int[]{1003, 3003, 4003, 5003, 6003, 10003, 11003 };
			case babyWho_e.inHouseArcadeMonkey:
				return new int[]{1004, 3004, 4004, 5004, 6004, 10004, 11004 };
			case babyWho_e.inHouseArcadeSkater:
				return new int[]{1005, 3005, 4005, 5005, 6005, 10005, 11005 };
			default:
				return new int[] { 0 };
			}
	}
	
	/// <summary>
	/// Starting outfit, which for some characters swaps or adds ids compared with getBasePartsID,
	/// for example Climber uses 3006 instead of 3001 and BigDigger adds 7000.
	/// </summary>
	public int [] getDefaultBabyPartsID(int babyWho)
	{

		switch((babyWho_e)babyWho){
			case babyWho_e.inHouseArcadeBigDigger:
				return new int[]{1000, 3000, 4000, 5000, 6000, 10000, 11000, 7000};
			case babyWho_e.inHouseArcadeClimber:
				return new int[]{1001, 3006, 4001, 5001, 6001, 10001, 11001 };
			case babyWho_e.inHouseArcadeFootFighter:
				return new int[]{1002, 3002, 4002, 5002, 6002, 7001,10002, 11002 };
			case babyWho_e.inHouseArcadeJumper:
				return new int[]{1003, 3003, 4003, 5003, 6003,7006, 10003, 11003 };
			case babyWho_e.inHouseArcadeMonkey:
				return new int[]{1004, 3007, 4004, 5004, 6004, 10004, 11004 };
			case babyWho_e.inHouseArcadeSkater:
				return new int[]{1005, 3005, 4005, 5005, 6005, 10005, 11005 };
			default:
				return new int[] { 0 };
			}
	}
	
	/// <summary>
	/// For every listed character this is the union of getBasePartsID and getDefaultBabyPartsID,
	/// for example Monkey holds both 3004 and 3007.
	/// </summary>
	public int [] getBabyProducts(int babyWho)
	{
		switch((babyWho_e)babyWho){
		case babyWho_e.inHouseArcadeBigDigger:
			return new int[]{1000, 3000, 4000, 5000, 6000, 7000,10000, 11000};
		case babyWho_e.inHouseArcadeClimber:
			return new int[]{1001, 3001, 3006, 4001, 5001, 6001, 10001, 11001 };
		case babyWho_e.inHouseArcadeFootFighter:
			return new int[]{1002, 3002, 4002, 5002, 6002, 7001,10002, 11002 };
		case babyWho_e.inHouseArcadeJumper:
			return new int[]{1003, 3003, 4003, 5003, 6003,7006, 10003, 11003 };
		case babyWho_e.inHouseArcadeMonkey:
			return new int[]{1004, 3004, 3007, 4004, 5004, 6004, 10004, 11004 };
		case babyWho_e.inHouseArcadeSkater:
			return new int[]{1005, 3005, 4005, 5005, 6005, 10005, 11005 };
		default:
			return new int[] { 0 };
		}
		
	}

	/// <summary>
	/// Player-side base stats; the AI variants below hold separate values, and any unlisted babyWho
	/// gives 0.
	/// </summary>
	public int getBabyBasePower(int babyWho)
	{
		switch((babyWho_e)babyWho)
		{
			case babyWho_e.inHouseArcadeBigDigger:
				return 410;
			case babyWho_e.inHouseArcadeClimber:
				return 260;
			case babyWho_e.inHouseArcadeFootFighter:
				return 310;
			case babyWho_e.inHouseArcadeJumper:
				return 210;
			case babyWho_e.inHouseArcadeMonkey:
				return 560;
			case babyWho_e.inHouseArcadeSkater:
				return 410;

		}
		return 0;
	}
	
	public int getBabyBaseSpeed(int babyWho)
	{
		switch((babyWho_e)babyWho)
		{
			case babyWho_e.inHouseArcadeBigDigger:
				return 300;
			case babyWho_e.inHouseArcadeClimber:
				return 450;
			case babyWho_e.inHouseArcadeFootFighter:
				return 400;
			case babyWho_e.inHouseArcadeJumper:
				return 500;
			case babyWho_e.inHouseArcadeMonkey:
				return 250;
			case babyWho_e.inHouseArcadeSkater:
				return 400;

		}
		return 0;
	}
	
	public int getBabyAIBasePower(int babyWho)
	{
		switch((babyWho_e)babyWho)
		{
			case babyWho_e.inHouseArcadeBigDigger:
				return 400;
			case babyWho_e.inHouseArcadeClimber:
				return 250;
			case babyWho_e.inHouseArcadeFootFighter:
				return 300;
			case babyWho_e.inHouseArcadeJumper:
				return 200;
			case babyWho_e.inHouseArcadeMonkey:
				return 480;
			case babyWho_e.inHouseArcadeSkater:
				return 350;
			
		}
		return 0;
	}
	
	public int getBabyAIBaseSpeed(int babyWho)
	{
		switch((babyWho_e)babyWho)
		{
			case babyWho_e.inHouseArcadeBigDigger:
				return 300;
			case babyWho_e.inHouseArcadeClimber:
				return 450;
			case babyWho_e.inHouseArcadeFootFighter:
				return 400;
			case babyWho_e.inHouseArcadeJumper:
				return 500;
			case babyWho_e.inHouseArcadeMonkey:
				return 220;
			case babyWho_e.inHouseArcadeSkater:
				return 350;
		}
		return 0;
	}	

	/// <summary>
	/// Monkey, Skater and unknown values fall to the default and return 0.
	/// </summary>
	public int getBabyConPrice(int babyWho)
	{
		switch((babyWho_e)babyWho){
			case babyWho_e.inHouseArcadeBigDigger:
				return 3000;
			case babyWho_e.inHouseArcadeClimber:
				return 3000;
			case babyWho_e.inHouseArcadeFootFighter:
				return 3000;
			case babyWho_e.inHouseArcadeJumper:
				return 3000;
			default:
				return 0;
			}
	}
	
	public float getBabyCashPrice(int babyWho)
	{
		switch((babyWho_e)babyWho)
		{
		case babyWho_e.inHouseArcadeBigDigger:
			return 0.0f;
		case babyWho_e.inHouseArcadeClimber:
			return 0.0f;
		case babyWho_e.inHouseArcadeFootFighter:
			return 0.0f;
		case babyWho_e.inHouseArcadeJumper:
			return 0.0f;
		case babyWho_e.inHouseArcadeMonkey:
			return 1.99f;
		case babyWho_e.inHouseArcadeSkater:
			return 1.99f;
		default:
			return 0.0f;
		}
	}
	
	/// <summary>
	/// Index 0 to 5 pairs with getMedalValue at the same index, for example index 3 costs 9.99 and
	/// grants 20000; index 5 depends on cClientInfo.isKoreanVersion().
	/// </summary>
	public float getMedalPrice(int index)
	{
		switch(index){
		case 0:
			return 0.99f;
		case 1:
			return 2.99f;
		case 2:
			return 4.99f;
		case 3:
			return 9.99f;
		case 4:
			return 29.99f;
		case 5:
			return cClientInfo.isKoreanVersion() ? 49.99f : 99.99f;	
			
		default:
			return 0;	
		}
	}
	
	public int getMedalValue(int index)
	{
		int value = 0;
		switch(index)
		{
		case 0:
			value = 1500;
			break;
		case 1:
			value = 5000;
			break;
		case 2:
			value = 9000;
			break;
		case 3:
			value = 20000;
			break;
		case 4:
			value = 65000;
			break;
		case 5:
			value = cClientInfo.isKoreanVersion() ? 120000 : 250000;
			break;
		}
		return value;
	}
	
	/// <summary>
	/// Rounds the dollar price up to a whole number before scaling: 2.99 becomes 3 and then 3000,
	/// 0.99 becomes 1000.
	/// </summary>
	public int getKoreaWonPrice(float usDollar)
	{
		return (Mathf.CeilToInt(usDollar) * 1000);
	}
	private  void AddChargeMedalInfo()
	{
		for(int i=0; i< 6; i++)
		{
				if(cClientInfo.isKoreanVersion() && i==1)
					continue;
			
			itemInfo_s tempInfo = new itemInfo_s();			
			tempInfo.ID = 12000 + i;
			tempInfo.ItemType =   ItemType.charge_medal;
			tempInfo.CashpointPrice = 0;
			tempInfo.CashPrice = getMedalPrice(i);
			tempInfo.MedalPrice = 0;
			tempInfo.name = instance.getMedalValue(i) + " " +  cTextManager.instance.GetString(gameString_e.text_cashpoint);
			tempInfo.nameEnglish  = instance.getMedalValue(i) + " " + "Medals";
			tempInfo.OpenStatus = cPartsInfo.openStatus.open;
			tempInfo.sortIndex = 30000 + i;
			tempInfo.Parameters =  new List<itemParameter>();
			itemParameter param = new itemParameter();
			param.Type = ItemParameterType.medal;
			param.Value = getMedalValue(i);
			tempInfo.Parameters.Add(param);
			m_ItemInfo.Add(tempInfo);
		}
		
	}
	
	/// <summary>
	/// Fetches the package file as bytes through the activity's getFileString method, decrypts it,
	/// then reads a count line followed by 26 lines per package in fixed order; any missing or
	/// non-numeric line throws and stops the load.
	/// </summary>
	void ReadPackageFile()
	{
		String partsFile = "pkgInfo.dat";
		String key = "ENCRYPTION_KEY_PLACEHOLDER";
		
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject plugin = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		byte[] stringReturn = plugin.Call<byte[]>("getFileString", partsFile);
		CobDebug.Log("String return Length : " + stringReturn.Length);
		MemoryStream memStream = new MemoryStream(stringReturn);
		StreamReader reader = cFileEncryptor.DecryptFileData(memStream, key);

		// Clearing first means a repeated call replaces the list instead of appending duplicates.
		m_PackageInfo.Clear();

		int length  = System.Convert.ToInt32(reader.ReadLine());
		for(int i=0; i<length; i++)
		{
			pkgInfo_s temp;
			temp = new pkgInfo_s();
			temp.id = System.Convert.ToInt32(reader.ReadLine());
			temp.nameEnglish = reader.ReadLine();
			temp.babyWho = (babyWho_e)(System.Convert.ToInt32(reader.ReadLine()));
			temp.open = (cPartsInfo.openStatus)(System.Convert.ToInt32(reader.ReadLine()));
			temp.conPrice = System.Convert.ToInt32(reader.ReadLine());
			temp.cashPrice =System.Convert.ToSingle( reader.ReadLine());
			temp.cashPointPrice = System.Convert.ToInt32(reader.ReadLine());
			temp.power = System.Convert.ToInt32(reader.ReadLine());
			temp.speed = System.Convert.ToInt32(reader.ReadLine());
			temp.levelLimit = System.Convert.ToInt32(reader.ReadLine());
			temp.sortIndex = System.Convert.ToInt32(reader.ReadLine());
			
			temp.head = System.Convert.ToInt32(reader.ReadLine());
			temp.headLimit = System.Convert.ToBoolean(reader.ReadLine());
			temp.shirts = System.Convert.ToInt32(reader.ReadLine());
			temp.shirtsLimit = System.Convert.ToBoolean(reader.ReadLine());
			temp.pants = System.Convert.ToInt32(reader.ReadLine());
			temp.pantsLimit = System.Convert.ToBoolean(reader.ReadLine());
			temp.gloves = System.Convert.ToInt32(reader.ReadLine());
			temp.glovesLimit = System.Convert.ToBoolean(reader.ReadLine());
			temp.shoes = System.Convert.ToInt32(reader.ReadLine());
			temp.shoesLimit = System.Convert.ToBoolean(reader.ReadLine());
			temp.necklace = System.Convert.ToInt32(reader.ReadLine());
			temp.necklaceLimit = System.Convert.ToBoolean(reader.ReadLine());
			temp.glasses = System.Convert.ToInt32(reader.ReadLine());
			temp.glassesLimit = System.Convert.ToBoolean(reader.ReadLine());
			
			 // The localized name line is always consumed to keep the next record aligned, but it
			 // is kept only for GUK; every other language shows nameEnglish.
			 String name = reader.ReadLine();
			switch(cDeviceManager.Language)
			{

				case LanguageType.GUK:
				{
					temp.name = name;
					break;
				}
				default:
				{
					temp.name = temp.nameEnglish;
					break;
				}
			}


			m_PackageInfo.Add(temp);
		}

		reader.Close();
		memStream.Close();
	}
	
#region Item Info	
	/// <summary>
	/// Reads the special item file: a count line, then 17 lines per item: id, status, type string,
	/// two names, two descriptions, three prices, three type/value parameter pairs and a sort
	/// index.
	/// </summary>
	void ReadItemInfoFile()
	{
		String partsFile = "specialInfo.dat";
		String key = "ENCRYPTION_KEY_PLACEHOLDER";
		
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject plugin = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		byte[] stringReturn = plugin.Call<byte[]>("getFileString", partsFile);
		CobDebug.Log("String return Length : " + stringReturn.Length);
		MemoryStream memStream = new MemoryStream(stringReturn);
		StreamReader reader = cFileEncryptor.DecryptFileData(memStream, key);
		m_ItemInfo.Clear();

		int length  = System.Convert.ToInt32(reader.ReadLine());
		for(int i=0; i<length; i++)
		{
			cShopItem.itemInfo_s temp;
			temp = new cShopItem.itemInfo_s();
			temp.ID = System.Convert.ToInt32(reader.ReadLine());
			temp.OpenStatus = (cPartsInfo.openStatus)(System.Convert.ToInt32(reader.ReadLine()));
			
			// An unrecognised type string matches no case, so ItemType keeps its default value.
			String strType = reader.ReadLine();
			switch(strType){
				case "charge_cashpoint" :
					temp.ItemType = ItemType.charge_cashpoint;
				break;
				case "charge_medal" :
					temp.ItemType = ItemType.charge_medal;
				break;
				case "common_package" :
					temp.ItemType = ItemType.common_package;
				break;
				case "exp_bonus" :
					temp.ItemType = ItemType.exp_bonus;
				break;
				case "medal_bonus" :
					temp.ItemType = ItemType.medal_bonus;
				break;
				case "power_bonus" :
					temp.ItemType = ItemType.power_bonus;
				break;
				case "speed_bonus" :
					temp.ItemType = ItemType.speed_bonus;
				break;
				case "skill_energy_up" :
					temp.ItemType = ItemType.skill_energy_up;
				break;
				case "skill_auto_touch" :
					temp.ItemType = ItemType.skill_auto_touch;
				break;
				case "costume_free" :
					temp.ItemType = ItemType.costume_free;
				break;
				case "big_head" :
					temp.ItemType = ItemType.big_head;
				break;
				
			}
			
			// Both language variants are always read so the line position stays correct for the
			// price lines that follow.
			String nameKorean = reader.ReadLine();
			String nameEnglish = reader.ReadLine();
			String descriptionKorean = reader.ReadLine();
			String descriptionEnglish = reader.ReadLine();
			
			switch(cDeviceManager.Language)
			{

				case LanguageType.GUK:
				{
					temp.name = nameKorean;
					temp.description = descriptionKorean;
					break;
				}
				default:
				{
					temp.name = nameEnglish;
					temp.description = descriptionEnglish;
					break;
				}
			}
			// The file stores line breaks as the marker &enter; they become real newlines here
			// after the language choice.
			temp.description = temp.description.Replace("&enter", "\n");
			
			temp.nameEnglish = nameEnglish;
			
			temp.MedalPrice = System.Convert.ToInt32(reader.ReadLine());
			temp.CashPrice = System.Convert.ToSingle(reader.ReadLine());
			temp.CashpointPrice = System.Convert.ToInt32(reader.ReadLine());
			temp.Parameters = new List<itemParameter>();
			// Each item always has exactly three parameter slots; both lines of a slot are read
			// even when the slot is empty, so the record stays aligned.
			for(int j=0;j<3;j++)
			{
				itemParameter tempParam = new itemParameter();
				String ParamTypeString = reader.ReadLine();
				String ParamValueString = reader.ReadLine();
				
				// An empty type line means an unused slot and adds nothing to Parameters.
				if(string.Empty == ParamTypeString)
				{
					continue;
				}
				
				switch(ParamTypeString)
				{
					case "cashpoint" : 
							tempParam.Type = ItemParameterType.cashpoint;
							tempParam.Value = System.Convert.ToInt32(ParamValueString);
					break;
					
					case "medal" : 
							tempParam.Type = ItemParameterType.medal;
							tempParam.Value = System.Convert.ToInt32(ParamValueString);
					break;
					
					case "package_ids" : 
							tempParam.Type = ItemParameterType.package_ids;
					
					 	    List<int> ids = new List<int>();
							// A value such as "501 502" becomes the list 501, 502; a double space
							// would produce an empty piece and make ToInt32 throw.
							String[] idStrings = ParamValueString.Split(' ');
							foreach(string value in idStrings)
							{
								ids.Add(System.Convert.ToInt32(value));
							}
							tempParam.Value = ids;
					break;
					case "exp_bonus" : 
							tempParam.Type = ItemParameterType.exp_bonus;
							tempParam.Value = System.Convert.ToInt32(ParamValueString);
					break;
					
					case "medal_bonus" : 
							tempParam.Type = ItemParameterType.medal_bonus;
							tempParam.Value = System.Convert.ToInt32(ParamValueString);
					break;
					
					case "power_bonus" : 
							tempParam.Type = ItemParameterType.power_bonus;
							tempParam.Value = System.Convert.ToInt32(ParamValueString);
					break;
					
					case "speed_bonus" : 
							tempParam.Type = ItemParameterType.speed_bonus;
							tempParam.Value = System.Convert.ToInt32(ParamValueString);
					break;
					
					case "quantity" : 
							tempParam.Type = ItemParameterType.quantity;
							tempParam.Value = System.Convert.ToInt32(ParamValueString);
					break;
					case "period" : 
							tempParam.Type = ItemParameterType.period;
							tempParam.Value = System.Convert.ToInt32(ParamValueString);
					break;
					
					case "power" : 
							tempParam.Type = ItemParameterType.power;
							tempParam.Value = System.Convert.ToInt32(ParamValueString);
					break;
					
					case "speed" : 
							tempParam.Type = ItemParameterType.speed;
							tempParam.Value = System.Convert.ToInt32(ParamValueString);
					break;				
					
				}
				temp.Parameters.Add(tempParam);
			}
			temp.sortIndex = System.Convert.ToInt32(reader.ReadLine());
			m_ItemInfo.Add(temp);
		}


		reader.Close();
		memStream.Close();
	}

	/// <summary>
	/// Same open/conpon rule as GetShopItems, but conpon packages need their id in cClientInfo's
	/// Packages list.
	/// </summary>
	public List<pkgInfo_s> GetPackageItems(int babyWho)
	{
		List<pkgInfo_s> pkgInfoList = new List<pkgInfo_s>();
		for(int i = 0 ; i < m_PackageInfo.Count; ++i)
		{
			if(babyWho == (int)m_PackageInfo[i].babyWho)
			{
				if(m_PackageInfo[i].open == cPartsInfo.openStatus.open)
				{
					pkgInfoList.Add(m_PackageInfo[i]);
				}
				else if(m_PackageInfo[i].open == cPartsInfo.openStatus.conpon)
				{
					if(cClientInfo.instance.Packages.Contains(m_PackageInfo[i].id))
					{
						pkgInfoList.Add(m_PackageInfo[i]);	
					}
				}	
			}
		}
		return pkgInfoList;
	}
	/// <summary>
	/// Expands every open common_package item into the packages it lists for this babyWho; conpon
	/// common packages are not considered here.
	/// </summary>
	public List<pkgInfo_s> GetCommonPackageItems(int babyWho)
	{
		List<pkgInfo_s> pkgInfoList = new List<pkgInfo_s>();
		foreach(itemInfo_s info in m_ItemInfo)
		{
			if(info.ItemType == ItemType.common_package &&
				info.OpenStatus == cPartsInfo.openStatus.open)
			{
				foreach(itemParameter param in info.Parameters)
				{
					if(param.Type == ItemParameterType.package_ids)
					{
						List<int> pkgIds = (List<int>)param.Value;
						foreach(int pkgId in pkgIds){
							pkgInfo_s pkg =  this.GetPackageInfo(pkgId);
							if((int)pkg.babyWho == babyWho)
							{
								// pkg is a struct copy, so commonID is set only on the returned
								// entry and m_PackageInfo keeps its stored value.
								pkg.commonID = info.ID;
								pkgInfoList.Add(pkg);
							}
						}

					}
				}
			}
				
		}
		return pkgInfoList;
	}
	
	/// <summary>
	/// Linear search by id; when nothing matches the result is default(pkgInfo_s), with zero ids
	/// and null names rather than the -1 values from Init.
	/// </summary>
	public pkgInfo_s GetPackageInfo(int id)
	{
		for(int i = 0; i < m_PackageInfo.Count; ++i)
		{
			if(m_PackageInfo[i].id == id)
			{
				return m_PackageInfo[i];
			}	
		}	
		return default(cShopItem.pkgInfo_s);
	}
	
	/// <summary>
	/// Linear search; a missing id returns a default struct whose Parameters is null, and callers
	/// that iterate Parameters must handle that.
	/// </summary>
	public itemInfo_s GetItemInfo(int id)
	{
		for(int i = 0; i< m_ItemInfo.Count; ++i)
		{
			if(m_ItemInfo[i].ID == id)
			{
				return m_ItemInfo[i];	
			}
		}
		return default(cShopItem.itemInfo_s);
	}
	
	/// <summary>
	/// Returns the first package listed by a common_package item that belongs to babyWho, or -1
	/// when the item is not a common package or lists none for that character.
	/// </summary>
	public int GetCommonPackageID(int id, int babyWho)
	{
		itemInfo_s itemInfo = GetItemInfo(id);
		if(itemInfo.ItemType == ItemType.common_package)
		{
			foreach(itemParameter param in itemInfo.Parameters){
				if(param.Type == ItemParameterType.package_ids)
				{
					List<int> pkgIds = (List<int>)param.Value;
						foreach(int pkgId in pkgIds){
							pkgInfo_s pkg =  this.GetPackageInfo(pkgId);
							if((int)pkg.babyWho == babyWho)
							{
								return pkgId;
							}
						}
				}
			}
		}
		return -1;
	}
	#endregion
	
	
	/// <summary>
	/// Complement of GetShopChargeItems: drops both charge types and applies the open/conpon rule,
	/// with conpon items shown only if cClientInfo.HasItem reports ownership.
	/// </summary>
	public  List<cShopItem.itemInfo_s> GetShopSpecialItems()
	{
		List<itemInfo_s> itemList = new List<itemInfo_s>();
		for(int i = 0; i<m_ItemInfo.Count; ++i)
		{
			if(ItemType.charge_cashpoint == m_ItemInfo[i].ItemType ||
				ItemType.charge_medal == m_ItemInfo[i].ItemType)
					continue;
			
			if(cPartsInfo.openStatus.open == m_ItemInfo[i].OpenStatus)
			{
				itemList.Add(m_ItemInfo[i]);
			}
			else if(cPartsInfo.openStatus.conpon == m_ItemInfo[i].OpenStatus)
			{
				if(cClientInfo.instance.HasItem(m_ItemInfo[i].ID))
				{
					itemList.Add(m_ItemInfo[i]);
				}
			}
		}
		return itemList;
	}
	
	
	/// <summary>
	/// Keeps only charge_cashpoint and charge_medal items, under the same open/conpon rule as
	/// GetShopSpecialItems.
	/// </summary>
	public  List<cShopItem.itemInfo_s> GetShopChargeItems()
	{
		List<itemInfo_s> itemList = new List<itemInfo_s>();
		for(int i = 0; i<m_ItemInfo.Count; ++i)
		{
			if(ItemType.charge_cashpoint != m_ItemInfo[i].ItemType &&
				ItemType.charge_medal != m_ItemInfo[i].ItemType)
					continue;
			
			if(cPartsInfo.openStatus.open == m_ItemInfo[i].OpenStatus)
			{
				itemList.Add(m_ItemInfo[i]);
			}
			else if(cPartsInfo.openStatus.conpon == m_ItemInfo[i].OpenStatus)
			{
				if(cClientInfo.instance.HasItem(m_ItemInfo[i].ID))
				{
					itemList.Add(m_ItemInfo[i]);
				}
			}
		}
		return itemList;
	}
	
	/// <summary>
	/// Reads the parts file, with 13 lines per part after the count line, into sortedElements.
	/// </summary>
	private void ReadDatabaseFile()
	{
		String partsFile = "partsDatabase.dat";
		String key = "ENCRYPTION_KEY_PLACEHOLDER";
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject plugin = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		byte[] stringReturn = plugin.Call<byte[]>("getFileString", partsFile);
		CobDebug.Log("String return Length : " + stringReturn.Length);
		MemoryStream memStream = new MemoryStream(stringReturn);
		sortedElements = new Dictionary<int, Dictionary<int, cPartsInfo>>();
		// The six buckets are created up front so GetPartsInfo can index any babyWho 0 to 5 even
		// when the file has no parts for it.
		for(int i = 0; i < 6; ++i) sortedElements.Add(i, new Dictionary<int, cPartsInfo>());

		StreamReader reader = cFileEncryptor.DecryptFileData(memStream, key);

		int length = System.Convert.ToInt32(reader.ReadLine());

		for(int i = 0; i < length; ++i)
		{

			cPartsInfo tempParts = ScriptableObject.CreateInstance(typeof(cPartsInfo)) as cPartsInfo;
			tempParts.id = System.Convert.ToInt32(reader.ReadLine());
			tempParts.nameEnglish = reader.ReadLine();
			tempParts.open = (cPartsInfo.openStatus)(System.Convert.ToInt32(reader.ReadLine()));
			tempParts.power = System.Convert.ToInt32(reader.ReadLine());
			tempParts.speed = System.Convert.ToInt32(reader.ReadLine());
			tempParts.conPrice = System.Convert.ToInt32(reader.ReadLine());
			tempParts.cashPrice = System.Convert.ToSingle(reader.ReadLine());
			tempParts.cashPointPrice = System.Convert.ToInt32(reader.ReadLine());
			tempParts.winLimit = System.Convert.ToInt32(reader.ReadLine());
			tempParts.babyWho = (babyWho_e)System.Convert.ToInt32(reader.ReadLine());
			tempParts.type = (partsType_e)System.Convert.ToInt32(reader.ReadLine());
			tempParts.sortIndex = System.Convert.ToInt32(reader.ReadLine());
			

			String name = reader.ReadLine();
			switch(cDeviceManager.Language)
			{

				case LanguageType.GUK:
				{
					tempParts.name = name;
					break;
				}
				default:
				{
					tempParts.name = tempParts.nameEnglish;
					break;
				}
			}

			// Indexer assignment, so a repeated id for the same character overwrites the earlier
			// entry; a babyWho outside 0 to 5 throws.
			sortedElements[(int)tempParts.babyWho][tempParts.id] = tempParts;

		}




		reader.Close();
		memStream.Close();
	}



#endregion
#region New Parts Logic
	public List<int> NewItemList
	{
		get{
			return m_NewItemList;
		}
		// Replaces the list without saving; call WriteNewItemFile to persist it.
		set{
			m_NewItemList = value; 
			
		}
	}
	
	/// <summary>
	/// File format is a count line followed by one id per line, encrypted with newItemKey.
	/// </summary>
	void ReadNewItemFile()
	{
		if(!File.Exists(docPath + newItemFileName))
		{
			// On first run this writes the current, empty list, so the file exists for later
			// reads.
			WriteNewItemFile();
		}
		else
		{
			FileStream fileStream = new FileStream(docPath + newItemFileName, FileMode.Open, FileAccess.Read);
			StreamReader reader = cFileEncryptor.DecryptFileData(fileStream, newItemKey);
			m_NewItemList.Clear();
			int length = System.Convert.ToInt32(reader.ReadLine());
			for(int i = 0; i < length; ++i)
			{
				m_NewItemList.Add( System.Convert.ToInt32(reader.ReadLine()));
			}
			reader.BaseStream.Close();
			reader.Close();
			fileStream.Close();
		}
	}
	
	public void WriteNewItemFile()
	{
		// FileMode.Create truncates any existing file, so each save fully replaces the previous
		// list.
		FileStream fileStream = new FileStream(docPath + newItemFileName, FileMode.Create, FileAccess.Write);
		StreamWriter writer = cFileEncryptor.EncryptFileData(fileStream, newItemKey);
		writer.WriteLine(m_NewItemList.Count);
		for(int i = 0; i < m_NewItemList.Count; ++i)
		{
			writer.WriteLine(m_NewItemList[i]);
		}
		writer.BaseStream.Flush();
		writer.Flush();
		writer.Close();		
		fileStream.Close();		
	}
#endregion	
#region Hot Parts Logic
	public List<int> HotItemList
	{
		get{
			return m_HotItemList;
		}
		set{
			m_HotItemList = value; 
			
		}
	}
	
	/// <summary>
	/// Same format and first-run behaviour as ReadNewItemFile, using the hot item file and key.
	/// </summary>
	void ReadHotItemFile()
	{
		if(!File.Exists(docPath + hotItemFileName))
		{
			WriteHotItemFile();
		}
		else
		{
			FileStream fileStream = new FileStream(docPath + hotItemFileName, FileMode.Open,FileAccess.Read);
			StreamReader reader = cFileEncryptor.DecryptFileData(fileStream, hotItemKey);
			m_HotItemList.Clear();
			int length = System.Convert.ToInt32(reader.ReadLine());
			for(int i = 0; i < length; ++i)
			{
				m_HotItemList.Add( System.Convert.ToInt32(reader.ReadLine()));
			}
			reader.BaseStream.Close();
			reader.Close();
			fileStream.Close();
		}
	}
	
	/// <summary>
	/// Overwrites the hot item file with the count followed by each id in list order.
	/// </summary>
	public void WriteHotItemFile()
	{
		FileStream fileStream = new FileStream(docPath + hotItemFileName, FileMode.Create,FileAccess.Write);
		StreamWriter writer = cFileEncryptor.EncryptFileData(fileStream, hotItemKey);
		writer.WriteLine(m_HotItemList.Count);
		for(int i = 0; i < m_HotItemList.Count; ++i)
		{
			writer.WriteLine(m_HotItemList[i]);
		}
		writer.BaseStream.Flush();
		writer.Flush();
		writer.Close();
		fileStream.Close();		
	}

#endregion	
}
