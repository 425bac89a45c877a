/*
 * Builds and draws the shop's item grids. SetShopParts and SetShopTutorial fill m_ShopItems for a
 * tab and sort it with CompareParts: new items first, then hot ones, then the rest, each group by
 * sortIndex. They then create one cCobButton per item in a three-column grid, so the button at
 * index i belongs to the item at index i. The OnGUIShop* methods run on each GUI pass and draw
 * those buttons inside a scroll view, using 9 cells and 180 pixels per page. They read the shared
 * m_ShopScrollPosition and add masks, equip, lock, new/hot and 2x marks. The comparers come as
 * parallel overloads for parts, packages and special items.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class cStageButtons : MonoBehaviour {
    
    /// <summary>
    /// Switches the shop to a parts tab. It resets the list, page and scroll, gathers the tab's
    /// parts for the baby in m_TempBabyWho, sorts them and rebuilds one button per part. A
    /// shopType_e value that the switch does not handle leaves m_ShopItems and m_ShopButtons empty
    /// and keeps the previous title texture, outline colour and camera view.
    /// </summary>
    void SetShopParts( shopType_e type )
    {
        // Cleared before the switch refills it, so items from the previous tab never reach the
        // sort or the button loop.
        m_ShopItems.Clear();
        m_ShopType = type;

        DeactiveShop();
        ActiveShopParts();

        // Reset together so a new tab opens at its first row; the OnGUI methods treat a negative
        // scroll y as overscroll above the top.
        m_ShopCurPage = 0;
        m_ShopScrollPosition = Vector2.zero;
        
        switch( type )
        {
            case shopType_e.hair:
                // HAT parts come before HAIR parts, but the sort that follows reorders them by
                // status, so that order only survives as a tie-break when List.Sort happens to
                // keep it. List.Sort is not stable.
                m_ShopItems.AddRange( cShopItem.instance.GetShopItems( m_TempBabyWho, partsType_e.HAT ) ); 
                m_ShopItems.AddRange( cShopItem.instance.GetShopItems( m_TempBabyWho, partsType_e.HAIR ) );
                m_PartsNameGT.texture = m_HairPartsTex;
                m_ItemInfoUI.m_Outline.color = new Color( 0.392156863f, 0.666666667f, 1f );
                m_ShopCam.ShowHead();
                break;

            case shopType_e.shirts:
                m_ShopItems.AddRange( cShopItem.instance.GetShopItems( m_TempBabyWho, partsType_e.SHIRTS ) );  
                m_PartsNameGT.texture = m_ShirtsPartsTex;
                m_ItemInfoUI.m_Outline.color = new Color( 0.274509804f, 0.901960784f, 0f );
                m_ShopCam.ShowShirts();
                break;
                
            case shopType_e.pants:
                m_ShopItems.AddRange( cShopItem.instance.GetShopItems( m_TempBabyWho, partsType_e.PANTS ) );
                m_PartsNameGT.texture = m_PantsPartsTex;
                m_ItemInfoUI.m_Outline.color = new Color( 1f, 0.607843137f, 0f );
                m_ShopCam.ShowPants();
                break;

            case shopType_e.gloves:
                m_ShopItems.AddRange( cShopItem.instance.GetShopItems( m_TempBabyWho, partsType_e.GLOVES ) );   
                m_PartsNameGT.texture = m_GlovesPartsTex;
                m_ItemInfoUI.m_Outline.color = new Color( 0.588235294f, 0.392156863f, 1f );
                m_ShopCam.ShowGloves();
                break;
                
            case shopType_e.shoes:
                m_ShopItems.AddRange( cShopItem.instance.GetShopItems( m_TempBabyWho, partsType_e.SHOES ) );
                m_PartsNameGT.texture = m_ShoesPartsTex;
                m_ItemInfoUI.m_Outline.color = new Color( 0.313725490f, 0.823529412f, 0.862745098f );
                m_ShopCam.ShowShoes();
                break;
                
            // The accessories tab merges two part types, NECKLACE then GLASSES, into one grid
            // before sorting.
            case shopType_e.accessories:
                m_ShopItems.AddRange( cShopItem.instance.GetShopItems( m_TempBabyWho, partsType_e.NECKLACE ) );  
                m_ShopItems.AddRange( cShopItem.instance.GetShopItems( m_TempBabyWho, partsType_e.GLASSES ) );
                m_PartsNameGT.texture = m_AccessoriesPartsTex;
                m_ItemInfoUI.m_Outline.color = new Color( 1f, 0.431372549f, 0.431372549f );
                m_ShopCam.ShowAccessories();
                break;
        }
        // The resulting order decides each part's grid cell and therefore which button index maps
        // to which part.
        m_ShopItems.Sort( CompareParts );
        
        m_ShopButtons.Clear();
        for (int i = 0; i < m_ShopItems.Count; i++)
        {
            // Three columns per row: index i sits in column i % 3 and row i / 3. For example, i =
            // 7 lands in column 1, row 2, offset by (m_ItemBtnSize + m_ItemGapX) and
            // (m_ItemBtnSize + m_ItemGapY) from m_ItemPos. The rects are relative to m_ItemPos
            // because the OnGUI methods draw them inside a scroll view whose content rect starts
            // there.
            int gridX = i % 3;
            int gridY = i / 3;
            // The drawn size is fixed at 59 by 59 while the spacing uses m_ItemBtnSize, so
            // changing m_ItemBtnSize moves the cells without resizing the buttons.
            m_ShopButtons.Add( new cCobButton( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY, 59, 59 ), 
                                               m_ShopButtonUp, m_ShopButtonDown, cShopItem.instance.GetPartsShopImage( m_ShopItems[i].id ), false ) );
        }
        // Clears the item info panel because no part is selected after a rebuild.
        m_ItemInfoUI.SetNoInfo();
    }

    /// <summary>
    /// Builds the tutorial grid with the same reset, sort and button steps as SetShopParts, but
    /// from a filtered list.
    /// </summary>
    void SetShopTutorial()
    {
        m_ShopItems.Clear();
        m_ShopType = shopType_e.accessories;

        DeactiveShop();
        ActiveShopParts();

        m_ShopCurPage = 0;
        m_ShopScrollPosition = Vector2.zero;
        
        m_PartsNameGT.texture = m_AccessoriesPartsTex;
        m_ItemInfoUI.m_Outline.color = new Color( 1f, 0.431372549f, 0.431372549f );
        m_ShopCam.ShowAccessories();
        
        // The tutorial shows GLASSES and NECKLACE parts filtered to those with conPrice 1000. The
        // tab state is set to accessories so the rest of the shop treats it as that tab.
        List<cPartsInfo> tempItems = cShopItem.instance.GetShopItems( m_TempBabyWho, partsType_e.GLASSES );
        tempItems.AddRange( cShopItem.instance.GetShopItems( m_TempBabyWho, partsType_e.NECKLACE ) );
        // Only an exact conPrice of 1000 passes. If no part matches, m_ShopItems and m_ShopButtons
        // end up empty and the grid draws nothing.
        for( int i=0;i<tempItems.Count;i++ )
        {
            if( tempItems[i].conPrice == 1000 )
            {
                m_ShopItems.Add( tempItems[i] );
            }
        }
        
        // The same ordering as SetShopParts applies here, so the order in which GLASSES and
        // NECKLACE were gathered matters only where the comparer returns 0.
        m_ShopItems.Sort( CompareParts );
        
        m_ShopButtons.Clear();
        for (int i = 0; i < m_ShopItems.Count; i++)
        {
            int gridX = i % 3;
            int gridY = i / 3;
            m_ShopButtons.Add( new cCobButton( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY, 59, 59 ), 
                                               m_ShopButtonUp, m_ShopButtonDown, cShopItem.instance.GetPartsShopImage( m_ShopItems[i].id ), false ) );
        }
        m_ItemInfoUI.SetNoInfo();
    }

    /// <summary>
    /// Orders parts by price, ascending. When both cashPrice values are 0 the conPrice values
    /// decide; otherwise cashPrice decides, so a part with cashPrice 0 sorts before any part with a
    /// positive cashPrice whatever its conPrice. Example: a (cash 0, con 500) against b (cash 100,
    /// con 0) compares 0 &lt; 100, returns -1, and a goes first. Equal prices fall through to
    /// power, then speed.
    /// </summary>
    static int ComparePrices(cPartsInfo a, cPartsInfo b)
    {
        if(a.cashPrice == 0 && b.cashPrice == 0)
        {
            if(a.conPrice > b.conPrice)
            {
                return 1;
            }
            else if(a.conPrice < b.conPrice)
            {
                return -1;
            }
            return ComparePower(a, b);
        }
        
        if(a.cashPrice > b.cashPrice)
        {
            return 1;
        }
        else if(a.cashPrice < b.cashPrice)
        {
            return -1;
        }
        return ComparePower(a, b);
    }

    /// <summary>
    /// Ascending power; equal power passes to CompareSpeed.
    /// </summary>
    static int ComparePower(cPartsInfo a, cPartsInfo b)
    {
        if(a.power > b.power)
        {
            return 1;
        }
        else if(a.power < b.power)
        {
            return -1;
        }
        return CompareSpeed(a, b);
    }

    /// <summary>
    /// Final tie-break by ascending speed, returning 0 when the speeds are equal.
    /// </summary>
    static int CompareSpeed(cPartsInfo a, cPartsInfo b)
    {
        if(a.speed > b.speed)
        {
            return 1;
        }        
        else if(a.speed < b.speed)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Ascending sortIndex, used to order parts within each status group of CompareStatus.
    /// </summary>
    static int CompareSortIndex(cPartsInfo a, cPartsInfo b)
    {
        if(a.sortIndex > b.sortIndex)
        {
            return 1;
        }        
        else if(a.sortIndex < b.sortIndex)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Groups parts as new, hot, or neither, in that order, and sorts by sortIndex within a group.
    /// New is checked first, so a part listed in both NewItemList and HotItemList counts as new.
    /// Example: a hot-only and b new returns 1, placing b first. The lists are read from
    /// cShopItem.instance on every comparison, so changing them during a Sort would make the
    /// comparer inconsistent.
    /// </summary>
    static int CompareStatus(cPartsInfo a, cPartsInfo b)
    {
        bool aNewFlag = cShopItem.instance.NewItemList.Contains(a.id);
        bool bNewFlag = cShopItem.instance.NewItemList.Contains(b.id);
        
        if(aNewFlag)
        {
            if(bNewFlag)
            {
                return CompareSortIndex(a, b);
            }
            else 
            {
                return -1;
            }
        }
        else
        {
            if(bNewFlag)
            {
                return 1;
            }
        }
        
        // Reached only when neither part is new; the same three-way test is repeated for the hot
        // list.
        bool aHotFlag = cShopItem.instance.HotItemList.Contains(a.id);
        bool bHotFlag = cShopItem.instance.HotItemList.Contains(b.id);
        
        if(aHotFlag)
        {
            if(bHotFlag)
            {
                return CompareSortIndex(a, b);
            }
            else 
            {
                return -1;
            }
        }
        else
        {
            if(bHotFlag)
            {
                return 1;
            }
        }
        
        // Neither part is new or hot, so only sortIndex decides.
        return CompareSortIndex(a, b);
    }

    /// <summary>
    /// The comparer passed to List.Sort in SetShopParts and SetShopTutorial. It delegates entirely
    /// to CompareStatus, so price, power and speed do not affect the parts grid.
    /// </summary>
    static int CompareParts(cPartsInfo a, cPartsInfo b)
    {
        return CompareStatus(a, b);
    }
    
    /// <summary>
    /// Package overload with the same price rule as the cPartsInfo version: conPrice only when both
    /// cashPrice values are 0, otherwise cashPrice, then power and speed.
    /// </summary>
    static int ComparePrices(cShopItem.pkgInfo_s a, cShopItem.pkgInfo_s b)
    {
        if(a.cashPrice == 0 && b.cashPrice == 0)
        {
            if(a.conPrice > b.conPrice)
            {
                return 1;
            }
            else if(a.conPrice < b.conPrice)
            {
                return -1;
            }
            return ComparePower(a, b);
        }
        
        if(a.cashPrice > b.cashPrice)
        {
            return 1;
        }
        else if(a.cashPrice < b.cashPrice)
        {
            return -1;
        }
        return ComparePower(a, b);
    }

    static int ComparePower(cShopItem.pkgInfo_s a, cShopItem.pkgInfo_s b)
    {
        if(a.power > b.power)
        {
            return 1;
        }
        else if(a.power < b.power)
        {
            return -1;
        }
        return CompareSpeed(a, b);
    }

    static int CompareSpeed(cShopItem.pkgInfo_s a, cShopItem.pkgInfo_s b)
    {
        if(a.speed > b.speed)
        {
            return 1;
        }        
        else if(a.speed < b.speed)
        {
            return -1;
        }
        return 0;
    }

    static int CompareSortIndex(cShopItem.pkgInfo_s a, cShopItem.pkgInfo_s b)
    {
        if(a.sortIndex > b.sortIndex)
        {
            return 1;
        }        
        else if(a.sortIndex < b.sortIndex)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Same new, hot, rest grouping as the parts version, keyed by pkgInfo_s.id.
    /// </summary>
    static int CompareStatus(cShopItem.pkgInfo_s a, cShopItem.pkgInfo_s b)
    {
        bool aNewFlag = cShopItem.instance.NewItemList.Contains(a.id);
        bool bNewFlag = cShopItem.instance.NewItemList.Contains(b.id);
        
        if(aNewFlag)
        {
            if(bNewFlag)
            {
                return CompareSortIndex(a, b);
            }
            else 
            {
                return -1;
            }
        }
        else
        {
            if(bNewFlag)
            {
                return 1;
            }
        }
        
        bool aHotFlag = cShopItem.instance.HotItemList.Contains(a.id);
        bool bHotFlag = cShopItem.instance.HotItemList.Contains(b.id);
        
        if(aHotFlag)
        {
            if(bHotFlag)
            {
                return CompareSortIndex(a, b);
            }
            else 
            {
                return -1;
            }
        }
        else
        {
            if(bHotFlag)
            {
                return 1;
            }
        }
        
        return CompareSortIndex(a, b);
    }

    /// <summary>
    /// Package comparer; like CompareParts, it uses only the status grouping and sortIndex.
    /// </summary>
    static int ComparePackages(cShopItem.pkgInfo_s a, cShopItem.pkgInfo_s b)
    {
        return CompareStatus(a, b);
    }
    
    /// <summary>
    /// sortIndex comparison for itemInfo_s, which feeds CompareStatus for special items.
    /// </summary>
    static int CompareSortIndex(cShopItem.itemInfo_s a, cShopItem.itemInfo_s b)
    {
        if(a.sortIndex > b.sortIndex)
        {
            return 1;
        }        
        else if(a.sortIndex < b.sortIndex)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Same grouping again, but itemInfo_s carries its key in ID, and that is the value searched
    /// for in NewItemList and HotItemList.
    /// </summary>
    static int CompareStatus(cShopItem.itemInfo_s a, cShopItem.itemInfo_s b)
    {
        bool aNewFlag = cShopItem.instance.NewItemList.Contains(a.ID);
        bool bNewFlag = cShopItem.instance.NewItemList.Contains(b.ID);
        
        if(aNewFlag)
        {
            if(bNewFlag)
            {
                return CompareSortIndex(a, b);
            }
            else 
            {
                return -1;
            }
        }
        else
        {
            if(bNewFlag)
            {
                return 1;
            }
        }
        
        bool aHotFlag = cShopItem.instance.HotItemList.Contains(a.ID);
        bool bHotFlag = cShopItem.instance.HotItemList.Contains(b.ID);
        
        if(aHotFlag)
        {
            if(bHotFlag)
            {
                return CompareSortIndex(a, b);
            }
            else 
            {
                return -1;
            }
        }
        else
        {
            if(bHotFlag)
            {
                return 1;
            }
        }
        
        return CompareSortIndex(a, b);
    }
    
    /// <summary>
    /// Special-item comparer, delegating to CompareStatus like the other two.
    /// </summary>
    static int CompareSpecialItem(cShopItem.itemInfo_s a, cShopItem.itemInfo_s b)
    {
        return CompareStatus(a, b);
    }
    
    /// <summary>
    /// Opens the CHECK_PACKAGE yes/no window with the localized PACKAGE_CHECK_MESSAGE and records
    /// the requested tab in m_ReqShopType; no tab switch happens here.
    /// </summary>
    void CreatePackageCheckWindow(shopType_e type)
    {
        cWindowManager.instance.CreateYesOrNoWindow( "CHECK_PACKAGE", new Rect( 240, 160, 310, 150 ), cTextManager.instance.GetString( gameString_e.PACKAGE_CHECK_MESSAGE ) );
        m_ReqShopType = type;
    }
    
    /// <summary>
    /// Draws the six-baby selection grid. The page count is fixed at 1 and the loop always visits
    /// indices 0 to 5, so m_ShopButtons and cClientInfo.instance.Equip need at least six entries
    /// when this runs.
    /// </summary>
    void OnGUIShopBaby()
    {
        m_ShopMaxPage = 1;
        
        // scrollViewHeight shifts the top of the content rect, and innerViewHeight is subtracted
        // from its height.
        float scrollViewHeight = 0;
        float innerViewHeight = 0;
        
        // Overscroll handling stretches the content rect to enclose the current scroll offset. For
        // y = -20 the content starts 20 pixels above m_ItemPos.y and is 20 taller; for y = 30 it
        // keeps its top and grows 30 downward.
        if(0 > m_ShopScrollPosition.y)
        {
            scrollViewHeight = m_ShopScrollPosition.y;
            innerViewHeight = m_ShopScrollPosition.y;
        }
        if(0 < m_ShopScrollPosition.y)
        {
            innerViewHeight = -m_ShopScrollPosition.y;
        }
        
        // The alpha is applied only around BeginScrollView, which draws the scroll bars, and is
        // reset to opaque before the buttons are drawn.
        GUI.color = new Color( 1, 1, 1, m_ScrollBarAlpha );
        
        // The animated object's position is multiplied by the screen size. For example, x = 0.5 on
        // a 960-pixel-wide screen places the view 480 pixels right of m_ItemPos.x, so moving that
        // object slides the whole grid.
        float posX = m_ShopPartsAnimation.transform.position.x;
        float posY = m_ShopPartsAnimation.transform.position.y;

        GUI.BeginScrollView( new Rect( (float)Screen.width * posX + m_ItemPos.x, (float)Screen.height * posY + m_ItemPos.y, m_ItemPos.width, m_ItemPos.height ), m_ShopScrollPosition,
                             new Rect( m_ItemPos.x, m_ItemPos.y + scrollViewHeight, m_ItemPos.width - 17, m_ItemPos.height - innerViewHeight) );
        GUI.color = new Color( 1, 1, 1, 1 );
                                           
        int gridX=0, gridY=0;
        for( int i=0;i<6;i++ )
        {
            gridX = i % 3;
            gridY = i / 3;
            
            // A baby whose Equip list is empty is drawn masked.
            if( cClientInfo.instance.Equip[i].Count == 0 )
            {
                m_ShopButtons[i].SetMask( true, m_ItemMask );
            }
            else
            {
                m_ShopButtons[i].SetMask( false, m_ItemMask );
            }
            
            m_ShopButtons[i].Draw();
            // Marks the baby currently in use. Here the mark is a GUI.Label with no vertical
            // offset, while the other grids use GUI.DrawTexture shifted up by 3.
            if( cClientInfo.instance.BabyWho == i )
            {
                GUI.Label( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX + 35, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY, 30, 30 ), m_EquipMark );
            }

            // Baby ids are index + 1, so the baby at index 0 is looked up as 1. New wins over hot,
            // and m_HotNewBlink picks between the two textures of each badge, so the badge
            // alternates whenever that flag changes.
            if( cShopItem.instance.NewItemList.Contains( i+1 ) )
            {
                if( m_HotNewBlink )
                {
                    GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 1, 26, 22 ), m_NewItemTexture );        
                }
                else
                {
                    GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 1, 26, 22 ), m_NewItemTexture2 );                    
                }
            }
            else if( cShopItem.instance.HotItemList.Contains( i+1 ) )
            {
                if( m_HotNewBlink )
                {
                    GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 1, 26, 22 ), m_HotItemTexture );        
                }
                else
                {
                    GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 1, 26, 22 ), m_HotItemTexture2 );                    
                }
            }
        }
        
        GUI.EndScrollView();
    }
    
    /// <summary>
    /// Draws the parts grid built by SetShopParts or SetShopTutorial. m_ShopButtons[i] must belong
    /// to m_ShopItems[i], so both lists must come from the same rebuild.
    /// </summary>
    void OnGUIShopParts()
    {
        // Nine cells (three rows of three) per page: 9 items give (8/3)/3+1 = 1 page and 10 give
        // (9/3)/3+1 = 2. An empty list gives (-1/3)/3+1 = 1 because C# integer division truncates
        // toward zero.
        m_ShopMaxPage = ( m_ShopItems.Count - 1 ) / 3 / 3 + 1;
        
        float scrollViewHeight = 0;
        float innerViewHeight = 0;
        
        if(0 > m_ShopScrollPosition.y)
        {
            scrollViewHeight = m_ShopScrollPosition.y;
            innerViewHeight = m_ShopScrollPosition.y;
        }
        // Each page is 180 pixels of content, so the normal maximum scroll is 180*(pages-1). Past
        // it, innerViewHeight turns negative and the content grows by the excess: with 2 pages and
        // y = 200, innerViewHeight is -20 and the content height is 360 + 20 = 380.
        if( 180 * (m_ShopMaxPage-1) < m_ShopScrollPosition.y)
        {
            innerViewHeight = 180 * (m_ShopMaxPage-1) - m_ShopScrollPosition.y;
        }
        
        GUI.color = new Color( 1, 1, 1, m_ScrollBarAlpha );
        
        float posX = m_ShopPartsAnimation.transform.position.x;
        float posY = m_ShopPartsAnimation.transform.position.y;

        GUI.BeginScrollView( new Rect( (float)Screen.width * posX + m_ItemPos.x, (float)Screen.height * posY + m_ItemPos.y, m_ItemPos.width, m_ItemPos.height ), m_ShopScrollPosition,
                             new Rect( m_ItemPos.x, m_ItemPos.y + scrollViewHeight, m_ItemPos.width - 17, 180 * m_ShopMaxPage - innerViewHeight) );
        GUI.color = new Color( 1, 1, 1, 1 );
        
        // Holding costume_free clears both the unowned dim and the level lock mark for every part.
        bool hasAllInOneItem = cClientInfo.instance.HasItem( ItemType.costume_free );
        
        int gridX=0, gridY=0;
        for( int i=0;i<m_ShopItems.Count;i++ )
        {
            gridX = i % 3;
            gridY = i / 3;

            // Unowned parts are dimmed unless costume_free is held.
            if( !cClientInfo.instance.Parts.Contains( m_ShopItems[i].id ) && !hasAllInOneItem )
            {
                m_ShopButtons[i].SetMask( true, m_ItemMask );
            }
            else
            {
                m_ShopButtons[i].SetMask( false, m_ItemMask );
            }
            
            m_ShopButtons[i].Draw();
            // The equip mark takes precedence, so an equipped part never shows the lock mark.
            // Otherwise a part whose winLimit exceeds the player's Level gets m_NoHaveMark: at
            // Level 4, winLimit 5 shows the mark and winLimit 4 does not.
            if( cClientInfo.instance.Equip[m_TempBabyWho].Contains( m_ShopItems[i].id ) )
            {
                GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX + 35, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 3, 30, 30 ), m_EquipMark );
            }
            else if( cClientInfo.instance.Level < m_ShopItems[i].winLimit && !hasAllInOneItem )
            {
                GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX + 38, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY, 19, 24 ), m_NoHaveMark );
            }

            // New wins over hot when a part id is in both lists.
            if( cShopItem.instance.NewItemList.Contains( m_ShopItems[i].id ) )
            {
                if( m_HotNewBlink )
                {
                    GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 1, 26, 22 ), m_NewItemTexture );
                }
                else
                {
                    GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 1, 26, 22 ), m_NewItemTexture2 );
                }
            }
            else if( cShopItem.instance.HotItemList.Contains( m_ShopItems[i].id ) )
            {
                if( m_HotNewBlink )
                {
                    GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 1, 26, 22 ), m_HotItemTexture );
                }
                else
                {
                    GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 1, 26, 22 ), m_HotItemTexture2 );
                }
            }
        }
        
        GUI.EndScrollView();
    }
    
    /// <summary>
    /// Draws the package grid from m_PkgList with the same paging, overscroll and badge logic as
    /// the parts grid. m_ShopButtons must hold at least m_PkgList.Count buttons, in the same order.
    /// </summary>
    void OnGUIShopPackage()
    {
        m_ShopMaxPage = ( m_PkgList.Count - 1 ) / 3 / 3 + 1;
        
        float scrollViewHeight = 0;
        float innerViewHeight = 0;
        
        if(0 > m_ShopScrollPosition.y)
        {
            scrollViewHeight = m_ShopScrollPosition.y;
            innerViewHeight = m_ShopScrollPosition.y;
        }


        if(  180 * (m_ShopMaxPage-1) < m_ShopScrollPosition.y)
        {
            innerViewHeight = 180 * (m_ShopMaxPage-1) - m_ShopScrollPosition.y;
        }
        
        GUI.color = new Color( 1, 1, 1, m_ScrollBarAlpha );
        
        float posX = m_ShopPartsAnimation.transform.position.x;
        float posY = m_ShopPartsAnimation.transform.position.y;
        
        GUI.BeginScrollView( new Rect( (float)Screen.width * posX + m_ItemPos.x, (float)Screen.height * posY + m_ItemPos.y, m_ItemPos.width, m_ItemPos.height ), m_ShopScrollPosition,
                             new Rect( m_ItemPos.x, m_ItemPos.y + scrollViewHeight, m_ItemPos.width - 17, 180 * m_ShopMaxPage - innerViewHeight) );
        GUI.color = new Color( 1, 1, 1, 1 );
        
        int gridX=0, gridY=0;
        
        for( int i=0;i<m_PkgList.Count;i++ )
        {
            gridX = i%3;
            gridY = i/3;

            // Packages use cClientInfo.instance.Packages for ownership, with no costume_free
            // exception.
            if( !cClientInfo.instance.Packages.Contains( m_PkgList[i].id ) )
            {
                m_ShopButtons[i].SetMask( true, m_ItemMask );
            }
            else
            {
                m_ShopButtons[i].SetMask( false, m_ItemMask );
            }
            
            m_ShopButtons[i].Draw();
            // Each baby has a single equipped package id in PackageEquip, compared directly.
            // Otherwise levelLimit, compared against Level, decides the lock mark.
            if( m_PkgList[i].id == cClientInfo.instance.PackageEquip[m_TempBabyWho] )
            {
                GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX + 35, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 3, 30, 30 ), m_EquipMark );
            }
            else if( cClientInfo.instance.Level < m_PkgList[i].levelLimit )
            {
                GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX + 38, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY, 19, 24 ), m_NoHaveMark );
            }

            if( cShopItem.instance.NewItemList.Contains( m_PkgList[i].id ) )
            {
                if( m_HotNewBlink )
                {
                    GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 1, 26, 22 ), m_NewItemTexture );
                }
                else
                {
                    GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 1, 26, 22 ), m_NewItemTexture2 );
                }
            }
            else if( cShopItem.instance.HotItemList.Contains( m_PkgList[i].id ) )
            {
                if( m_HotNewBlink )
                {
                    GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 1, 26, 22 ), m_HotItemTexture );
                }
                else
                {
                    GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 1, 26, 22 ), m_HotItemTexture2 );
                }
            }
        }
        
        GUI.EndScrollView();
    }

    /// <summary>
    /// Draws the charge grid from m_ChargeItemList, with the same paging and overscroll as the
    /// other grids.
    /// </summary>
    void OnGUIShopMedal()
    {
        m_ShopMaxPage = ( m_ChargeItemList.Count - 1 ) / 3 / 3 + 1;
        
        float scrollViewHeight = 0;
        float innerViewHeight = 0;
        
        if(0 > m_ShopScrollPosition.y)
        {
            scrollViewHeight = m_ShopScrollPosition.y;
            innerViewHeight = m_ShopScrollPosition.y;
        }
        if( 180 * (m_ShopMaxPage-1) < m_ShopScrollPosition.y)
        {
            innerViewHeight = 180 * (m_ShopMaxPage-1) - m_ShopScrollPosition.y;
        }
        
        GUI.color = new Color( 1, 1, 1, m_ScrollBarAlpha );
        
        float posX = m_ShopPartsAnimation.transform.position.x;
        float posY = m_ShopPartsAnimation.transform.position.y;
        
        GUI.BeginScrollView( new Rect( (float)Screen.width * posX + m_ItemPos.x, (float)Screen.height * posY + m_ItemPos.y, m_ItemPos.width, m_ItemPos.height ), m_ShopScrollPosition,
                             new Rect( m_ItemPos.x, m_ItemPos.y + scrollViewHeight, m_ItemPos.width - 17, 180 * m_ShopMaxPage - innerViewHeight) );
        GUI.color = new Color( 1, 1, 1, 1 );
        
        int gridX=0, gridY=0;
        
        for( int i=0;i<m_ChargeItemList.Count;i++ )
        {
            gridX = i%3;
            gridY = i/3;

            // Charge buttons are drawn without an ownership mask or equip mark.
            m_ShopButtons[i].Draw();
            
            // Charge items are not looked up by an item id here. Their new/hot key is 12000 plus
            // the grid index, so the third item (i = 2) is looked up as 12002, and reordering
            // m_ChargeItemList changes which cell gets the badge.
            if( cShopItem.instance.NewItemList.Contains( 12000 + i) )
            {
                if( m_HotNewBlink )
                {
                    GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 1, 26, 22 ), m_NewItemTexture );
                }
                else
                {
                    GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 1, 26, 22 ), m_NewItemTexture2 );
                }
            }
            else if( cShopItem.instance.HotItemList.Contains( 12000 + i) )
            {
                if( m_HotNewBlink )
                {
                    GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 1, 26, 22 ), m_HotItemTexture );
                }
                else
                {
                    GUI.DrawTexture( new Rect( m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX - 1, m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 1, 26, 22 ), m_HotItemTexture2 );
                }
            }
        }
        
        // The 2x badge is drawn in a second pass after every button. It starts 30 pixels into a
        // cell and is 47 wide, so it reaches past the 59-pixel button. Drawing it last keeps it
        // above all buttons, since IMGUI paints in call order.
        for( int i=0;i<m_ChargeItemList.Count;i++ )
        {
            gridX = i%3;
            gridY = i/3;
            
            // Only charge_medal items get the badge, and only while a cash event is running. m_2xBlink
            // alternates between the two textures.
            if( cClientInfo.instance.isCashEventOn() )
            {
                if( m_ChargeItemList[i].ItemType == ItemType.charge_medal )
                {
                    if( m_2xBlink )
                    {
                        GUI.DrawTexture
                        ( new Rect
                          (m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX + 30, 
                           m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 5, 47, 37), m_2xItemTexture );
                    }
                    else
                    {
                        GUI.DrawTexture 
                        ( new Rect
                          (m_ItemPos.x + (m_ItemBtnSize + m_ItemGapX) * gridX + 30, 
                           m_ItemPos.y + (m_ItemBtnSize + m_ItemGapY) * gridY - 5, 47, 37), m_2xItemTexture2 );
                    }
                }
            }
        }
        
        GUI.EndScrollView();
    }
}
