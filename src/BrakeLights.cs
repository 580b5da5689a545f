using UnityEngine;

public class BrakeLights : MonoBehaviour {
	/// <summary>
	/// All three must be assigned in the Inspector, or LightsOn and LightsOff throw.
	/// </summary>
	public Light redCenter, redRight, redLeft;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void LightsOn(){
		redCenter.enabled = true;
		redRight.enabled = true;
		redLeft.enabled = true;
	}

	public void LightsOff(){
		redCenter.enabled = false;
		redRight.enabled = false;
		redLeft.enabled = false;
	}
}
