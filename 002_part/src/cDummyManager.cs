/*
 * Stores one game's counters and its score breakdown as plain properties. resetEachGame zeroes
 * them, and getSportsMatchPoint sums the three point slots. The class also builds random dummy
 * opponents: getDummyBaby picks a character, isDummyHasPackage decides whether that character
 * wears a package, and the equip-list methods turn either a package id or random shop picks into
 * the part ids to equip. Empty slots are filled from the character's base parts through cShopItem.
 */
using UnityEngine;
using System.Collections.Generic;

// SportMatchResult 씬에서사용하는 값들의 컨테이너

public class cDummyManager : MonoBehaviour
{
    #region init static instance
    static cDummyManager s_Instance = null;
    /// <summary>
    /// Uses the existing component in the scene if there is one, and otherwise creates a GameObject
    /// named cDummyManager.
    /// </summary>
    public static cDummyManager instance
    {
        get
        {
            if (null == s_Instance)
            {
                s_Instance = FindObjectOfType(typeof(cDummyManager)) as cDummyManager;
            }

            if (null == s_Instance)
            {// 없을경우 씬에 생성
                GameObject container = new GameObject("cDummyManager");
                s_Instance = container.AddComponent(typeof(cDummyManager)) as cDummyManager;
            }

            return s_Instance;
        }
    }
    #endregion

    int m_AttackCnt;
    int m_AvoidCnt;
    int m_CounterAttackCnt;
    int m_AttackCntSum;
    int m_AvoidCntSum;
    int m_CurScore;
    int m_RestTime;
    int m_RestHealth;
    int m_AttackTotal;
    int m_AvoidTotal;
    int m_WinBonus;

    int m_AttackScore;
    int m_AvoidScore;
    int m_HealthScore;
    int m_TimeScore;
    int m_TotalScore;

    int m_GotCon;
    /// <summary>
    /// Holds three point slots. It is allocated in Start and stays null until Start has run.
    /// </summary>
    int[] m_GotPoint;

    public int AttackCnt
    {
        get { return m_AttackCnt; }
        set { m_AttackCnt = value; }
    }

    public int AvoidCnt
    {
        get { return m_AvoidCnt; }
        set { m_AvoidCnt = value; }
    }

    public int CounterAttackCnt
    {
        get { return m_CounterAttackCnt; }
        set { m_CounterAttackCnt = value; }
    }

    public int AttackCntSum
    {
        get { return m_AttackCntSum; }
        set { m_AttackCntSum = value; }
    }

    public int AvoidCntSum
    {
        get { return m_AvoidCntSum; }
        set { m_AvoidCntSum = value; }
    }

    public int CurScore
    {
        get { return m_CurScore; }
        set { m_CurScore = value; }
    }

    public int RestTime
    {
        get { return m_RestTime; }
        set { m_RestTime = value; }
    }

    public int RestHealth
    {
        get { return m_RestHealth; }
        set { m_RestHealth = value; }
    }

    public int AttackTotal
    {
        get { return m_AttackTotal; }
        set { m_AttackTotal = value; }
    }

    public int AvoidTotal
    {
        get { return m_AvoidTotal; }
        set { m_AvoidTotal = value; }
    }

    public int WinBonus
    {
        get { return m_WinBonus; }
        set { m_WinBonus = value; }
    }

    public int AttackScore
    {
        get { return m_AttackScore; }
        set { m_AttackScore = value; }
    }

    public int AvoidScore
    {
        get { return m_AvoidScore; }
        set { m_AvoidScore = value; }
    }

    public int HealthScore
    {
        get { return m_HealthScore; }
        set { m_HealthScore = value; }
    }

    public int TimeScore
    {
        get { return m_TimeScore; }
        set { m_TimeScore = value; }
    }

    public int TotalScore
    {
        get { return m_TotalScore; }
        set { m_TotalScore = value; }
    }

    public int GotCon
    {
        get { return m_GotCon; }
        set { m_GotCon = value; }
    }

    public int[] GotPoint
    {
        get { return m_GotPoint; }
        set { m_GotPoint = value; }
    }

	// Use this for initialization
	void Start () {
        CobDebug.Log("cDummyManager Start");
        // The size of 3 is relied on by resetEachGame, which zeroes indexes 0 to 2, and by the sum
        // in getSportsMatchPoint.
        m_GotPoint = new int[3];
	}

    /// <summary>
    /// Zeroes every counter and score field except m_CurScore. The point slots are cleared in place
    /// only if Start has already allocated them.
    /// </summary>
    public void resetEachGame()
    {
        m_AttackCnt = 0;
        m_AvoidCnt = 0;
        m_CounterAttackCnt = 0;
        m_RestTime = 0;
        m_RestHealth = 0;
        m_AttackCntSum = 0;
        m_AvoidCntSum = 0;
        m_AvoidTotal = 0;
        m_AttackTotal = 0;
        m_WinBonus = 0;
        m_AttackScore = 0;
        m_AvoidScore = 0;
        m_HealthScore = 0;
        m_TimeScore = 0;
        m_TotalScore = 0;
        m_GotCon = 0;
        if (m_GotPoint != null)
        {
            m_GotPoint[0] = 0;
            m_GotPoint[1] = 0;
            m_GotPoint[2] = 0;
        }
    }

    public babyWho_e getDummyBaby()
    {
        // The integer Random.Range excludes its upper bound, so the result runs from 0 to max
        // minus 1 and is never babyWho_e.max itself.
        return (babyWho_e)Random.Range(0, (int)babyWho_e.max);
    }

    public bool isDummyHasPackage()
    {
        // ran runs from 0 to 99, and only 71 to 99 pass, which is 29 of 100 values, about a 29%
        // chance.
        int ran = Random.Range(0, 100);
        return ran > 70 ? true : false;
    }

    public int getDummyPackageEquip(int babyWho)
    {
        List<cShopItem.pkgInfo_s> pkgList = cShopItem.instance.GetPackageItems(babyWho);
        // Needs a non-empty package list. With a Count of 0 the range yields 0, and pkgList[0]
        // throws.
        int ran = Random.Range(0, pkgList.Count);
        return pkgList[ran].id;
    }

    public List<int> getDummyPackageEquipList(int pkgId)
    {
        List<int> equipList = new List<int>();

        // In pkgInfo, -1 in a slot field means the package leaves that slot empty, and the code
        // then falls back to base parts.
        cShopItem.pkgInfo_s pkgInfo = cShopItem.instance.GetPackageInfo(pkgId);
        int babyWho = (int)pkgInfo.babyWho;
        int[] basePartIds = cShopItem.instance.getBasePartsID(babyWho);
        // head
        if (pkgInfo.head == -1)
        { // 패키지에 없는 경우 - 직접 찾기
            // When the package has no head item, every base part of type hair, eyes or face is
            // added, not just the first one found.
            for (int i = 0; i < basePartIds.Length; i++)
            {
                partsType_e pt = cShopItem.instance.GetPartsInfo(babyWho, basePartIds[i]).type;
                if (pt == partsType_e.HAIR || pt == partsType_e.EYES || pt == partsType_e.FACE)
                {
                    equipList.Add(basePartIds[i]);
                }
            }
        }
        else
        {
            equipList.Add(pkgInfo.head);
            // A HAIR item still needs the base eyes and mouth; any other head-slot type is assumed
            // to cover the face.
            if (cShopItem.instance.GetPartsInfo(babyWho, pkgInfo.head).type == partsType_e.HAIR)
            {
                for (int i = 0; i < basePartIds.Length; i++)
                {
                    partsType_e pt = cShopItem.instance.GetPartsInfo(babyWho, basePartIds[i]).type;
                    if (pt == partsType_e.EYES || pt == partsType_e.FACE)
                    {
                        equipList.Add(basePartIds[i]);
                    }
                }
            }
        }

        // shirts
        if (pkgInfo.shirts == -1)
        { // 패키지에 없는 경우 - 직접 찾기
            // Shirts, pants, gloves and shoes each take only the first matching base part, because
            // the loop stops at break.
            for (int i = 0; i < basePartIds.Length; i++)
            {
                partsType_e pt = cShopItem.instance.GetPartsInfo(babyWho, basePartIds[i]).type;
                if (pt == partsType_e.SHIRTS)
                {
                    equipList.Add(basePartIds[i]);
                    break;
                }
            }
        }
        else
        {
            equipList.Add(pkgInfo.shirts);
        }
        // pants
        if (pkgInfo.pants == -1)
        { // 패키지에 없는 경우 - 직접 찾기
            for (int i = 0; i < basePartIds.Length; i++)
            {
                partsType_e pt = cShopItem.instance.GetPartsInfo(babyWho, basePartIds[i]).type;
                if (pt == partsType_e.PANTS)
                {
                    equipList.Add(basePartIds[i]);
                    break;
                }
            }
        }
        else
        {
            equipList.Add(pkgInfo.pants);
        }
        // gloves
        if (pkgInfo.gloves == -1)
        { // 패키지에 없는 경우 - 직접 찾기
            for (int i = 0; i < basePartIds.Length; i++)
            {
                partsType_e pt = cShopItem.instance.GetPartsInfo(babyWho, basePartIds[i]).type;
                if (pt == partsType_e.GLOVES)
                {
                    equipList.Add(basePartIds[i]);
                    break;
                }
            }
        }
        else
        {
            equipList.Add(pkgInfo.gloves);
        }
        // shoes
        if (pkgInfo.shoes == -1)
        { // 패키지에 없는 경우 - 직접 찾기
            for (int i = 0; i < basePartIds.Length; i++)
            {
                partsType_e pt = cShopItem.instance.GetPartsInfo(babyWho, basePartIds[i]).type;
                if (pt == partsType_e.SHOES)
                {
                    equipList.Add(basePartIds[i]);
                    break;
                }
            }
        }
        else
        {
            equipList.Add(pkgInfo.shoes);
        }
        // glasses
        if (pkgInfo.glasses != -1)
        {
            equipList.Add(pkgInfo.glasses);
        }
        // necklace
        if (pkgInfo.necklace != -1)
        {
            equipList.Add(pkgInfo.necklace);
        }

        // The list order is the head group, shirts, pants, gloves, shoes, then glasses and
        // necklace if present.
        return equipList;
    }

    public List<int> getDummyPartsEquipList(int babyWho)
    {
        List<int> equipList = new List<int>();

        int[] basePartIds = cShopItem.instance.getBasePartsID(babyWho);
        List<cPartsInfo> list;

        // head(with eye, mouse)        
        list = cShopItem.instance.GetShopItems(babyWho, partsType_e.HAIR);        
        // HAIR and HAT items share one draw, because either one fills the head slot.
        list.AddRange(cShopItem.instance.GetShopItems(babyWho, partsType_e.HAT));    
        // Random.Range(-1, Count) yields -1 up to Count minus 1, and -1 selects the base parts.
        // For example, 4 shop items give 5 outcomes, so the default comes up 1 time in 5.
        int ran = Random.Range(-1, list.Count);
        if (ran == -1)
        { // default        
            // The default head adds every base hair, eyes and face part.
            for (int i = 0; i < basePartIds.Length; i++)
            {
                partsType_e pt = cShopItem.instance.GetPartsInfo(basePartIds[i]).type;
                if (pt == partsType_e.HAIR || pt == partsType_e.EYES || pt == partsType_e.FACE)
                {// 파츠일 경우
                    equipList.Add(basePartIds[i]);
                }
            }
        }
        else
        {
            // A HAT item replaces hair, eyes and mouth, so no base parts are added with it.
            if (cShopItem.instance.GetPartsInfo(list[ran].id).type == partsType_e.HAT)
            {
                equipList.Add(list[ran].id);
            }
            else if (cShopItem.instance.GetPartsInfo(list[ran].id).type == partsType_e.HAIR)
            {
                // eye, mouse 처리                
                for (int j = 0; j < basePartIds.Length; j++)
                {
                    partsType_e pt = cShopItem.instance.GetPartsInfo(basePartIds[j]).type;
                    if (pt == partsType_e.EYES || pt == partsType_e.FACE)
                    {// 파츠일 경우
                        equipList.Add(basePartIds[j]);
                    }
                }
                equipList.Add(list[ran].id);
            }
        }

        // shirts
        list = cShopItem.instance.GetShopItems(babyWho, partsType_e.SHIRTS);
        // Shirts and the later slots use the same one-extra-outcome draw. Their default adds every
        // matching base part, because this loop has no break.
        ran = Random.Range(-1, list.Count);
        if (ran == -1)
        { // default        
            for (int i = 0; i < basePartIds.Length; i++)
            {
                partsType_e pt = cShopItem.instance.GetPartsInfo(basePartIds[i]).type;
                if (pt == partsType_e.SHIRTS)
                {// 파츠일 경우
                    equipList.Add(basePartIds[i]);
                }
            }
        }
        else { equipList.Add(list[ran].id); }

        // pants
        list = cShopItem.instance.GetShopItems(babyWho, partsType_e.PANTS);
        ran = Random.Range(-1, list.Count);
        if (ran == -1)
        { // default        
            for (int i = 0; i < basePartIds.Length; i++)
            {
                partsType_e pt = cShopItem.instance.GetPartsInfo(basePartIds[i]).type;
                if (pt == partsType_e.PANTS)
                {// 파츠일 경우
                    equipList.Add(basePartIds[i]);
                }
            }
        }
        else { equipList.Add(list[ran].id); }
        // gloves
        list = cShopItem.instance.GetShopItems(babyWho, partsType_e.GLOVES);
        ran = Random.Range(-1, list.Count);
        if (ran == -1)
        { // default        
            for (int i = 0; i < basePartIds.Length; i++)
            {
                partsType_e pt = cShopItem.instance.GetPartsInfo(basePartIds[i]).type;
                if (pt == partsType_e.GLOVES)
                {// 파츠일 경우
                    equipList.Add(basePartIds[i]);
                }
            }
        }
        else { equipList.Add(list[ran].id); }
        // shoes
        list = cShopItem.instance.GetShopItems(babyWho, partsType_e.SHOES);
        ran = Random.Range(-1, list.Count);
        if (ran == -1)
        { // default        
            for (int i = 0; i < basePartIds.Length; i++)
            {
                partsType_e pt = cShopItem.instance.GetPartsInfo(basePartIds[i]).type;
                if (pt == partsType_e.SHOES)
                {// 파츠일 경우
                    equipList.Add(basePartIds[i]);
                }
            }
        }
        else { equipList.Add(list[ran].id); }
        // glasses
        list = cShopItem.instance.GetShopItems(babyWho, partsType_e.GLASSES);
        // Unlike the package version, glasses and necklace here can fall back to base parts. If
        // the base set has none of that type, the slot simply stays empty.
        ran = Random.Range(-1, list.Count);
        if (ran == -1)
        { // default        
            for (int i = 0; i < basePartIds.Length; i++)
            {
                partsType_e pt = cShopItem.instance.GetPartsInfo(basePartIds[i]).type;
                if (pt == partsType_e.GLASSES)
                {// 파츠일 경우
                    equipList.Add(basePartIds[i]);
                }
            }
        }
        else { equipList.Add(list[ran].id); }
        // necklace
        list = cShopItem.instance.GetShopItems(babyWho, partsType_e.NECKLACE);
        ran = Random.Range(-1, list.Count);
        if (ran == -1)
        { // default        
            for (int i = 0; i < basePartIds.Length; i++)
            {
                partsType_e pt = cShopItem.instance.GetPartsInfo(basePartIds[i]).type;
                if (pt == partsType_e.NECKLACE)
                {// 파츠일 경우
                    equipList.Add(basePartIds[i]);
                }
            }
        }
        else { equipList.Add(list[ran].id); }

        return equipList;
    }

    /// <summary>
    /// Sums the three point slots. Calling this before Start has allocated m_GotPoint throws a
    /// NullReferenceException.
    /// </summary>
    public int getSportsMatchPoint()
    {
        int r = 0;
        for (int i = 0; i < m_GotPoint.Length; i++)
        {
            r += m_GotPoint[i];
        }
        return r;
    }
}
