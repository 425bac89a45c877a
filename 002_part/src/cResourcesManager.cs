/*
 * Maps named UI, mission, shop, mini-game and sound assets to paths under Unity's Resources
 * folders and loads them on demand with Resources.Load, casting each result to Texture2D, GUISkin
 * or AudioClip. Every method is static and the class holds no fields, so nothing is cached here:
 * each call performs a fresh load, and callers keep whatever they need. Many getters read
 * cDeviceManager.Language at the moment of the call and, when it equals LanguageType.GUK, load a
 * variant from a kr subfolder whose file name carries a KR suffix; otherwise they load the default
 * name. Indexed getters build the path from their argument, so an argument with no matching asset
 * yields null rather than an exception.
 */
using UnityEngine;

/// <summary>
/// Although this derives from MonoBehaviour, every member is static, so callers use the class name
/// directly and no instance or GameObject is needed. Each typed Resources.Load call asks only for
/// the requested type, so the explicit cast that follows receives either an object of that type or
/// null.
/// </summary>
public class cResourcesManager : MonoBehaviour {
	/// <summary>
	/// The level number is concatenated into the file name with no range check: level 3 loads
	/// "Level/common-lv3-icon", and a level with no icon asset returns null.
	/// </summary>
	public static Texture2D getLevelTextures(int level) {
		return (Texture2D) Resources.Load("Level/common-lv" + level + "-icon", typeof(Texture2D));
	}

	/// <summary>
	/// Uses the same "num" + n + "_text" pattern as getCashPointNumTexture but in the ConImage
	/// folder: num 4 loads "ConImage/num4_text".
	/// </summary>
	public static Texture2D getConNumTextures(int num) {
		return (Texture2D) Resources.Load("ConImage/num" + num + "_text", typeof(Texture2D));
	}
	
	/// <summary>
	/// Takes no argument and always loads the single medal icon that sits beside the numbered
	/// images in ConImage.
	/// </summary>
	public static Texture2D getConTexture() {
		return (Texture2D) Resources.Load("ConImage/medal_icon", typeof(Texture2D));
	}
	
	/// <summary>
	/// The country id becomes the whole file name with nothing added, so country 5 loads
	/// "Country/5"; ids without a matching asset return null.
	/// </summary>
	public static Texture2D getCountryTexture(int country) {
		return (Texture2D) Resources.Load("Country/" + country, typeof(Texture2D));
	}
	
	/// <summary>
	/// Values 0 to 9 load digit glyphs, and 10, 11 and 12 are reserved codes for three symbol
	/// glyphs, so a caller spells out an amount by passing one code per character.
	/// </summary>
	public static Texture2D getCashNumTexture(int num) {
		// The special codes are checked before the general path, because concatenating 10 directly
		// would ask for "inventory-white10-text" instead of the "$" glyph.
		if (num == 10) {
			return (Texture2D) Resources.Load("CashNum/inventory-white" + "$" + "-text", typeof(Texture2D));	
		} else if (num == 11) {
			return (Texture2D) Resources.Load("CashNum/inventory-white" + "Dot" + "-text", typeof(Texture2D));
		} else if (num == 12) {
			return (Texture2D) Resources.Load("CashNum/inventory-white" + "Won" + "-text", typeof(Texture2D));
		}
		// Any other value, including a negative one, is concatenated as-is: num 7 loads
		// "CashNum/inventory-white7-text", while num -3 asks for "CashNum/inventory-white-3-text"
		// and returns null when no such asset exists.
		return (Texture2D) Resources.Load("CashNum/inventory-white" + num + "-text", typeof(Texture2D));
	}
	
	/// <summary>
	/// The slash glyph comes from the same white CashNum set, so it matches the size and colour of
	/// the digits returned by getCashNumTexture.
	/// </summary>
	public static Texture2D getCashNumSlashTexture() {
		return (Texture2D) Resources.Load("CashNum/inventory-whiteSlash-text", typeof(Texture2D));
	}
	
	/// <summary>
	/// Digit images for the cash point display live in their own CashPointNum folder, separate from
	/// the CashNum glyphs above.
	/// </summary>
	public static Texture2D getCashPointNumTexture(int num) {
		return (Texture2D) Resources.Load("CashPointNum/num" + num + "_text", typeof(Texture2D));
	}
	
	public static Texture2D getCashPointTextTexture() {
		return (Texture2D) Resources.Load("common/common-cash-icon", typeof(Texture2D));
	}
		
	/// <summary>
	/// missionIndex is zero-based and shifted by one in the file name: index 0 loads
	/// "mission-m1-text", index 4 loads "mission-m5-text".
	/// </summary>
	public static Texture2D getMissionSubjectTexture(int missionIndex) {
		// Each localized getter repeats this check, so a texture fetched before Language changes
		// keeps its old variant until the caller asks for it again.
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Mission/kr/mission-m" + (missionIndex + 1) + "-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Mission/mission-m" + (missionIndex + 1) + "-text", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// The six icons from here to getMissionSpeedTexture take no language branch, because only the
	/// text images have a kr variant.
	/// </summary>
	public static Texture2D getMissionMedalTexture() {
		return (Texture2D) Resources.Load("Mission/mission-medalitem-icon", typeof(Texture2D));
	}
	
	public static Texture2D getMissionDashTexture() {
		return (Texture2D) Resources.Load("Mission/mission-dashskill-icon", typeof(Texture2D));
	}
	
	public static Texture2D getMissionDashAttackTexture() {
		return (Texture2D) Resources.Load("Mission/mission-dashattackskill-icon", typeof(Texture2D));
	}
	
	public static Texture2D getMissionTauntTexture() {
		return (Texture2D) Resources.Load("Mission/mission-taunt-icon", typeof(Texture2D));
	}
	
	public static Texture2D getMissionPowerTexture() {
		return (Texture2D) Resources.Load("Mission/mission-power-icon", typeof(Texture2D));
	}
	
	public static Texture2D getMissionSpeedTexture() {
		return (Texture2D) Resources.Load("Mission/mission-speed-icon", typeof(Texture2D));
	}
		
	/// <summary>
	/// Loads a different asset from getMissionCompletedTexture1 and getMissionCompletedTexture2
	/// further down; the three are separate files, not one image reached by different names.
	/// </summary>
	public static Texture2D getMissionCompletedTexture() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Mission/kr/mission-completeKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Mission/mission-complete-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getMissionBonusGiftTexture() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Mission/kr/mission-bonusGiftKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Mission/mission-bonusGift-text", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// The character is appended as-is, so 'g' loads "text/lower/g"; passing an upper-case letter
	/// here asks for an upper-case file name in the lower folder.
	/// </summary>
	public static Texture2D getTextLowerCase(char c) {
		return (Texture2D) Resources.Load("text/lower/" + c, typeof(Texture2D));
	}
	
	/// <summary>
	/// The character is lower-cased before lookup, so 'Q' loads "text/upper/q": the upper-case
	/// glyph files are stored under lower-case names.
	/// </summary>
	public static Texture2D getTextUpperCase(char c) {
		return (Texture2D) Resources.Load("text/upper/" + c.ToString().ToLower(), typeof(Texture2D));
	}
		
	/// <summary>
	/// A char argument selects this overload and an int the next one; '5' and 5 both resolve to
	/// "text/number/5".
	/// </summary>
	public static Texture2D getTextNumber(char c) {
		return (Texture2D) Resources.Load("text/number/"+c, typeof(Texture2D));
	}

	/// <summary>
	/// An int above 9 is not split into digits: 12 asks for a single asset named "text/number/12".
	/// </summary>
	public static Texture2D getTextNumber(int num) {
		return (Texture2D) Resources.Load("text/number/"+num, typeof(Texture2D));
	}
	
	/// <summary>
	/// The plus sign is stored in the number folder, so it pairs with the digit glyphs from
	/// getTextNumber.
	/// </summary>
	public static Texture2D getTextPlus() {
		return (Texture2D) Resources.Load("text/number/+", typeof(Texture2D));
	}
		
	/// <summary>
	/// A plain background image in the common folder, loaded without any language check.
	/// </summary>
	public static Texture2D getBlackTexture() {
		return (Texture2D) Resources.Load("common/common-blackBG-bg", typeof(Texture2D));
	}
	
	/// <summary>
	/// The orange and gray window sets each offer Left, Bottom, Vertex and LineSource pieces, while
	/// the dot pieces below come in white and orange only.
	/// </summary>
	public static Texture2D getWindowOrangeLeft() {
		return (Texture2D) Resources.Load("common/common-orangeLeft-bg", typeof(Texture2D));
	}
	
	public static Texture2D getWindowOrangeBottom() {
		return (Texture2D) Resources.Load("common/common-orangeBottom-bg", typeof(Texture2D));
	}
	
	public static Texture2D getWindowOrangeVertex() {
		return (Texture2D) Resources.Load("common/common-orangeVertex-bg", typeof(Texture2D));
	}
	
	public static Texture2D getWindowOrangeLineSource() {
		return (Texture2D) Resources.Load("common/common-orangeLineSource-bg", typeof(Texture2D));
	}
	
	public static Texture2D getWindowWhiteDot() {
		return (Texture2D) Resources.Load("common/common-whiteDot-bg", typeof(Texture2D));
	}
	
	public static Texture2D getWindowOrangeDot() {
		return (Texture2D) Resources.Load("common/common-orangeDot-bg", typeof(Texture2D));
	}
	
	/// <summary>
	/// The gray set mirrors the orange getters above, with the same four piece names under a gray
	/// prefix.
	/// </summary>
	public static Texture2D getWindowGrayLeft() {
		return (Texture2D) Resources.Load("common/common-grayLeft-bg", typeof(Texture2D));
	}
	
	public static Texture2D getWindowGrayBottom() {
		return (Texture2D) Resources.Load("common/common-grayBottom-bg", typeof(Texture2D));
	}
	
	public static Texture2D getWindowGrayVertex() {
		return (Texture2D) Resources.Load("common/common-grayVertex-bg", typeof(Texture2D));
	}
	
	public static Texture2D getWindowGrayLineSource() {
		return (Texture2D) Resources.Load("common/common-grayLineSource-bg", typeof(Texture2D));
	}
	
	/// <summary>
	/// Dialog buttons come as Up and Down pairs for cancel, disconnect, exit, no, ok, yes and go,
	/// and each texture of each pair has its own kr variant.
	/// </summary>
	public static Texture2D getWindowCancelBtnUp() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("common/kr/common-cancleKR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("common/common-cancle-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getWindowCancelBtnDown() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("common/kr/common-cancle2KR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("common/common-cancle2-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getWindowDisconnectBtnUp() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("common/kr/common-disconnectKR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("common/common-disconnect-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getWindowDisconnectBtnDown() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("common/kr/common-disconnect2KR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("common/common-disconnect2-btn", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// The default exit pair loads exit1 and exit2, while the kr pair loads exitKR and exit2KR, so
	/// the two variants do not share one naming pattern.
	/// </summary>
	public static Texture2D getWindowExitBtnUp() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("common/kr/common-exitKR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("common/common-exit1-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getWindowExitBtnDown() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("common/kr/common-exit2KR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("common/common-exit2-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getWindowNoBtnUp() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("common/kr/common-noKR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("common/common-no-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getWindowNoBtnDown() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("common/kr/common-no2KR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("common/common-no2-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getWindowOKBtnUp() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("common/kr/common-okKR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("common/common-ok-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getWindowOKBtnDown() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("common/kr/common-ok2KR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("common/common-ok2-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getWindowYesBtnUp() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("common/kr/common-yesKR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("common/common-yes-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getWindowYesBtnDown() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("common/kr/common-yes2KR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("common/common-yes2-btn", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// The Go button pair loads the files named link1 and link2, in both the kr and default
	/// folders.
	/// </summary>
	public static Texture2D getWindowGoBtnUp() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("common/kr/common-link1KR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("common/common-link1-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getWindowGoBtnDown() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("common/kr/common-link2KR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("common/common-link2-btn", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// index is zero-based and shifted by one: index 0 loads "common-connecting1-icon", index 2
	/// loads "common-connecting3-icon".
	/// </summary>
	public static Texture2D getConnectingTexture(int index) {
		return (Texture2D) Resources.Load("common/common-connecting" + (index + 1) + "-icon", typeof(Texture2D));
	}
	
	/// <summary>
	/// These two background images take no language check and are loaded from common.
	/// </summary>
	public static Texture2D getItemBGDown() {
		return (Texture2D) Resources.Load("common/common-itembgDown-btn", typeof(Texture2D));
	}
	
	public static Texture2D getItemBGUp() {
		return (Texture2D) Resources.Load("common/common-itembgUp-btn", typeof(Texture2D));
	}
	
	/// <summary>
	/// Shop medal images are named by the number 12000 plus index: index 3 loads "ShopImage/12003".
	/// </summary>
	public static Texture2D getShopMedalTexture(int index) {
		// This switch reads cClientInfo.isKoreanVersion() instead of cDeviceManager.Language, so
		// it can differ from the language-based getters. Only index 5 is remapped: on that version
		// it loads "ShopImage/12006" instead of 12005, so both 5 and 6 show the same image there.
		if (index == 5 && cClientInfo.isKoreanVersion()) {
			index = 6;
		}
		// The integer sum is computed first and then converted to text, so the path holds the
		// plain number; appending the empty string leaves the path unchanged.
		return (Texture2D) Resources.Load("ShopImage/" + (12000 + index) + "", typeof(Texture2D));
	}
	
	/// <summary>
	/// The inventory labels from here to getInventoryUnavailableTexture each have a kr variant in
	/// inventory/kr.
	/// </summary>
	public static Texture2D getInventoryFreeTexture() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("inventory/kr/inventory-freeKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("inventory/inventory-free-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getInventoryFreeBabiesTexture() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("inventory/kr/inventory-free2babiesKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("inventory/inventory-free2babies-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getInventoryBaseEquipTexture() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("inventory/kr/inventory-originalItemKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("inventory/inventory-originalItem-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getInventoryCommonItemTexture() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("inventory/kr/inventory-commonItemKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("inventory/inventory-commonItem-text", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// Hours, days and count labels are separate images, so the caller chooses which unit label to
	/// draw beside a remaining amount.
	/// </summary>
	public static Texture2D getInventoryRemainHoursTexture() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("inventory/kr/inventory-remainTimeKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("inventory/inventory-remainTime-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getInventoryRemainDaysTexture() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("inventory/kr/inventory-remainDayKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("inventory/inventory-remainDay-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getInventoryRemainEaTexture() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("inventory/kr/inventory-remainEaKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("inventory/inventory-remainEa-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getInventoryUnavailableTexture() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("inventory/kr/inventory-unavailableKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("inventory/inventory-unavailable-text", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// The six category buttons have no language variant; the accessory button loads the file named
	/// accessoriesCategory.
	/// </summary>
	public static Texture2D getInventoryHeadCategoryBtn() {
		return (Texture2D) Resources.Load("inventory/inventory-headCategory-btn", typeof(Texture2D));
	}
	
	public static Texture2D getInventoryShirtsCategoryBtn() {
		return (Texture2D) Resources.Load("inventory/inventory-shirtsCategory-btn", typeof(Texture2D));
	}
	
	public static Texture2D getInventoryPantsCategoryBtn() {
		return (Texture2D) Resources.Load("inventory/inventory-pantsCategory-btn", typeof(Texture2D));
	}
	
	public static Texture2D getInventoryGlovesCategoryBtn() {
		return (Texture2D) Resources.Load("inventory/inventory-glovesCategory-btn", typeof(Texture2D));
	}
	
	public static Texture2D getInventoryShoesCategoryBtn() {
		return (Texture2D) Resources.Load("inventory/inventory-shoesCategory-btn", typeof(Texture2D));
	}
	
	public static Texture2D getInventoryAccessoryCategoryBtn() {
		return (Texture2D) Resources.Load("inventory/inventory-accessoriesCategory-btn", typeof(Texture2D));
	}
	
	/// <summary>
	/// Unlike the category buttons above, the charge button has localized text and so has a kr
	/// variant.
	/// </summary>
	public static Texture2D getInventoryChargeBtn() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("inventory/kr/inventory-chargeKR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("inventory/inventory-charge-btn", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// This getter and getMissionCompletedTexture2 return separate files from
	/// getMissionCompletedTexture, each with its own KR file.
	/// </summary>
	public static Texture2D getMissionCompletedTexture1() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Mission/kr/mission-completed1KR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Mission/mission-completed1-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getMissionCompletedTexture2() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Mission/kr/mission-completed2KR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Mission/mission-completed2-text", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// Of the three Matchup getters here, only the delete-rival button has a kr variant; the chat
	/// background and chat writing icon do not.
	/// </summary>
	public static Texture2D getMatchupDeleteRivalBtn() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Matchup/kr/matchup-deleteRivalKR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Matchup/matchup-deleteRival-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getMatchupChatBaseTexture() {
		return (Texture2D) Resources.Load("Matchup/matchup-chatBase-bg", typeof(Texture2D));
	}
	
	public static Texture2D getMatchupChatWritingTexture() {
		return (Texture2D) Resources.Load("Matchup/matchup-chating-icon", typeof(Texture2D));
	}
	
	/// <summary>
	/// Save and load buttons come as Up and Down pairs with kr variants, while the reset pair after
	/// them has no language check.
	/// </summary>
	public static Texture2D getSaveDataUpBtn() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Main/kr/main-saveData1KR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Main/main-saveData1-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getSaveDataDownBtn() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Main/kr/main-saveData2KR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Main/main-saveData2-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getLoadDataUpBtn() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Main/kr/main-loadData1KR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Main/main-loadData1-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getLoadDataDownBtn() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Main/kr/main-loadData2KR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Main/main-loadData2-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getResetDataUpBtn() {
		return (Texture2D) Resources.Load("Main/main-reset1-btn", typeof(Texture2D));
	}
	
	public static Texture2D getResetDataDownBtn() {
		return (Texture2D) Resources.Load("Main/main-reset2-btn", typeof(Texture2D));
	}
	
	/// <summary>
	/// The Select screen pairs a button image with a separate text image for each option, and none
	/// of these getters checks the language.
	/// </summary>
	public static Texture2D getGlobalBtn() {
		return (Texture2D) Resources.Load("Select/select-global-btn", typeof(Texture2D));
	}
	
	public static Texture2D getGlobalText() {
		return (Texture2D) Resources.Load("Select/select-global-text", typeof(Texture2D));
	}
	
	public static Texture2D getLocalBtn() {
		return (Texture2D) Resources.Load("Select/select-local-btn", typeof(Texture2D));
	}
	
	public static Texture2D getLocalText() {
		return (Texture2D) Resources.Load("Select/select-local-text", typeof(Texture2D));
	}
	
	public static Texture2D getBackTexture() {
		return (Texture2D) Resources.Load("common/common-backpage-btn", typeof(Texture2D));
	}
	
	public static Texture2D getLikeBtn() {
		return (Texture2D) Resources.Load("Main/main-like-btn", typeof(Texture2D));
	}
	
	public static Texture2D getLikeText() {
		return (Texture2D) Resources.Load("Main/main-like-text", typeof(Texture2D));
	}
	
	public static Texture2D getLogoutBtn() {
		return (Texture2D) Resources.Load("Main/main-logout-btn", typeof(Texture2D));
	}
	
	public static Texture2D getLogoutText() {
		return (Texture2D) Resources.Load("Main/main-logout-text", typeof(Texture2D));
	}
	
	/// <summary>
	/// The easy, normal, hard and actual options each return a button texture and a separate text
	/// texture in the same pattern.
	/// </summary>
	public static Texture2D getEasyBtn() {
		return (Texture2D) Resources.Load("Select/select-easy-btn", typeof(Texture2D));
	}
	
	public static Texture2D getEasyText() {
		return (Texture2D) Resources.Load("Select/select-easy-text", typeof(Texture2D));
	}
	
	public static Texture2D getNormalBtn() {
		return (Texture2D) Resources.Load("Select/select-normal-btn", typeof(Texture2D));
	}
	
	public static Texture2D getNormalText() {
		return (Texture2D) Resources.Load("Select/select-normal-text", typeof(Texture2D));
	}
	
	public static Texture2D getHardBtn() {
		return (Texture2D) Resources.Load("Select/select-hard-btn", typeof(Texture2D));
	}
	
	public static Texture2D getHardText() {
		return (Texture2D) Resources.Load("Select/select-hard-text", typeof(Texture2D));
	}
	
	public static Texture2D getActualBtn() {
		return (Texture2D) Resources.Load("Select/select-actual-btn", typeof(Texture2D));
	}
	
	public static Texture2D getActualText() {
		return (Texture2D) Resources.Load("Select/select-actual-text", typeof(Texture2D));
	}

	/// <summary>
	/// The rank and value labels from here to getDistanceText take no argument and always load the
	/// same image.
	/// </summary>
	public static Texture2D getMatchupRankText() {
		return (Texture2D) Resources.Load("Select/select-matchupRank-text", typeof(Texture2D));
	}
	
	public static Texture2D getPointText() {
		return (Texture2D) Resources.Load("Select/select-point-text", typeof(Texture2D));
	}
	
	public static Texture2D getWinText() {
		return (Texture2D) Resources.Load("Select/select-win-text", typeof(Texture2D));
	}
	
	public static Texture2D getArcadeRankText() {
		return (Texture2D) Resources.Load("Select/select-arcadeRank-text", typeof(Texture2D));
	}
	
	public static Texture2D getStageText() {
		return (Texture2D) Resources.Load("Select/select-stage-text", typeof(Texture2D));
	}
	
	public static Texture2D getTrainingRankText() {
		return (Texture2D) Resources.Load("Select/select-trainingRank-text", typeof(Texture2D));
	}
	
	/// <summary>
	/// The training stage label loads "select-stage2-text", a separate file from the one
	/// getStageText returns.
	/// </summary>
	public static Texture2D getTrainingStageText() {
		return (Texture2D) Resources.Load("Select/select-stage2-text", typeof(Texture2D));
	}

	/// <summary>
	/// A single mask image loaded from the Select folder with no language check.
	/// </summary>
	public static Texture2D getTrainingLockMask() {
		return (Texture2D) Resources.Load("Select/select-lock-bg", typeof(Texture2D));
	}
		
	public static Texture2D getRankText() {
		return (Texture2D) Resources.Load("Select/select-rank-text", typeof(Texture2D));
	}
	
	public static Texture2D getRoundText() {
		return (Texture2D) Resources.Load("Select/select-round-text", typeof(Texture2D));
	}
	
	public static Texture2D getCountText() {
		return (Texture2D) Resources.Load("Select/select-count-text", typeof(Texture2D));
	}
	
	public static Texture2D getTimeText() {
		return (Texture2D) Resources.Load("Select/select-time-text", typeof(Texture2D));
	}
	
	public static Texture2D getDistanceText() {
		return (Texture2D) Resources.Load("Select/select-distance-text", typeof(Texture2D));
	}
	
	/// <summary>
	/// This label comes from the Rank folder, while the off, on and play labels after it come from
	/// Matchup.
	/// </summary>
	public static Texture2D getConnectText() {
		return (Texture2D) Resources.Load("Rank/rank-connect-text", typeof(Texture2D));
	}
	
	public static Texture2D getOffText() {
		return (Texture2D) Resources.Load("Matchup/matchup-off-text", typeof(Texture2D));
	}

	public static Texture2D getOnText() {
		return (Texture2D) Resources.Load("Matchup/matchup-on-text", typeof(Texture2D));
	}
	
	public static Texture2D getPlayText() {
		return (Texture2D) Resources.Load("Matchup/matchup-play-text", typeof(Texture2D));
	}
	
	/// <summary>
	/// The right arrow loads the file named gradeChange2; no matching left-arrow getter exists
	/// here.
	/// </summary>
	public static Texture2D getRightArrowTexture() {
		return (Texture2D) Resources.Load("Select/select-gradeChange2-btn", typeof(Texture2D));
	}
	
	/// <summary>
	/// Each event has a full icon and a Mid icon with kr variants: 100m, jump rope, rhino, octo and
	/// balance; slapping has only the Mid icon, in getSlappingMidIcon.
	/// </summary>
	public static Texture2D get100MIcon() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-100mKR-icon", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-100m-icon", typeof(Texture2D));
		}
	}
	
	public static Texture2D get100MMidIcon() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-100mMidKR-icon", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-100mMid-icon", typeof(Texture2D));
		}
	}
	
	public static Texture2D getJumpRopeIcon() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-jumpRopeKR-icon", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-jumpRope-icon", typeof(Texture2D));
		}
	}
	
	public static Texture2D getJumpRopeMidIcon() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-jumpRopeMidKR-icon", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-jumpRopeMid-icon", typeof(Texture2D));
		}
	}
	
	public static Texture2D getRhinoIcon() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-rhinoKR-icon", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-rhino-icon", typeof(Texture2D));
		}
	}
	
	public static Texture2D getRhinoMidIcon() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-rhinoMidKR-icon", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-rhinoMid-icon", typeof(Texture2D));
		}
	}
	
	public static Texture2D getOctoIcon() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-octoKR-icon", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-octo-icon", typeof(Texture2D));
		}
	}
	
	public static Texture2D getOctoMidIcon() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-octoMidKR-icon", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-octoMid-icon", typeof(Texture2D));
		}
	}
	
	public static Texture2D getBalanceIcon() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-balanceKR-icon", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-balance-icon", typeof(Texture2D));
		}
	}
	
	public static Texture2D getBalanceMidIcon() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-balanceMidKR-icon", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-balanceMid-icon", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// The only slapping icon in the Select folder; its button and text come from the Main folder
	/// through getSlappingBtn and getSlappingText.
	/// </summary>
	public static Texture2D getSlappingMidIcon() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-slappingMidKR-icon", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-slappingMid-icon", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// Event buttons have no kr variant, because the label is drawn from the paired Text getter,
	/// which does check the language.
	/// </summary>
	public static Texture2D get100MBtn() {
		return (Texture2D) Resources.Load("Select/select-100M-btn", typeof(Texture2D));
	}
	
	public static Texture2D get100MText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-100MKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-100M-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getJumpRopeBtn() {
		return (Texture2D) Resources.Load("Select/select-jumpRope-btn", typeof(Texture2D));
	}
	
	public static Texture2D getJumpRopeText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-jumpRopeKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-jumpRope-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getRhinoBtn() {
		return (Texture2D) Resources.Load("Select/select-rhino-btn", typeof(Texture2D));
	}
	
	public static Texture2D getRhinoText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-rhinoKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-rhino-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getOctoBtn() {
		return (Texture2D) Resources.Load("Select/select-octo-btn", typeof(Texture2D));
	}
	
	public static Texture2D getOctoText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-octoKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-octo-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getBalanceBtn() {
		return (Texture2D) Resources.Load("Select/select-balance-btn", typeof(Texture2D));
	}
	
	public static Texture2D getBalanceText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-balanceKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-balance-text", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// The roulette start and reward buttons each come in Up and Down states with kr variants; the
	/// reward getters list Down before Up.
	/// </summary>
	public static Texture2D getStartBtnUpTexture() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-rouletteStartUpKR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-rouletteStartUp-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getStartBtnDownTexture() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-rouletteStartDownKR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-rouletteStartDown-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getRewardBtnDownTexture() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-rouletteRewardDownKR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-rouletteRewardDown-btn", typeof(Texture2D));
		}
	}
	
	public static Texture2D getRewardBtnUpTexture() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Select/kr/select-rouletteRewardUpKR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Select/select-rouletteRewardUp-btn", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// Roulette board and check icons carry no text and have no kr variant.
	/// </summary>
	public static Texture2D getRouletteBoardTexture() {
		return (Texture2D) Resources.Load("Select/select-rouletteBoard-icon", typeof(Texture2D));
	}
	
	public static Texture2D getRouletteChkTexture() {
		return (Texture2D) Resources.Load("Select/select-rouletteChk-icon", typeof(Texture2D));
	}

	/// <summary>
	/// Event titles for the matchup screen, one per event, each with a kr variant in Matchup/kr.
	/// </summary>
	public static Texture2D get100mMatchupText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Matchup/kr/matchup-100mKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Matchup/matchup-100m-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getJumpRopeMatchupText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Matchup/kr/matchup-jumpRopeKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Matchup/matchup-jumpRope-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getRhinoMatchupText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Matchup/kr/matchup-rhinoKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Matchup/matchup-rhino-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getOctoMatchupText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Matchup/kr/matchup-octoKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Matchup/matchup-octo-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getBalanceMatchupText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Matchup/kr/matchup-balanceKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Matchup/matchup-balance-text", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// Despite the getter's name, this loads the slapping title files.
	/// </summary>
	public static Texture2D getCheekMatchupText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Matchup/kr/matchup-slappingKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Matchup/matchup-slapping-text", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// Two event entries are fetched from the Main folder: slapping, and the one named sports in
	/// the asset names and Olympic in the getters.
	/// </summary>
	public static Texture2D getSlappingBtn() {
		return (Texture2D) Resources.Load("Main/main-slapping-btn", typeof(Texture2D));
	}
	
	public static Texture2D getSlappingText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Main/kr/main-slappingKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Main/main-slapping-text", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// getOlympicBtn and getOlympicText load files named sports.
	/// </summary>
	public static Texture2D getOlympicBtn() {
		return (Texture2D) Resources.Load("Main/main-sports-btn", typeof(Texture2D));
	}
	
	public static Texture2D getOlympicText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Main/kr/main-sportsKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Main/main-sports-text", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// Intro backgrounds for the six events carry no text, so none of them has a kr variant.
	/// </summary>
	public static Texture2D get100mIntro() {
		return (Texture2D) Resources.Load("Ingame/ingame-100mIntro-bg", typeof(Texture2D));
	}
	
	public static Texture2D getJumpRopeIntro() {
		return (Texture2D) Resources.Load("Ingame/ingame-jumpRopeIntro-bg", typeof(Texture2D));
	}
	
	public static Texture2D getRhinoIntro() {
		return (Texture2D) Resources.Load("Ingame/ingame-rhinoIntro-bg", typeof(Texture2D));
	}
	
	public static Texture2D getOctoIntro() {
		return (Texture2D) Resources.Load("Ingame/ingame-octoIntro-bg", typeof(Texture2D));
	}

	public static Texture2D getBalanceIntro() {
		return (Texture2D) Resources.Load("Ingame/ingame-balanceIntro-bg", typeof(Texture2D));
	}
	
	public static Texture2D getSlappingIntro() {
		return (Texture2D) Resources.Load("Ingame/ingame-slappingIntro-bg", typeof(Texture2D));
	}
		
	/// <summary>
	/// Intro name texts for the same six events, each with a kr variant in Ingame/kr.
	/// </summary>
	public static Texture2D get100mIntroText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Ingame/kr/ingame-100mNameKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Ingame/ingame-100mName-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getJumpRopeIntroText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Ingame/kr/ingame-jumpRopeNameKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Ingame/ingame-jumpRopeName-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getRhinoIntroText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Ingame/kr/ingame-rhinoNameKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Ingame/ingame-rhinoName-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getOctoIntroText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Ingame/kr/ingame-octoNameKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Ingame/ingame-octoName-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getBalanceIntroText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Ingame/kr/ingame-balanceNameKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Ingame/ingame-balanceName-text", typeof(Texture2D));
		}
	}
	
	public static Texture2D getSlappingIntroText() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Ingame/kr/ingame-slappingNameKR-text", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Ingame/ingame-slappingName-text", typeof(Texture2D));
		}
	}
	
	/// <summary>
	/// Help backgrounds for the six events come from the Select folder with no language check.
	/// </summary>
	public static Texture2D get100mHelpTexture() {
		return (Texture2D) Resources.Load("Select/select-help100m-bg", typeof(Texture2D));
	}
	
	public static Texture2D getJumpRopeHelpTexture() {
		return (Texture2D) Resources.Load("Select/select-helpJumpRope-bg", typeof(Texture2D));
	}
	
	public static Texture2D getRhinoHelpTexture() {
		return (Texture2D) Resources.Load("Select/select-helpRhino-bg", typeof(Texture2D));
	}
	
	public static Texture2D getSlappingHelpTexture() {
		return (Texture2D) Resources.Load("Select/select-helpSlapping-bg", typeof(Texture2D));
	}
	
	public static Texture2D getOctoHelpTexture() {
		return (Texture2D) Resources.Load("Select/select-helpOcto-bg", typeof(Texture2D));
	}
	
	public static Texture2D getBalanceHelpTexture() {
		return (Texture2D) Resources.Load("Select/select-helpBalance-bg", typeof(Texture2D));
	}
		
	/// <summary>
	/// num is placed directly in the name with no offset: num 2 loads "Ingame/ingame-2-text".
	/// </summary>
	public static Texture2D getIntroNumberTexture(int num) {
		return (Texture2D) Resources.Load("Ingame/ingame-" + num + "-text", typeof(Texture2D));
	}
	
	/// <summary>
	/// The st, nd, rd and th suffixes and the final label are separate images from the numbers
	/// returned by getIntroNumberTexture.
	/// </summary>
	public static Texture2D getIntroStTexture() {
		return (Texture2D) Resources.Load("Ingame/ingame-st-text", typeof(Texture2D));
	}
	
	public static Texture2D getIntroNdTexture() {
		return (Texture2D) Resources.Load("Ingame/ingame-nd-text", typeof(Texture2D));
	}
	
	public static Texture2D getIntroRdTexture() {
		return (Texture2D) Resources.Load("Ingame/ingame-rd-text", typeof(Texture2D));
	}
	
	public static Texture2D getIntroThTexture() {
		return (Texture2D) Resources.Load("Ingame/ingame-th-text", typeof(Texture2D));
	}
	
	public static Texture2D getIntroFinalTexture() {
		return (Texture2D) Resources.Load("Ingame/ingame-final-text", typeof(Texture2D));
	}

	/// <summary>
	/// Loaded from common with no language check.
	/// </summary>
	public static Texture2D getSMSAgreementTexture() {
		return (Texture2D) Resources.Load("common/common-smsAgreement-text", typeof(Texture2D));
	}

	/// <summary>
	/// The three tutorial guide icons share one folder and take no argument or language check.
	/// </summary>
	public static Texture2D getTutorialGuideByeTexture() {
		return (Texture2D) Resources.Load("select/select-guideBye-icon", typeof(Texture2D));
	}

	public static Texture2D getTutorialGuideOnemoreTexture() {
		return (Texture2D) Resources.Load("select/select-guideOnemore-icon", typeof(Texture2D));
	}

	public static Texture2D getTutorialGuideTalkTexture() {
		return (Texture2D) Resources.Load("select/select-guideTalk-icon", typeof(Texture2D));
	}
	
	/// <summary>
	/// The terms-of-service button comes as an Up and Down pair, each with a kr variant in
	/// Credit/kr.
	/// </summary>
	public static Texture2D getCreditTermsBtnUpTexture() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Credit/kr/credit-termsofserviceUpKR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Credit/credit-termsofserviceUp-btn", typeof(Texture2D));
		}
	}

	public static Texture2D getCreditTermsBtnDownTexture() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (Texture2D) Resources.Load("Credit/kr/credit-termsofserviceDownKR-btn", typeof(Texture2D));
		} else {
			return (Texture2D) Resources.Load("Credit/credit-termsofserviceDown-btn", typeof(Texture2D));
		}
	}

	
	// Other
	public static GUISkin getNoticeGUISkin() {
		// Both skins load from the root of a Resources folder, and a missing skin returns null.
		return (GUISkin) Resources.Load("NoticeSkin", typeof(GUISkin));
	}

	public static GUISkin getShopGUISkin() {
		return (GUISkin) Resources.Load("ShopSkin", typeof(GUISkin));
	}
   
	/// <summary>
	/// Stage background music is selected by a zero-based index covering 0 to 4.
	/// </summary>
	public static AudioClip getStageBGM(int stageIndex) {
		switch (stageIndex) {
		case 0:
	    	return (AudioClip) Resources.Load("Sound/BGM/BGM-ChopFight", typeof(AudioClip));
		case 1:
	   	 	return (AudioClip) Resources.Load("Sound/BGM/BGM-hawaii", typeof(AudioClip));
		case 2:
	    	return (AudioClip) Resources.Load("Sound/BGM/BGM-Dragon", typeof(AudioClip));
		case 3:
			// Stages 3 and 4 load the same clip.
			return (AudioClip) Resources.Load("Sound/BGM/CI-winterBGM", typeof(AudioClip));
		case 4:
			return (AudioClip) Resources.Load("Sound/BGM/CI-winterBGM", typeof(AudioClip));
		}
		
		// Any other index, such as -1 or 5, skips every case and returns null without loading
		// anything.
		return null;
	}

	/// <summary>
	/// The boss, main, basic and matchup tracks are fixed clips loaded without any argument.
	/// </summary>
	public static AudioClip getBossStageBGM() {
   	 	return (AudioClip) Resources.Load("Sound/BGM/BGM-SubMarine", typeof(AudioClip));
	}
	
	public static AudioClip getMainBGM() {
   	 	return (AudioClip) Resources.Load("Sound/BGM/BGM-Main", typeof(AudioClip));
	}

	public static AudioClip getBasicBGM() {
   	 	return (AudioClip) Resources.Load("Sound/BGM/BGM-Basic", typeof(AudioClip));
	}

	public static AudioClip getMatchupBGM() {
		return (AudioClip) Resources.Load("Sound/BGM/matchup", typeof(AudioClip));
	}

	/// <summary>
	/// Round announcements for the first, second and final rounds each have a kr voice variant.
	/// </summary>
	public static AudioClip get1stRoundSound() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (AudioClip) Resources.Load("Sound/Ingame/kr/ingame-1stKR-sound", typeof(AudioClip));
		} else {
			return (AudioClip) Resources.Load("Sound/Ingame/ingame-1st-sound", typeof(AudioClip));
		}
	}

	public static AudioClip get2ndRoundSound() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (AudioClip) Resources.Load("Sound/Ingame/kr/ingame-2ndKR-sound", typeof(AudioClip));
		} else {
			return (AudioClip) Resources.Load("Sound/Ingame/ingame-2nd-sound", typeof(AudioClip));
		}
	}

	public static AudioClip getFinalRoundSound() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (AudioClip) Resources.Load("Sound/Ingame/kr/ingame-finalKR-sound", typeof(AudioClip));
		} else {
			return (AudioClip) Resources.Load("Sound/Ingame/ingame-final-sound", typeof(AudioClip));
		}
	}

	/// <summary>
	/// Spoken event names for the six events, each with a kr voice variant; these pair with the
	/// intro name textures above.
	/// </summary>
	public static AudioClip get100mNameSound() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (AudioClip) Resources.Load("Sound/Ingame/kr/ingame-100mNameKR-sound", typeof(AudioClip));
		} else {
			return (AudioClip) Resources.Load("Sound/Ingame/ingame-100mName-sound", typeof(AudioClip));
		}
	}
	
	public static AudioClip getJumpRopeNameSound() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (AudioClip) Resources.Load("Sound/Ingame/kr/ingame-JumpRopeNameKR-sound", typeof(AudioClip));
		} else {
			return (AudioClip) Resources.Load("Sound/Ingame/ingame-JumpRopeName-sound", typeof(AudioClip));
		}
	}
	
	public static AudioClip getRhinoNameSound() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (AudioClip) Resources.Load("Sound/Ingame/kr/ingame-rhinoNameKR-sound", typeof(AudioClip));
		} else {
			return (AudioClip) Resources.Load("Sound/Ingame/ingame-rhinoName-sound", typeof(AudioClip));
		}
	}
	
	public static AudioClip getOctoNameSound() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (AudioClip) Resources.Load("Sound/Ingame/kr/ingame-octoNameKR-sound", typeof(AudioClip));
		} else {
			return (AudioClip) Resources.Load("Sound/Ingame/ingame-octoName-sound", typeof(AudioClip));
		}
	}
	
	public static AudioClip getBalanceNameSound() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (AudioClip) Resources.Load("Sound/Ingame/kr/ingame-balanceNameKR-sound", typeof(AudioClip));
		} else {
			return (AudioClip) Resources.Load("Sound/Ingame/ingame-balanceName-sound", typeof(AudioClip));
		}
	}
	
	public static AudioClip getSlappingNameSound() {
		if (cDeviceManager.Language == LanguageType.GUK) {
			return (AudioClip) Resources.Load("Sound/Ingame/kr/ingame-slappingNameKR-sound", typeof(AudioClip));
		} else {
			return (AudioClip) Resources.Load("Sound/Ingame/ingame-slappingName-sound", typeof(AudioClip));
		}
	}
	
	/// <summary>
	/// Each baby has its own clip, named after the baby (inHouseArcadeMonkey loads "donburi"). An
	/// enum value not listed falls through and returns null.
	/// </summary>
	public static AudioClip getBabyNameVoice(global::babyWho_e babyWho) {
		switch(babyWho) {
		case global::babyWho_e.inHouseArcadeBigDigger:
			return (AudioClip) Resources.Load("Sound/Voice/BabyName/doogie", typeof(AudioClip));
		case global::babyWho_e.inHouseArcadeClimber:
			return (AudioClip) Resources.Load("Sound/Voice/BabyName/momoka", typeof(AudioClip));
		case global::babyWho_e.inHouseArcadeFootFighter:
			return (AudioClip) Resources.Load("Sound/Voice/BabyName/cafleo", typeof(AudioClip));
		case global::babyWho_e.inHouseArcadeJumper:
			return (AudioClip) Resources.Load("Sound/Voice/BabyName/zambie", typeof(AudioClip));
		case global::babyWho_e.inHouseArcadeSkater:
			return (AudioClip) Resources.Load("Sound/Voice/BabyName/panpan", typeof(AudioClip));
		case global::babyWho_e.inHouseArcadeMonkey:
			return (AudioClip) Resources.Load("Sound/Voice/BabyName/donburi", typeof(AudioClip));
		}
		return null;
	}
	
	/// <summary>
	/// The enum is cast to its integer value and followed by a fixed digit: a value of 3 loads
	/// "dmg-b31" here and "dmg-b32" in getBabyDamageShock2. The path is built from the raw value,
	/// so an enum value with no matching clip returns null.
	/// </summary>
	public static AudioClip getBabyDamageShock1(global::babyWho_e babyWho) {
		return (AudioClip) Resources.Load("Sound/Voice/BabyDamageShock/dmg-b" + ((int) babyWho) + "1", typeof(AudioClip));
	}
	
	public static AudioClip getBabyDamageShock2(global::babyWho_e babyWho) {
		return (AudioClip) Resources.Load("Sound/Voice/BabyDamageShock/dmg-b" + ((int) babyWho) + "2", typeof(AudioClip));
	}
	
	/// <summary>
	/// Uses the same "dmg-b" name with the digit 3 but reads from the BabyFallDead folder: a value
	/// of 3 loads "BabyFallDead/dmg-b33".
	/// </summary>
	public static AudioClip getBabyFallDead(global::babyWho_e babyWho) {
		return (AudioClip) Resources.Load("Sound/Voice/BabyFallDead/dmg-b" + ((int) babyWho) + "3", typeof(AudioClip));
	}
	
	/// <summary>
	/// The hit sound is loaded from the Cheek folder and takes no argument.
	/// </summary>
	public static AudioClip getHitSound() {
		return (AudioClip) Resources.Load("Sound/Cheek/minigame_cheek_chop0", typeof(AudioClip));
	}
	
	/// <summary>
	/// The generic button sound is used for UI feedback and has no language variant.
	/// </summary>
	public static AudioClip getButtonSound() {
		return (AudioClip) Resources.Load("Sound/UI/ui_button_shot_base",typeof(AudioClip));
	}

	/// <summary>
	/// The crowd reactions and the "come on baby" voice come from the Background folder.
	/// </summary>
	public static AudioClip getPeopleLoseSound() {
		return (AudioClip) Resources.Load("Sound/Background/people-lose", typeof(AudioClip));
	}
	
	public static AudioClip getPeopleWinSound() {
		return (AudioClip) Resources.Load("Sound/Background/people-win", typeof(AudioClip));
	}
	
	public static AudioClip getVoiceComeonBaby() {
		return (AudioClip) Resources.Load("Sound/Background/COME_ON_BABY", typeof(AudioClip));
	}
	
	/// <summary>
	/// Punch and egg effect sounds share the Punch folder.
	/// </summary>
	public static AudioClip getPunchSound() {
		return (AudioClip) Resources.Load("Sound/Punch/punch", typeof(AudioClip));
	}
	
	public static AudioClip getEggBombSound() {
		return (AudioClip) Resources.Load("Sound/Punch/Egg-Bomb", typeof(AudioClip));
	}
	
	public static AudioClip getEggFungSound() {
		return (AudioClip) Resources.Load("Sound/Punch/Egg-Fung", typeof(AudioClip));
	}
	
	/// <summary>
	/// Praise voices come from the Voice folder; each getter loads one fixed clip.
	/// </summary>
	public static AudioClip getVoiceCool() {
		return (AudioClip) Resources.Load("Sound/Voice/cool", typeof(AudioClip));
	}
	
	public static AudioClip getVoiceGood() {
		return (AudioClip) Resources.Load("Sound/Voice/good", typeof(AudioClip));
	}
	
	public static AudioClip getVoiceGreat() {
		return (AudioClip) Resources.Load("Sound/Voice/greate", typeof(AudioClip));
	}
	
	/// <summary>
	/// The result sound is in Background, while the game-over and complete voices are in Voice.
	/// </summary>
	public static AudioClip getResultSound() {	
		return (AudioClip) Resources.Load("Sound/Background/result_sound", typeof(AudioClip));
	}
	
	public static AudioClip getVoiceGameOver() {	
		return (AudioClip) Resources.Load("Sound/Voice/gameover", typeof(AudioClip));
	}
		
	public static AudioClip getVoiceComplete() {
		return (AudioClip) Resources.Load("Sound/Voice/VOC-Complete", typeof(AudioClip));
	}
	
	/// <summary>
	/// The UI sounds from here to getBossTalkSound use file names that start with "@".
	/// </summary>
	public static AudioClip getBackButtonSound() {
		return (AudioClip) Resources.Load("Sound/UI/@Back",typeof(AudioClip));
	}
	
	public static AudioClip getBuySound() {
		return (AudioClip) Resources.Load("Sound/UI/@buy_yes", typeof(AudioClip));
	}
	
	public static AudioClip getNoButtonSound() {
		return (AudioClip) Resources.Load("Sound/UI/@no_cancel_exit", typeof(AudioClip));
	}
	
	public static AudioClip getStartButtonSound() {
		return (AudioClip) Resources.Load("Sound/UI/@start", typeof(AudioClip));
	}

	public static AudioClip getWindowInSound() {
		return (AudioClip) Resources.Load("Sound/UI/@window_in", typeof(AudioClip));
	}
	
	public static AudioClip getYesButtonSound() {
		return (AudioClip) Resources.Load("Sound/UI/@yes_ok", typeof(AudioClip));
	}
	
	public static AudioClip getBossTalkSound() {
		return (AudioClip) Resources.Load("Sound/UI/@boss_talk", typeof(AudioClip));
	}
	
	/// <summary>
	/// The win and lose voices also use "@"-prefixed names, in the Voice folder.
	/// </summary>
	public static AudioClip getVoiceYouLose() {
		return (AudioClip) Resources.Load("Sound/Voice/@youLose", typeof(AudioClip));
	}
	
	public static AudioClip getVoiceYouWin() {
		return (AudioClip)Resources.Load("Sound/Voice/@youWin", typeof(AudioClip));
	}
	
	/// <summary>
	/// This welcome voice has no "@" prefix and no language variant.
	/// </summary>
	public static AudioClip getVoiceWelcomeBaby() {
		return (AudioClip) Resources.Load("Sound/Voice/CI-welcomebaby", typeof(AudioClip));
	}
	
	/// <summary>
	/// The mission complete jingle is in the UI folder, separate from getVoiceComplete in Voice.
	/// </summary>
	public static AudioClip getMissionCompleteSound() {
		return (AudioClip) Resources.Load("Sound/UI/Mission_Complete", typeof(AudioClip));
	}
	
	/// <summary>
	/// The roulette roll and stop sounds are separate clips, so a caller can play the stop sound
	/// when the spin ends.
	/// </summary>
	public static AudioClip getRouletteRollSound() {
		return (AudioClip) Resources.Load("Sound/UI/Roul-Roll", typeof(AudioClip));
	}
	
	public static AudioClip getRouletteStopSound() {
		return (AudioClip) Resources.Load("Sound/UI/Roul-stop", typeof(AudioClip));
	}

	/// <summary>
	/// The last getter loads one fixed UI clip and takes no argument.
	/// </summary>
	public static AudioClip getHeadBigSound() {
		return (AudioClip) Resources.Load("Sound/UI/HeadBig", typeof(AudioClip));
	}
}
