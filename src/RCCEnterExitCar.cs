using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using SIS;

//SC que define se o carro pode ser controlado ou não e fornece moedas para o jogador

public class RCCEnterExitCar : MonoBehaviour {

	//Objeto da camera principal
	public GameObject mainCamera;

	//Objeto do carro
	public GameObject vehicle;
	public GameObject FPSPlayer;
	public Transform getOutPosition;
	public bool opened;
	public bool temp;

	//Variaveis que definem a distancia percorrida desde a ultima moeda
	public ObscuredFloat distanceTravelled;
	public ObscuredFloat lastDistance;
	public ObscuredFloat targetDistance;
	public bool sumado;
	private Vector3 lastPosition;

	//Variaveis para definir a distancia necessária para destrancar um carro
	public float requiredDistance;
	public Text distanceText;
	public GameObject unlockedText;
	public GameObject lockedText;
	public Text lockedUiText;
	public bool inside;
	public bool unlockCar;
	public GameObject playerControls;
	public GameObject panelCoche;

	//Coins
	public AudioSource coinSound;
	public ObscuredInt coinValue;
	public ObscuredInt coinsToBuy;
	public ObscuredInt totalcoins;
	private float waitTime = 1f;

	//Inicializa as variaveis
	void Start () 
	{
		//Busca a distancia total ja percorrida pelo jogador
		distanceTravelled = (PlayerPrefs.GetFloat("Total Distance"));
		// Both start at the saved total, so coins count only distance driven from here on, not
		// earlier sessions.
		lastDistance = (PlayerPrefs.GetFloat("Total Distance"));

		//Desativa as componentes de camera e audio do veiculo
		mainCamera.GetComponent<Camera>().enabled = false;
		// These stay off until GetIn hands them to this car.
		mainCamera.GetComponent<AudioListener>().enabled = false;

		//Desativa os controles do veiculo
		vehicle.GetComponent<RCCCarControllerV2> ().canControl = false;


		//Inicializa booleanas
		lastPosition = transform.position;
		sumado = false;
		inside = false;
		unlockCar = false;

		GameObject coinSoundObject = GameObject.FindWithTag("CoinSound");
		if(coinSoundObject != null)
		{
			//Find 'CoinSound' tag, get AudioSource (you should attach it)
			coinSound = coinSoundObject.GetComponent<AudioSource>();
		}

		// Play below needs coinSound set, either here or in the Inspector.
		if(coinSound == null)
			Debug.Log("Cannot find 'CoinSound' script");
		
	}
	
	// Update is called once per frame
	void Update () {

		//Botão para sair do carro
		if (CrossPlatformInputManager.GetButtonDown ("Entrar") && opened && !temp) 
		{
			// The true temp check skips this during the waitTime after entering, so the press that
			// entered does not also exit.
			GetOut ();
			opened = false;
			temp = false;
		}


		//Confere se o tem os controles do carro estão liberados
		if (vehicle.GetComponent<RCCCarControllerV2>().canControl) 
		{
			// Adds this frame's movement. lastPosition must be updated right after, or the same
			// stretch is counted twice.
			distanceTravelled = (distanceTravelled + (Vector3.Distance (transform.position, lastPosition)));
			lastPosition = transform.position;
			distanceText.text = ((distanceTravelled) / 1000f).ToString("F2") + " km";
			// Saved every frame so the camera script's unlock check uses the new total.
			PlayerPrefs.SetFloat("Total Distance", distanceTravelled);


		}

		// One coin every targetDistance metres: with 500 and lastDistance 1000, coins land at
		// 1500, then 2000. With targetDistance 0 this holds every frame.
		if(distanceTravelled >= lastDistance + targetDistance)
		{
			lastDistance = distanceTravelled;
			sumado = true;
			if (sumado) 
			{
				coinSound.Play();
				DBManager.IncreaseFunds ("coins", coinValue);
				lastDistance =  distanceTravelled;
				sumado = false;
			}
		}
			
	}
		
		
    IEnumerator Action()
    {
		// Ignored while already inside or during the entry delay.
		if (!opened && !temp) {
			GetIn ();
			//Espera um tempo de colocar o carro em foco
			opened = true;
			temp = true;

			// temp stays true for waitTime (1 s) so Update's exit check ignores the press.
			yield return new WaitForSeconds (waitTime);
			temp = false;
		}
       
    }

    //Metodo para selecionar o carro
    void GetIn()
	{
		
		distanceTravelled = lastDistance = PlayerPrefs.GetFloat("Total Distance");
		//Coloca o tag do carro como 'ActiveVehicle' , tag utilizada pelo controle de distancia
		vehicle.transform.tag = "ActiveVehicle";

		//Desativa os textos de destravado e travado

		unlockedText.SetActive (false);
		lockedText.SetActive (false);

		//Desativa os controles do jogador
		playerControls.SetActive (false);
		panelCoche.SetActive (true);

		//Passa a camera para o carro
		mainCamera.transform.GetComponent<RCCCarCamera> ().playerCar = vehicle.transform;

		//Desativa o FPSPlayer e coloca no carro
		FPSPlayer.SetActive (false);
		// Parented at the car's origin so the hidden player travels with it.
		FPSPlayer.transform.parent = vehicle.transform;
		FPSPlayer.transform.localPosition = Vector3.zero;

		//Liga os componentes de camera e audio do carro
		mainCamera.GetComponent<Camera> ().enabled = true;
		vehicle.GetComponent<RCCCarCameraConfig> ().enabled = true;
		vehicle.GetComponent<RCCCarControllerV2> ().canControl = true;
		mainCamera.GetComponent<AudioListener> ().enabled = true;

		//Liga o motor do carro
		vehicle.SendMessage ("KillOrStartEngine", 1);


	}

	//Metodo para sair do carro
	void GetOut()
	{
		// Removes the ActiveVehicle tag set in GetIn.
		vehicle.transform.tag = "Untagged";
		playerControls.SetActive (true);
		panelCoche.SetActive (false);
		FPSPlayer.transform.parent = null;
		FPSPlayer.transform.position = getOutPosition.transform.position;
		// Reset so the player stands upright whatever the car's tilt.
		FPSPlayer.transform.rotation = Quaternion.identity;
		FPSPlayer.SetActive (true);
		mainCamera.GetComponent<Camera> ().enabled = false;
		vehicle.GetComponent<RCCCarCameraConfig> ().enabled = false;
		mainCamera.GetComponent<AudioListener> ().enabled = false;
		vehicle.GetComponent<RCCCarControllerV2> ().canControl = false;

	}
}
