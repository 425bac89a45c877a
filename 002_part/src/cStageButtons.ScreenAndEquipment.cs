/*
 * Drives the lobby's screen and equipment logic: switching UI panels, pushing shop selections to
 * the item info panel, swapping stage scenery under a fading snapshot, previewing and committing a
 * baby's equipped parts, rotating the preview model by drag, animating head scale and validating a
 * typed nickname. Equipment uses two lists: m_TempEquipList, the preview shown on the model, and
 * cClientInfo.Equip, the committed set. The Change/PutOffTemp methods edit only the preview, while
 * PutOn/PutOff also commit through EquipParts. Each equipment change rebuilds the model through
 * RefreshCharacter, which reads m_TempEquipList, so that list must be set before the call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class cStageButtons : MonoBehaviour {

	public enum shopType_e {
		lobby,
		baby,
		hair,
		shirts,
		pants,
		gloves,
		shoes,
		accessories,
		set,
		medal,
		special
	};

	public enum uiType_e {
		game_select,		// 게임시작 UI
		item_shop,			// 아이템 상점
		match_up,			// 대전상대 찾기
		game_room,			// 게임방
		local_match			// 2P대공전 팝업창
	};
	
	/// <summary>
	/// Tears down the panels of the current m_Type before building those of the new one, and stores
	/// value last because the first switch reads the old type. Setting the same type runs its
	/// teardown and setup again. game_room setup leaves the item scene button as the previous
	/// teardown left it.
	/// </summary>
	public uiType_e Type {
		get {
			return m_Type;
		}

		set {
			switch (m_Type) {
			case uiType_e.game_select:
				DeactiveItemSceneBtn();
				DeactiveGameSelect();
				break;
			case uiType_e.item_shop:
				DeactiveShop();
				break;
			case uiType_e.match_up:
				DeactiveMatchUp();
				break;
			case uiType_e.game_room:
				DeactiveGameRoom();
				break;
			case uiType_e.local_match:
				DeactiveGameRoom();
				DeactiveLocalMatch();
				break;
			}
			
			switch (value) {
			case uiType_e.game_select:
				ActiveItemSceneBtn();
				ActiveGameSelect();
				break;
			case uiType_e.item_shop:
				ActiveItemSceneBtn();
				ActiveShop();
				break;
			case uiType_e.match_up:
				DeactiveItemSceneBtn();
				ActiveMatchUp();
				break;
			case uiType_e.game_room:
				ActiveGameRoom();
				break;
			case uiType_e.local_match:
				DeactiveItemSceneBtn();
				ActiveLocalMatch();
				break;
			}

			m_Type = value;
		}
	}

	/// <summary>
	/// -1 clears the info panel; any other value must be a valid index into m_ShopItems.
	/// </summary>
	public int SelectedItemIndex {
		get {
			return m_SelectedItemIndex;
		}
		set {
			m_SelectedItemIndex = value;
			if (m_SelectedItemIndex != -1) m_ItemInfoUI.SetItemInfo(m_ShopItems[m_SelectedItemIndex]);
			else m_ItemInfoUI.SetNoInfo();
		}
	}
	
	/// <summary>
	/// Passes the index itself to the info panel rather than a list entry.
	/// </summary>
	public int SelectedBabyIndex{
		get {
			return m_SelectedBabyIndex;
		}
		set {
			m_SelectedBabyIndex = value;
			if (m_SelectedBabyIndex != -1) m_ItemInfoUI.SetBabyInfo(m_SelectedBabyIndex);
			else m_ItemInfoUI.SetNoInfo();
		}
	}

	public int SelectedPackageIndex{
		get {
			return m_SelectedPackageIndex;
		}
		set {
			m_SelectedPackageIndex = value;
			if (m_SelectedPackageIndex != -1)
			{
				m_ItemInfoUI.SetPackageInfo(m_PkgList[SelectedPackageIndex]);
			}
			else m_ItemInfoUI.SetNoInfo();
		}
	}
	
	/// <summary>
	/// Indexes m_ChargeItemList, and clears with SetMedalNoInfo instead of SetNoInfo.
	/// </summary>
	public int SelectedMedalIndex{
		get {
			return m_SelectedMedalIndex;
		}
		set {
			m_SelectedMedalIndex = value;
			if (m_SelectedMedalIndex != -1)
			{
				m_ItemInfoUI.SetSpecialItemInfo(m_ChargeItemList[m_SelectedMedalIndex]);
			}
			else m_ItemInfoUI.SetMedalNoInfo();
		}
	}

	public int SelectedSpecialItemIndex{
		get {
			return m_SelectedSpecialItemIndex;
		}
		set {
			m_SelectedSpecialItemIndex = value;
			if (m_SelectedSpecialItemIndex != -1) m_ItemInfoUI.SetSpecialItemInfo(m_SpecialItemList[m_SelectedSpecialItemIndex]);
			else m_ItemInfoUI.SetNoInfo();
		}
	}	
	
	// 씬 바꾸는 부분
	void ChangeScene(int stageIndex)
	{
		// -1 means no stage, so nothing changes.
		if (stageIndex == -1)
		{
			return;
		}
		// With no stage shown yet, the new one appears at once with no fade.
		if(m_Stage != null)
		{
			// 씬 마스크
			if (m_SceneMask.texture == null)
			{
				// Created once at 480x320 with a 24-bit depth buffer and reused on later changes;
				// if Create fails, a plain Texture2D of the same size is used instead.
				RenderTexture maskTexture = new RenderTexture(480, 320, 24);
				// 렌더텍스쳐가 안된단다
				if (maskTexture.Create() == false)
				{
					Texture2D texture = new Texture2D(480, 320);
					m_SceneMask.texture = texture;
				}
				else
				{
					m_SceneMask.texture = maskTexture;
				}
			}
			if (m_SceneMask.texture.GetType() == typeof(RenderTexture))
			{
				// Renders the main camera once into the mask while the old stage is still active,
				// then clears targetTexture so the camera draws to the screen again.
				m_MainCamera.targetTexture = m_SceneMask.texture as RenderTexture;
				m_MainCamera.Render();
				m_MainCamera.targetTexture = null;
			}
			else
			{
				(m_SceneMask.texture as Texture2D).ReadPixels(new Rect(0f, 0f, 480, 320), 0, 0, false);
				(m_SceneMask.texture as Texture2D).Apply();
			}
			
			// The snapshot of the old stage starts at half opacity and ChangeSceneProcess fades it
			// out over the new stage.
			m_SceneMaskAlpha = 0.5f;
			m_ChangeSceneProcess = true;
			m_SceneMask.color = new Color(m_SceneMask.color.r, m_SceneMask.color.g, m_SceneMask.color.b, m_SceneMaskAlpha);		
			m_Stage.SetActiveRecursively(false);			
		}
		
		// Stage objects, skybox textures, light intensities, orientations and ambient colours are
		// all read with the same stageIndex, so these arrays must line up entry by entry.
		m_StageObject[stageIndex].SetActiveRecursively(true);
		m_Stage = m_StageObject[stageIndex];
		
		m_Skybox.renderer.material.mainTexture = m_SkyboxTexture[stageIndex];
		m_Light.light.intensity = m_LightIntensity[stageIndex];
		m_Light.transform.eulerAngles = m_LightOrientation[stageIndex];
		RenderSettings.ambientLight = m_LightAmbient[stageIndex];
	}

	/// <summary>
	/// Same snapshot, fade and lighting steps as ChangeScene, but switches to the single Olympic
	/// stage and its own lighting fields.
	/// </summary>
	void ActiveOlympicStage()
	{
		if(m_Stage != null)
		{
			// 씬 마스크
			if (m_SceneMask.texture == null)
			{
				RenderTexture maskTexture = new RenderTexture(480, 320, 24);
				// 렌더텍스쳐가 안된단다
				if (maskTexture.Create() == false)
				{
					Texture2D texture = new Texture2D(480, 320);
					m_SceneMask.texture = texture;
				}
				else
				{
					m_SceneMask.texture = maskTexture;
				}
			}
			
			if (m_SceneMask.texture.GetType() == typeof(RenderTexture))
			{
				m_MainCamera.targetTexture = m_SceneMask.texture as RenderTexture;
				m_MainCamera.Render();
				m_MainCamera.targetTexture = null;
			}
			else
			{
				(m_SceneMask.texture as Texture2D).ReadPixels(new Rect(0f, 0f, 480, 320), 0, 0, false);
				(m_SceneMask.texture as Texture2D).Apply();
			}
			
			m_SceneMaskAlpha = 0.5f;
			m_ChangeSceneProcess = true;
			m_SceneMask.color = new Color(m_SceneMask.color.r, m_SceneMask.color.g, m_SceneMask.color.b, m_SceneMaskAlpha);		
			m_Stage.SetActiveRecursively(false);		
		}
		
		m_OlympicStage.SetActiveRecursively(true);
		m_Stage = m_OlympicStage;
		
		m_Skybox.renderer.material.mainTexture = m_OlympicSkyboxTexture;
		m_Light.light.intensity = m_OlympicLightIntensity;
		m_Light.transform.eulerAngles = m_OlympicLightOrientation;
		RenderSettings.ambientLight = m_OlympicLightAmbient;
	}

	/// <summary>
	/// Alpha falls by 0.75 per second of frame time, so from 0.5 it reaches zero after about 0.67
	/// s, then clamps and stops.
	/// </summary>
	void ChangeSceneProcess()
	{
		if (!m_ChangeSceneProcess)
		{
			return ;
		}
		m_SceneMaskAlpha -= 0.75f * Time.deltaTime;
		if (m_SceneMaskAlpha < 0)
		{
			m_SceneMaskAlpha = 0;
			m_ChangeSceneProcess = false;
		}	
		m_SceneMask.color = new Color(m_SceneMask.color.r, m_SceneMask.color.g, m_SceneMask.color.b, m_SceneMaskAlpha);
	}
	
	/// <summary>
	/// The list is copied, so preview edits do not change cClientInfo's committed list until
	/// EquipParts is called.
	/// </summary>
	public void ResetCharacter()
	{				
		m_TempBabyWho = cClientInfo.instance.BabyWho;
		m_TempEquipList = new List<int>(cClientInfo.instance.Equip[m_TempBabyWho]);
		RefreshCharacter(m_TempBabyWho, null);
	}
	
	/// <summary>
	/// Saves the current animation name, time and count, destroys the model, and builds a new one
	/// from m_TempEquipList at the left position. The saved animation is restored only when
	/// oldBabyWho equals m_TempBabyWho, so an outfit change keeps the animation running.
	/// </summary>
	void RefreshCharacter(int oldBabyWho, List<int> oldList)
	{			
		string curAniName = "base";
		float curAniTime = 0f;
		int curAniCnt = 0;
		
        // 먼저 애니메이션 진행상황을 저장한다.
        if (m_Character != null)
		{
			cShopPlayerAnimation playerAni = m_Character.GetComponent<cShopPlayerAnimation>();
			curAniName = playerAni.CurAniName;
			curAniTime = playerAni.CurAniTime;
			curAniCnt = playerAni.CurAniCnt;
			
			Object.DestroyImmediate(m_Character);
		}

        // 아웃핏을 붙임.
        GameObject[] equips = new GameObject[m_TempEquipList.Count];
		cStringHolder[] boneHolders = new cStringHolder[m_TempEquipList.Count];
		for (int i = 0 ; i < m_TempEquipList.Count ; i++)
		{
			equips[i] = cShopItem.instance.GetPartsObject(m_TempBabyWho, m_TempEquipList[i]);
			boneHolders[i] = cShopItem.instance.GetPartsBoneHolder(m_TempBabyWho, m_TempEquipList[i]);
		}				
					
		m_Character = cCharacterGenerator.CreateCharacter(m_CharacterPrefab[m_TempBabyWho], equips, boneHolders);
		m_Character.transform.position = m_CharacterPositionLeft.position;
		m_Character.transform.rotation = m_CharacterPositionLeft.rotation;
		m_Character.transform.localScale = m_CharacterPositionLeft.localScale;
		
		// The big head check reads the committed equipment in cClientInfo, not the preview list.
		if (cClientInfo.instance.isEquippedItem(ItemType.big_head))
		{
			cCharacterBoneController boneController = m_Character.GetComponent<cCharacterBoneController>();
			boneController.m_HeadScale = cShopItem.BIG_HEAD_SCALE;
		}


		if (oldBabyWho == m_TempBabyWho)
		{
			cShopPlayerAnimation playerAni = m_Character.GetComponent<cShopPlayerAnimation>();
			playerAni.SetAnimation(curAniName, curAniTime, curAniCnt);
		}
	}
		
	/// <summary>
	/// Builds a fresh preview list: parts of the new item's type are dropped, a hat also drops
	/// hair, face and eyes, and hair over a hat drops the hat and adds the default face and eyes.
	/// The new item goes last. Example: [hair, face, eyes, shirt] with a hat gives [shirt, hat];
	/// adding hair then gives [shirt, defaultFace, defaultEyes, hair].
	/// </summary>
	void ChangeTempEquip(int babyWho, int itemId)
	{
		if (itemId == -1)
			return ;
		
		cPartsInfo to = cShopItem.instance.GetPartsInfo(babyWho, itemId);
		
		List<int> newList = new List<int>();

		// cpart_info에서 typeTemp
		List<int> oldTemp = m_TempEquipList;
		
		foreach (int id in m_TempEquipList)
		{
			if (to.type != cShopItem.instance.GetPartsInfo(babyWho, id).type)
			{
				// A helmet also removes hair and the FACE and EYES parts.
				if (to.type == partsType_e.HAT)
				{
					partsType_e typeTemp = cShopItem.instance.GetPartsInfo(babyWho, id).type;
					if (typeTemp != partsType_e.HAIR &&
						typeTemp != partsType_e.FACE &&
						typeTemp != partsType_e.EYES)
					{
						newList.Add(id);
					}
				}
				else if (to.type == partsType_e.HAIR)
				{
					// Hair replaces a worn helmet with the default FACE and EYES parts.
					partsType_e typeTemp = cShopItem.instance.GetPartsInfo(babyWho, id).type;
					if (typeTemp == partsType_e.HAT)	
					{
						int[] basePartsIds = cShopItem.instance.getDefaultBabyPartsID(babyWho);
						for (int i = 0 ; i < basePartsIds.Length ; i++)
						{
							Debug.LogError("ChangeTempEquip Helmet");
							if (cShopItem.instance.GetPartsInfo(babyWho, basePartsIds[i]).type == partsType_e.FACE
								|| cShopItem.instance.GetPartsInfo(babyWho, basePartsIds[i]).type == partsType_e.EYES)
							{
								newList.Add(basePartsIds[i]);
							}
						}
					}
					else
					{
						newList.Add(id);
					}					
				}
				else
				{
					newList.Add(id);
				}	
			}
		}		
		
		newList.Add(itemId);
		m_TempEquipList = newList;
		
		RefreshCharacter(babyWho, oldTemp);
	}
	
	/// <summary>
	/// Edits m_TempEquipList in place: removes parts of the given type, adds the base part of that
	/// type, and for a hat also the base hair, face and eyes. It does not rebuild the model.
	/// </summary>
	void PutOffTempEquip(int babyWho, partsType_e type)
	{
		// 없어진 장비 위치에 getBasePartsID
		int[] basePartsIds = cShopItem.instance.getBasePartsID(babyWho);

		// temp에서 타입이 다른것만 add하고 temp에 해당타입이 있으면 remove		
		for (int i = 0 ; i < m_TempEquipList.Count ; i++)
		{
			if (type == cShopItem.instance.GetPartsInfo(babyWho, m_TempEquipList[i]).type)
			{
				m_TempEquipList.RemoveAt(i);
			}			
		}
		
		// 해당 파츠의 베이스 아이템을 착용					
		foreach (int basePartsId in basePartsIds)
		{
			if (type == cShopItem.instance.GetPartsInfo(babyWho, basePartsId).type)
			{
		    	m_TempEquipList.Add(basePartsId);
			}
		}
		
		if (type == partsType_e.HAT)
		{
			Debug.LogError("PutOffEquip Helmet");
			foreach (int basePartsId in basePartsIds)
			{
				if (cShopItem.instance.GetPartsInfo(babyWho, basePartsId).type == partsType_e.HAIR
					|| cShopItem.instance.GetPartsInfo(babyWho, basePartsId).type == partsType_e.FACE
					|| cShopItem.instance.GetPartsInfo(babyWho, basePartsId).type == partsType_e.EYES)
				{
					m_TempEquipList.Add(basePartsId);
				}
			}
		}
	}
	
	/// <summary>
	/// Does nothing unless itemId is in the preview. It adds the matching base part before removing
	/// the item, and for a hat restores the base hair, face and eyes.
	/// </summary>
	void PutOffTempEquip(int babyWho, int itemId)
	{
		if (itemId == -1)
			return ;
		
		if (!m_TempEquipList.Contains(itemId))
			return ;

		cPartsInfo item = cShopItem.instance.GetPartsInfo(babyWho, itemId);
		int[] basePartsIds = cShopItem.instance.getBasePartsID(babyWho);
		
		// 아이템과 베이스 아이템이 타입이 같으면 베이스 아이템을 착용					
		foreach (int basePartsId in basePartsIds)
		{
			if (item.type == cShopItem.instance.GetPartsInfo(babyWho, basePartsId).type)
			{
		    	m_TempEquipList.Add(basePartsId);
			}
		}			
				
		for (int i = 0 ; i < m_TempEquipList.Count ; i++)
		{
			if (itemId == m_TempEquipList[i])
			{
				m_TempEquipList.RemoveAt(i);
			}
		}		
		
		if (item.type == partsType_e.HAT)
		{
			Debug.LogError("PutOffEquip Helmet");
			foreach (int basePartsId in basePartsIds)
			{
				if (cShopItem.instance.GetPartsInfo(babyWho, basePartsId).type == partsType_e.HAIR
					|| cShopItem.instance.GetPartsInfo(babyWho, basePartsId).type == partsType_e.FACE
					|| cShopItem.instance.GetPartsInfo(babyWho, basePartsId).type == partsType_e.EYES)
				{
					m_TempEquipList.Add(basePartsId);
				}
			}
		}
	}
	
	/// <summary>
	/// Commits removal of a part type. The new committed list is the current Equip without that
	/// type, plus the last base part of that type if any, plus base hair, face and eyes for a hat.
	/// The preview is then replaced by that list, so the in-place preview edits below do not carry
	/// over.
	/// </summary>
	void PutOffEquip(int babyWho, partsType_e type)
	{
		// 없어진 장비 위치에 getBasePartsID
		int[] basePartsIds = cShopItem.instance.getBasePartsID(babyWho);

		// oldList 추가
		List<int> oldTemp = m_TempEquipList;
		
		// -1 means no base part matches the type, so nothing replaces the removed part.
		int baseId = -1;
		foreach (int basePartsId in basePartsIds)
		{
			if (type == cShopItem.instance.GetPartsInfo(babyWho, basePartsId).type)
			{
		    	baseId = basePartsId;
			}
		}
		
		// temp에서 타입이 다른것만 add하고 temp에 해당타입이 있으면 remove		
		for (int i = 0 ; i < m_TempEquipList.Count ; i++)
		{
			if (type == cShopItem.instance.GetPartsInfo(m_TempBabyWho, m_TempEquipList[i]).type)
			{
				m_TempEquipList.RemoveAt(i);
			}			
		}
		
		List<int> equippedIds = cClientInfo.instance.Equip[babyWho];		
		List<int> newList = new List<int>();
		
		for (int i = 0 ; i < equippedIds.Count ; i++)
		{
		    if (type != cShopItem.instance.GetPartsInfo(m_TempBabyWho, equippedIds[i]).type)
			{
				newList.Add(equippedIds[i]);
			}			
		}

		// -1이 아니면 바당이 기본 바당이다. 다리
		if (baseId != -1)
		{
			m_TempEquipList.Add(baseId);
			newList.Add(baseId);
		}
		
		// 완전히 다른 옷을 입었으면 헬멧을 벗음 
		if (type == partsType_e.HAT)
		{
			foreach (int basePartsId in basePartsIds)
			{
				partsType_e basePartsType = cShopItem.instance.GetPartsInfo(babyWho, basePartsId).type;
				if (basePartsType == partsType_e.HAIR
					|| basePartsType == partsType_e.FACE
					|| basePartsType == partsType_e.EYES)
				{
					newList.Add(basePartsId);
					m_TempEquipList.Add(basePartsId);
				}
			}
		}
		
		// Commits the list to cClientInfo first; m_TempEquipList then points at the same newList
		// object.
		cClientInfo.instance.EquipParts(babyWho, newList.ToArray());		
		m_TempEquipList = newList;
		

		RefreshCharacter(babyWho, oldTemp);
	}
	
	/// <summary>
	/// Returns unless the item is committed. It otherwise works like the type overload but removes
	/// by id, so only that item leaves the committed list.
	/// </summary>
	void PutOffEquip(int babyWho, int itemId)
	{
		if (itemId == -1)
			return ;
		
		if (!cClientInfo.instance.Equip[babyWho].Contains(itemId))
		{
			return ;
		}

		cPartsInfo item = cShopItem.instance.GetPartsInfo(babyWho, itemId);
		int[] basePartsIds = cShopItem.instance.getBasePartsID(babyWho);
		
		List<int> oldList = m_TempEquipList;

		int baseId = -1;
		foreach (int basePartsId in basePartsIds)
		{
			if (item.type == cShopItem.instance.GetPartsInfo(babyWho, basePartsId).type)
			{
		    	baseId = basePartsId;
			}
		}
		
		// temp에서 타입 다른거는 add item과 같은것은 remove
		for (int i = 0 ; i < m_TempEquipList.Count ; i++)
		{
			if (itemId == m_TempEquipList[i])
			{
				m_TempEquipList.RemoveAt(i);
			}			
		}
		
		List<int> equippedIds = cClientInfo.instance.Equip[babyWho];		
		List<int> newList = new List<int>();
		
		for (int i = 0 ; i < equippedIds.Count ; i++)
		{
		    if (itemId != equippedIds[i])
			{
				newList.Add(equippedIds[i]);
			}			
		}

		// -1이 아니면 바당이다.
		if (baseId != -1)
		{
			m_TempEquipList.Add(baseId);
			newList.Add(baseId);
		}
		
		// 완전히 다른 옷을 입었으면 헬멧을 벗음 
		if (item.type == partsType_e.HAT)
		{
			Debug.LogError("PutOffEquip Helmet");
			foreach (int basePartsId in basePartsIds)
			{
				partsType_e basePartsType = cShopItem.instance.GetPartsInfo(babyWho, basePartsId).type;
				if (basePartsType == partsType_e.HAIR
					|| basePartsType == partsType_e.FACE
					|| basePartsType == partsType_e.EYES)
				{
					newList.Add(basePartsId);
					m_TempEquipList.Add(basePartsId);
				}
			}
		}
		
		cClientInfo.instance.EquipParts(babyWho, newList.ToArray());		
		m_TempEquipList = newList;

		RefreshCharacter(babyWho, oldList);
	}
	
	/// <summary>
	/// Committed version of ChangeTempEquip, built from cClientInfo.Equip instead of the preview.
	/// Hair over a hat restores face and eyes from getBasePartsID rather than
	/// getDefaultBabyPartsID. The result is both committed and made the preview.
	/// </summary>
	void PutOnEquip(int babyWho, int itemId)
	{
		if (itemId == -1)
			return ;
		
		cPartsInfo item = cShopItem.instance.GetPartsInfo(babyWho, itemId);
		
		// cpart_info에서 타입 temp 가져오기
		List<int> equippedList = cClientInfo.instance.Equip[babyWho];
		List<int> newList = new List<int>();

		List<int> oldTemp = m_TempEquipList;

		for (int i = 0 ; i < equippedList.Count ; i++)
		{
		    if (item.type != cShopItem.instance.GetPartsInfo(babyWho, equippedList[i]).type)
			{
				if (item.type == partsType_e.HAT)
				{
					partsType_e typeTemp = cShopItem.instance.GetPartsInfo(babyWho, equippedList[i]).type;
					if (typeTemp != partsType_e.HAIR &&
						typeTemp != partsType_e.FACE &&
						typeTemp != partsType_e.EYES)
					{
						newList.Add(equippedList[i]);
					}
				}
				else if (item.type == partsType_e.HAIR)
				{
					partsType_e typeTemp = cShopItem.instance.GetPartsInfo(babyWho, equippedList[i]).type;
					if (typeTemp == partsType_e.HAT)	
					{
						Debug.LogError("PutOnEquip Helmet");
                        int[] basePartsIds = cShopItem.instance.getBasePartsID(babyWho);
						foreach (int basePartsId in basePartsIds)
						{
							partsType_e type = cShopItem.instance.GetPartsInfo(babyWho, basePartsId).type;
							if (type == partsType_e.FACE 
								|| type == partsType_e.EYES)
							{
								newList.Add(basePartsId);
							}
						}
					}
					else
					{
						newList.Add(equippedList[i]);
					}					
				}
				else
				{
					newList.Add(equippedList[i]);
				}
				
				// 다른 타입이면 add 같은 타입이면 안넣기
		    }
		}
				
		newList.Add(itemId);
		cClientInfo.instance.EquipParts(babyWho, newList.ToArray());		
		m_TempEquipList = newList;		
		
		RefreshCharacter(babyWho, oldTemp);
	}
	
	/// <summary>
	/// Skipped while any window is open. A press inside the rect starts a drag and records its
	/// finger, and later frames follow that finger, so the drag continues outside the rect.
	/// </summary>
	void UpdateCharacter()
	{
		if (cWindowManager.instance.WindowOn)
		{
			return ;
		}
		
		// Converts the rect from GUI coordinates (origin top left) to screen coordinates (origin
		// bottom left): with height 320, y 40 and height 200, yMax 240 gives screen y 80.
		Rect scrollRect = new Rect(
			 	m_CharacterScrollRect.x,
				Screen.height - m_CharacterScrollRect.yMax,
				m_CharacterScrollRect.width,
				m_CharacterScrollRect.height);
		
		cInputManager.InputState inputScreen = cInputManager.instance.GetInputState(scrollRect);
		cInputManager.InputState input = cInputManager.instance.GetInputState(m_CharacterScrollFingerId);
		
		// 드래그 시작		
		if (inputScreen.Down)
		{
			m_CharacterScrollState = true;
			m_CharacterScrollMousePrevPos = inputScreen.Position;
			m_CharacterScrollFingerId = inputScreen.FingerId;
		}
		// 드래그 중
		else if (m_CharacterScrollState == true && input.State)
		{
			// Dragging 10 pixels left adds 10 degrees to the target angle; dragging right
			// subtracts.
			m_CharacterRotateDistAngle += m_CharacterScrollMousePrevPos.x - input.Position.x;			
			m_CharacterScrollMousePrevPos = input.Position;
		}
		// 드래그 중 떼버린 경우
		else if (input.Up)
		{
			m_CharacterScrollState = false;
		}		
	}
	
	/// <summary>
	/// Eases the current angle 20% of the way to the target per call and snaps once within 0.1
	/// degree: 0 toward 100 gives 20, 36, 48.8. Once they match and no drag is active, time builds
	/// up until m_CharacterScrollBackTimeLimit passes, then the target resets to the initial angle.
	/// </summary>
	void UpdateCharacterRotation()
	{
		if (m_CharacterRotateDistAngle > m_CharacterRotateCurAngle)
		{
			m_CharacterRotateCurAngle = Mathf.Lerp(m_CharacterRotateCurAngle, m_CharacterRotateDistAngle, 0.2f);
			if (m_CharacterRotateDistAngle < m_CharacterRotateCurAngle + 0.1f)
			{
				m_CharacterRotateCurAngle = m_CharacterRotateDistAngle;				
			}
			m_Character.transform.eulerAngles = new Vector3(0f, m_CharacterRotateCurAngle, 0f);
		}
		else if (m_CharacterRotateDistAngle < m_CharacterRotateCurAngle)
		{
			m_CharacterRotateCurAngle = Mathf.Lerp(m_CharacterRotateCurAngle, m_CharacterRotateDistAngle, 0.2f);
			if (m_CharacterRotateDistAngle > m_CharacterRotateCurAngle - 0.1f)
			{
				m_CharacterRotateCurAngle = m_CharacterRotateDistAngle;				
			}			
			m_Character.transform.eulerAngles = new Vector3(0f, m_CharacterRotateCurAngle, 0f);
		}
		else if (m_CharacterScrollState == false && m_CharacterRotateDistAngle != m_CharacterRotateInitAngle)
		{
			m_CharacterScrollTime += Time.deltaTime;
			if (m_CharacterScrollTime > m_CharacterScrollBackTimeLimit)
			{
				m_CharacterRotateDistAngle = m_CharacterRotateInitAngle;
			}
		}
	}

	/// <summary>
	/// Plays the big head sound, then steps through 12 scales, each held for two fixed updates,
	/// ending at 1.5.
	/// </summary>
	IEnumerator CharacterHeadUpScaleProcess()
	{
		float[] data = {1.3f, 1.6f, 1.5f, 1.4f, 1.3f, 1.4f, 1.5f, 1.6f, 1.5f, 1.4f, 1.45f, 1.5f};
		
		cSoundManager.instance.playSound(cResourcesManager.getHeadBigSound());
		
		for (int i = 0 ; i < data.Length ; i++)
		{
			m_Character.GetComponent<cCharacterBoneController>().m_HeadScale = data[i];
			yield return new WaitForFixedUpdate();
			yield return new WaitForFixedUpdate();	
		}
	}
	
	/// <summary>
	/// Six steps of two fixed updates each, ending at normal scale 1.
	/// </summary>
	IEnumerator CharacterHeadDownScaleProcess()
	{
		float[] data = {1.5f, 1.4f, 1.3f, 1.2f, 1.1f, 1f};
		
		for (int i = 0 ; i < data.Length ; i++)
		{
			m_Character.GetComponent<cCharacterBoneController>().m_HeadScale = data[i];
			yield return new WaitForFixedUpdate();
			yield return new WaitForFixedUpdate();	
		}
	}
	
	void EditNickName()
	{
		// m_NewNickName is set when UserID equals this literal or starts with '@'.
		if (cClientInfo.instance.UserID == "EXPOTATO" || cClientInfo.instance.UserID[0] == '@')
		{
			m_NewNickName = true;
		}
		else
		{
			m_NewNickName = false;
		}	
		cWindowManager.instance.CreateOKWindowWithOKTexture("KEYBOARD", new Rect(240, 160, 250, 80), cTextManager.instance.GetString(gameString_e.nickname_edittitle));
	}	
	/// <summary>
	/// Acts only after the keyboard reports done. m_Keyboard is cleared on every path, so each
	/// finished entry is handled once.
	/// </summary>
	void processNickName()
	{
		if (m_KeyboardInput == true && m_Keyboard.done)
		{
			cWindowManager.instance.DestroyCurWindow();
			m_KeyboardInput = false;
			if (string.Empty == m_Keyboard.text)
			{
				// 로비화면에서 접근한 경우
				if (m_Type != uiType_e.match_up && m_Type != uiType_e.game_room)
                {
                    cNetworkClient.instance.DisconnectFromServer();
				}
				m_Keyboard = null;
			}
			else
			{
				char[] chars = new char[m_Keyboard.text.Length];
				for (int i = 0 ; i < m_Keyboard.text.Length ; i++)
				{
					char ch = m_Keyboard.text[i];
					chars[i] = ch;
				}
				
				m_WantNickname = new string(chars);
				// 길이가 안맞는 경우
				if (4 > m_WantNickname.Length || 10 < m_WantNickname.Length)
				{
					if (m_WantNickname.Length > 10)
						m_WantNickname = m_WantNickname.Substring(0,10) + "...";
					
					cWindowManager.instance.CreateNicknameFailedWindow("NICKNAME_FAILED",
						new Rect(240, 160, 230, 100),
						cTextManager.instance.GetString(gameString_e.nickname) + ":\t\t\t\t\t\t\t\t\t\n\n" + cTextManager.instance.GetString(gameString_e.nickname_fail_length),
						m_WantNickname
					);
					m_Keyboard = null;
					return ;
				}
								
				for (int i = 0 ; i < m_WantNickname.Length ; i++)
				{
					char ch = m_WantNickname[i];
					// 안맞는거
					if ((ch < 'a' || ch > 'z') && 
						(ch < 'A' || ch > 'Z') && 
						(ch < '0' || ch > '9'))
					{
						cWindowManager.instance.CreateNicknameFailedWindow("NICKNAME_FAILED",
							new Rect(240, 160, 230, 100),
							cTextManager.instance.GetString(gameString_e.nickname) + ":\t\t\t\t\t\t\t\t\t\n\n" + cTextManager.instance.GetString(gameString_e.nickname_fail_filter),
							m_WantNickname
						);
						m_Keyboard = null;
						return ;
					}
				}
				
				string[] badWords = new string[] {"18sus", "asshole", "bitch", "bozi", "bullshit", "bz", "c8", "fock", "fuck", 
					"goddam", "jaji", "o0o", "penis", "porno", "pussy", "ringtones", "sex", "suck", "zazi", "shit",
					"nigger","nigga","whore","slut","faggot","cunt","wanker", "twat", "dick"};
				for (int i = 0 ; i < badWords.Length ; i++)
				{
					// The match is a lowercase substring test, so a listed word inside a longer
					// name also rejects it, whatever its case.
					if (m_WantNickname.ToLower().Contains(badWords[i]))
					{
						cWindowManager.instance.CreateNicknameFailedWindow("NICKNAME_FAILED",
							new Rect(240, 160, 230, 100),
							cTextManager.instance.GetString(gameString_e.nickname) + ":\t\t\t\t\t\t\t\t\t\n\n" + cTextManager.instance.GetString(gameString_e.nickname_fail_badword),
							m_WantNickname
						);
						m_Keyboard = null;
						return ;
					}
				}
				
				// Reached only when all checks pass; the confirm window receives the name.
				cWindowManager.instance.CreateNicknameConfirmWindow("NICKNAME_CONFIRM",
					new Rect(240, 160, 230, 100),
					cTextManager.instance.GetString(gameString_e.nickname) + ":\t\t\t\t\t\t\t\t\t\n\n" + cTextManager.instance.GetString(gameString_e.nickname_confirm),
					m_WantNickname
				);
				m_Keyboard = null;
			}
		}			
	}
}
