/*
 * Runs the level each frame. It mirrors the shared life count into heart icons and text, and ends
 * the game when lives run out. When no object named Viky or Viky(Clone) exists, it respawns the
 * player and rewires the clone's camera and sounds. Once five meats are collected it opens the
 * ending choice. UI buttons call the pause, resume, restart and ending methods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Game_Controller : MonoBehaviour {
	/// <summary>
	/// Set once the five-meat ending starts, so its setup runs a single time.
	/// </summary>
	private int enchufe = 0;
	public GameObject vicky_Respawn;
	private GameObject viky;
	public Text Vidas;
	public Text Carnes;
	public Camera camara;
	private Vikingo_Move V_B;
	public bool estado_game_over = false;
	public GameObject pause;
	public GameObject[] botones;
	public GameObject[] self_vidas;
	public GameObject[] sonidos_a_pasar;
	public GameObject[]finales;
	public Text mensaje_final;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1f;
	}
	
	// Update is called once per frame
	void Update () {
		if (Vikingo.vidas == 2) {
			self_vidas [0].SetActive (true);
		}
		if (Vikingo.vidas == 1) {
			self_vidas [0].SetActive (false);
				self_vidas [1].SetActive (true);
		}
		if (Vikingo.vidas <= 0) {
			self_vidas [1].SetActive (false);
				self_vidas [2].SetActive (true);
				Time.timeScale = 0;
				estado_game_over = true;
				SceneManager.LoadScene ("GameOver");}
		viky = GameObject.Find ("Viky");
		if (viky == null) {
			viky = GameObject.Find ("Viky(Clone)");}
		// estado_game_over stops respawning after a loss or during the ending.
		if (viky == null && estado_game_over ==false) {
			Instantiate (vicky_Respawn, this.transform.position, this.transform.rotation);
			// The clone is found by name, so this relies on Unity naming the new instance after
			// its prefab with (Clone) appended.
			V_B = Interscript_Objets_Translate_Controller.Obtener_Componente<Vikingo_Move> ("Viky(Clone)");

			V_B.camara = camara;
			V_B.sonidos_Player [0] = sonidos_a_pasar [0];
			V_B.sonidos_Player [1] = sonidos_a_pasar [1];
			V_B.sonidos_Player [2] = sonidos_a_pasar [2];
			V_B.sonidos_Player [3] = sonidos_a_pasar [3];
			if (this.transform.position == new Vector3 (0F, -1.5F, 0)) {
				camara.transform.position = new Vector3 (0, 0, -10);}}

		Vidas.text = "Vidas: "+Vikingo.vidas;
		Carnes.text = Vikingo.carnes + "/5";
		if (Vikingo.carnes == 5 && enchufe == 0) {
			enchufe = 1;
			viky.gameObject.GetComponent<Vikingo_Move>().enabled = false;
			viky.gameObject.GetComponent<Animator>().enabled = false;
			estado_game_over = true;
			finales[0].SetActive(true);
			finales[1].SetActive(true);
		}}
	public void Pause(){
		Time.timeScale = 0f;
		pause.SetActive (true);
		foreach (GameObject objetos in botones) {
				objetos.SetActive(true);
		}
	}

	public void Renaudar(){
		pause.SetActive (false);
		foreach (GameObject objetos in botones) {
			objetos.SetActive(false);
		}
		Time.timeScale = 1f;}
	public void Reiniciar(){
		Vikingo.vidas = 3;	
		Vikingo.carnes = 0;
		SceneManager.LoadScene ("2");}
	public void Quit(){
		Application.Quit ();}
	/// <summary>
	/// Both endings hide the two choice objects and load the Final scene after 5 seconds. Invoke
	/// counts scaled time, so the wait stalls while the game is paused.
	/// </summary>
	public void final_1(){
		Vikingo.fuerza++;
		mensaje_final.text="Has obtenido mas fuerza -> fuerza = "+Vikingo.fuerza.ToString();
		finales[0].SetActive(false);
		finales[1].SetActive(false);
		Invoke ("layer_f", 5f);
	}
	public void final_2(){
		mensaje_final.text="Has obtenido el poder de los dioses";
		finales[0].SetActive(false);
		finales[1].SetActive(false);
		Invoke ("layer_f", 5f);
	}
	public void layer_f(){
		SceneManager.LoadScene ("Final");
	}
}
