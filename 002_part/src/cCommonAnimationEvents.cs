using UnityEngine;

/// <summary>
/// Holds the eye and mouth materials and filters out repeated animation-event sounds.
/// </summary>
public class cCommonAnimationEvents : MonoBehaviour
{
	// 눈, 입의 재질과 에니메이션 이벤트의 소리를 관리하는 컴포넌트.
	
	// 텍스쳐를 바꿔서 눈, 입의 모양을 조절할 것.
	
	// 입
	public Material mouthMat;
	// 눈
	public Material eyeMat;
	
	public bool initMouthMat;
	public bool initEyeMat;
	
	
	int m_SoundPrevFrame;
	
	AudioClip m_PrevSound;
	
	// 사운드 볼륨 조절
	float m_SoundVolume = 1.0f;
	// 애니메이션의 볼륨 비율 조절
	float m_SoundRatio = 1.0f;
	
	void Start()
	{
		// 파츠 중에서 눈, 입을 찾음.
		SkinnedMeshRenderer renderer = GetComponentInChildren<SkinnedMeshRenderer>();
		if( null == renderer )
		{
			return;
		}
		
		// 오브젝트의 모든 재질 중에서
		Material[] mats = renderer.materials;
		
		
		foreach( Material mat in mats )
		{
			// 이름이 같은 것을 찾음.
			
			if( null != mouthMat && mat.name.Contains( mouthMat.name ) )
			{
				mouthMat = mat;
				initMouthMat = true;
			}
			
			if( null != eyeMat && mat.name.Contains( eyeMat.name ) )
			{
				eyeMat = mat;
				initEyeMat = true;
			}
		}
	}
	
	void FixedUpdate()
	{
		// The counter counts physics steps, not rendered frames, since it advances in FixedUpdate.
		m_SoundPrevFrame++;
	}
	
	public void playSound( AudioClip sound )
	{
		// 소리가 편집기상이든 에니메이션상이든 자주 들림.
		// 완화를 위해 예전 소리 등록을 찾아서 걸르기
		
		// 예전에 한 소리와 이번의 소리가 같고
		// playSound의 호출이 2프레임 이내면
		// 재생하지 않는다.
		if( m_PrevSound == sound && m_SoundPrevFrame < 2 )
		{
			return;
		}
		
		
		// 캐릭터 마다 볼륨 조절은 setVolume, setVolumeRatio를 통해서
		cSoundManager.instance.playSound( sound, m_SoundVolume*m_SoundRatio );
		
		// 볼륨을 초기화하고
		m_SoundVolume = 1.0f;
		m_SoundPrevFrame = 0;
		m_PrevSound = sound;
		
	}
	
	// 다음 소리 볼륨 조절
	public void setVolume( float volume )
	{
		m_SoundVolume = volume;
	}
	
	// 눈 관련
	public void changeEye( Texture2D tex )
	{
		if( initEyeMat )
		{
			// 텍스쳐 바꿈
			eyeMat.mainTexture = tex;
		}
	}
	
	// 입 관련
	public void changeMouth( Texture2D tex )
	{
		if( initMouthMat )
		{
			// 텍스쳐 바꿈
			mouthMat.mainTexture = tex;
		}
	}
	
	// 소리 비율 조절
	public void setVolumeRatio( float ratio )
	{
		m_SoundRatio = ratio;
	}
}
