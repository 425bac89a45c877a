/*
 * Builds and tracks the game's popup windows from one manager that the instance property finds or
 * creates on first use. Each Create method follows the same sequence: make a GameObject named
 * after the caller's name and deactivate it; add a cUIWindow subclass; fill in frame textures from
 * cResourcesManager, fonts from cFontManager, localized text from cTextManager and the popup's own
 * data; then activate it. The newest window is held in m_CurWindow, the only state the methods
 * share. Callers poll it through WindowOn, Name, Result and CurWindow, and close it with
 * DestroyCurWindow, which calls SetOut and drops the reference.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only one window is tracked at a time. Each Create call overwrites m_CurWindow, and when it is
/// null the getters fall back to false, an empty string, -1 and null.
/// </summary>
public class cWindowManager : MonoBehaviour
{
	/// <summary>
	/// Values of Result: OK is the OK/yes button (1) and CANCEL the no button (2). Windows with more
	/// choices count on: ABORT 3, APPLY 4, ABORT2 5, IGNORE 6 (for example the training and sports
	/// select windows set 2 to 5 and 2 to 6).
	/// </summary>
	public enum iWindowReturn
	{
		/// <summary>
		/// Result returns m_Res as an int, so callers compare it with a cast such as
		/// (int)iWindowReturn.WINDOW_RETURN_OK. The -1 that Result gives when no window is held
		/// lies outside this range, so it cannot be mistaken for any button.
		/// </summary>
		WINDOW_RETURN_OK = 1,
		WINDOW_RETURN_CANCEL = 2,
		WINDOW_RETURN_ABORT = 3,
		WINDOW_RETURN_APPLY = 4,
		WINDOW_RETURN_ABORT2 = 5,
		WINDOW_RETURN_IGNORE = 6
	}

	/// <summary>
	/// Left empty because Unity builds components itself. The instance getter obtains a manager
	/// through AddComponent rather than by calling this constructor.
	/// </summary>
	public cWindowManager ()
	{
	}

	/// <summary>
	/// Cache for the instance getter. It starts null and is filled on first access, either with a
	/// manager already in the scene or with a newly made one.
	/// </summary>
	private static cWindowManager s_Instance = null;

	/// <summary>
	/// Lazy accessor that never returns null. It reuses the cached manager, otherwise searches the
	/// loaded objects, otherwise creates one. Because UnityEngine.Object overloads ==, a cached
	/// manager whose GameObject has been destroyed compares equal to null, so the next access
	/// searches or creates again instead of returning the dead component.
	/// </summary>
	public static cWindowManager instance
	{
		get
		{
			if ( null == s_Instance )
			{
				// FindObjectOfType returns an active cWindowManager already present in the loaded
				// scenes, so a manager placed in a scene is used before any new one is made.
				s_Instance = FindObjectOfType( typeof( cWindowManager ) ) as cWindowManager;
			}
			
			if ( null == s_Instance )
			{
				// Reached only when the search found nothing. The new GameObject is named
				// cWindowManager, and its component becomes the cached instance, so later accesses
				// skip both the search and the creation while that object lives.
				GameObject go = new GameObject( "cWindowManager" );
				s_Instance = go.AddComponent( typeof( cWindowManager ) ) as cWindowManager;
			}
			
			return s_Instance;
		}
	}

	/// <summary>
	/// Closes the tracked popup by calling SetOut on it and then forgetting it. With no window held
	/// it does nothing, so a second call in a row has no effect. Afterwards WindowOn is false, Name
	/// is empty and Result is -1 until the next Create call.
	/// </summary>
	public void	DestroyCurWindow()
	{
		if ( null != m_CurWindow )
		{
			// SetOut must run while the reference is still held. Clearing m_CurWindow first would
			// leave nothing to call it on.
			m_CurWindow.SetOut();
			// Clearing the field is what makes WindowOn false and Result -1 for any caller polling
			// later in the same frame.
			m_CurWindow = null;
		}
	}
	
	/// <summary>
	/// Opens a one-button popup showing str, with the exit-button textures on its single button.
	/// m_SetRectByString is set to true, as in CreateOKWindowWithOKTexture, CreateCancelWindow,
	/// CreateYesOrNoWindow and CreateStringWindow. The other creators that set the flag set it
	/// false, and what the flag changes is decided inside the window class.
	/// </summary>
	public void CreateOKWindow( string name, Rect rect, string str )
	{
		GameObject go 					= new GameObject( name );
		// The object is made inactive before the component is added. Unity then defers the
		// component's Awake and OnEnable until the object is activated at the end of the method,
		// after every field below has been filled. Adding the component to an active object would
		// run those callbacks while the textures, font and Rect were still unset. Every Create
		// method here uses this order.
		go.active						= false;
		// AddComponent returns the new cUIOKWindow, stored in the base-typed m_CurWindow; the
		// casts below reach the subclass fields. Assigning the field replaces any earlier window
		// reference without calling SetOut on it. To take the previous window down through SetOut,
		// DestroyCurWindow has to run before the next Create call.
		m_CurWindow 					= go.AddComponent<cUIOKWindow>();
		// This frame set recurs in every Create method except CreateWaitingWindow, which sets none
		// of it: orange left, bottom and vertex textures, a white-dot middle texture and Font14.
		// The two ranking user windows use Font14English in place of Font14.
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		// The caller's Rect is used as given here. CreateOKWindowWithOKTexture,
		// CreateCancelWindow, CreateYesOrNoWindow, CreateStringWindow, CreateOnKeyboardWindow and
		// CreateConnectingWindow do the same. The other creators keep at most the Rect's x and y,
		// or ignore it.
		m_CurWindow.Rect				= rect;
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_String				= str;
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowExitBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowExitBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 		= true;
		
		// Activation comes last, so the component's Awake and OnEnable see every field set. From
		// this point m_CurWindow already names this window, so WindowOn, Name and Result report on
		// it.
		go.active 						= true;
	}
	
	/// <summary>
	/// Same popup as CreateOKWindow, differing only in the button art: the OK-button textures
	/// replace the exit-button textures. The window class and the way its result is read stay the
	/// same.
	/// </summary>
	public void CreateOKWindowWithOKTexture( string name, Rect rect, string str )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIOKWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= rect;
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_String				= str;
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowOKBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowOKBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 		= true;
		
		go.active 						= true;
	}
	
	/// <summary>
	/// The same cUIOKWindow setup again, with the cancel-button textures on its single button. The
	/// class is unchanged, so this one button sets m_Res through the same code as CreateOKWindow's
	/// button.
	/// </summary>
	public void CreateCancelWindow( string name, Rect rect, string str )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIOKWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= rect;
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_String				= str;
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowCancelBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowCancelBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 		= true;
		
		go.active 						= true;
	}

	/// <summary>
	/// Two-button prompt for str, built on cUIYesOrNoWindow with up and down textures for both yes
	/// and no. The buy, friend, nickname, continue, match request, SMS, tutorial and cashpoint
	/// prompts below cast to this same base to set their yes/no textures.
	/// </summary>
	public void CreateYesOrNoWindow( string name, Rect rect, string str )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIYesOrNoWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= rect;
		
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_String				= str;
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesUpTexture		= cResourcesManager.getWindowYesBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesDownTexture		= cResourcesManager.getWindowYesBtnDown();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoUpTexture		= cResourcesManager.getWindowNoBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoDownTexture		= cResourcesManager.getWindowNoBtnDown();
		
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_SetRectByString 		= true;
		
		go.active 						= true;
	}

	/// <summary>
	/// Text-only popup. Unlike the OK and yes/no creators, it assigns no black texture and no
	/// button textures, only the frame, str and m_SetRectByString set to true.
	/// </summary>
	public void CreateStringWindow( string name, Rect rect, string str )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIStringWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= rect;
		
		( ( cUIStringWindow)( m_CurWindow ) ).m_String				= str;
		( ( cUIStringWindow)( m_CurWindow ) ).m_SetRectByString 		= true;
		
		go.active 						= true;
	}

	/// <summary>
	/// Builds the same cUIStringWindow as CreateStringWindow, with two differences:
	/// m_SetRectByString is false rather than true, and m_Depth is written.
	/// </summary>
	public void CreateOnKeyboardWindow( string name, Rect rect, string str )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIStringWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= rect;
		
		// The only Create method here that writes m_Depth. Every other window keeps the value its
		// class starts with.
		m_CurWindow.m_Depth = -7;
		( ( cUIStringWindow)( m_CurWindow ) ).m_String				= str;
		( ( cUIStringWindow)( m_CurWindow ) ).m_SetRectByString 		= false;
		
		go.active 						= true;
	}

	/// <summary>
	/// Yes/no purchase prompt that carries two prices, conPrice as an int and cashPrice as a float,
	/// along with Font14Bold as the price font and the inventory free texture. The cUIYesOrNoWindow
	/// casts for the button textures succeed only because cUIBuyWindow is a cUIYesOrNoWindow;
	/// otherwise a direct cast throws InvalidCastException. Neither m_String nor m_SetRectByString
	/// is set here.
	/// </summary>
	public void CreateBuyWindow( string name, Rect rect, int conPrice, float cashPrice )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIBuyWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		// Only the caller's position survives: width and height are fixed. For example, rect (100,
		// 50, 999, 999) becomes (100, 50, 200, 90). Most creators after this one do the same with
		// their own sizes, such as 200 by 160 for packages and 260 by 230 for missions.
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 200.0f, 90.0f );
		
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesUpTexture		= cResourcesManager.getWindowYesBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesDownTexture		= cResourcesManager.getWindowYesBtnDown();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoUpTexture		= cResourcesManager.getWindowNoBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoDownTexture		= cResourcesManager.getWindowNoBtnDown();

		( ( cUIBuyWindow)( m_CurWindow ) ).m_ConPrice				= conPrice;
		( ( cUIBuyWindow)( m_CurWindow ) ).m_CashPrice				= cashPrice;
		( ( cUIBuyWindow)( m_CurWindow ) ).m_PriceFont				= cFontManager.instance.Font14Bold;
		( ( cUIBuyWindow)( m_CurWindow ) ).m_FreeTexture			= cResourcesManager.getInventoryFreeTexture();
		
		go.active 						= true;
	}
	
	/// <summary>
	/// Package version of the buy prompt. It uses the same yes/no textures and price fields as
	/// CreateBuyWindow, but it is taller at 200 by 160. Instead of a free texture, it receives a
	/// list of category button textures built from the six flags.
	/// </summary>
	public void CreateBuyPackageWindow( string name, Rect rect, int conPrice, float cashPrice, 
										bool head, bool shirts, bool pants, bool gloves, bool shoes, bool acces )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIBuyPackageWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 200.0f, 160.0f );
		
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesUpTexture		= cResourcesManager.getWindowYesBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesDownTexture		= cResourcesManager.getWindowYesBtnDown();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoUpTexture		= cResourcesManager.getWindowNoBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoDownTexture		= cResourcesManager.getWindowNoBtnDown();

		( ( cUIBuyPackageWindow)( m_CurWindow ) ).m_ConPrice				= conPrice;
		( ( cUIBuyPackageWindow)( m_CurWindow ) ).m_CashPrice				= cashPrice;
		( ( cUIBuyPackageWindow)( m_CurWindow ) ).m_PriceFont				= cFontManager.instance.Font14Bold;

		// A new list is built on each call, so no list is shared between windows. It stays empty
		// when all six flags are true.
		List<Texture2D> texList = new List<Texture2D>();
		
		// Each flag adds its category texture only when it is false, in the fixed order head,
		// shirts, pants, gloves, shoes, accessory. For example, head true, shirts false, pants
		// true, gloves false, shoes true and acces true yield [shirts, gloves]. All six false
		// yield six entries in that order.
		if ( ! head )
		{
			texList.Add( cResourcesManager.getInventoryHeadCategoryBtn() );
		}
		if ( ! shirts )
		{
			texList.Add( cResourcesManager.getInventoryShirtsCategoryBtn() );
		}
		if ( ! pants )
		{
			texList.Add( cResourcesManager.getInventoryPantsCategoryBtn() );
		}
		if ( ! gloves )
		{
			texList.Add( cResourcesManager.getInventoryGlovesCategoryBtn() );
		}
		if ( ! shoes )
		{
			texList.Add( cResourcesManager.getInventoryShoesCategoryBtn() );
		}
		if ( ! acces )
		{
			texList.Add( cResourcesManager.getInventoryAccessoryCategoryBtn() );
		}
		
		( ( cUIBuyPackageWindow)( m_CurWindow ) ).m_TexList			= texList;
		
		go.active 						= true;
	}

	/// <summary>
	/// One-button gift popup on cUIGiftWindow, which the cUIOKWindow casts require to be an OK
	/// window. It receives both prices, the caller's babyWho and description, the OK-button
	/// textures, and a subject looked up from cTextManager with eSTR_GIFT at the moment of the
	/// call. Its size is fixed at 200 by 90.
	/// </summary>
	public void CreateGiftWindow( string name, Rect rect, int conPrice, int cashpointPrice, int babyWho, string description )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIGiftWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 200.0f, 90.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowOKBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowOKBtnDown();

		( ( cUIGiftWindow)( m_CurWindow ) ).m_ConPrice				= conPrice;
		( ( cUIGiftWindow)( m_CurWindow ) ).m_CashpointPrice		= cashpointPrice;
		( ( cUIGiftWindow)( m_CurWindow ) ).m_BabyWho				= babyWho;
		( ( cUIGiftWindow)( m_CurWindow ) ).m_PriceFont				= cFontManager.instance.Font14Bold;
		( ( cUIGiftWindow)( m_CurWindow ) ).m_GiftSubject			= cTextManager.instance.GetString( gameString_e.eSTR_GIFT );
		( ( cUIGiftWindow)( m_CurWindow ) ).m_GiftDescription		= description;
		
		go.active 						= true;
	}

	/// <summary>
	/// Reuses cUIGiftWindow with a fixed description, eSTR_FREE_MSG1, in place of a caller's one.
	/// Compared with CreateGiftWindow, it sets m_BabyWho to -1 instead of a caller value. It never
	/// assigns m_CashpointPrice, so that field keeps whatever value the class starts with.
	/// </summary>
	public void CreatePaidBonusWindow( string name, Rect rect, int conPrice )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIGiftWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 200.0f, 90.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowOKBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowOKBtnDown();

		( ( cUIGiftWindow)( m_CurWindow ) ).m_ConPrice				= conPrice;
		( ( cUIGiftWindow)( m_CurWindow ) ).m_BabyWho				= -1;
		( ( cUIGiftWindow)( m_CurWindow ) ).m_PriceFont				= cFontManager.instance.Font14Bold;
		( ( cUIGiftWindow)( m_CurWindow ) ).m_GiftSubject			= cTextManager.instance.GetString( gameString_e.eSTR_GIFT );
		( ( cUIGiftWindow)( m_CurWindow ) ).m_GiftDescription		= cTextManager.instance.GetString( gameString_e.eSTR_FREE_MSG1 );
		
		go.active 						= true;
	}

	/// <summary>
	/// One-button mission reward popup, 260 by 230, with the exit button. It passes missionId
	/// through as given and adds Font14Bold as the reward font, Font12 as the description font, an
	/// orange line texture and two completed textures. Nothing about the mission is looked up here.
	/// </summary>
	public void CreateMissionRewardInfo( string name, Rect rect, int missionId )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIMissionRewardWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 260.0f, 230.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowExitBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowExitBtnDown();

		( ( cUIMissionRewardWindow)( m_CurWindow ) ).m_MissionId			= missionId;
		( ( cUIMissionRewardWindow)( m_CurWindow ) ).m_RewardFont			= cFontManager.instance.Font14Bold;
		( ( cUIMissionRewardWindow)( m_CurWindow ) ).m_DescriptionFont		= cFontManager.instance.Font12;
		( ( cUIMissionRewardWindow)( m_CurWindow ) ).m_LineTexture			= cResourcesManager.getWindowOrangeLineSource();
		( ( cUIMissionRewardWindow)( m_CurWindow ) ).m_CompletedTexture1		= cResourcesManager.getMissionCompletedTexture1();
		( ( cUIMissionRewardWindow)( m_CurWindow ) ).m_CompletedTexture2		= cResourcesManager.getMissionCompletedTexture2();

		go.active 						= true;
	}

	/// <summary>
	/// Same size, exit button and missionId handling as CreateMissionRewardInfo, but on
	/// cUIMissionCompleteWindow and without the two completed textures. The fonts and line texture
	/// match.
	/// </summary>
	public void CreateMissionCompleteWindow( string name, Rect rect, int missionId )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIMissionCompleteWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 260.0f, 230.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowExitBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowExitBtnDown();

		( ( cUIMissionCompleteWindow)( m_CurWindow ) ).m_MissionId			= missionId;
		( ( cUIMissionCompleteWindow)( m_CurWindow ) ).m_DescriptionFont	= cFontManager.instance.Font12;
		( ( cUIMissionCompleteWindow)( m_CurWindow ) ).m_RewardFont			= cFontManager.instance.Font14Bold;
		( ( cUIMissionCompleteWindow)( m_CurWindow ) ).m_LineTexture		= cResourcesManager.getWindowOrangeLineSource();

		go.active 						= true;
	}

	/// <summary>
	/// Yes/no popup for a friend entry, 260 by 160. The friendInfo_s value is stored as m_Info
	/// without any check. Besides the yes/no textures, it gets gray vertex and bottom textures,
	/// Font14BoldEnglish as the friend font and the delete-rival button texture.
	/// </summary>
	public void CreateFriendOnWindow( string name, Rect rect, cNetworkClient.friendInfo_s friendInfo )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIFriendOnWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 260.0f, 160.0f );
		
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesUpTexture		= cResourcesManager.getWindowYesBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesDownTexture		= cResourcesManager.getWindowYesBtnDown();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoUpTexture		= cResourcesManager.getWindowNoBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoDownTexture		= cResourcesManager.getWindowNoBtnDown();

		( ( cUIFriendOnWindow)( m_CurWindow ) ).m_GrayVertex		= cResourcesManager.getWindowGrayVertex();
		( ( cUIFriendOnWindow)( m_CurWindow ) ).m_GrayBottom		= cResourcesManager.getWindowGrayBottom();
		( ( cUIFriendOnWindow)( m_CurWindow ) ).m_FriendFont		= cFontManager.instance.Font14BoldEnglish;
		( ( cUIFriendOnWindow)( m_CurWindow ) ).m_Info				= friendInfo;
		( ( cUIFriendOnWindow)( m_CurWindow ) ).m_DeleteRivalTex	= cResourcesManager.getMatchupDeleteRivalBtn();
		
		go.active 						= true;
	}

	/// <summary>
	/// Counterpart of CreateFriendOnWindow on a one-button cUIOKWindow base with the exit button,
	/// and shorter at 260 by 120. It receives the same gray textures, font, friend info and
	/// delete-rival texture, so the two windows differ in base class, size and buttons.
	/// </summary>
	public void CreateFriendOffWindow( string name, Rect rect, cNetworkClient.friendInfo_s friendInfo )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIFriendOffWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 260.0f, 120.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowExitBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowExitBtnDown();

		( ( cUIFriendOffWindow)( m_CurWindow ) ).m_GrayVertex	= cResourcesManager.getWindowGrayVertex();
		( ( cUIFriendOffWindow)( m_CurWindow ) ).m_GrayBottom	= cResourcesManager.getWindowGrayBottom();
		( ( cUIFriendOffWindow)( m_CurWindow ) ).m_FriendFont	= cFontManager.instance.Font14BoldEnglish;
		( ( cUIFriendOffWindow)( m_CurWindow ) ).m_Info			= friendInfo;
		( ( cUIFriendOffWindow)( m_CurWindow ) ).m_DeleteRivalTex	= cResourcesManager.getMatchupDeleteRivalBtn();

		go.active 						= true;
	}

	/// <summary>
	/// Exit-button popup, 150 by 110, that carries two extra button pairs, save data and load data,
	/// each with up and down textures. How those buttons set m_Res is decided in cUISyncWindow.
	/// </summary>
	public void CreateSyncWindow( string name, Rect rect )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUISyncWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 150.0f, 110.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowExitBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowExitBtnDown();

		( ( cUISyncWindow)( m_CurWindow ) ).m_SaveDataUpTexture	= cResourcesManager.getSaveDataUpBtn();
		( ( cUISyncWindow)( m_CurWindow ) ).m_SaveDataDownTexture	= cResourcesManager.getSaveDataDownBtn();
		( ( cUISyncWindow)( m_CurWindow ) ).m_LoadDataUpTexture	= cResourcesManager.getLoadDataUpBtn();
		( ( cUISyncWindow)( m_CurWindow ) ).m_LoadDataDownTexture	= cResourcesManager.getLoadDataDownBtn();
		
		go.active 						= true;
	}

	/// <summary>
	/// Connecting popup with a cancel button and fixed text: the localized eSTR_CONNECT_TO_SERVER
	/// string with two dots and two tab characters appended. m_SetRectByString is false, and the
	/// caller supplies only the position, since the size is fixed at 200 by 70. Indices 0, 1 and 2
	/// of getConnectingTexture go into three separate fields.
	/// </summary>
	public void CreateConnectingServerWindow( string name, Rect rect )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIConnectingWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 200.0f, 70.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowCancelBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowCancelBtnDown();
		( ( cUIOKWindow)( m_CurWindow ) ).m_String				= cTextManager.instance.GetString( gameString_e.eSTR_CONNECT_TO_SERVER ) + "..\t\t";
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 		= false;
		
		( ( cUIConnectingWindow)( m_CurWindow ) ).m_WaitingTexture0 	= cResourcesManager.getConnectingTexture( 0 );
		( ( cUIConnectingWindow)( m_CurWindow ) ).m_WaitingTexture1 	= cResourcesManager.getConnectingTexture( 1 );
		( ( cUIConnectingWindow)( m_CurWindow ) ).m_WaitingTexture2 	= cResourcesManager.getConnectingTexture( 2 );

		go.active 						= true;
	}

	/// <summary>
	/// Same cUIConnectingWindow as CreateConnectingServerWindow, but with the caller's text and the
	/// caller's full Rect, so both position and size come from the argument. The cancel button and
	/// the three connecting textures are the same.
	/// </summary>
	public void CreateConnectingWindow( string name, Rect rect, string str )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIConnectingWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= rect;
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowCancelBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowCancelBtnDown();
		( ( cUIOKWindow)( m_CurWindow ) ).m_String				= str;
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 		= false;
		
		( ( cUIConnectingWindow)( m_CurWindow ) ).m_WaitingTexture0 	= cResourcesManager.getConnectingTexture( 0 );
		( ( cUIConnectingWindow)( m_CurWindow ) ).m_WaitingTexture1 	= cResourcesManager.getConnectingTexture( 1 );
		( ( cUIConnectingWindow)( m_CurWindow ) ).m_WaitingTexture2 	= cResourcesManager.getConnectingTexture( 2 );

		go.active 						= true;
	}
	
	/// <summary>
	/// Yes/no continue prompt, 220 by 120, holding the stage number and Font14Bold as the stage
	/// font. The localized eSTR_CONTINUE_TEXT is prefixed with two newline characters, so m_String
	/// starts with two empty lines.
	/// </summary>
	public void CreateArcadeContinueWindow( string name, Rect rect, int stage )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIArcadeContinueWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 220.0f, 120.0f );

		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesUpTexture		= cResourcesManager.getWindowYesBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesDownTexture		= cResourcesManager.getWindowYesBtnDown();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoUpTexture		= cResourcesManager.getWindowNoBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoDownTexture		= cResourcesManager.getWindowNoBtnDown();

		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_SetRectByString 		= false;
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_String					= "\n\n" + cTextManager.instance.GetString( gameString_e.eSTR_CONTINUE_TEXT );

		( ( cUIArcadeContinueWindow)( m_CurWindow ) ).m_StageFont		= cFontManager.instance.Font14Bold;
		( ( cUIArcadeContinueWindow)( m_CurWindow ) ).m_Stage			= stage;

		go.active 						= true;
	}

	/// <summary>
	/// Exit-button window, 160 by 110, offering two choices through the global and local slots of
	/// cUIMatchupSelectWindow, each slot filled with a button texture and a text texture.
	/// CreateFacebookSelectWindow and CreateRankingModeWindow reuse the same class with other art
	/// in those slots, so the slot names do not fix what the two choices are.
	/// </summary>
	public void CreateMatchupModeWindow( string name, Rect rect )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIMatchupSelectWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 160.0f, 110.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowExitBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowExitBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 	= false;
		
		( ( cUIMatchupSelectWindow)( m_CurWindow ) ).m_GlobalTexture 		= cResourcesManager.getGlobalBtn();
		( ( cUIMatchupSelectWindow)( m_CurWindow ) ).m_LocalTexture 		= cResourcesManager.getLocalBtn();
		( ( cUIMatchupSelectWindow)( m_CurWindow ) ).m_GlobalTextTexture 	= cResourcesManager.getGlobalText();
		( ( cUIMatchupSelectWindow)( m_CurWindow ) ).m_LocalTextTexture 	= cResourcesManager.getLocalText();

		go.active 						= true;
	}

	/// <summary>
	/// Exit-button popup, 230 by 100, that stores str and nickname as separate fields, with
	/// Font14Bold as the nickname font and a back texture. m_SetRectByString is false, so the fixed
	/// size stands.
	/// </summary>
	public void CreateNicknameFailedWindow( string name, Rect rect, string str, string nickname )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUINicknameFailedWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 230.0f, 100.0f );

		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowExitBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowExitBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 	= false;

		( ( cUINicknameFailedWindow)( m_CurWindow ) ).m_NicknameFont			= cFontManager.instance.Font14Bold;
		( ( cUINicknameFailedWindow)( m_CurWindow ) ).m_BackTexture				= cResourcesManager.getBackTexture();
		( ( cUINicknameFailedWindow)( m_CurWindow ) ).m_String					= str;
		( ( cUINicknameFailedWindow)( m_CurWindow ) ).m_Nickname				= nickname;
		
		go.active 						= true;
	}

	/// <summary>
	/// Yes/no form of CreateNicknameFailedWindow on cUINicknameConfirmWindow. It has the same 230
	/// by 100 size, nickname font, back texture, str and nickname, with yes and no buttons in place
	/// of the exit button.
	/// </summary>
	public void CreateNicknameConfirmWindow( string name, Rect rect, string str, string nickname )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUINicknameConfirmWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 230.0f, 100.0f );

		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesUpTexture		= cResourcesManager.getWindowYesBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesDownTexture		= cResourcesManager.getWindowYesBtnDown();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoUpTexture		= cResourcesManager.getWindowNoBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoDownTexture		= cResourcesManager.getWindowNoBtnDown();
		
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_SetRectByString 	= false;

		( ( cUINicknameConfirmWindow)( m_CurWindow ) ).m_NicknameFont		= cFontManager.instance.Font14Bold;
		( ( cUINicknameConfirmWindow)( m_CurWindow ) ).m_BackTexture		= cResourcesManager.getBackTexture();
		( ( cUINicknameConfirmWindow)( m_CurWindow ) ).m_String				= str;
		( ( cUINicknameConfirmWindow)( m_CurWindow ) ).m_Nickname			= nickname;
		
		go.active 						= true;
	}

	/// <summary>
	/// Bare waiting overlay and the only creator that skips the frame setup. It sets just the black
	/// texture and the three connecting frames, leaving the frame textures, font, Rect and m_String
	/// at the class's starting values.
	/// </summary>
	public void CreateWaitingWindow( string name )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIWaitingWindow>();
		
		( ( cUIWaitingWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		
		( ( cUIWaitingWindow)( m_CurWindow ) ).m_WaitingTexture0 	= cResourcesManager.getConnectingTexture( 0 );
		( ( cUIWaitingWindow)( m_CurWindow ) ).m_WaitingTexture1 	= cResourcesManager.getConnectingTexture( 1 );
		( ( cUIWaitingWindow)( m_CurWindow ) ).m_WaitingTexture2 	= cResourcesManager.getConnectingTexture( 2 );
		
		go.active 						= true;
	}

	/// <summary>
	/// Yes/no prompt, 230 by 130, that stores str and nickname separately with Font14Bold as the
	/// nickname font. It resembles the nickname confirm window but has no back texture and is 30
	/// units taller.
	/// </summary>
	public void CreateMatchupRequestWindow( string name, Rect rect, string str, string nickname )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIMatchRequestWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 230.0f, 130.0f );

		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesUpTexture		= cResourcesManager.getWindowYesBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesDownTexture		= cResourcesManager.getWindowYesBtnDown();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoUpTexture		= cResourcesManager.getWindowNoBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoDownTexture		= cResourcesManager.getWindowNoBtnDown();
		
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_SetRectByString 	= false;

		( ( cUIMatchRequestWindow)( m_CurWindow ) ).m_NicknameFont	= cFontManager.instance.Font14Bold;
		( ( cUIMatchRequestWindow)( m_CurWindow ) ).m_String		= str;
		( ( cUIMatchRequestWindow)( m_CurWindow ) ).m_Nickname		= nickname;
		
		go.active 						= true;
	}

	/// <summary>
	/// Notice popup at the fixed rect (240, 160, 300, 190); it takes no rect argument. m_String is
	/// set to string.Empty, while the subject and content come from cTextManager, with one newline
	/// added on each side of the subject. A notice GUISkin from cResourcesManager is passed along
	/// as m_GuiSkin.
	/// </summary>
	public void CreateNoticeWindow( string name )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUINoticeWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( 240.0f, 160.0f, 300.0f, 190.0f );

		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_String				= string.Empty;
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowOKBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowOKBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 	= false;

		( ( cUINoticeWindow)( m_CurWindow ) ).m_SubjectFont			= cFontManager.instance.Font14Bold;
		( ( cUINoticeWindow)( m_CurWindow ) ).m_SubjectString		= "\n" + cTextManager.instance.GetString( gameString_e.eSTR_NOTICE ) + "\n";
		( ( cUINoticeWindow)( m_CurWindow ) ).m_ContentString		= cTextManager.instance.GetString( gameString_e.eSTR_NOTICE_TEXT );
		( ( cUINoticeWindow)( m_CurWindow ) ).m_GuiSkin				= cResourcesManager.getNoticeGUISkin();

		go.active 						= true;
	}

	/// <summary>
	/// Popup at (240, 160, 220, 90). Its single button uses the disconnect textures, its text is
	/// eSTR_ASK_TO_DISCONNECT, and it also gets the three connecting frames, so
	/// cUIGameWaitingWindow combines the waiting frames with an OK-style button.
	/// </summary>
	public void CreateGameWaitingWindow( string name )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIGameWaitingWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( 240.0f, 160.0f, 220.0f, 90.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_String				= cTextManager.instance.GetString( gameString_e.eSTR_ASK_TO_DISCONNECT );
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowDisconnectBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowDisconnectBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 	= false;
		
		( ( cUIGameWaitingWindow)( m_CurWindow ) ).m_WaitingTexture0 	= cResourcesManager.getConnectingTexture( 0 );
		( ( cUIGameWaitingWindow)( m_CurWindow ) ).m_WaitingTexture1 	= cResourcesManager.getConnectingTexture( 1 );
		( ( cUIGameWaitingWindow)( m_CurWindow ) ).m_WaitingTexture2 	= cResourcesManager.getConnectingTexture( 2 );

		go.active 						= true;
	}

	/// <summary>
	/// Same class, button and frames as CreateGameWaitingWindow, but 20 units taller at 220 by 110
	/// and showing eSTR_ASK_TO_SUSPEND instead.
	/// </summary>
	public void CreateGameSuspendWaitingWindow( string name )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIGameWaitingWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( 240.0f, 160.0f, 220.0f, 110.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_String				= cTextManager.instance.GetString( gameString_e.eSTR_ASK_TO_SUSPEND );
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowDisconnectBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowDisconnectBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 	= false;
		
		( ( cUIGameWaitingWindow)( m_CurWindow ) ).m_WaitingTexture0 	= cResourcesManager.getConnectingTexture( 0 );
		( ( cUIGameWaitingWindow)( m_CurWindow ) ).m_WaitingTexture1 	= cResourcesManager.getConnectingTexture( 1 );
		( ( cUIGameWaitingWindow)( m_CurWindow ) ).m_WaitingTexture2 	= cResourcesManager.getConnectingTexture( 2 );

		go.active 						= true;
	}

	/// <summary>
	/// Reuses cUIMatchupSelectWindow with the same 160 by 110 size and exit button as
	/// CreateMatchupModeWindow. It loads the logout button and text into the global slot and the
	/// like button and text into the local slot.
	/// </summary>
	public void CreateFacebookSelectWindow( string name, Rect rect )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIMatchupSelectWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 160.0f, 110.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowExitBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowExitBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 	= false;
		
		( ( cUIMatchupSelectWindow)( m_CurWindow ) ).m_GlobalTexture 		= cResourcesManager.getLogoutBtn();
		( ( cUIMatchupSelectWindow)( m_CurWindow ) ).m_LocalTexture 		= cResourcesManager.getLikeBtn();
		( ( cUIMatchupSelectWindow)( m_CurWindow ) ).m_GlobalTextTexture 	= cResourcesManager.getLogoutText();
		( ( cUIMatchupSelectWindow)( m_CurWindow ) ).m_LocalTextTexture 	= cResourcesManager.getLikeText();
		
		go.active 						= true;
	}

	/// <summary>
	/// Exit-button chooser, 320 by 110, with four difficulty choices: easy, normal, hard and
	/// actual. Each choice gets a button texture and a text texture, and the window also receives
	/// an orange dot line texture and a training lock mask texture.
	/// </summary>
	public void CreateTrainingSelectWindow( string name, Rect rect )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUITrainingSelectWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 320.0f, 110.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowExitBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowExitBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 	= false;
		
		( ( cUITrainingSelectWindow)( m_CurWindow ) ).m_EasyTexture 		= cResourcesManager.getEasyBtn();
		( ( cUITrainingSelectWindow)( m_CurWindow ) ).m_NormalTexture 		= cResourcesManager.getNormalBtn();
		( ( cUITrainingSelectWindow)( m_CurWindow ) ).m_HardTexture 		= cResourcesManager.getHardBtn();
		( ( cUITrainingSelectWindow)( m_CurWindow ) ).m_ActualTexture 		= cResourcesManager.getActualBtn();
		( ( cUITrainingSelectWindow)( m_CurWindow ) ).m_EasyTextTexture 	= cResourcesManager.getEasyText();
		( ( cUITrainingSelectWindow)( m_CurWindow ) ).m_NormalTextTexture 	= cResourcesManager.getNormalText();
		( ( cUITrainingSelectWindow)( m_CurWindow ) ).m_HardTextTexture 	= cResourcesManager.getHardText();
		( ( cUITrainingSelectWindow)( m_CurWindow ) ).m_ActualTextTexture 	= cResourcesManager.getActualText();

		( ( cUITrainingSelectWindow)( m_CurWindow ) ).m_LineTexture 		= cResourcesManager.getWindowOrangeDot();
		( ( cUITrainingSelectWindow)( m_CurWindow ) ).m_MaskTexture 		= cResourcesManager.getTrainingLockMask();
		
		go.active 						= true;
	}

	/// <summary>
	/// Exit-button popup, 200 by 170, for a cleared training difficulty. Only the difficulty value
	/// selects the texture and name; the content string, second name string and bold name font are
	/// the same for every value.
	/// </summary>
	public void CreateTrainingClearWindow( string name, Rect rect, int difficluty )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUITrainingClearWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 200.0f, 170.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowExitBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowExitBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 	= false;

		// Case 1 uses the normal art and eSTR_NORMAL, case 2 the hard art and eSTR_HARD, and case
		// 3 the actual art and eSTR_ACTUAL. Any other value, including 0, matches no case and
		// leaves m_DifficultyTexture and m_NameString at the class's starting values.
		switch( difficluty )
		{
		case 1:
			( ( cUITrainingClearWindow)( m_CurWindow ) ).m_DifficultyTexture 		= cResourcesManager.getNormalBtn();
			( ( cUITrainingClearWindow)( m_CurWindow ) ).m_NameString 				= cTextManager.instance.GetString( gameString_e.eSTR_NORMAL );
			break;
		case 2:
			( ( cUITrainingClearWindow)( m_CurWindow ) ).m_DifficultyTexture 		= cResourcesManager.getHardBtn();
			( ( cUITrainingClearWindow)( m_CurWindow ) ).m_NameString 				= cTextManager.instance.GetString( gameString_e.eSTR_HARD );
			break;
		case 3:
			( ( cUITrainingClearWindow)( m_CurWindow ) ).m_DifficultyTexture 		= cResourcesManager.getActualBtn();
			( ( cUITrainingClearWindow)( m_CurWindow ) ).m_NameString 				= cTextManager.instance.GetString( gameString_e.eSTR_ACTUAL );
			break;
		}
		( ( cUITrainingClearWindow)( m_CurWindow ) ).m_NameFont 				= cFontManager.instance.Font14Bold;
		( ( cUITrainingClearWindow)( m_CurWindow ) ).m_ContentString 			= cTextManager.instance.GetString( gameString_e.eSTR_TRAINING_CLEAR );
		( ( cUITrainingClearWindow)( m_CurWindow ) ).m_NameString2 				= cTextManager.instance.GetString( gameString_e.eSTR_COMPLETED_TRAINING_MODE );
		
		go.active 						= true;
	}

	/// <summary>
	/// Exit-button profile popup, 360 by 260, with Font14English as the common font,
	/// Font14BoldEnglish for the name and Font14Bold as m_NoneFont. The exit textures go into the
	/// window's own m_OKUpTexture and m_OKDownTexture, not the cUIOKWindow button fields used
	/// elsewhere. All fourteen arguments after rect are copied into fields as given, with
	/// connectState stored as m_State. Label textures cover the matchup, arcade, training and
	/// connection sections.
	/// </summary>
	public void CreateRankingUserInfoWindow( string name,
											 Rect rect,
											 string id,
											 int matchupRank,
											 int arcadeRank,
											 int trainingRank,
											 int point,
											 int win,
											 int lose,
											 int draw,
											 int stage,
											 int score,
											 int trainingStage,
											 int trainingScore,
											 int connectState,
											 int country )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIRankingUserWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14English;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 360.0f, 260.0f );
		
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_BlackTexture 			= cResourcesManager.getBlackTexture();
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_OKUpTexture			= cResourcesManager.getWindowExitBtnUp();
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_OKDownTexture			= cResourcesManager.getWindowExitBtnDown();
		
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_MatchupRankTexture 	= cResourcesManager.getMatchupRankText();
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_PointTexture 			= cResourcesManager.getPointText();
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_WinTexture 			= cResourcesManager.getWinText();
		
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_ArcadeRankTexture 		= cResourcesManager.getArcadeRankText();
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_StageTexture 			= cResourcesManager.getStageText();

		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_TrainingRankTexture 	= cResourcesManager.getTrainingRankText();
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_TrainingStageTexture 	= cResourcesManager.getTrainingStageText();

		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_ConnectTexture 		= cResourcesManager.getConnectText();
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_OffTexture 			= cResourcesManager.getOffText();
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_OnTexture 				= cResourcesManager.getOnText();
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_PlayTexture			= cResourcesManager.getPlayText();

		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_LineTexture			= cResourcesManager.getWindowOrangeDot();
		
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_NameFont			= cFontManager.instance.Font14BoldEnglish;
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_NoneFont			= cFontManager.instance.Font14Bold;

		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_ID					= id;
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_MatchupRank		= matchupRank;
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_ArcadeRank			= arcadeRank;
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_TrainingRank		= trainingRank;
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_Point				= point;
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_Win				= win;
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_Lose				= lose;
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_Draw				= draw;
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_Stage				= stage;
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_Score				= score;
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_TrainingStage		= trainingStage;
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_TrainingScore		= trainingScore;
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_State				= connectState;
		( ( cUIRankingUserWindow)( m_CurWindow ) ).m_Country			= country;

		go.active 						= true;
	}
	
	/// <summary>
	/// Exit-button popup, 240 by 120, that carries the new level number exactly as passed, plus
	/// Font14Bold as the level name font.
	/// </summary>
	public void CreateLevelUpWindow( string name, Rect rect, int level )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUILevelUpWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 240.0f, 120.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowExitBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowExitBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 	= false;

		( ( cUILevelUpWindow)( m_CurWindow ) ).m_Level			= level;
		( ( cUILevelUpWindow)( m_CurWindow ) ).m_LevelNameFont	= cFontManager.instance.Font14Bold;

		
		go.active 						= true;
	}

	/// <summary>
	/// Exit-button chooser, 400 by 120, with five mode slots numbered 1 to 5. They are filled, in
	/// order, with the 100M, jump rope, rhino, octo and balance button and text textures, so this
	/// order decides which art each mode number shows.
	/// </summary>
	public void CreateOlympicSelectWindow( string name, Rect rect )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIOlympicSelectWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 400.0f, 120.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowExitBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowExitBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 	= false;

		( ( cUIOlympicSelectWindow)( m_CurWindow ) ).m_Mode1Texture 		= cResourcesManager.get100MBtn();
		( ( cUIOlympicSelectWindow)( m_CurWindow ) ).m_Mode1TextTexture 	= cResourcesManager.get100MText();
		( ( cUIOlympicSelectWindow)( m_CurWindow ) ).m_Mode2Texture 		= cResourcesManager.getJumpRopeBtn();
		( ( cUIOlympicSelectWindow)( m_CurWindow ) ).m_Mode2TextTexture 	= cResourcesManager.getJumpRopeText();
		( ( cUIOlympicSelectWindow)( m_CurWindow ) ).m_Mode3Texture 		= cResourcesManager.getRhinoBtn();
		( ( cUIOlympicSelectWindow)( m_CurWindow ) ).m_Mode3TextTexture 	= cResourcesManager.getRhinoText();
		( ( cUIOlympicSelectWindow)( m_CurWindow ) ).m_Mode4Texture 		= cResourcesManager.getOctoBtn();
		( ( cUIOlympicSelectWindow)( m_CurWindow ) ).m_Mode4TextTexture 	= cResourcesManager.getOctoText();
		( ( cUIOlympicSelectWindow)( m_CurWindow ) ).m_Mode5Texture 		= cResourcesManager.getBalanceBtn();
		( ( cUIOlympicSelectWindow)( m_CurWindow ) ).m_Mode5TextTexture 	= cResourcesManager.getBalanceText();
		
		go.active 						= true;
	}

	/// <summary>
	/// Third use of cUIMatchupSelectWindow, with the same size and exit button: the slapping art
	/// goes in the global slot and the olympic art in the local slot.
	/// </summary>
	public void CreateRankingModeWindow( string name, Rect rect )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIMatchupSelectWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 160.0f, 110.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowExitBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowExitBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 	= false;
		
		( ( cUIMatchupSelectWindow)( m_CurWindow ) ).m_GlobalTexture 		= cResourcesManager.getSlappingBtn();
		( ( cUIMatchupSelectWindow)( m_CurWindow ) ).m_LocalTexture 		= cResourcesManager.getOlympicBtn();
		( ( cUIMatchupSelectWindow)( m_CurWindow ) ).m_GlobalTextTexture 	= cResourcesManager.getSlappingText();
		( ( cUIMatchupSelectWindow)( m_CurWindow ) ).m_LocalTextTexture 	= cResourcesManager.getOlympicText();

		go.active 						= true;
	}

	/// <summary>
	/// Olympic profile popup, 360 by 280, 20 units taller than the ranking user window and using
	/// the same fonts, exit texture fields and connection textures. Each of the five events gets an
	/// icon, a rank and a result value. racingRank and racingTime fill the 100M fields, jump rope
	/// and octo store int counts, rhino stores an int distance and balance a float time. All twenty
	/// arguments after rect are copied as given.
	/// </summary>
	public void CreateRankingOlympicUserInfoWindow( 			 string name,
														 		 Rect rect,
																 string id,
																 int   matchupRank,
																 int   arcadeRank,
																 int   point,
																 int   win,
																 int   lose,
																 int   draw,
																 int   round,
																 int   racingRank,
																 float racingTime,
																 int   jumpRopeRank,
																 int   jumpRopeCount,
																 int   rhinoRank,
																 int   rhinoDistance,
																 int   octoRank,
																 int   octoCount,
																 int   balanceRank,
																 float balanceTime,
																 int   connectState,
																 int   country )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIRankingOlympicUserWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14English;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 360.0f, 280.0f );
		
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_BlackTexture 			= cResourcesManager.getBlackTexture();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_OKUpTexture				= cResourcesManager.getWindowExitBtnUp();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_OKDownTexture			= cResourcesManager.getWindowExitBtnDown();
		
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_MatchupRankTexture 	= cResourcesManager.getMatchupRankText();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_PointTexture 			= cResourcesManager.getPointText();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_WinTexture 			= cResourcesManager.getWinText();
		
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_ArcadeRankTexture 	= cResourcesManager.getArcadeRankText();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_RoundTexture 			= cResourcesManager.getRoundText();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_TimeTexture 				= cResourcesManager.getTimeText();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_CountTexture 			= cResourcesManager.getCountText();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_DistanceTexture 			= cResourcesManager.getDistanceText();

		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_100MTexture		 		= cResourcesManager.get100MIcon();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_JumpRopeTexture			= cResourcesManager.getJumpRopeIcon();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_RhinoTexture				= cResourcesManager.getRhinoIcon();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_OctoTexture				= cResourcesManager.getOctoIcon();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_BalanceTexture			= cResourcesManager.getBalanceIcon();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_RankTexture				= cResourcesManager.getRankText();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_RightArrowTexture		= cResourcesManager.getRightArrowTexture();
		
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_ConnectTexture 			= cResourcesManager.getConnectText();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_OffTexture 				= cResourcesManager.getOffText();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_OnTexture 				= cResourcesManager.getOnText();
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_PlayTexture				= cResourcesManager.getPlayText();

		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_LineTexture				= cResourcesManager.getWindowOrangeDot();
		
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_NameFont			= cFontManager.instance.Font14BoldEnglish;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_NoneFont			= cFontManager.instance.Font14Bold;

		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_ID						= id;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_MatchupRank			= matchupRank;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_ArcadeRank			= arcadeRank;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_Point					= point;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_Win					= win;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_Lose					= lose;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_Draw					= draw;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_Round					= round;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_100MRank				= racingRank;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_100MTime				= racingTime;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_JumpRopeRank			= jumpRopeRank;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_JumpRopeCount			= jumpRopeCount;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_RhinoRank				= rhinoRank;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_RhinoDistance			= rhinoDistance;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_OctoRank				= octoRank;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_OctoCount				= octoCount;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_BalanceRank			= balanceRank;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_BalanceTime			= balanceTime;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_State					= connectState;
		( ( cUIRankingOlympicUserWindow)( m_CurWindow ) ).m_Country				= country;

		go.active 						= true;
	}

	/// <summary>
	/// Paged help window, 310 by 270, with Font14Bold for descriptions and the right-arrow texture
	/// as its button. Six AddHelp calls each pass an icon, a help picture, a title and a
	/// description. The window receives them in the order 100M, jump rope, rhino run, octo grab,
	/// balancing, slapping.
	/// </summary>
	public void CreateHelpWindow( string name, Rect rect )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIHelpWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 310.0f, 270.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowExitBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowExitBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 	= false;

		( ( cUIHelpWindow)( m_CurWindow ) ).m_DescriptionFont	= cFontManager.instance.Font14Bold;
		( ( cUIHelpWindow)( m_CurWindow ) ).m_ButtonTexture		= cResourcesManager.getRightArrowTexture();

		( ( cUIHelpWindow)( m_CurWindow ) ).AddHelp( cResourcesManager.get100MMidIcon(), cResourcesManager.get100mHelpTexture(), cTextManager.instance.GetString( gameString_e.eSTR_100M_SHORT ), cTextManager.instance.GetString( gameString_e.eSTR_100M_DESCRIPTIONS ) );
		( ( cUIHelpWindow)( m_CurWindow ) ).AddHelp( cResourcesManager.getJumpRopeMidIcon(), cResourcesManager.getJumpRopeHelpTexture(), cTextManager.instance.GetString( gameString_e.eSTR_JUMP_ROPE ), cTextManager.instance.GetString( gameString_e.eSTR_JUMP_ROPE_DESCRIPTIONS ) );
		( ( cUIHelpWindow)( m_CurWindow ) ).AddHelp( cResourcesManager.getRhinoMidIcon(), cResourcesManager.getRhinoHelpTexture(), cTextManager.instance.GetString( gameString_e.eSTR_RHINO_RUN ), cTextManager.instance.GetString( gameString_e.eSTR_RHINO_RUN_DESCRIPTIONS ) );
		( ( cUIHelpWindow)( m_CurWindow ) ).AddHelp( cResourcesManager.getOctoMidIcon(), cResourcesManager.getOctoHelpTexture(), cTextManager.instance.GetString( gameString_e.eSTR_OCTO_GRAB ), cTextManager.instance.GetString( gameString_e.eSTR_OCTO_GRAB_DESCRIPTIONS ) );
		( ( cUIHelpWindow)( m_CurWindow ) ).AddHelp( cResourcesManager.getBalanceMidIcon(), cResourcesManager.getBalanceHelpTexture(), cTextManager.instance.GetString( gameString_e.eSTR_BALANCING ), cTextManager.instance.GetString( gameString_e.eSTR_BALANCING_DESCRIPTIONS ) );
		( ( cUIHelpWindow)( m_CurWindow ) ).AddHelp( cResourcesManager.getSlappingMidIcon(), cResourcesManager.getSlappingHelpTexture(), cTextManager.instance.GetString( gameString_e.eSTR_SLAPPING ), cTextManager.instance.GetString( gameString_e.eSTR_SLAPPING_DESCRIPTIONS ) );

		go.active 						= true;
	}

	/// <summary>
	/// Builds the same help window as CreateHelpWindow, with the same size, font and arrow, but
	/// adds only the page for gameID.
	/// </summary>
	public void CreateTutorialHelpWindow( string name, Rect rect, gameID_e gameID )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIHelpWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( rect.x, rect.y, 310.0f, 270.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowExitBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowExitBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 	= false;
		
		( ( cUIHelpWindow)( m_CurWindow ) ).m_DescriptionFont	= cFontManager.instance.Font14Bold;
		( ( cUIHelpWindow)( m_CurWindow ) ).m_ButtonTexture		= cResourcesManager.getRightArrowTexture();
		
		// Each case adds the one page that CreateHelpWindow adds for that game, with the same
		// arguments. eID_PARASAIL maps to the balancing page and cheek to the slapping page. A
		// gameID with no case adds no page, so the window has no help entries.
		switch( gameID )
		{
		case gameID_e.eID_100M:
			( ( cUIHelpWindow)( m_CurWindow ) ).AddHelp( cResourcesManager.get100MMidIcon(), cResourcesManager.get100mHelpTexture(), cTextManager.instance.GetString( gameString_e.eSTR_100M_SHORT ), cTextManager.instance.GetString( gameString_e.eSTR_100M_DESCRIPTIONS ) );
			break;
		case gameID_e.eID_JUMPROPE:
			( ( cUIHelpWindow)( m_CurWindow ) ).AddHelp( cResourcesManager.getJumpRopeMidIcon(), cResourcesManager.getJumpRopeHelpTexture(), cTextManager.instance.GetString( gameString_e.eSTR_JUMP_ROPE ), cTextManager.instance.GetString( gameString_e.eSTR_JUMP_ROPE_DESCRIPTIONS ) );
			break;
		case gameID_e.eID_RHINO:
			( ( cUIHelpWindow)( m_CurWindow ) ).AddHelp( cResourcesManager.getRhinoMidIcon(), cResourcesManager.getRhinoHelpTexture(), cTextManager.instance.GetString( gameString_e.eSTR_RHINO_RUN ), cTextManager.instance.GetString( gameString_e.eSTR_RHINO_RUN_DESCRIPTIONS ) );
			break;
		case gameID_e.eID_OCTOPUS:
			( ( cUIHelpWindow)( m_CurWindow ) ).AddHelp( cResourcesManager.getOctoMidIcon(), cResourcesManager.getOctoHelpTexture(), cTextManager.instance.GetString( gameString_e.eSTR_OCTO_GRAB ), cTextManager.instance.GetString( gameString_e.eSTR_OCTO_GRAB_DESCRIPTIONS ) );
			break;
		case gameID_e.eID_PARASAIL:
			( ( cUIHelpWindow)( m_CurWindow ) ).AddHelp( cResourcesManager.getBalanceMidIcon(), cResourcesManager.getBalanceHelpTexture(), cTextManager.instance.GetString( gameString_e.eSTR_BALANCING ), cTextManager.instance.GetString( gameString_e.eSTR_BALANCING_DESCRIPTIONS ) );
			break;
		case gameID_e.cheek:
			( ( cUIHelpWindow)( m_CurWindow ) ).AddHelp( cResourcesManager.getSlappingMidIcon(), cResourcesManager.getSlappingHelpTexture(), cTextManager.instance.GetString( gameString_e.eSTR_SLAPPING ), cTextManager.instance.GetString( gameString_e.eSTR_SLAPPING_DESCRIPTIONS ) );
			break;
		}
		
		go.active 						= true;
	}

	/// <summary>
	/// Window at the fixed rect (240, 160, 310, 270) with the exit button and no fields of its own
	/// set here. Anything beyond the frame and button is left to cUIGameModeSelectWindow.
	/// </summary>
	public void CreateGameModeSelectWindow( string name )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIGameModeSelectWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( 240.0f, 160.0f, 310.0f, 270.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowExitBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowExitBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 	= false;
		
		go.active 						= true;
	}
	
	/// <summary>
	/// OK-button popup, 260 by 260 at a fixed position. It adds a second, go-button texture pair,
	/// the shop GUISkin and Font14Bold as the bold font.
	/// </summary>
	public void CreateCashEventWindow( string name )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUICashEventWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( 240.0f, 160.0f, 260.0f, 260.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowOKBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowOKBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 	= false;

		( ( cUICashEventWindow)( m_CurWindow ) ).m_GoUpTexture 	= cResourcesManager.getWindowGoBtnUp();
		( ( cUICashEventWindow)( m_CurWindow ) ).m_GoDownTexture= cResourcesManager.getWindowGoBtnDown();
		( ( cUICashEventWindow)( m_CurWindow ) ).m_GuiSkin 		= cResourcesManager.getShopGUISkin();
		( ( cUICashEventWindow)( m_CurWindow ) ).m_BoldFont 	= cFontManager.instance.Font14Bold;

		go.active 						= true;
	}

	/// <summary>
	/// Yes/no popup, 400 by 220 at a fixed position, on cUIImageYesOrNoWindow. Its only added field
	/// is the SMS agreement image, and no string is set.
	/// </summary>
	public void CreateSMSAgreementWindow( string name )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIImageYesOrNoWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( 240.0f, 160.0f, 400.0f, 220.0f );

		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesUpTexture		= cResourcesManager.getWindowYesBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesDownTexture		= cResourcesManager.getWindowYesBtnDown();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoUpTexture		= cResourcesManager.getWindowNoBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoDownTexture		= cResourcesManager.getWindowNoBtnDown();
		
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_SetRectByString 	= false;

		( ( cUIImageYesOrNoWindow)( m_CurWindow ) ).m_Image		= cResourcesManager.getSMSAgreementTexture();

		go.active 						= true;
	}

	/// <summary>
	/// Window at (240, 160, 480, 320) that sets only the frame fields and the black texture, with
	/// no button textures and no string.
	/// </summary>
	public void CreateBlackWindow( string name )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIBlackWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( 240.0f, 160.0f, 480.0f, 320.0f );
		
		( ( cUIBlackWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();

		go.active 						= true;
	}
	
	/// <summary>
	/// Tutorial popup with one OK button, fixed at 260 by 160. The caller supplies the guide
	/// picture, subject and description, and Font14Bold and an orange dot line are added. It leaves
	/// m_SetRectByString unset, as CreateTutorialLevelUpWindow also does.
	/// </summary>
	public void CreateTutorialOKWindow( string name, Texture2D guideTexture, string subject, string description )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUITutorialOKWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( 240.0f, 160.0f, 260.0f, 160.0f );

		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowOKBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowOKBtnDown();
		
		( ( cUITutorialOKWindow)( m_CurWindow ) ).m_TutorialManTexutre			= guideTexture;
		( ( cUITutorialOKWindow)( m_CurWindow ) ).m_SubjectText 				= subject;
		( ( cUITutorialOKWindow)( m_CurWindow ) ).m_DescriptionText 			= description;
		( ( cUITutorialOKWindow)( m_CurWindow ) ).m_BoldFont					= cFontManager.instance.Font14Bold;
		( ( cUITutorialOKWindow)( m_CurWindow ) ).m_LineTexture					= cResourcesManager.getWindowOrangeDot();
		
		go.active 						= true;
	}

	/// <summary>
	/// Yes/no form of CreateTutorialOKWindow with the same size, guide picture, subject,
	/// description, font and line, but with m_SetRectByString set false explicitly.
	/// </summary>
	public void CreateTutorialYesOrNoWindow( string name, Texture2D guideTexture, string subject, string description )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUITutorialYesOrNoWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( 240.0f, 160.0f, 260.0f, 160.0f );
		
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesUpTexture		= cResourcesManager.getWindowYesBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesDownTexture		= cResourcesManager.getWindowYesBtnDown();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoUpTexture		= cResourcesManager.getWindowNoBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoDownTexture		= cResourcesManager.getWindowNoBtnDown();
		
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_SetRectByString 	= false;

		( ( cUITutorialYesOrNoWindow)( m_CurWindow ) ).m_TutorialManTexutre		= guideTexture;
		( ( cUITutorialYesOrNoWindow)( m_CurWindow ) ).m_SubjectText 			= subject;
		( ( cUITutorialYesOrNoWindow)( m_CurWindow ) ).m_DescriptionText 		= description;
		( ( cUITutorialYesOrNoWindow)( m_CurWindow ) ).m_BoldFont				= cFontManager.instance.Font14Bold;
		( ( cUITutorialYesOrNoWindow)( m_CurWindow ) ).m_LineTexture			= cResourcesManager.getWindowOrangeDot();
		
		go.active 						= true;
	}
	
	/// <summary>
	/// Tutorial-styled OK popup at (240, 175, 260, 220), the only creator with 175 as its y. It is
	/// filled entirely from resources: the bye guide texture and the eSTR_TUTORIAL_NOTICE_SUBJECT
	/// and eSTR_TUTORIAL_NOTICE_TEXT strings, so callers pass only a name.
	/// </summary>
	public void CreateTutorialLevelUpWindow( string name )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUITutorialLevelUpWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( 240.0f, 175.0f, 260.0f, 220.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowOKBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowOKBtnDown();
		
		( ( cUITutorialLevelUpWindow)( m_CurWindow ) ).m_TutorialManTexutre			= cResourcesManager.getTutorialGuideByeTexture();
		( ( cUITutorialLevelUpWindow)( m_CurWindow ) ).m_SubjectText 				= cTextManager.instance.GetString( gameString_e.eSTR_TUTORIAL_NOTICE_SUBJECT );
		( ( cUITutorialLevelUpWindow)( m_CurWindow ) ).m_DescriptionText 			= cTextManager.instance.GetString( gameString_e.eSTR_TUTORIAL_NOTICE_TEXT );
		( ( cUITutorialLevelUpWindow)( m_CurWindow ) ).m_BoldFont					= cFontManager.instance.Font14Bold;
		( ( cUITutorialLevelUpWindow)( m_CurWindow ) ).m_LineTexture				= cResourcesManager.getWindowOrangeDot();
		
		go.active 						= true;
	}

	/// <summary>
	/// Yes/no purchase prompt, 270 by 230. It receives an itemID, Font14Bold as the price font and
	/// an orange dot line. Unlike CreateBuyWindow, no price is passed in.
	/// </summary>
	public void CreateCashpointBuyWindow( string name, int itemID )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUIBuyCashpointWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( 240.0f, 160.0f, 270.0f, 230.0f );

		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesUpTexture		= cResourcesManager.getWindowYesBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_YesDownTexture		= cResourcesManager.getWindowYesBtnDown();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoUpTexture		= cResourcesManager.getWindowNoBtnUp();
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_NoDownTexture		= cResourcesManager.getWindowNoBtnDown();
		
		( ( cUIYesOrNoWindow)( m_CurWindow ) ).m_SetRectByString 	= false;

		( ( cUIBuyCashpointWindow)( m_CurWindow ) ).m_PriceFont		= cFontManager.instance.Font14Bold;
		( ( cUIBuyCashpointWindow)( m_CurWindow ) ).m_ItemID		= itemID;
		( ( cUIBuyCashpointWindow)( m_CurWindow ) ).m_LineTexture	= cResourcesManager.getWindowOrangeDot();
		
		go.active 						= true;
	}
	
	/// <summary>
	/// One-button counterpart of CreateCashpointBuyWindow, 30 units shorter at 270 by 200. It has
	/// the same itemID, price font and line texture, with the OK-button textures on its single
	/// button.
	/// </summary>
	public void CreateCashpointInfoWindow( string name, int itemID )
	{
		GameObject go 					= new GameObject( name );
		go.active						= false;
		m_CurWindow 					= go.AddComponent<cUICashpointInfoWindow>();
		m_CurWindow.m_LeftTexture 		= cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture 	= cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture 		= cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture 	= cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont		= cFontManager.instance.Font14;
		m_CurWindow.Rect				= new Rect( 240.0f, 160.0f, 270.0f, 200.0f );
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_BlackTexture 		= cResourcesManager.getBlackTexture();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonUpTexture		= cResourcesManager.getWindowOKBtnUp();
		( ( cUIOKWindow)( m_CurWindow ) ).m_ButtonDownTexture	= cResourcesManager.getWindowOKBtnDown();
		
		( ( cUIOKWindow)( m_CurWindow ) ).m_SetRectByString 	= false;

		( ( cUICashpointInfoWindow)( m_CurWindow ) ).m_PriceFont	= cFontManager.instance.Font14Bold;
		( ( cUICashpointInfoWindow)( m_CurWindow ) ).m_ItemID		= itemID;
		( ( cUICashpointInfoWindow)( m_CurWindow ) ).m_LineTexture	= cResourcesManager.getWindowOrangeDot();
		
		go.active 						= true;
	}
	
	/// <summary>
	/// Roulette popup at (240, 180, 310, 240). typeN and valueN go to index N-1 of m_Types and
	/// m_Values, so type1 and value1 land at index 0 and type4 and value4 at index 3; res becomes
	/// m_RouletteRes. These writes happen before activation, while Awake has not run, so both
	/// arrays must already exist with at least four slots when the component is added, or the
	/// writes throw. The as-casts return the component here; on a type mismatch they would yield
	/// null and raise NullReferenceException.
	/// </summary>
	public void CreateRouletteWindow( string name, int type1, int value1, int type2, int value2, int type3, int value3, int type4, int value4, int res )
	{
		GameObject go = new GameObject( name );
		go.active = false;
		m_CurWindow = go.AddComponent<cUIRouletteWindow>();
		m_CurWindow.m_LeftTexture = cResourcesManager.getWindowOrangeLeft();
		m_CurWindow.m_BottomTexture = cResourcesManager.getWindowOrangeBottom();
		m_CurWindow.m_MidTexture = cResourcesManager.getWindowWhiteDot();
		m_CurWindow.m_VertexTexture = cResourcesManager.getWindowOrangeVertex();
		m_CurWindow.m_CommonFont = cFontManager.instance.Font14;
		m_CurWindow.Rect = new Rect(240.0f, 180.0f, 310.0f, 240.0f);

		(m_CurWindow as cUIRouletteWindow).m_BlackTexture = cResourcesManager.getBlackTexture();
		(m_CurWindow as cUIRouletteWindow).m_BoldFont = cFontManager.instance.Font14Bold;
		(m_CurWindow as cUIRouletteWindow).m_LineTexture = cResourcesManager.getWindowOrangeDot();

		(m_CurWindow as cUIRouletteWindow).m_Types[0] = type1;
		(m_CurWindow as cUIRouletteWindow).m_Values[0] = value1;
		(m_CurWindow as cUIRouletteWindow).m_Types[1] = type2;
		(m_CurWindow as cUIRouletteWindow).m_Values[1] = value2;
		(m_CurWindow as cUIRouletteWindow).m_Types[2] = type3;
		(m_CurWindow as cUIRouletteWindow).m_Values[2] = value3;
		(m_CurWindow as cUIRouletteWindow).m_Types[3] = type4;
		(m_CurWindow as cUIRouletteWindow).m_Values[3] = value4;
		(m_CurWindow as cUIRouletteWindow).m_RouletteRes = res;

		// Activating here runs the roulette window's Awake and OnEnable after the four pairs and
		// the result value are in place.
		go.active = true;
	}
	
	/// <summary>
	/// True while a window reference is held, from any Create call until DestroyCurWindow. The
	/// comparison uses Unity's overloaded ==, so it also turns false if the window's GameObject has
	/// been destroyed elsewhere. It does not check whether the window has set a result.
	/// </summary>
	public bool WindowOn
	{
		get
		{
			if ( null == m_CurWindow )
			{
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// For a component, name is its GameObject's name, so this returns the name argument given to
	/// the Create method. For example, after CreateOKWindow("Error", ...) it returns "Error", which
	/// lets callers tell which popup Result belongs to. With no window it returns string.Empty.
	/// </summary>
	public string Name
	{
		get
		{
			if ( null == m_CurWindow )
			{
				return string.Empty;
			}
			return m_CurWindow.name;
		}
	}
	/// <summary>
	/// Returns -1 when no window is held. Otherwise it returns the window's m_Res as it stands at
	/// the moment of reading, so a caller polling each frame sees whatever the window last wrote,
	/// including its value before any button is pressed.
	/// </summary>
	public int Result
	{
		get
		{
			if ( null == m_CurWindow )
			{
				return -1;
			}
			
			return m_CurWindow.m_Res;
		}
	}
	
	/// <summary>
	/// Direct access to the tracked window for callers that need more than Result. It returns null
	/// when no window is held, so callers must check WindowOn or null before using it.
	/// </summary>
	public cUIWindow CurWindow
	{
		get
		{
			return m_CurWindow;
		}
	}
	
	/// <summary>
	/// The one window this manager knows about: written by every Create method and cleared only by
	/// DestroyCurWindow.
	/// </summary>
	private cUIWindow m_CurWindow;
};
