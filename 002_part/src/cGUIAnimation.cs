/*
 * Slides a GUI object between m_InPosition and m_OutPosition. SetIn and SetOut start a move,
 * FixedUpdate advances it, and the two End states are resting points; resting out deactivates the
 * object. Start places the object from the state set in the inspector: at the in position for
 * as_inEnd or as_out, otherwise at the out position.
 */
using UnityEngine;

public class cGUIAnimation : MonoBehaviour {
		public enum aniState_e {
			as_in,
			as_out,
			as_inEnd,
			as_outEnd
		}
	
		public Vector3 m_InPosition;
		public Vector3 m_OutPosition;
		public float m_InSpeed = 1f;
		public float m_OutSpeed = 1f;
		public aniState_e m_State = aniState_e.as_inEnd;
	
		Transform m_Transform;
		
		private void Start()
		{
			m_Transform = GetComponent<Transform>();
			if (m_State == aniState_e.as_inEnd || m_State == aniState_e.as_out) {
				m_Transform.position = m_InPosition;
			}
			else {
				if (m_State == aniState_e.as_outEnd) gameObject.SetActiveRecursively(false);
				m_Transform.position = m_OutPosition;
			}
		}
	
		private void FixedUpdate()
		{
			switch(m_State) {
				case aniState_e.as_in:
					processIn();
					break;
				case aniState_e.as_out:
					processOut();
					break;
			}
		}
		
		private void processIn()
		{
			Vector3 dir = m_InPosition - m_Transform.position;
			float mag = dir.magnitude;
			if (mag > 0.0001f) {
				dir.Normalize();
				// Each step covers the fraction m_InSpeed of the remaining distance, so the move
				// eases out. With 0.2 it covers 20%, then 16%, of the start gap, until within
				// 0.0001, where it snaps to the target.
				m_Transform.position += dir*m_InSpeed*mag;
			}
			else {
				m_State = aniState_e.as_inEnd;
				m_Transform.position = m_InPosition;
			}
		}
		
		private void processOut()
		{
			Vector3 dir = m_OutPosition - m_Transform.position;
			float mag = dir.magnitude;
			if (mag > 0.0001f) {
				dir.Normalize();
				m_Transform.position += dir*m_OutSpeed*mag;
			}
			else {
				m_State = aniState_e.as_outEnd;
				m_Transform.position = m_OutPosition;
				gameObject.SetActiveRecursively(false);
			}
		}
		
		public void SetIn()
		{
			// While resting in, the state stays unchanged, but the object is still reactivated.
			// SetOut does not reactivate.
			if(m_State != aniState_e.as_inEnd) m_State = aniState_e.as_in;
			gameObject.SetActiveRecursively(true);
		}
		
		public void SetOut()
		{
			if(m_State != aniState_e.as_outEnd) m_State = aniState_e.as_out;
		}
		
		public void SetInEnd()
		{
			m_State = aniState_e.as_inEnd;
			m_Transform.position = m_InPosition;
			gameObject.SetActiveRecursively(true);
		}
		
		public void SetOutEnd()
		{
			m_State = aniState_e.as_outEnd;
			m_Transform.position = m_OutPosition;
			gameObject.SetActiveRecursively(false);
		}
}
