/*
 * Caches the device's touches and answers queries about them, either for a screen rectangle or for
 * a finger id. Awake and Update refresh the cache from Input.touches, and each query scans that
 * cache and reports the first matching touch as an InputState value. The Process flag switches off
 * the rect and finger queries; GetInputStateMulti does not check it.
 */
using UnityEngine;

public class cInputManager : MonoBehaviour {

	public  static cInputManager	s_Instance;

	private Touch[]					m_Touches;
	private bool					m_Process = true;

	/// <summary>
	/// Snapshot of one touch: Down on its first frame, Up when ended or canceled, State while held
	/// including the first frame, Hit when inside the queried rect; FingerId -1 and a zero position
	/// mean nothing matched.
	/// </summary>
	public struct InputState
	{
		public bool		Down;
		public bool		Up;
		public bool		State;
		public bool		Hit;
		public int		FingerId;
		public Vector2	Position;
	}

	// Singleton instance retriever.
	public static cInputManager instance
	{
		// An existing component is used first, and a new object is created only when none is
		// found.
		get
		{
			if(null == s_Instance)
			{
				s_Instance = FindObjectOfType(typeof(cInputManager)) as cInputManager;
			}
			if(null == s_Instance)
			{
				GameObject obj = new GameObject("cInputManager");
				s_Instance = obj.AddComponent(typeof (cInputManager)) as cInputManager;
			}
			
			return s_Instance;
		}
	}

	public bool Process
	{
		get {return m_Process;}
		set {m_Process = value;}
	}
	
	// Use this for initialization
	void Awake ()
	{
		CobDebug.Log("cInputManager Awake");
		
		m_Touches	= Input.touches;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Queries read this cached copy, not Input directly.
		m_Touches	= Input.touches;
	}
	
	public InputState GetInputState(Rect rect)
	{
		InputState state;

		state.Down		= false;
		state.Up		= false;
		state.State		= false;
		state.Hit		= false;
		state.FingerId	= -1;
		state.Position	= Vector2.zero;

		// With Process off the empty state comes back even when touches lie inside the rect.
		if(false == m_Process)
		{
			return state;
		}
		
		if(null == m_Touches)
		{
			return state;
		}
		
		for(int i=0; i<m_Touches.Length; i++)
		{
			Touch touch = m_Touches[i];
			// Bounds are exclusive, so a touch exactly on an edge misses; the rect is compared
			// directly with touch positions, so it must use the same screen coordinates.
			if(touch.position.x > rect.xMin && touch.position.x < rect.xMax && touch.position.y > rect.yMin && touch.position.y < rect.yMax)
			{
				state.Hit = true;
				if(touch.phase == TouchPhase.Began)
				{
					state.Down 		= true;
					state.State		= true;
				}
				else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					state.Up = true;
				}
				else
				{
					state.State = true;
				}
				state.Position	= touch.position;
				state.FingerId	= touch.fingerId;	
				// Only the first touch inside the rect is reported, even when several fingers are
				// in it.
				return state;
			}
		}
		return state;
	}

	public InputState GetInputStateMulti(Rect rect)
	{
		InputState state;
		
		state.Down		= false;
		state.Up		= false;
		state.State		= false;
		state.Hit		= false;
		state.FingerId	= -1;
		state.Position	= Vector2.zero;
		
		// Same test as the rect query above except that Process is not checked, so touches are
		// still reported while processing is off.
		if(null == m_Touches)
		{
			return state;
		}
		
		for(int i=0; i<m_Touches.Length; i++)
		{
			Touch touch = m_Touches[i];
			if(touch.position.x > rect.xMin && touch.position.x < rect.xMax && touch.position.y > rect.yMin && touch.position.y < rect.yMax)
			{
				state.Hit = true;
				if(touch.phase == TouchPhase.Began)
				{
					state.Down 		= true;
					state.State		= true;
				}
				else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					state.Up = true;
				}
				else
				{
					state.State = true;
				}
				state.Position	= touch.position;
				state.FingerId	= touch.fingerId;	
				return state;
			}
		}
		return state;
	}

	public InputState GetInputState(int fingerId)
	{
		InputState state;

		state.Down		= false;
		state.Up		= false;
		state.State		= false;
		state.Hit		= false;
		state.FingerId	= -1;
		state.Position	= Vector2.zero;

		if(false == m_Process)
		{
			return state;
		}
		
		if(null == m_Touches)
		{
			return state;
		}
		
		for(int i=0; i<m_Touches.Length; i++)
		{
			Touch touch = m_Touches[i];
			// Matches by finger id alone; Hit stays false here because no rect is tested.
			if(touch.fingerId == fingerId)
			{
				if(touch.phase == TouchPhase.Began)
				{
					state.Down		= true;
					state.State 	= true;
				}
				else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					state.Up = true;
				}
				else
				{
					state.State = true;
				}
				
				state.Position 	= touch.position;
				state.FingerId	= touch.fingerId;
				return state;
			}
		}
		return state;
	}
}
