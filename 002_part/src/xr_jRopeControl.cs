/*
 * Drives a rope's spin angle each physics step and stores it in the shared xr_GameData.ropeAngle.
 * FixedUpdate also uses that angle to place and fade a shadow, dim a point light and play rope
 * sounds. In a networked game on the side where ActiveUserIndex is 1, the angle is eased toward a
 * value received in receiveFData[0]. Otherwise it is simulated locally from ropeSpeed, using
 * random timed phases that push the speed up or down or reverse ropeDir.
 */
using UnityEngine;

public class xr_jRopeControl : MonoBehaviour {
	/// <summary>
	/// Counts simulated steps; it spaces the speed pushes and is added into the random draws.
	/// </summary>
	int	frameCnt=0;
	/// <summary>
	/// Push interval in steps: ropeSpeed changes by 2 on every isPlus-th frame, and 0 turns pushing
	/// off.
	/// </summary>
	int isPlus=0;
	/// <summary>
	/// Steps left in the current phase; a new phase is picked once it reaches 0 or below.
	/// </summary>
	int isCnt=0;
	int	isPlDir=0;
	bool	flgT25=false;
	/// <summary>
	/// Stays 1 until the first phase is picked, which holds back the low-speed boosts below.
	/// </summary>
	int ropeFr = 1;
	public bool	ropeGO=true;
	int ropeStop=0;
	bool	breakSpeed=false;
	bool	accelSpeed=false;
	Light pLight;
	public Transform pointLight;
	public Transform ropeShadow;
	public MeshRenderer ropeShadowMR;
	float ropeAlpha = 1f;
	public AudioSource audioComing;
	public AudioSource audioGround;
	bool audioComingOneShot=false;
	bool audioGroundOneShot=false;
	public cSoundController groundCtrl;
	public cSoundController comingCtrl;
	Transform m_Transform;
	void Start () {
		m_Transform=transform;
		pLight = pointLight.GetComponent<Light>();
	}
	void Update () {
	}
	void FixedUpdate () {
		if(cSceneManager.instance.Fading){
			return;
		}
		if(xr_GameData.instance.pause){
			return;
		}
		if(cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy && cGlobalManager.instance.ActiveUserIndex ==1 ){
			// Alpha is |sin((angle+180)/2)|*0.5, so it is 0.5 at angle 0 and 0 at 180.
			ropeAlpha = Mathf.Abs(Mathf.Sin((xr_GameData.instance.ropeAngle+180f)*0.5f*Mathf.Deg2Rad)*0.5f);
			ropeShadowMR.material.SetColor("_TintColor", new Color(0.5f,0.5f,0.5f,ropeAlpha));
			ropeShadow.localPosition = new Vector3(0f,0.05f,Mathf.Sin(-xr_GameData.instance.ropeAngle*Mathf.Deg2Rad)*15);
			// Light is off below 250 degrees and reaches its 0.2 cap at 252.
			pLight.intensity = (xr_GameData.instance.ropeAngle-250f)/10f;
			pLight.intensity = Mathf.Clamp(pLight.intensity,0f,0.2f);
			pointLight.LookAt(new Vector3(0f,0f,0f));
			if(xr_GameData.instance.mainState!=MAINSTATE.sMAIN_PLAY){
				xr_GameData.instance.ropeAngle=180f;
				xr_GameData.instance.receiveFData[0]=180f;
				m_Transform.localEulerAngles=new Vector3(xr_GameData.instance.ropeAngle,0f,0f);
				return;
			}
			//--------------
			int ropeDirT = Mathf.FloorToInt(xr_GameData.instance.receiveFData[0])/10000;
			// The integer part divided by 10000 is a direction, and the rest is the angle; 10270.5
			// gives direction 1 and angle 270.5, and only the angle is applied.
			float ropeAngleT = xr_GameData.instance.receiveFData[0]-ropeDirT*10000;
			// LerpAngle moves 20% of the way each step along the shorter arc, so the result can
			// leave 0..360 and is wrapped back below.
			xr_GameData.instance.ropeAngle = Mathf.LerpAngle(xr_GameData.instance.ropeAngle,ropeAngleT,0.20f);
			if(xr_GameData.instance.ropeAngle>360f){
				xr_GameData.instance.ropeAngle-=360f;
			}
			if(xr_GameData.instance.ropeAngle<0f){
				xr_GameData.instance.ropeAngle+=360f;
			}
			//--------------
			m_Transform.localEulerAngles=new Vector3(xr_GameData.instance.ropeAngle,0f,0f);
			return;
		}
		if(!ropeGO){
			return;
		}
		//--------------
		ropeAlpha = Mathf.Abs(Mathf.Sin((xr_GameData.instance.ropeAngle+180f)*0.5f*Mathf.Deg2Rad)*0.5f);
		ropeShadowMR.material.SetColor("_TintColor", new Color(0.5f,0.5f,0.5f,ropeAlpha));
		ropeShadow.localPosition = new Vector3(0f,0.05f,Mathf.Sin(-xr_GameData.instance.ropeAngle*Mathf.Deg2Rad)*15);
		pLight.intensity = (xr_GameData.instance.ropeAngle-250f)/10f;
		pLight.intensity = Mathf.Clamp(pLight.intensity,0f,0.2f);
		pointLight.LookAt(new Vector3(0f,0f,0f));
		//--------------
		if(xr_GameData.instance.mainState!=MAINSTATE.sMAIN_PLAY){
			xr_GameData.instance.ropeAngle=180f;
			m_Transform.localEulerAngles=new Vector3(xr_GameData.instance.ropeAngle,0f,0f);
			return;
		}
		// A speed inside (-1,1) holds the rope still for 4 steps before it moves again.
		if(ropeStop!=0){
			ropeStop--;
			return;
		}
		if(xr_GameData.instance.ropeSpeed>-1 && xr_GameData.instance.ropeSpeed<1){
			ropeStop=4;
		}
		frameCnt++;
		//--------------
		float t = xr_GameData.instance.mainTimerMax-xr_GameData.instance.mainTimer;
		// Within the first 1.4 of mainTimerMax minus mainTimer, when the rope is within 5 degrees
		// of 0, speed snaps to 70 with its current sign.
		if(t<1.4f && !breakSpeed){
			if(xr_GameData.instance.ropeAngle<5f || xr_GameData.instance.ropeAngle>355f){
				int tempDir = xr_GameData.instance.ropeSpeed<0 ? -1 : 1;
				xr_GameData.instance.ropeSpeed = 70*tempDir;
				breakSpeed=true;
			}
		}
		if(accelSpeed){
			xr_GameData.instance.ropeSpeed -= 5;
			if(xr_GameData.instance.ropeSpeed<100){
				accelSpeed=false;
			}
		}else if(breakSpeed){
			// Braking takes 1% per step, plus another 10% while the angle is between 160 and 200.
			xr_GameData.instance.ropeSpeed = xr_GameData.instance.ropeSpeed*99/100;
			if(xr_GameData.instance.ropeAngle>160f && xr_GameData.instance.ropeAngle<200f){
				xr_GameData.instance.ropeSpeed = xr_GameData.instance.ropeSpeed*90/100;
			}
		}else{
			// Sets up a single 480-step phase that pushes every 8th frame in the current ropeDir.
			if(t<xr_GameData.instance.mainTimerMax/2f && !flgT25){
				flgT25=true;
				isCnt=480;
				isPlus=8;
				isPlDir = xr_GameData.instance.ropeDir;
			}

			if(isCnt<=0){
				ropeFr = 0;
				// The remainder keeps the sign of the sum, so it spans -59..59; with mainTimer 20,
				// a draw below 30 reverses ropeDir for 210 steps.
				if((randMax() + frameCnt) %60 < xr_GameData.instance.mainTimer+10f){
					isCnt=210;
					isPlus=3;
					xr_GameData.instance.ropeDir = 1-xr_GameData.instance.ropeDir;
				}else if((randMax() + frameCnt) %100 < 90){
					// A remainder of -5 gives isPlus 0, which the check below skips, so frameCnt %
					// isPlus never divides by zero.
					isPlus = (randMax() + frameCnt) % _get_Lv_max_sp() + 5;
					isCnt = (randMax() + frameCnt) % _get_Lv_max_cnt() + 100;
					// Pushes mostly against a fast rope: above 100, direction 0 slows with 95%
					// odds, and below 70 it speeds up with 30% odds.
					switch(xr_GameData.instance.ropeDir){
					case 0:
						if(xr_GameData.instance.ropeSpeed < 70 && randMax()%100 < 30){
							isPlDir=0;
						}else if(xr_GameData.instance.ropeSpeed> 100 && randMax()%100 < 95){
							isPlDir=1;
						}else{
							if(randMax()%100 < 30){
								isPlDir=0;
							}else{
								isPlDir=1;
							}
						}
						break;
					case 1:
						if(xr_GameData.instance.ropeSpeed > -70 && randMax()%100 < 30){
							isPlDir=1;
						}else if(xr_GameData.instance.ropeSpeed < -100 && randMax()%100 < 95){
							isPlDir=0;
						}else{
							if(randMax()%100 < 30){
								isPlDir=1;
							}else{
								isPlDir=0;
							}
						}
						break;
					}
				}else{
					// Pushes so rarely that the rope mostly coasts for up to 99 steps.
					isPlus=10000;
					isCnt = (randMax() + frameCnt) % 100;
				}
			}
			isCnt--;
			if(isPlus != 0){
				switch(isPlDir){
				case 0:
					if(frameCnt%isPlus == 0){
						xr_GameData.instance.ropeSpeed+=2;
					}
					break;
				case 1:
					if(frameCnt%isPlus == 0){
						xr_GameData.instance.ropeSpeed-=2;
					}
					break;
				default:
					break;
				}
			}
			// Past 110 in either direction the speed is cut by 4 each step, and once ropeFr is 0,
			// slow speeds are raised toward 50.
			switch(xr_GameData.instance.ropeDir){
			case 0:
				if(xr_GameData.instance.ropeSpeed > 110){
					xr_GameData.instance.ropeSpeed -= 4;
				}
				if(xr_GameData.instance.ropeSpeed < 15 && ropeFr == 0){
					xr_GameData.instance.ropeSpeed += 2;
				}else if(xr_GameData.instance.ropeSpeed < 50 && ropeFr == 0){
					xr_GameData.instance.ropeSpeed += 4;
				}
				break;
			case 1:
				if(xr_GameData.instance.ropeSpeed < -110){
					xr_GameData.instance.ropeSpeed += 4;
				}
				if(xr_GameData.instance.ropeSpeed > -15 && ropeFr == 0){
					xr_GameData.instance.ropeSpeed -= 2;
				}else if(xr_GameData.instance.ropeSpeed > -50 && ropeFr == 0){
					xr_GameData.instance.ropeSpeed -= 4;
				}
				break;
			}
		}
		float dTemp = 0f;
		// The divisor is 14 above 15 seconds left and then grows from 15 to 30; speed 70 moves 5
		// degrees per step at mainTimer 16 but about 2.3 at 0.
		if(xr_GameData.instance.mainTimer<=15f){
			dTemp = 30f-xr_GameData.instance.mainTimer;
		}else{
			dTemp = 14f;
		}
		xr_GameData.instance.ropeAngle+=xr_GameData.instance.ropeSpeed/dTemp;
		if(xr_GameData.instance.ropeAngle>360f){
			xr_GameData.instance.ropeAngle-=360f;
		}
		if(xr_GameData.instance.ropeAngle<0f){
			xr_GameData.instance.ropeAngle+=360f;
		}
		m_Transform.localEulerAngles=new Vector3(xr_GameData.instance.ropeAngle,0f,0f);

		if(!audioComingOneShot){
			audioComing.Play();
			audioComingOneShot=true;
		}
		// Volume is 0 within 60 degrees of 180 and rises to 1 at 0; angle 300 gives 0.5.
		comingCtrl.SetVolume(Mathf.Clamp(Mathf.Abs(xr_GameData.instance.ropeAngle-180f)-60f,0f,120f)/120f);
		if(xr_GameData.instance.ropeAngle<10f || xr_GameData.instance.ropeAngle>350f){
			// Plays once each time the angle enters the 20-degree window around 0, and the flag
			// clears when it leaves.
			if(!audioGroundOneShot){
				groundCtrl.SetVolume(0.7f);
				audioGround.Play();
				audioGroundOneShot=true;
			}
		}else{
			audioGroundOneShot=false;
		}
	}
	int randMax(){
		// The upper bound is exclusive, and callers add frameCnt to the result.
		return Random.Range(int.MinValue,int.MaxValue);
	}
	private int _get_Lv_max_sp(){
		int[] lvMax = new int[]{2000,1000,12,2,1};
		// Always returns 12, and the cnt helper below always returns 200.
		return lvMax[2];
	}
	private int _get_Lv_max_cnt(){
		int[] lvMax = new int[]{400,300,200,100,10};
		return lvMax[2];
	}
}
