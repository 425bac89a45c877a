/*
 * Tilts the floor around its yaw from both characters' shared positions and gorillaPos, easing
 * toward that target each frame.
 */
using UnityEngine;

public class xr_bFloorControl : MonoBehaviour {
	
	public bool isFloor = true;
	
	private Vector3 floorTarget = Vector3.zero;
	
	private float player1_pos = 0.0f;
	private float player2_pos = 0.0f;
	private float gorilla_pos = 0.0f;
	
	private int player1_cnt = 0;
	private int player2_cnt = 0;
	
	private Transform m_Transform;
	
	void Awake(){
		m_Transform = transform;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	void Update () {
		if(xr_GameData.instance.pause) return;
		if(!isFloor) return;
		
		// Positions are sampled only while the fall counters are zero. Once a character falls, its
		// last value holds for 5 frames and is then zeroed; this class never resets the counters.
		// Scale example: stSpeed 80 gives 3.25 + 0.3 = 3.55.
		if(player1_cnt == 0) {
			if(cGlobalManager.instance.ActiveUserIndex == 2) {
				player1_pos = xr_GameData.instance.player.position.x * (5.20f + (100 - xr_GameData.instance.player.stSpeed) * 0.015f);
			} else {
				player1_pos = xr_GameData.instance.player.position.x * (3.25f + (100 - xr_GameData.instance.player.stSpeed) * 0.015f);
			}
		}
		if(player2_cnt == 0) player2_pos = xr_GameData.instance.npc.position.x * (3.25f + (100 - xr_GameData.instance.player.stSpeed) * 0.015f);
		gorilla_pos = xr_GameData.instance.gorillaPos * 11.0f * 63.75f;

		if(xr_GameData.instance.player.bState == BALASTATE.sBALA_FALL || xr_GameData.instance.player.bState == BALASTATE.sBALA_END) {
			player1_cnt++;
			if(player1_cnt > 5) {
				player1_pos = 0.0f;
			}
		}
		// A jumping character adds no weight.
		if(xr_GameData.instance.player.bState == BALASTATE.sBALA_JUMP){
			player1_pos = 0.0f;
		}

		if(xr_GameData.instance.npc.bState == BALASTATE.sBALA_FALL || xr_GameData.instance.npc.bState == BALASTATE.sBALA_END) {
			player2_cnt++;
			if(player2_cnt > 5) {
				player2_pos = 0.0f;
			}
		}
		if(xr_GameData.instance.npc.bState == BALASTATE.sBALA_JUMP){
			player2_pos = 0.0f;
		}
		
		// A fifth of the summed weights becomes the yaw in degrees; it is forced level during the
		// opening half second and on result or end.
		float calc_pos = (player1_pos + player2_pos + gorilla_pos) * 0.2f;
		if(xr_GameData.instance.mainTimerMax - xr_GameData.instance.mainTimer < 0.5f) calc_pos = 0.0f;
		if(xr_GameData.instance.mainState == MAINSTATE.sMAIN_RESULT || xr_GameData.instance.mainState == MAINSTATE.sMAIN_END) {
			calc_pos = 0.0f;
		}
		
		floorTarget = new Vector3(90.0f, calc_pos, 0.0f);
		// Pitch stays at 90, and the rotation moves 10% toward the target per frame.
		m_Transform.localRotation = Quaternion.Slerp(m_Transform.localRotation, Quaternion.Euler(floorTarget), 0.1f);
	}
}
