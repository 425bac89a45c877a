/*
 * Builds a preview character from a prefab and equipped parts, and renders it with its own camera
 * into a 512x512 render texture that the UI can show. The lazy singleton finds the scene instance.
 * CreateCharacter replaces any existing character and turns the camera on, and DestroyCharacter
 * removes the character and turns the camera off.
 */
using UnityEngine;
using System.Collections.Generic;

public class cCreateCharacter : MonoBehaviour
{
	private static cCreateCharacter s_Instance = null;
	public static cCreateCharacter instance
	{
		get
		{
			// The first access searches the scene and caches the result; it stays null if there is
			// no instance.
			if (null == s_Instance)
			{
				s_Instance = FindObjectOfType(typeof(cCreateCharacter)) as cCreateCharacter;
			}
			return s_Instance;
		}
	}
	
	public Transform m_CharPosition;
	
	public Camera m_Camera;
	
	public GameObject[] m_CharacterPrefabs;
	
	GameObject m_Character;
	
	RenderTexture m_RenderTexture;
	
	bool m_BigHead;
	bool m_LongHead;
	
	public bool BigHead { get { return m_BigHead; } }
	public bool LongHead { get { return m_LongHead; } }
	
	public bool Enabled { get { return m_Camera.enabled; } }
	
	void Awake()
	{
		m_RenderTexture = new RenderTexture(512, 512, 24,
			RenderTextureFormat.ARGB32);
		
		// The camera targets the texture only when creation succeeds. It stays disabled either way
		// until a character is created.
		if (m_RenderTexture.Create())
		{
			m_Camera.targetTexture = m_RenderTexture;
			m_Camera.fov = 45;
		}
		
		m_Camera.enabled = false;
	}
	
    /// <summary>
    /// Any previous character is destroyed first. A babyWho of -1 turns the camera on but builds
    /// nothing, which gives an empty preview.
    /// </summary>
    public void CreateCharacter(int babyWho, List<int> equip, bool bigHead)
    {
		// 캐릭터 파괴
		if (null != m_Character)
			DestroyImmediate(m_Character);
		
		m_Camera.enabled = true;
		
		if (babyWho == -1)
			return;
		
		// Parallel arrays: index i holds the part object and its bone holder for equip[i].
		GameObject[] parts = new GameObject[equip.Count];
		cStringHolder[] bone = new cStringHolder[equip.Count];
		
		for (int i = 0; i < equip.Count; ++i)
		{
			parts[i] = cShopItem.instance.GetPartsObject(babyWho, equip[i]);
			bone[i] = cShopItem.instance.GetPartsBoneHolder(babyWho, equip[i]);
		}
		
		m_LongHead = cClientInfo.instance.isLongHead(equip);
		m_Character = cCharacterGenerator.CreateCharacter(m_CharacterPrefabs[babyWho],
			parts, bone);
		
		// 캐릭터 위치 잡기
		m_Character.transform.position = m_CharPosition.position;
		m_Character.transform.rotation = m_CharPosition.rotation;
		m_Character.transform.localScale = m_CharPosition.localScale;
		
		m_BigHead = bigHead;
		// With bigHead set, the head scale on the bone controller becomes the shop's big-head
		// value.
		if (m_BigHead)
			m_Character.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
    }
	
	public void DestroyCharacter()
	{
		// 캐릭터 파괴
		if (null != m_Character)
			DestroyImmediate(m_Character);
		
		m_Camera.enabled = false;
	}
	
	public GameObject Character
	{ get { return m_Character; } }
	
	public RenderTexture RenderTexture
	{ get { return m_RenderTexture; } }
}
