/*
 * Keeps this object at destroyParent's origin from Start, then on any frame with cameraMove set
 * moves it to targetParent's origin and destroys destroyParent.
 */
using UnityEngine;

public class xr_bChangeParent : MonoBehaviour 
{
    public GameObject targetParent;
    public GameObject destroyParent;
	
    void Start () 
    {
        transform.parent = destroyParent.transform;
        transform.localPosition = Vector3.zero;
	}
	
    void Update () 
    {
        if (xr_GameData.instance.cameraMove)
        {
            transform.parent = targetParent.transform;
            transform.localPosition = Vector3.zero;

            Destroy(destroyParent);
        }
	}
}
