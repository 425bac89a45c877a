/*
 * Component whose Start and Update are empty.
 */
using UnityEngine;

public class xr_jRopeShadow : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
