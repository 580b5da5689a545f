using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using SIS;


//Class que verifica a distancia total percorrida y destrava os carros que ja foram comprados

public class RCCEnterExitCamera : MonoBehaviour {

	//Objetos UI
	public GameObject unlockedText;
	public GameObject lockedText;
	public Text lockedUiText;
	public GameObject shopPanel;

	public float totalDistance;
	public GameObject rayo;
	public float maxRayDistance = 2.0f;
	public RCCEnterExitCar required;
	public float requiredD;
	public ObscuredInt totalcoins;
	public bool unlocked;

	//Inicializa as variaveis
	void Start()
	{
		totalcoins = DBManager.GetFunds("coins");

	}

	void Update ()
	{
		// Read every frame so the unlock check sees distance the car script saves while driving.
		totalDistance = (PlayerPrefs.GetFloat("Total Distance"));	//pega a distancia total percorrida
		totalcoins = DBManager.GetFunds("coins");	//pega as moedas que o player tem
		
		// The ray starts at rayo but points along this object's forward axis, and reaches at most
		// maxRayDistance (2 by default).
		Vector3 forward = transform.TransformDirection(Vector3.forward); //Cria uma linha do centro da camera
		RaycastHit hit;

		//Se a linha do centro da camera bate em um carro
		if(Physics.Raycast(rayo.transform.position, forward, out hit, maxRayDistance ) && hit.transform.GetComponent<RCCEnterExitCar>() != null)
		{
			required = hit.transform.gameObject.GetComponent<RCCEnterExitCar>();  //Pega o componente RCCEnterExitCar
			requiredD = required.requiredDistance;  //Pega a distancia necessaria para destravar o carro
			//Verifica se o jogador não tem as moedas necessárias
			if (totalcoins < required.coinsToBuy) 
			{
				shopPanel.SetActive (true);
			}
			//Verifica se o jogador já possui moedas o suficiente
			if (totalDistance >= required.requiredDistance && totalcoins >= required.coinsToBuy)
			{
				// Both must hold: with requiredDistance 5000 and coinsToBuy 100, the saved total
				// must be at least 5000 m and the balance at least 100 coins.
				unlockedText.SetActive(true); //Tela desbloqueada
				lockedText.SetActive(false); //Tela bloqueada

				//Apreta o botão para entrar no carro
				if (CrossPlatformInputManager.GetButtonDown ("Entrar")) {
					// DontRequireReceiver keeps a hit object without an Action method from raising
					// an error.
					hit.transform.gameObject.SendMessage ("Action", SendMessageOptions.DontRequireReceiver); //Se apertar o botão 'Entrar' e a distancia for suficiente, seta o carro como destravado
					// The price comes off the balance read at the start of this frame.
					DBManager.SetFunds("coins", (totalcoins - required.coinsToBuy)); //Tira as moedas do jogador

				}
			} else
			{
				//Circula o carro como bloqueado
				lockedUiText.text = "Drive " + required.requiredDistance / 1000f + " km and pay " + required.coinsToBuy + " coins to hire this vehicle.";
				unlockedText.SetActive(false);
				lockedText.SetActive(true);
			}

				
		} else {
			// With no car in range, every prompt is hidden so none lingers after looking away.
			shopPanel.SetActive(false);
			unlockedText.SetActive(false);
			lockedText.SetActive(false);
		}
	}

}
