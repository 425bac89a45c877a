/*
 * Sets the object's yaw when xr_GameData.cameraType changes: 20 degrees for types 3 and 4, -20 for
 * 5 and 6, and 0 otherwise.
 */
using UnityEngine;

public class xr_jRotation : MonoBehaviour {
	/// <summary>
	/// Starts at 0, so cameraType 0 at startup causes no change.
	/// </summary>
	int oldCameraType=0;
	Transform m_Transform;
	void Awake () {
		m_Transform = transform;
	}
	void Update () {
		if(xr_GameData.instance.pause){
			return;
		}
		if(oldCameraType != xr_GameData.instance.cameraType){
			oldCameraType = xr_GameData.instance.cameraType;
			// Clearing yaw first returns every other type to 0.
			m_Transform.localEulerAngles = new Vector3(m_Transform.localEulerAngles.x,0f,m_Transform.localEulerAngles.z);
			if(xr_GameData.instance.cameraType==3 || xr_GameData.instance.cameraType==4){
				m_Transform.localEulerAngles = new Vector3(m_Transform.localEulerAngles.x,20f,m_Transform.localEulerAngles.z);
			}
			if(xr_GameData.instance.cameraType==5 || xr_GameData.instance.cameraType==6){
				m_Transform.localEulerAngles = new Vector3(m_Transform.localEulerAngles.x,-20f,m_Transform.localEulerAngles.z);
			}
		}
	}
}
