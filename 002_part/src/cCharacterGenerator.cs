using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Merges a character clone and its parts into one skinned mesh driven by the clone's bones.
/// </summary>
public class cCharacterGenerator
{
	// 캐릭터 모양과 본, 그리고 파츠의 모양과 본을 입력하면 캐릭터 한 개의 캐릭터로 합침.
	// '캐릭터 + 파츠' 이런 형태로 합침. 배열 짜 맞추기.
	// 오브젝트는 하나 그렇다면 생성비용은 그다지 비싸지 않다.
	// 하지만, 캐릭터와 파츠의 모든 정점과 삼각형을 합친다는 점과 Animation 컴포넌트를 유지하고 있다는 점에서
	// 게임 내 여러명이 사용할 경우 느려질 가능성이 있음.
	
	// 캐릭터 원형 하나, 파츠(원형)
	public static GameObject CreateCharacter( GameObject rootObj, GameObject[] parts, cStringHolder[] holder )
	{
		// 리턴 대상이 됨.
		// 캐릭터의 원형(Origin)을 생성
		// 클론(기존 오브젝트의 형태와 본, 애니메이션을 복사함.) 생성
		GameObject newObj = (GameObject) GameObject.Instantiate( rootObj );
		
		// 생성된 오브젝트에 SkinnedMeshRenderer 컴포넌트 붙이고(외모를 담당할 컴포넌트)
		SkinnedMeshRenderer renderer = newObj.AddComponent<SkinnedMeshRenderer>();
		
		
		
		
		// 캐릭터 오브젝트와 각종 파츠의 정점들을 합쳐서 하나의 메쉬로 만듦.
		// 이 부분이 부하가 큼. 성능에 치명적인 지점.
		List<CombineInstance> combineList = new List<CombineInstance>();
		
		// 오브젝트의 Rendering에 사용될 재질
		List<Material> mats = new List<Material>();
		
		// 오브젝트의 본들의 리스트
		List<Transform> bones = new List<Transform>();
		
		
		// 본들을 임시로 가져옴.
		Transform[] tempBones = newObj.GetComponentsInChildren<Transform>();
		
		
		
		// 파츠를 루프로 돌면서
		for( int i = 0; i < parts.Length; ++i )
		{
			// 파츠의 Renderer Component를 얻어와서
			
			GameObject part = parts[i];
			
			// A null slot is skipped, so callers can pass sparse arrays; holder[i] is read only
			// for parts that are not null.
			if( null == part )
				continue;
			
			SkinnedMeshRenderer partRenderer = part.GetComponent<SkinnedMeshRenderer>();
			
			// 파츠의 재질을 리스트에 추가.
			Material[] partMats = partRenderer.sharedMaterials;
			// One material is added per submesh, in the same order as the combine entries, so that
			// submesh i draws with material i.
			mats.AddRange( partMats );
			
			for( int j = 0; j < partRenderer.sharedMesh.subMeshCount; ++j )
			{
				// 서브메쉬 하나당 CombineInstance 하나씩 추가
				CombineInstance instance;
				instance = new CombineInstance();
				
				// 원래 정점들
				instance.mesh = partRenderer.sharedMesh;
				instance.subMeshIndex = j;
				
				combineList.Add( instance );
				
			}
			
			// 본들을 리스트에 추가.
			// 본 이름을 홀더의 문자열 목록에서 가져옴.
			foreach( string bo in holder[i].content )
			{
				foreach( Transform tempBone in tempBones )
				{
					// Bones are matched by name against the clone's hierarchy. A name with no
					// match adds nothing, which shifts the bone indices of every later part.
					if( bo != tempBone.name )
						continue;
					
					bones.Add( tempBone );
					break;
				}
			}
		}
		
		
		
		// 합칠 메쉬 정보(combineList) 넘겨주고 합침. 
		// 여기가 성능에 큰 부하를 미침.
		// 서브메쉬는 합치지 않고(파츠별 재질 유지), 변환 행렬은 적용하지 않음.
		renderer.sharedMesh = new Mesh();
		// mergeSubMeshes is false, which keeps one submesh per part material; useMatrices is
		// false, so part vertices are used as stored, in the clone's bind space.
		renderer.sharedMesh.CombineMeshes( combineList.ToArray(), false, false );
		
		// 파츠들의 본들을 대입
		renderer.bones = bones.ToArray();
		// 파츠들의 재질을 대입
		renderer.materials = mats.ToArray();
		
		
		
		// 메쉬 퀄리티(에니메이션로 인해 변형될 때 정점당 영향을 주는 본의 수: 2개)
		renderer.quality = SkinQuality.Bone2;
		
		// 화면(렌더카메라) 밖 일때도 본 움직임 계속 업데이트
		renderer.updateWhenOffscreen = true;
		
		return newObj;
	}
}
