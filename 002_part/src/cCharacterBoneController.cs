using UnityEngine;

/// <summary>
/// Finds the head and hand bones by name and scales them after animation each frame.
/// </summary>
public class cCharacterBoneController : MonoBehaviour
{
	// 캐릭터 본의 이름이 같으면 이것들을 이용함.
	const string HEAD_BONE_NAME = "Bip01 Head";
	const string LEFT_HAND_BONE_NAME = "Bip01 L Hand";
	const string RIGHT_HAND_BONE_NAME = "Bip01 R Hand";
	
	
	public Transform m_Head;
	public Transform m_LeftHand;
	public Transform m_RightHand;
	
	Transform[] m_Childs;
	
	// 본의 크기 변수
	public float m_HeadScale = 1.0f;
	public float m_HandScale = 1.0f;
	
	void Awake()
	{
		// 캐릭터 본 찾기
		m_Childs = GetComponentsInChildren<Transform>();
		
		foreach( Transform child in m_Childs )
		{
			// Only the first bone with each name is kept, and if none matches the reference stays
			// null and LateUpdate skips it.
			if( null == m_Head && child.name == HEAD_BONE_NAME ) m_Head = child;
			
			if( null == m_LeftHand && child.name == LEFT_HAND_BONE_NAME ) m_LeftHand = child;
			if( null == m_RightHand && child.name == RIGHT_HAND_BONE_NAME ) m_RightHand = child;
			
		}
		
		
	}
	
	/// <summary>
	/// Scaling runs in LateUpdate, after animation has written the bones; in Update the animation
	/// would overwrite it.
	/// </summary>
	void LateUpdate()
	{
		// 에니메이션의 정보를 가져와서 본 정보 중에서 Head, LeftHand, RightHand만 조절하고
		// 나머지는 에니메이션의 정보를 그대로 따라감.
		
		if( null != m_Head ) m_Head.localScale = Vector3.one * m_HeadScale;
		
		if( null != m_LeftHand ) m_LeftHand.localScale = Vector3.one * m_HandScale;
		if( null != m_RightHand ) m_RightHand.localScale = Vector3.one * m_HandScale;
		
	}
}
