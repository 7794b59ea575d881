/*
 * Moves the player from keyboard input, plays its sounds, and switches between a body collider and
 * a child attack collider that enemies check on contact. Update reads keys and the ground test and
 * latches the jump key. FixedUpdate turns that latch into vertical velocity. Meat pickups, floor
 * type and falling off the level update the shared counters and the speed.
 */
using UnityEngine;

public class Vikingo_Move : MonoBehaviour {
	public Camera camara;
	private float T_P = 5f;
	public float fuerza_salto;
	private Rigidbody2D rigibody;
	private Vector3 movimiento = new Vector3();
	public Transform transf;
	private bool Tecla;
	private bool piso;
	public LayerMask piso_l;
	int simulador_de_Scale = 1;
	private float Scale_x;
	private Animator anim;
	public int enchufe_0 = 0;
	public GameObject[]sonidos_Player;
	//ANIMACIONES PARAA ANIMATOR "Para_B" "C_B" "Ataque"
	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator> ();
		rigibody = GetComponent<Rigidbody2D> ();
		movimiento = new Vector3();
		piso = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Only the first matching branch runs each frame, so a held A wins over D, and holding
		// either one blocks attacking.
		if (Input.GetKeyDown(KeyCode.A) && enchufe_0==0) {
				anim.SetBool("Para_B",false );
		} else if (Input.GetKeyDown (KeyCode.D) && enchufe_0==0) {
			//hacer la animacion de derecha.
				anim.SetBool("Para_B",false );
		} else if (Input.GetKey (KeyCode.A) && enchufe_0==0) {
			//hacer la animacion de izquierda.
				anim.SetBool("C_B",true );
				transform.Translate (new Vector3(T_P,0,0)	 * Time.deltaTime);
				// simulador_de_Scale limits the 2-unit scale change to one per turn. For example,
				// an x scale of 1 becomes -1 when A is first held, and D then restores it to 1.
				if(simulador_de_Scale != -1){
					simulador_de_Scale = -1;
					transform.localScale += new Vector3(-2f,0,0);
				}
				camara.transform.Translate(new Vector3(-T_P,0,0) * Time.deltaTime);
				sonidos_Player[0].SetActive(true);
		} else if (Input.GetKey (KeyCode.D) && enchufe_0==0) {
			//hacer la animacion de derecha.
				anim.SetBool("C_B",true );
				transform.Translate (new Vector3(-T_P,0,0)	 * Time.deltaTime);
				if(simulador_de_Scale != 1){
					simulador_de_Scale = 1;
					transform.localScale += new Vector3(2f,0,0);
				}
				camara.transform.Translate(new Vector3(T_P,0,0) * Time.deltaTime);
				sonidos_Player[0].SetActive(true);
		} else if (Input.GetKey (KeyCode.Space) && enchufe_0==0) {
				sonidos_Player[1].SetActive(true);
				anim.SetBool("C_B",false );
				anim.SetBool("Para_B",false );
				anim.SetBool("Ataque",true );
				// Attacking leaves only the child collider enabled, and the else branch reverses
				// this. Enemies read these flags to decide whether contact is the player's attack.
				transform.GetComponent<BoxCollider2D>().enabled = false;
				transform.FindChild("Colisionador_secundario").GetComponent<BoxCollider2D>().enabled = true;
		} else{
				foreach(GameObject sonidos in sonidos_Player){
					sonidos.SetActive(false);
					}
				anim.SetBool("Ataque",false );
				anim.SetBool("C_B",false );
				anim.SetBool("Para_B",true );
				transform.GetComponent<BoxCollider2D>().enabled = true;
				transform.FindChild("Colisionador_secundario").GetComponent<BoxCollider2D>().enabled = false;
				
		}
		// Read in Update because key-down is only true for one frame; kept until FixedUpdate uses it.
		Tecla |= Input.GetKeyDown (KeyCode.W);
				if (Physics2D.OverlapCircle (transf.position, 0.02f, piso_l)) {
			
						piso = true;
				} else {
						piso = false;
				}
		// Falling below y -10 costs a life. Game_Controller then finds no player and spawns a new
		// clone.
		if (this.transform.position.y <= -10f) {
			Vikingo.vidas = Vikingo.vidas-1;
			sonidos_Player[2].SetActive(true);
			Destroy(this.gameObject);
		}
		}


	void FixedUpdate(){
		movimiento = rigibody.velocity;
		// Horizontal velocity is kept as it is. The latch is cleared even in the air, so a press
		// made while airborne is not saved for landing.
		if (Tecla && piso) {
			movimiento.y = fuerza_salto;}
		Tecla = false;
		rigibody.velocity = movimiento;
	}

	void OnCollisionEnter2D (Collision2D Collision){
		if (Collision.gameObject.name =="Carne(Clone)" || Collision.gameObject.tag == "Carne") {
				Destroy (Collision.gameObject);	
				Vikingo.carnes++;
				}
	}
	void OnCollisionStay2D (Collision2D Collision){
		// The speed keeps the last floor's value after the player leaves that floor.
		if (Collision.gameObject.name == "Piso_lizo") {
						T_P = 15f;}
				if (Collision.gameObject.name == "Piso") {
						T_P = 5f;}
		}
/// <summary>
/// Sent by enemies on a hit: plays the hurt sound and destroys the player 0.9 seconds later.
/// </summary>
public void destruir(){
	sonidos_Player[3].SetActive (true);
	Invoke ("des", 0.9f);}
	public void des(){
	Destroy (this.gameObject);}
}
