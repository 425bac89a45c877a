using UnityEngine;

/// <summary>
/// Makes the camera target follow the player along z only.
/// </summary>
public class xr_sCameraTarget : MonoBehaviour
{
 //프라이빗 변수
 Transform m_Transform;

 //함수
 void Awake()
 {
  m_Transform = transform;
 }
 
 // Use this for initialization
 void Start()
 {

 }
 
 // Update is called once per frame
 void Update()
 {
  if( xr_GameData.instance.pause ) return;
  
  // The player's world z is written into the local z, which lines up only if the parent adds no
  // offset on z.
  m_Transform.localPosition = new Vector3( m_Transform.localPosition.x, m_Transform.localPosition.y, xr_GameData.instance.player.position.z );
  
 }
 
}
