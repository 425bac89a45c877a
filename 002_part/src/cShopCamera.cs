/*
 * Eases the shop camera toward a target Transform chosen by clothing category and baby index.
 * ChangeBaby and the Show methods only change m_CameraDistPos. Each frame, Update moves the
 * position and Euler angles a fraction of the remaining gap toward that target, so the camera
 * slows as it arrives and snaps to the target once the gap is within 0.0001.
 */
using UnityEngine;

public class cShopCamera : MonoBehaviour {
	
	public Transform[]	m_DefaultPos;
	public Transform[]	m_HeadPos;
	public Transform[]	m_ShirtsPos;
	public Transform[]	m_PantsPos;
	public Transform[]	m_GlovesPos;
	public Transform[]	m_ShoesPos;
	public Transform[]	m_AccesPos;
	public Transform	m_GameRoomPos;
	private Transform	m_CameraPos;
	private Transform	m_CameraDistPos;
	private int	m_BabyWho;
	
	public float	m_CamMoveSpeed = 4f;
	public float	m_CamAngleSpeed = 2f;

	// Use this for initialization
	void Start () 
	{
		m_CameraPos = GetComponent<Transform>();
		// The target starts as the camera's own Transform, so the difference is zero and the
		// camera stays still until a target is picked.
		m_CameraDistPos = m_CameraPos;
		// This index selects from every per-baby array, so it must be below each array's length.
		m_BabyWho = cClientInfo.instance.BabyWho;		
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3		distPos;
		Vector3		distAngle;
		float		distance;
		
		distPos = ( m_CameraDistPos.position - m_CameraPos.position );
		distance = distPos.magnitude;
		if( distance > 0.0001f )
		{
			distPos.Normalize();
			// The step is speed times the remaining distance times deltaTime. With speed 4 and
			// deltaTime 0.02, the camera covers 8% of the remaining gap each frame.
			m_CameraPos.position += distPos * m_CamMoveSpeed * distance * Time.deltaTime;
		}
		else
		{
			m_CameraPos.position = m_CameraDistPos.position;
		}
		
		distAngle = ( m_CameraDistPos.eulerAngles - m_CameraPos.eulerAngles );
		distance = distAngle.magnitude;
		if( distance > 0.0001f )
		{
			distAngle.Normalize();
			// Step is speed times remaining angle, scaled by deltaTime like the position ease.
			m_CameraPos.eulerAngles += distAngle * m_CamAngleSpeed * distance * Time.deltaTime;
		}
		else
		{
			m_CameraPos.eulerAngles = m_CameraDistPos.eulerAngles;
		}
	}
	
	public void	ChangeBaby( int newBaby )
	{
		m_BabyWho = newBaby;
		// Jumps straight to the new baby's default view; the other Show methods reuse the stored
		// index.
		m_CameraDistPos = m_DefaultPos[newBaby];
	}
	
	public void	ShowDefault()
	{
		m_CameraDistPos = m_DefaultPos[m_BabyWho];	
	}
	
	public void	ShowHead()
	{
		m_CameraDistPos = m_HeadPos[m_BabyWho];	
	}
	
	public void	ShowShirts()
	{
		m_CameraDistPos = m_ShirtsPos[m_BabyWho];	
	}
	
	public void	ShowPants()
	{
		m_CameraDistPos = m_PantsPos[m_BabyWho];	
	}
	
	public void	ShowGloves()
	{
		m_CameraDistPos = m_GlovesPos[m_BabyWho];	
	}
	
	public void	ShowShoes()
	{
		m_CameraDistPos = m_ShoesPos[m_BabyWho];	
	}
	
	public void	ShowAccessories()
	{
		m_CameraDistPos = m_AccesPos[m_BabyWho];	
	}
	
	public void	ShowGameRoom()
	{
		// The game room is one Transform that is shared by all babies.
		m_CameraDistPos = m_GameRoomPos;	
	}	
}
