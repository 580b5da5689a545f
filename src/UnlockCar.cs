using UnityEngine;

public class UnlockCar : MonoBehaviour {

	/// <summary>
	/// Public so Unity serializes it; Inspector values override code defaults.
	/// </summary>
	public float distance;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
