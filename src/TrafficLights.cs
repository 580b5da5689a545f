/*
 * Cycles the lights red to yellow to green and back to red, with red and green lasting 10 seconds
 * and yellow 3; Update starts one coroutine per phase.
 */
using UnityEngine;
using System.Collections;

public class TrafficLights : MonoBehaviour
{


	public Light red; 
	public Light yellow;
	public Light green;

	/// <summary>
	/// Set while a coroutine runs so Update does not start another one each frame.
	/// </summary>
	private bool switching;

	void Start () {

		red.enabled = true;
		yellow.enabled = false;
		green.enabled = false;

	}

	void Update () {

		if (switching)
			return;

		if(red.isActiveAndEnabled == true)
		{
			switching = true;
			StartCoroutine (YellowLight ());
		
		}
		else if(red.isActiveAndEnabled == false && yellow.isActiveAndEnabled == true)
		{	
			switching = true;
			StartCoroutine (GreenLight ());
		}

	}

	IEnumerator YellowLight()
	{
		yield return new WaitForSeconds (10);
		red.enabled = false;
		yellow.enabled = true;
		switching = false;
	}
	IEnumerator GreenLight()
	{
		yield return new WaitForSeconds (3);
		yellow.enabled = false;
		green.enabled = true;
		yield return new WaitForSeconds (10);
		green.enabled = false;
		red.enabled = true;
		switching = false;
	}
}
