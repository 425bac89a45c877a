/*
 * Draws a "completed" banner centered on screen that shrinks from three times its size down to
 * full size and then fades, while the shared completed state is sUI_PROCESS. FixedUpdate runs the
 * timing. While the state is sUI_WAIT it resets the delay, scale, alpha and sound flag. Once the
 * delay runs out it plays the completion sounds once, shrinks and fades the banner, and finally
 * sets the state to sUI_DONE. Update turns the current scale into a centered rect, and OnGUI draws
 * the texture there.
 */
using UnityEngine;

public class xr_uiCompleted : MonoBehaviour
{
	public Texture2D m_Completed;
	
	// Use this for initialization
	void Start () {
		if (Application.loadedLevelName == "G4_Rhino"){
			// In the "G4_Rhino" level the banner is drawn at screen center instead of 50 pixels
			// above it.
			m_CompletedOffset = new Vector2(0, 0);
		}
	
	}
	

	private Vector2 m_CompletedOffset = new Vector2(0, -50);
	private Vector2 m_CompletedSize = new Vector2(288, 60);

	/// <summary>
	/// Scale multiplier on m_CompletedSize; it starts at 3 and is multiplied by ratio every fixed
	/// step until it bottoms out at 1.
	/// </summary>
	private float currSize = 3;
	private float ratio = 0.915f;
	
	/// <summary>
	/// Scaled seconds spent at full size: the fade starts after 1 and the banner finishes after 2.
	/// </summary>
	private float frameCnt = 0;
	
	private Color m_Color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	
	private float waitTime = 1.0f;
	public AudioClip audioCompleted;
	public AudioClip audioCompleted2;
	public AudioClip audioPeopleCheer;
	
	private bool soundOneShot = false;
		
	void FixedUpdate(){
		if(xr_GameData.instance.pause){
			return;
		}
		if(xr_GameData.instance.completed == UISTATE.sUI_WAIT){
			if (Application.loadedLevelName == "G4_Rhino"){
				waitTime = 0;
			}
			else
				waitTime = 1.8f;
			currSize = 3;
			ratio = 0.915f;
			frameCnt = 0;
			soundOneShot = false;
			m_Color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}
		
		// The delay counts down on every unpaused step in any state, so a 1.8 delay lasts about
		// 2.16 seconds at the 0.8334 rate.
		waitTime -= Time.fixedDeltaTime * 0.8334f;
		if(waitTime > 0){return;}
		
		
		if(xr_GameData.instance.completed == UISTATE.sUI_PROCESS){
			if(!soundOneShot){
				soundOneShot = true;
				if (Application.loadedLevelName == "G4_Rhino"){
					if (xr_GameData.instance.playerOrder == 0) {
						cSoundManager.instance.playSound(audioCompleted);
					}
					else {
						cSoundManager.instance.playSound(audioCompleted2);
					}
				}
				else
					cSoundManager.instance.playSound(audioCompleted);

				if(audioPeopleCheer != null){
					cSoundManager.instance.playSound(audioPeopleCheer);					
				}
			}
			
			// Starting at 3 and multiplying by 0.915, the scale drops below 1 on the 13th step (3
			// × 0.915^13 ≈ 0.94), and frameCnt starts counting from then on.
			currSize *= ratio;
			if(currSize < 1.0f){
				currSize = 1.0f;
				frameCnt += Time.deltaTime * 0.8334f;
			}
			
			if(frameCnt > 1.0f && m_Color.a > 0){
				// From 0.5, alpha reaches zero or below after about 12 fixed steps.
				m_Color.a -= 0.04167f;
			}
			
			if(frameCnt > 2.0f){
				// Leaving sUI_PROCESS stops OnGUI from drawing the banner.
				xr_GameData.instance.completed = UISTATE.sUI_DONE;
			}
		}		
	}

	private Vector2 size;
	private Rect screenRect;
	
	void Update(){
		if(xr_GameData.instance.pause){
			return;
		}
		
		size = m_CompletedSize * currSize;

		screenRect = 
			new Rect(	Screen.width / 2 + m_CompletedOffset.x - size.x / 2,
						Screen.height / 2 + m_CompletedOffset.y - size.y / 2,
						size.x,
						size.y	);

	}

	void OnGUI(){
		
		// Drawing happens only on Repaint events, so it is not repeated for layout or input
		// events.
		if(Event.current.type != EventType.Repaint){return;}
		if(xr_GameData.instance.completed != UISTATE.sUI_PROCESS){return;}
		if(waitTime > 0){return;}

		Graphics.DrawTexture(screenRect, m_Completed, new Rect(0, 0, 1, 1), 0, 0, 0, 0, m_Color);		
	}
}
