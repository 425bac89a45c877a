/*
 * Reacts to rating, like, reward and hub events by saving preference flags, crediting medals
 * through cClientInfo, and turning input processing and screen rotation on or off. Each medal
 * grant is followed by WriteDataFile so the new balance is saved.
 */
using UnityEngine;
using Smaato;

public class AlertManager : MonoBehaviour
{
	void Awake()
	{
        DontDestroyOnLoad(this);
    }
	
	void ReviewYes()
	{
		// Either answer sets review_status to 1, which stops cPunchLoop from raising
		// review_request again.
		PlayerPrefs.SetInt("review_status", 1);
		cClientInfo.instance.GotCon(1000);
		cClientInfo.instance.WriteDataFile();
		Application.OpenURL(GalrarexManager.REVIEW_URL);
	}
	void ReviewNo()
	{
		PlayerPrefs.SetInt("review_status", 1);
	}
	
	void DialogDisappear()
	{
		cInputManager.instance.Process = true;
	}
	
	void LikeSuccess()
	{
		cInputManager.instance.Process = true;
		string text = "Like success.";
		
		// like_status limits the 1000-medal bonus to the first like; later calls only show the
		// toast.
		if (PlayerPrefs.GetInt("like_status", 0) == 0)
		{
			PlayerPrefs.SetInt("like_status", 1);
			cClientInfo.instance.GotCon(1000);
			cClientInfo.instance.WriteDataFile();
			text += "\n1000 Medals earned";
		}
		
		GalraRexBinding.MakeToast(text);
	}
	
	void LikeSuccessAlready()
	{
		cInputManager.instance.Process = true;
		string text = "You already like this.";
		
		if (PlayerPrefs.GetInt("like_status", 0) == 0)
		{
			PlayerPrefs.SetInt("like_status", 1);
			cClientInfo.instance.GotCon(1000);
			cClientInfo.instance.WriteDataFile();
			text += "\n1000 Medals earned";
		}
		
		GalraRexBinding.MakeToast(text);
	}
	
	void GalrarexHubLoginSuccess()
	{
		
	}
	
	void GalrarexHubLoginSuccessWithSessionKey()
	{
		
	}
	
	void GalrarexHubLogoutSuccess()
	{
		
	}
	
	void GalrarexHubLoginClose()
	{
		
	}
	
	void TapjoyAwards(string award)
	{
		// Convert.ToInt32 throws on text that is not a whole number, so nothing is credited then;
		// a null string gives 0.
		int amount = System.Convert.ToInt32(award);
		cClientInfo.instance.GotCon(amount);
		cClientInfo.instance.WriteDataFile();
	}
	
	void GalrarexHubMainOpen()
	{
		cDeviceManager.instance.enableRotation = false;
	}
	void GalrarexHubMainClose()
	{
		cDeviceManager.instance.enableRotation = true;
	}

}
