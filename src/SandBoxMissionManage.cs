using UnityEngine;

/// <summary>
/// Empty placeholder; attaching it does nothing.
/// </summary>
public class SandBoxMissionManage : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	    
	}


}
