using UnityEngine;


/*
 * Control del comportamiento de las misiones
 */
public class MissionControl : MonoBehaviour {

	//Panel en el que aparecen las misiones
	public GameObject panelMision;
    //El coche de la misión que aparecerá y se moverá
    public GameObject cocheMision;
    //El coche que esta usando la mision
	public GameObject cocheActual;

    //Posiciones 
	public Transform posicionInicio;
	public Transform checkpoint;
	public Transform posicionCaida;
	public Transform meta;

    //Booleano de True si ha terminado la misión
    public bool conseguido;

	void Start () {
	
	}
	

	void Update () {
    }

    private void OnTriggerEnter(Collider target)
    {
        // Only Player or Car tags show the panel; other colliders are ignored.
        if (target.tag == "Player" || target.tag == "Car")
        {
            panelMision.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the panel when any Player or Car collider leaves, even if another is still inside.
    /// </summary>
    private void OnTriggerExit(Collider target)
    {
        if (target.tag == "Player" || target.tag == "Car")
        {
            panelMision.SetActive(false);
        }
    }
}
