// Stand-in for Realistic Car Controller: no car physics or camera rig, only the state the scripts set.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
	public bool canControl;
	public bool engineRunning;
	void KillOrStartEngine(int start) { engineRunning = start == 1; }
}

public class RCCCarCamera : MonoBehaviour {
	public Transform playerCar;
}

public class RCCCarCameraConfig : MonoBehaviour { }
