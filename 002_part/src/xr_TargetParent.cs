using UnityEngine;

/// <summary>
/// Re-parents this object under the given transform when it starts.
/// </summary>
public class xr_TargetParent : MonoBehaviour {

    public Transform parent;

	// Use this for initialization
	void Start () {
        transform.parent = parent;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
