using UnityEngine;

/// <summary>
/// Shop idle loop: the base animation plays twice, then one of motion1 to motion3 plays once, then
/// it fades back to base.
/// </summary>
public class cShopPlayerAnimation : MonoBehaviour
{
	// 현재 에니메이션 이름
	string m_CurAniName;
	
	// 애니메이션 횟수
	int m_AniCnt;
	
	void Awake() 
	{
		// 모델의 기본자세는 N만큼 에니메이션 반복함.
		animation["base"].wrapMode = WrapMode.Loop;
		animation["base"].speed = 1.0f;
		
		
		
		// 기본 자세 이외에는 1번만 함.
		animation["motion1"].wrapMode = WrapMode.ClampForever;
		animation["motion1"].speed = 1.0f;
		
		animation["motion2"].wrapMode = WrapMode.ClampForever;
		animation["motion2"].speed = 1.0f;
		
		animation["motion3"].wrapMode = WrapMode.ClampForever;
		animation["motion3"].speed = 1.0f;
		
		
		// 처음 에니메이션은 기본 에니메이션으로
		m_CurAniName = "base";
		
		// 에니메이션 플레이
		animation.Play( m_CurAniName );
	}
	
	public void SetAnimation( string name, float time, int aniCnt )
	{
		m_CurAniName = name;
		
		// 에니메이션 플레이
		animation.Play( m_CurAniName );
		// The caller may start the clip from any time, for example to continue another character's
		// animation where it was.
		animation[m_CurAniName].time = time;
		
		m_AniCnt = aniCnt;
	}
	
	public string CurAniName
	{
		get
		{
			return m_CurAniName;
		}
	}
	
	public float CurAniTime
	{
		get
		{
			return animation[m_CurAniName].time;
		}
	}
	
	public int CurAniCnt
	{
		get
		{
			return m_AniCnt;
		}
	}
	
	
	void Update()
	{
		// 에니메이션의 시간이 그 에니메이션의 길이 보다 많으면
		if( animation[m_CurAniName].time >= animation[m_CurAniName].length )
		{
			// 에니메이션 횟수 증가
			m_AniCnt++;

			// 기본 에니메이션이 끝났으면 되돌림. Repeat 같은 기능
			if( "base" == m_CurAniName )
			{
				// The base clip is wrapped by hand, so m_AniCnt counts its loops; ClampForever
				// motions stay at their end and count once.
				animation.Rewind( m_CurAniName );
			}
		}
		
		
		// 기본 에니메이션이 아니면
		if( "base" != m_CurAniName )
		{
			// 에니메이션을 1회 했다면
			if( 1 == m_AniCnt )
			{
				// 그리고 에니메이션 횟수를 초기화
				m_AniCnt = 0;
				m_CurAniName = "base";
				
				// 에니메이션을 부드럽게 합침
				animation.CrossFade( m_CurAniName, 0.4f, PlayMode.StopSameLayer );
			}
		}
		// 기본 에니메이션이면
		else
		{
			// 에니메이션을 2회 했다면
			if( 2 == m_AniCnt )
			{
				// 기본 에니메이션이 아닌 랜덤으로 돌림.
				m_CurAniName = "motion";
				
				// 1 ~ 3 중 랜덤
				int rand = Random.Range( 1, 4 );
				
				m_CurAniName += rand.ToString();
				
				// 에니메이션을 부드럽게 합침
				animation.CrossFade( m_CurAniName, 0.4f, PlayMode.StopAll );
				
				m_AniCnt = 0;
				
			}
		}
		
		
		
		
	}
	
}
