/*
 * Builds 96 composite characters for a test scene: six sets of seven parts, loaded from Resources
 * by numeric name, each used for sixteen characters of the matching m_Prefab entry. The characters
 * sit in a grid anchored at m_Position, which Update reapplies every frame, while the keyboard
 * moves or turns this object's transform.
 */
using UnityEngine;
using System.Collections.Generic;

public class testScript : MonoBehaviour
{
	public GameObject[] m_Prefab;
	
	
	List<GameObject> m_Characters;
	
	
	public Transform m_Position;
	
	Transform m_Transform;
	
	public float m_MoveSpeeed = 1.0f;
	public float m_AngleSpeed = 1.0f;
	
	void Start()
	{
		// 60 프레임
		Application.targetFrameRate = 60;

		
		
		m_Characters = new List<GameObject>();
		
		
		
		// Each id's string form is the Resources path for both the part object and its bone-name
		// holder, loaded as two types from the same path.
		int[] head = { 1000, 3000, 4000, 5000, 6000, 10000, 11000 };
		// 캐릭터 만드는 데 사용할 파츠들
		GameObject[] parts = new GameObject[7];
		
		// Sized 7 to match head.Length; CreateCharacter reads holder[i] for each non-null
		// parts[i], and a failed part load leaves a null it skips.
		cStringHolder[] holder = new cStringHolder[7];
		
		for( int i = 0; i < head.Length; ++i )
		{
			parts[i] = (GameObject) Resources.Load( head[i].ToString(), typeof(GameObject) );
			holder[i] = Resources.Load( head[i].ToString(), typeof(cStringHolder) ) as cStringHolder;
		}
		
		
		
		
		
		for( int i = 0; i < 16; ++i )
		{
			// Each call combines the seven part meshes into a new mesh, so every character owns
			// its own combined mesh.
			m_Characters.Add(cCharacterGenerator.CreateCharacter( m_Prefab[0], parts, holder ));
		}
		
		
		
		
		// Next set: same slots, the next id in each series, used with the next prefab; the sets
		// below repeat this pattern.
		head = new int[] { 1001, 3001, 4001, 5001, 6001, 10001, 11001 };
		
		parts = new GameObject[7];
		
		holder = new cStringHolder[7];
		
		for( int i = 0; i < head.Length; ++i )
		{
			parts[i] = (GameObject) Resources.Load( head[i].ToString(), typeof(GameObject) );
			holder[i] = Resources.Load( head[i].ToString(), typeof(cStringHolder) ) as cStringHolder;
		}
		
		
		for( int i = 0; i < 16; ++i )
		{
			m_Characters.Add(cCharacterGenerator.CreateCharacter( m_Prefab[1], parts, holder ));
		}
		
		
		
		
		head = new int[] { 1002, 3002, 4002, 5002, 6002, 10002, 11002 };
		
		parts = new GameObject[7];
		
		holder = new cStringHolder[7];
		
		for( int i = 0; i < head.Length; ++i )
		{
			parts[i] = (GameObject) Resources.Load( head[i].ToString(), typeof(GameObject) );
			holder[i] = Resources.Load( head[i].ToString(), typeof(cStringHolder) ) as cStringHolder;
		}
		
		
		for( int i = 0; i < 16; ++i )
		{
			m_Characters.Add(cCharacterGenerator.CreateCharacter( m_Prefab[2], parts, holder ));
		}
		
		
		
		head = new int[] { 1003, 3003, 4003, 5003, 6003, 10003, 11003 };
		
		parts = new GameObject[7];
		
		holder = new cStringHolder[7];
		
		for( int i = 0; i < head.Length; ++i )
		{
			parts[i] = (GameObject) Resources.Load( head[i].ToString(), typeof(GameObject) );
			holder[i] = Resources.Load( head[i].ToString(), typeof(cStringHolder) ) as cStringHolder;
		}
		
		
		for( int i = 0; i < 16; ++i )
		{
			m_Characters.Add(cCharacterGenerator.CreateCharacter( m_Prefab[3], parts, holder ));
		}
		
		
		
		
		head = new int[] { 1004, 3004, 4004, 5004, 6004, 10004, 11004 };
		
		
		
		parts = new GameObject[7];
		
		holder = new cStringHolder[7];
		
		for( int i = 0; i < head.Length; ++i )
		{
			parts[i] = (GameObject) Resources.Load( head[i].ToString(), typeof(GameObject) );
			holder[i] = Resources.Load( head[i].ToString(), typeof(cStringHolder) ) as cStringHolder;
		}
		
		
		for( int i = 0; i < 16; ++i )
		{
			m_Characters.Add(cCharacterGenerator.CreateCharacter( m_Prefab[4], parts, holder ));
		}
		
		
		
		
		head = new int[] { 1005, 3005, 4005, 5005, 6005, 10005, 11005 };
		
		parts = new GameObject[7];
		
		holder = new cStringHolder[7];
		
		for( int i = 0; i < head.Length; ++i )
		{
			parts[i] = (GameObject) Resources.Load( head[i].ToString(), typeof(GameObject) );
			holder[i] = Resources.Load( head[i].ToString(), typeof(cStringHolder) ) as cStringHolder;
		}
		
		
		for( int i = 0; i < 16; ++i )
		{
			m_Characters.Add(cCharacterGenerator.CreateCharacter( m_Prefab[5], parts, holder ));
		}
		
		
		
		
		
		for( int i = 0; i < m_Characters.Count; ++i )
		{
			// 크기와 포지션을 미리 잡음.
			m_Characters[i].transform.localScale = 3.5f * Vector3.one;
			// Ten columns 0.2 apart, from -5 to +4 around m_Position on x, with rows 0.3 apart
			// going back in z. For i = 23: column 23 % 10 - 5 = -2 gives x - 0.4, row 23 / 10 = 2
			// gives z - 0.6; the 96 characters fill rows 0 to 9.
			m_Characters[i].transform.position = new Vector3( m_Position.position.x+((float)(i%10-5))*0.2f, m_Position.position.y, m_Position.position.z-((float)(i/10)*0.3f) );
		}
		
		
		
		m_Transform = transform;
	}

	void Update()
	{
		// Holding W turns the arrow keys into rotation about the object's right axis and the world
		// up axis instead of movement.
		if( Input.GetKey( KeyCode.W ) )
		{
			// 회전
			if( Input.GetKey( KeyCode.UpArrow ) ) m_Transform.Rotate( m_Transform.right, -m_AngleSpeed, Space.World );
			if( Input.GetKey( KeyCode.DownArrow ) ) m_Transform.Rotate( m_Transform.right, m_AngleSpeed, Space.World );
			if( Input.GetKey( KeyCode.LeftArrow ) ) m_Transform.Rotate( Vector3.up, -m_AngleSpeed, Space.World );
			if( Input.GetKey( KeyCode.RightArrow ) ) m_Transform.Rotate( Vector3.up, m_AngleSpeed, Space.World );
		}
		else
		{
			// 이동
			if( Input.GetKey( KeyCode.UpArrow ) ) m_Transform.position += m_Transform.forward * m_MoveSpeeed;
			// Steps are per frame, not scaled by frame time, so speed follows the 60 fps target
			// set in Start.
			if( Input.GetKey( KeyCode.DownArrow ) ) m_Transform.position -= m_Transform.forward * m_MoveSpeeed;
			if( Input.GetKey( KeyCode.LeftArrow ) ) m_Transform.position -= m_Transform.right * m_MoveSpeeed;
			if( Input.GetKey( KeyCode.RightArrow ) ) m_Transform.position += m_Transform.right * m_MoveSpeeed;
			// A and D move along the transform's own up axis.
			if( Input.GetKey( KeyCode.A ) ) m_Transform.position += m_Transform.up * m_MoveSpeeed;
			if( Input.GetKey( KeyCode.D ) ) m_Transform.position -= m_Transform.up * m_MoveSpeeed;
		}
		
		
		// Reapplying positions each frame keeps the grid on m_Position if it moves.
		for( int i = 0; i < m_Characters.Count; ++i )
		{
			// 포지션을 다시 잡음.
			m_Characters[i].transform.position = new Vector3( m_Position.position.x+((float)(i%10-5))*0.2f, m_Position.position.y, m_Position.position.z-((float)(i/10)*0.3f) );
		}
		
	}
}
