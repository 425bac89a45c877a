/*
 * Wraps Android Bluetooth support for the game as a lazily created singleton that survives scene
 * loads. Awake reads two Java objects. Availability and state queries go to the manager object,
 * and dialog requests go to the activity. Results of the enable dialog come back through the two
 * private handlers, which raise the static enableBluetooth event.
 */
using UnityEngine;

public class BluetoothManager : MonoBehaviour {
	
	public delegate void BluetoothEnableHandler(bool success);
	
	AndroidJavaObject m_Manager;
	AndroidJavaObject m_Activity;
	
	/// <summary>
	/// Static, so subscribers stay attached whichever instance raises it; with no subscribers the
	/// null checks below skip the call.
	/// </summary>
	public static event BluetoothEnableHandler enableBluetooth;
	
	static BluetoothManager s_Instance = null;
	/// <summary>
	/// Returns an existing BluetoothManager from the scene, otherwise adds one to a new GameObject;
	/// Awake runs during AddComponent, so the Java objects are set before the first call.
	/// </summary>
	public static BluetoothManager instance
	{
        get 
		{
            if (null == s_Instance) 
			{
                s_Instance = FindObjectOfType(typeof (BluetoothManager)) as BluetoothManager;
            }
			
            if (null == s_Instance)
			{
                GameObject manager = new GameObject("BluetoothManager");
                s_Instance = manager.AddComponent(typeof (BluetoothManager)) as BluetoothManager;
            }
			
            return s_Instance;
        }
	}
	// Use this for initialization
	void Awake () {
		
		CobDebug.Log("Bluetoothmaanger Start()");
		DontDestroyOnLoad(gameObject);	
		CobDebug.Log("DonetDestroyOnLoad");
		AndroidJavaClass managerClass = new AndroidJavaClass("com.Lorbedor.CobSlapHero.BluetoothManager");
		AndroidJavaClass activityClass = new AndroidJavaClass("com.Lorbedor.CobSlapHero.AndroidTest2Activity");
		
		// Both objects come from static fields of the activity class; every later query or dialog
		// call depends on them being set here.
		m_Activity = activityClass.GetStatic<AndroidJavaObject>("activity");
		m_Manager = activityClass.GetStatic<AndroidJavaObject>("bluetoothManager");
	}
	
	public bool isBluetoothAvailable()
	{
		CobDebug.Log("isBluetoothAvailable");
		return m_Manager.Call<bool>("isBluetoothAvailable");
	}
	
	public bool isBluetoothEnabled()
	{
		CobDebug.Log("isBluetoothEnabled");
		return m_Manager.Call<bool>("isBluetoothEnabled");
	}
	
	public void showEnableDialog()
	{
		CobDebug.Log("showEnableDialog");
		m_Activity.Call("AskForBluetooth");
	}
	
	private void EnableBluetoothSuccess()
	{
		CobDebug.Log("EnableBluetoothSuccess");
        if (enableBluetooth != null) enableBluetooth(true);
	}
	
	private void EnableBluetoothFailed()
	{	
		CobDebug.Log("EnableBluetoothFailed");
		if (enableBluetooth != null) enableBluetooth(false);
	}
	
	public bool isBluetoothDiscoverable()
	{
		CobDebug.Log("isDiscoverable");
		return m_Manager.Call<bool>("isBluetoothDiscoverable");
	}
	
	public void showDiscoverableDialog()
	{
		CobDebug.Log("showDiscoverableDialog");
		m_Activity.Call("AskForDiscoverable");
	}
	
	public void showDeviceListDialog()
	{
		CobDebug.Log("showDeviceListDialog");
		m_Activity.Call("showDeviceList");
	}
}
