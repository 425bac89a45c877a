/*
 * Draws the distance as large digits, using the tracked character's z position rounded up, plus
 * two smaller record readouts that blink when they appear. Update advances the blink counters for
 * each record. It keeps separate arrays for playerOrder 0 (rhinoRecord, flickerCnt) and for other
 * orders (rhinoRecord2, flickerCnt2). Once the main state is sMAIN_END, it keeps counting up on
 * the higher record. OnGUI picks the array set by playerOrder and splits each number into digits,
 * least significant first. It draws every digit as one cell of a ten-cell strip texture.
 */
using UnityEngine;

public class xr_uiDistance : MonoBehaviour
{
	public bool isLeft;
	public Texture2D buleM;
	public Texture2D order;
	public Texture2D numberTextureS;
	public Texture2D numberTextureL;

	private Vector2 distOffset = new Vector2(30, 42);
	private Vector2 distSize = new Vector2(11, 15);
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// A record starts blinking once it is nonzero and is not the one indexed by rhinoDone. Its
	/// counter stops at 80, so it is hidden for frames 20–39 and 60–79 and then stays visible.
	/// </summary>
	private bool[] flicker = new bool[2];
	private int[] flickerCnt = new int[2];
	
	private bool[] flicker2 = new bool[2];
	private int[] flickerCnt2 = new int[2];
	
	private int highScore;
	
	private int frameCnt = 0;
	void Update () {
		
		if(xr_GameData.instance.pause){
			return;
		}
		
		if(xr_GameData.instance.playerOrder == 0){
			for(int i=0;i<2;i++){
				if(xr_GameData.instance.rhinoRecord[i] !=0 && xr_GameData.instance.rhinoDone !=i)
					flicker[i] = true;
				if(flicker[i]  && flickerCnt[i] < 80)
					flickerCnt[i]++;
			}
			
			if(xr_GameData.instance.mainState == MAINSTATE.sMAIN_END){
				// On a tie, index 1 is treated as the higher record.
				if(xr_GameData.instance.rhinoRecord[0]<=xr_GameData.instance.rhinoRecord[1])
					highScore = 1;
				else
					highScore = 0;
				
				flickerCnt[highScore]++;
				// Wrapping by 10000 keeps the counter bounded, and because 10000/20 is even the
				// visible/hidden phase does not jump.
				if(flickerCnt[highScore] > 10000)
					flickerCnt[highScore]-= 10000;
			}
		}else{
			for(int i=0;i<2;i++){
				if(xr_GameData.instance.rhinoRecord2[i] !=0 && xr_GameData.instance.rhinoDone !=i)
					flicker2[i] = true;
				if(flicker2[i]  && flickerCnt2[i] < 80)
					flickerCnt2[i]++;
			}
			
			if(xr_GameData.instance.mainState == MAINSTATE.sMAIN_END){
				if(xr_GameData.instance.rhinoRecord2[0]<=xr_GameData.instance.rhinoRecord2[1])
					highScore = 1;
				else
					highScore = 0;
				
				flickerCnt2[highScore]++;
				if(flickerCnt2[highScore] > 10000)
					flickerCnt2[highScore]-= 10000;
			}
		}
	}
	
	void OnGUI(){
		
		if(Event.current.type != EventType.Repaint){return;}

		if(xr_GameData.instance.mainState == MAINSTATE.sMAIN_END){return;}

		float player_Z = 0;
		int[] rhinoRecord = new int[2];
		int[] flickerRecord = new int[2];
		
		if(xr_GameData.instance.playerOrder == 0){
			player_Z = xr_GameData.instance.player.position.z;
			
			rhinoRecord[0] = xr_GameData.instance.rhinoRecord[0];
			rhinoRecord[1] = xr_GameData.instance.rhinoRecord[1];
			
			flickerRecord[0] = flickerCnt[0];
			flickerRecord[1] = flickerCnt[1];
		}
		else{
			player_Z = xr_GameData.instance.npc.position.z;
			
			rhinoRecord[0] = xr_GameData.instance.rhinoRecord2[0];
			rhinoRecord[1] = xr_GameData.instance.rhinoRecord2[1];
			
			flickerRecord[0] = flickerCnt2[0];
			flickerRecord[1] = flickerCnt2[1];
		}
		
		int numbers = 0;
		int[] number = new int[10];
	
		// Rounds up, so a z of 12.3 shows as 13.
		int n = Mathf.CeilToInt(player_Z);
		
		// On a failed result the value is capped at the floor of mainTimerMax minus one (100.0
		// gives at most 99). Otherwise only negatives are clamped to 0.
		if(xr_GameData.instance.win == RESULT.sRESULT_FAILED)
			n = Mathf.Clamp(n, 0, Mathf.FloorToInt(xr_GameData.instance.mainTimerMax) - 1);
		else
			n = Mathf.Clamp(n, 0, int.MaxValue);
		
		// Splits the number into digits least significant first: 407 gives {7,0,4} with numbers =
		// 3. The loop always produces at least one digit, so 0 is drawn as "0".
		while(true){

			number[numbers ] = n % 10;
			numbers++;
			n /= 10;
			if(n==0)
				break;
		}
		
		// Digit 0 (the ones) sits at x = 330 and each higher digit is 26 px further left. A UV x
		// of digit × 0.1 selects that digit's tenth of the strip.
		for(int i=0;i<numbers;i++){
			Graphics.DrawTexture(
				new Rect(	330 - i * 26, 8, 33, 43	),
				numberTextureL,
				new Rect(	number[i] * 0.1f, 0, 0.1f, 1), 0,0,0,0	);
		}
		
		// The record is drawn only while counter/20 is even.
		if(flickerRecord[0]/20 % 2 == 0){
			
			numbers = 0;
			n = rhinoRecord[0];
					
			// The record whose index equals rhinoDone is never drawn.
			if(xr_GameData.instance.rhinoDone != 0){
				// Values above 1 are drawn as digits followed by a small part of buleM. A value of
				// exactly 1 draws a different, wider part of buleM instead, and 0 draws nothing.
				if(n > 1){
					while(true){
						number[numbers ] = n % 10;
						numbers++;
						n /= 10;
						if(n==0)
							break;
					}
					
					for(int i=0;i<numbers;i++){
						Graphics.DrawTexture(
							new Rect(	445 - i * 10, 11, 12, 17	),
							numberTextureS,
							new Rect(	number[i] * 0.1f, 0, 0.1f, 1), 0,0,0,0	);
					}
					
					Graphics.DrawTexture(
						new Rect(	445 + 11, 15, 13.12f, 22	),
						buleM,
						new Rect(	0.13f, 0, 0.08f, 1), 0,0,0,0	);
				}else if(n != 0){
					Graphics.DrawTexture(
					new Rect(	422, 11, 49.2f, 22	),
					buleM,
					new Rect(	0.7f, 0, 0.3f, 1), 0,0,0,0	);	
				}
			}
		}
		// Same as the first record, drawn 19 px lower (y 30 instead of 11).
		if(flickerRecord[1]/20 % 2 == 0){
			
			numbers = 0;
			n = rhinoRecord[1];
			if(xr_GameData.instance.rhinoDone != 1){
				if(n > 1){
					while(true){
						number[numbers ] = n % 10;
						numbers++;
						n /= 10;
						if(n==0)
							break;
					}
					
					for(int i=0;i<numbers;i++){
						Graphics.DrawTexture(
							new Rect(	445 - i * 10, 30, 12, 17	),
							numberTextureS,
							new Rect(	number[i] * 0.1f, 0, 0.1f, 1), 0,0,0,0	);
					}
					
					Graphics.DrawTexture(
						new Rect(	445 + 11, 34, 13.12f, 22	),
						buleM,
						new Rect(	0.13f, 0, 0.08f, 1), 0,0,0,0	);
				}else if(n != 0){
					Graphics.DrawTexture(
					new Rect(	422, 30, 49.2f, 22	),
					buleM,
					new Rect(	0.7f, 0, 0.3f, 1), 0,0,0,0	);	
				}
			}
		}
	}
}
